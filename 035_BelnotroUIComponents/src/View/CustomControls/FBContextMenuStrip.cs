/*
 * Context menu strip with designer-visible border color and corner radius settings, kept in fields
 * whose defaults are gray and 8.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Belnotro.UIComponents.View.CustomControls
{
    public class FBContextMenuStrip : ContextMenuStrip
    {
        Color _BorderColor = Color.Gray;
        int _Radius = 8;

        [Description("The border color."), Category("Appearance")]
        public Color BorderColor
        {
            set { _BorderColor = value; }
            get { return _BorderColor; }
        }

        [Category("Appearance"), Description("The radius of the border corner."), DefaultValue(8)]
        public int Radius
        {
            // Negative values are ignored, so the radius stays at zero or above.
            set { if (value > -1) _Radius = value; }
            get { return _Radius; }
        }

    }
}
