/*
 * Scroll bar subclass adding nothing beyond a public parameterless constructor.
 */
using System.Windows.Forms;

namespace Belnotro.UIComponents.View.CustomControls
{
    public class FBScrollBar : ScrollBar
    {
        public FBScrollBar()
        {
        }
    }
}
