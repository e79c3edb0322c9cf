/*
 * Panel drawn wholly in its own paint pass with double buffering to avoid flicker.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Belnotro.ThemeEditor.Controls {
    public class MainBackground : Panel {
        Scale9Display scale9Display;
        public MainBackground() : base() {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}
