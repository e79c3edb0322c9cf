using System.Windows.Forms;

namespace Belnotro.Main.View.NodeEdgeSetView.Builder
{
    /// <summary>
    /// Base of the builder controls that edit a page, chapter or story. The control panel shows a
    /// builder's content control on its content tab and its format control on its properties tab.
    /// </summary>
    public class GenericBuilderControl : UserControl
    {
        /// <summary>
        /// What the content tab shows for this builder; null when it has nothing there.
        /// </summary>
        internal virtual Control ContentControl
        {
            get { return null; }
        }

        /// <summary>
        /// What the properties tab shows for this builder: the builder itself.
        /// </summary>
        internal virtual Control FormatControl
        {
            get { return this; }
        }
    }
}
