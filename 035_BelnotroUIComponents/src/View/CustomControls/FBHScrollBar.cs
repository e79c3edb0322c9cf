/*
 * Horizontal scroll bar adding a public channel color field, Color.Empty by default.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Belnotro.UIComponents.View.CustomControls
{
    public class FBHScrollBar : HScrollBar
    {
        public Color ChannelColor;

        public FBHScrollBar()
        {
        }
    }
}
