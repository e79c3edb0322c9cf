/*
 * Shows theme preview images in one shared window, with the image as the form's background.
 * Instance creates the form when it is first needed, and OnClosed clears the reference so a later
 * call builds a new one. View sets the title, sizes the window, assigns the image, then shows,
 * restores and brings the window forward. UpdateSize grows the client area to the full image size
 * with no upper cap, maximizes when the result won't fit the working area, and otherwise moves the
 * window back into view if it extends past the screen.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.UIComponents.Dialogs
{
    public partial class ThemeViewer : FBForm
    {
        private static ThemeViewer _instance;

        public ThemeViewer()
        {
            InitializeComponent();
        }

        public static ThemeViewer Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ThemeViewer();
                }

                return _instance;
            }
        }

        public void View(Image image, string title)
        {
            if (image != null)
            {
                this.Text = title;

                this.UpdateSize(image.Size);
                this.BackgroundImage = image;

                if (!this.Visible)
                {
                    this.Show();
                }

                if (WindowState == FormWindowState.Minimized)
                {
                    WindowState = FormWindowState.Normal;
                }

                if (!this.Focused)
                    ShowMe();
            }
            else 
            {
                // A null image only resets the title; the earlier image stays on screen.
                this.Text = "Theme Viewer";
            }
        }

        private void UpdateSize(Size size)
        {
            if (size.Width > 0 && size.Height > 0)
            {
                // Images smaller than 320×240 in either direction are centered unscaled, and
                // larger ones are zoomed.
                if (size.Width < 320 || size.Height < 240)
                {
                    this.BackgroundImageLayout = ImageLayout.Center;
                }
                else
                {
                    this.BackgroundImageLayout = ImageLayout.Zoom;
                }

                Size newSize = this.ClientSize;
                // The client area grows to the full image but never shrinks: a 1600×900 image in a
                // 322×266 client area gives 1600×900.
                newSize.Width = Math.Max(size.Width, newSize.Width);
                newSize.Height = Math.Max(size.Height, newSize.Height);

                Screen screen = Screen.FromControl(this);

                // The window is maximized when the new size plus 10 in width or plus 36 in height
                // exceeds the working area.
                if ((newSize.Width + 10 > screen.WorkingArea.Width ||
                     newSize.Height + 36 > screen.WorkingArea.Height))
                {
                    WindowState = FormWindowState.Maximized;
                }
                else
                {
                    ClientSize = newSize;

                    // Recentering happens only when the resized bounds extend past the working
                    // area.
                    if (!screen.WorkingArea.Contains(this.Bounds))
                    {
                        // The position is computed from the working area's width and height: with
                        // 1920×1040 and a 1000×700 client area, the window moves to (460, 170).
                        this.Location = new Point(
                            screen.WorkingArea.Width/2 - newSize.Width/2,
                            screen.WorkingArea.Height/2 - newSize.Height/2);
                    }
                }
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            // Clearing the shared reference lets the next Instance call create a new form after
            // this one has closed.
            _instance = null;
            base.OnClosed(e);
        }
    }
}
