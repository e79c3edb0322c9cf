using System.Drawing;
using System.Windows.Forms;

namespace Belnotro.UIComponents.View.CustomControls
{
    /// <summary>
    /// Custom visual scroll bar
    /// </summary>
    public class FBVScrollBar : VScrollBar
    {

        /// <summary>
        /// Public field, not a property, so the designer does not list it and the base scroll bar
        /// never reads it.
        /// </summary>
        public Color ChannelColor;
    }
}
