/*
 * Previews a DisplayItem inside a PictureBox. Assigning a non-null DisplayItem calls refresh,
 * which picks a mode from the item's Type. Image shows the bitmap and sizes the box to it. Swf
 * loads the movie into a child Flash control and sizes both controls to the movie. showBorder
 * clears the previous image and hides the Flash child before each mode draws, so switching modes
 * leaves no leftovers. The one exception is a Swf item whose Swf is null, which returns early and
 * leaves the display unchanged.
 */
using System;
using System.Windows.Forms;
using Belnotro.ThemeEditor.Controls;
using Belnotro.ThemeEditor.Model;

namespace Belnotro.ThemeEditor.View
{
    public class FakeDisplayItem : PictureBox
    {
        private readonly Flash _background;
        private DisplayItem _skin;

        public FakeDisplayItem()
        {
            _background = new Flash();
            _background.BeginInit();
            _background.EndInit();
            _background.Visible = false;
            Controls.Add(_background);
        }

        public DisplayItem DisplayItem
        {
            get { return _skin; }
            set
            {
                // A null value is stored but not refreshed, so the previous appearance stays on
                // screen.
                _skin = value;
                if (_skin != null)
                {
                    refresh();
                }
            }
        }

        private void refresh()
        {
            // Any Type value outside these three cases changes nothing.
            switch (_skin.Type)
            {
                case DisplayItemType.None:
                {
                    showBorder(true);
                }
                    break;
                case DisplayItemType.Image:
                {
                    showImage();
                }
                    break;
                case DisplayItemType.Swf:
                {
                    showSwf();
                }
                    break;
            }
        }

        private void showBorder(bool show)
        {
            _background.Visible = false;
            SizeMode = PictureBoxSizeMode.Normal;
            Image = null;
            _background.Visible = false;

            if (show)
            {
                BorderStyle = BorderStyle.FixedSingle;
                Width = 50;
                Height = 50;
            }
            else
            {
                BorderStyle = BorderStyle.None;
            }
        }

        private void showImage()
        {
            showBorder(false);
            Image = _skin.Image;
            // AutoSize resizes the box to the image's pixel dimensions.
            SizeMode = PictureBoxSizeMode.AutoSize;
        }

        private void showSwf()
        {
            if (_skin.Swf == null) return;

            showBorder(false);
            _background.EmbedMovie = true;
            _background.LoadMovie(0, _skin.Swf.SwfLocation);
            _background.Visible = true;
            try
            {
                // The two values read from the root "/" are treated as width and height. They are
                // written to the item's Swf, the Flash child and this box, so all three agree.
                int tWidth = (int) _background.TGetPropertyAsNumber("/", 8);
                int tHeight = (int) _background.TGetPropertyAsNumber("/", 9);

                _skin.Swf.Width = tWidth;
                _skin.Swf.Height = tHeight;

                _background.Width = tWidth;
                _background.Height = tHeight;

                Width = _background.Width;
                Height = _background.Height;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                Width = 50;
                Height = 50;
            }
        }
    }
}
