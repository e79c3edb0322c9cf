/*
 * Text box that intercepts paste: the clipboard text goes into Tag instead of the box, and every
 * other message goes to the base handler.
 */
using System.Windows.Forms;

namespace Belnotro.UIComponents.View.CustomControls
{
    public class FBScoreTextBox : FBTextBox
    {
        const int WM_PASTE = 0x0302;
        const int WM_PAINT = 0x000F;
        const int WM_NCPAINT = 0x0085;
        const int WM_COPY = 0x0301;
        const int WM_CHAR = 0x0102;

        public FBScoreTextBox()
            : base()
        {
        }


        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_PASTE:
                    // Not passing the message on to the base handler means nothing is inserted
                    // into the text.
                    Tag = Clipboard.GetText();
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }
    }
}
