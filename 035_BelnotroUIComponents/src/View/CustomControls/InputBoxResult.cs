/*
 * Holds the outcome of an input prompt: the DialogResult and the entered text.
 */
namespace Belnotro.UIComponents.View.CustomControls
{
    using System.Windows.Forms;

    public class InputBoxResult
    {
        public DialogResult ReturnCode;
        public string Text;

        public InputBoxResult()
        {
        }
    }
}
