/*
 * Shows images in one shared, resizable window, with the image as the form's background. Instance
 * creates the form when it is first needed, and OnClosed clears it so the next call builds a new
 * form. View sets the title, sizes the window, sets the image, shows or restores the window and
 * brings it forward. UpdateSize grows the client area toward the image size, up to 800×600, and
 * maximizes when the result won't fit the screen's working area.
 */
using System;
using System.Windows.Forms;
using Belnotro.UIComponents.View.CustomControls;
using System.Drawing;

namespace Belnotro.UIComponents.Dialogs
{
    public partial class ImageViewer : FBForm
    {
        private static ImageViewer _instance;

        public ImageViewer()
        {
            InitializeComponent();
        }

        public static ImageViewer Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ImageViewer();
                }

                return _instance;
            }
        }

        public void View(Image image, string title)
        {
            if (image != null)
            {
                this.Text = title;

                // Sizing comes before the image is assigned, so the new layout mode and client
                // size are in place when the image first paints.
                this.UpdateSize(image.Size);
                this.BackgroundImage = image;

                if (!this.Visible)
                {
                    this.Show();
                    // Size.Empty removes any maximum size, so the window can be resized freely
                    // after it is first shown.
                    this.MaximumSize = Size.Empty;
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
                // A null image only resets the title; the previous image and window size stay as
                // they are.
                this.Text = "Image Viewer";
            }
        }

        private void UpdateSize(Size size)
        {
            if (size.Width > 0 && size.Height > 0)
            {
                // Images smaller than 320×240 in either direction are centered at their own size,
                // for example 300×400 is centered because its width is under 320. Larger images
                // are zoomed to fit.
                if (size.Width < 320 || size.Height < 240)
                {
                    this.BackgroundImageLayout = ImageLayout.Center;
                }
                else
                {
                    this.BackgroundImageLayout = ImageLayout.Zoom;
                }

                Size newSize = this.ClientSize;
                // The client area never shrinks. With a client area of 322×249 and a 1024×300
                // image, the width becomes max(800, 322) = 800 and the height becomes max(300,
                // 249) = 300.
                newSize.Width = Math.Max(size.Width > 800 ? 800 : size.Width, newSize.Width);
                newSize.Height = Math.Max(size.Height > 600 ? 600 : size.Height, newSize.Height);

                Screen screen = Screen.FromControl(this);

                // The test adds 10 to the width and 36 to the height before comparing with the
                // working area of the screen that holds the form.
                if ((newSize.Width + 10 > screen.WorkingArea.Width ||
                     newSize.Height + 36 > screen.WorkingArea.Height))
                {
                    WindowState = FormWindowState.Maximized;
                }
                else
                {
                    ClientSize = newSize;
                    StartPosition = FormStartPosition.CenterScreen;
                }
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            // Clearing the shared reference makes the next Instance call build a new form instead
            // of returning the closed one.
            _instance = null;
            base.OnClosed(e);
        }
    }
}
