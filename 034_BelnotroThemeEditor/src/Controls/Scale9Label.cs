using System;
using System.Drawing;
using System.Windows.Forms;
using Belnotro.ThemeEditor.Model;

namespace Belnotro.ThemeEditor.Controls
{
    /// <summary>
    /// A label drawn over an image: laid out by SizeMode, or, when Scale9Mode is on and a Scale9
    /// is set, drawn nine-slice at the label's size (as Scale9View does).
    /// </summary>
    public class Scale9Label : Label
    {
        Image buttonImage;
        Scale9 scale9;
        bool scale9Mode;
        Scale9Display scale9Display;

        public Scale9Label()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
            // Measured the way it is drawn: under Mono, a bordered auto-sized label measured with
            // TextRenderer comes out shorter than a line and then draws no text at all.
            UseCompatibleTextRendering = true;
        }

        public Image ButtonImage
        {
            get { return buttonImage; }
            set
            {
                buttonImage = value;
                generateScale();
            }
        }

        public Scale9 Scale9
        {
            get { return scale9; }
            set
            {
                scale9 = value;
                generateScale();
            }
        }

        public bool Scale9Mode
        {
            get { return scale9Mode; }
            set
            {
                scale9Mode = value;
                generateScale();
            }
        }

        ImageLayout sizeMode = ImageLayout.Tile;
        public ImageLayout SizeMode
        {
            get { return sizeMode; }
            set
            {
                sizeMode = value;
                Invalidate();
            }
        }

        bool drawScale9
        {
            get { return scale9Mode && scale9 != null && buttonImage != null; }
        }

        private void generateScale()
        {
            // The image is drawn in OnPaintBackground in either mode: under Mono a label's
            // BackgroundImage is left out when it paints on screen.
            scale9Display = drawScale9 ? new Scale9Display(buttonImage, scale9) : null;

            if (AutoSize)
                Size = GetPreferredSize(Size.Empty);
            Invalidate();
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            Size size = base.GetPreferredSize(proposedSize);
            // A plain image is shown whole; a nine-slice image needs at least its corners.
            if (buttonImage != null && !drawScale9)
            {
                size = new Size(Math.Max(size.Width, buttonImage.Width), Math.Max(size.Height, buttonImage.Height));
            }
            else if (scale9Display != null)
            {
                size = new Size(Math.Max(size.Width + scale9Display.MinWidth, scale9Display.MinWidth),
                                Math.Max(size.Height, scale9Display.MinHeight));
            }
            return size;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (Width <= 0 || Height <= 0)
                return;
            if (scale9Display != null)
            {
                scale9Display.Draw(e.Graphics, Width, Height);
                return;
            }
            if (buttonImage == null)
                return;

            Rectangle area = ClientRectangle;
            switch (sizeMode)
            {
                case ImageLayout.Tile:
                    using (TextureBrush brush = new TextureBrush(buttonImage))
                        e.Graphics.FillRectangle(brush, area);
                    break;
                case ImageLayout.Stretch:
                    e.Graphics.DrawImage(buttonImage, area);
                    break;
                case ImageLayout.Center:
                    e.Graphics.DrawImage(buttonImage, (area.Width - buttonImage.Width) / 2, (area.Height - buttonImage.Height) / 2, buttonImage.Width, buttonImage.Height);
                    break;
                case ImageLayout.Zoom:
                    float ratio = Math.Min((float)area.Width / buttonImage.Width, (float)area.Height / buttonImage.Height);
                    int w = (int)(buttonImage.Width * ratio);
                    int h = (int)(buttonImage.Height * ratio);
                    e.Graphics.DrawImage(buttonImage, (area.Width - w) / 2, (area.Height - h) / 2, w, h);
                    break;
                default:
                    e.Graphics.DrawImage(buttonImage, 0, 0, buttonImage.Width, buttonImage.Height);
                    break;
            }
        }
    }
}
