/*
 * Cuts a source image into a three-by-three grid of sections at the given cut lines, then renders
 * them into a cached bitmap of the requested Size. The four corners are copied at their own pixel
 * size, while the edge and middle sections are stretched to fill the rest. The constructor cuts
 * the sections once. Setting Size, reading ScaledImage or calling Draw goes through refresh, which
 * rebuilds the cache only when it is missing or its size differs from Size. A null image leaves
 * every section null, so Draw does nothing and ScaledImage returns null.
 */
namespace Belnotro.UIComponents.View.CustomControls
{
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;

    public class Scale9Image : IScaleImage
    {
        Image TL, T, TR, L, M, R, BL, B, BR;
        public int Right, Left, Top, Bottom, MinWidth, MinHeight;
        public Image Image;

        public Scale9Image(Image i, int s9Left, int s9Right, int s9Top, int s9Bottom)
        {
            if (i == null)
                return;
            this.Image = i;

            // s9Right and s9Bottom are absolute coordinates of the right and bottom cut lines, not
            // widths; for a 30px-wide image with s9Left 5 and s9Right 25 the middle cell is 20
            // wide.
            Rectangle container = new Rectangle(s9Left, s9Top, s9Right - s9Left, s9Bottom - s9Top);

            // Set section sizes
            Left = s9Left;
            Top = s9Top;
            // Converts the cut lines into the width of the right column and height of the bottom
            // row: 30 - 25 = 5.
            Right = i.Width - s9Right;
            Bottom = i.Height - s9Bottom;

            // Image sections
            TL = GetSection(0, 0, Left, Top);
            TR = GetSection(s9Right, 0, Right, Top);
            T = GetSection(s9Left, 0, container.Width, Top);

            L = GetSection(0, s9Top, Left, container.Height);
            M = GetSection(s9Left, s9Top, container.Width, container.Height);
            R = GetSection(s9Right, s9Top, Right, container.Height);

            BL = GetSection(0, s9Bottom, Left, Bottom);
            B = GetSection(s9Left, s9Bottom, container.Width, Bottom);
            BR = GetSection(s9Right, s9Bottom, Right, Bottom);

            // Minimum dimensions
            MinWidth = s9Left + s9Right;
            // The combined height of the top and bottom rows; refresh subtracts it from the target
            // height to get the stretched middle height.
            MinHeight = BR.Height + TL.Height;
        }

        /// <summary>
        /// Holds the last rendered bitmap; refresh disposes the old one before replacing it.
        /// </summary>
        System.Drawing.Bitmap _cache;

        public Image ScaledImage
        {
            get
            {
                // Builds lazily on first read, at the default 100x100 size if Size was never set.
                if (_cache == null)
                    refresh();
                
                return _cache;
            }
        }

        Size _size = new Size(100, 100);
        public Size Size
        {
            get
            {
                return this._size;
            }
            set
            {
                this._size = value;
                refresh();
            }
        }

        private void refresh()
        {
            // Skips the rebuild when there are no sections or the cache already matches Size, so
            // repeated Draw calls reuse the same bitmap.
            if (this.TL != null && (_cache == null || _cache.Size != this.Size))
            {
                int w = this.Size.Width;
                int h = this.Size.Height;

                if (_cache != null)
                    _cache.Dispose();

                this._cache = new System.Drawing.Bitmap(w, h);
                Graphics graphics = Graphics.FromImage(_cache);

                int leftWidth = this.TL.Width;
                int topHeight = this.TL.Height;

                // With Size 100x50, 5px side columns and 4px top and bottom rows: rightX is 95,
                // bottomY is 46, middleWidth is 90 and middleHeight is 42.
                int rightX = w - this.TR.Width;
                int bottomY = h - this.BR.Height;

                int middleWidth = w - (TL.Width + TR.Width);
                int middleHeight = h - this.MinHeight;

                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
                ImageAttributes wrapMode = new ImageAttributes();
                // TileFlipXY makes scaling sample mirrored section pixels at the section borders
                // instead of blending in blank space beyond them.
                wrapMode.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);

                // The order of these calls is specific to z-depth (last to first)
                graphics.DrawImage(T, new Rectangle(leftWidth, 0, middleWidth, T.Height), 0, 0, T.Width, T.Height, GraphicsUnit.Pixel, wrapMode);
                graphics.DrawImage(M, new Rectangle(leftWidth, topHeight, middleWidth, middleHeight), 0, 0, M.Width, M.Height, GraphicsUnit.Pixel, wrapMode);
                graphics.DrawImage(B, new Rectangle(leftWidth, bottomY, middleWidth, B.Height), 0, 0, B.Width, B.Height, GraphicsUnit.Pixel, wrapMode);

                graphics.DrawImage(L, new Rectangle(0, topHeight, L.Width, middleHeight), 0, 0, L.Width, L.Height, GraphicsUnit.Pixel, wrapMode);
                graphics.DrawImage(R, new Rectangle(rightX, topHeight, R.Width, middleHeight), 0, 0, R.Width, R.Height, GraphicsUnit.Pixel, wrapMode);

                // Corners go last and unscaled, so they keep their exact pixels and cover any
                // overlap from the stretched strips.
                graphics.DrawImageUnscaled(TL, 0, 0);
                graphics.DrawImageUnscaled(TR, rightX, 0);
                graphics.DrawImageUnscaled(BL, 0, bottomY);
                graphics.DrawImageUnscaled(BR, rightX, bottomY);
            }
        }

        public void Draw(Graphics graphics)
        {
            if (this.TL == null)
                return;

            refresh();

            // The cache is painted at the origin of the given Graphics with no scaling, so it
            // covers exactly Size.
            graphics.DrawImageUnscaled(this._cache, 0, 0);
        }

        /// <summary>
        /// Used to produce a subimage within our image
        /// </summary>
        Image GetSection(int x, int y, int width, int height)
        {
            Bitmap bitmap = new Bitmap(width, height);
            Graphics gr = Graphics.FromImage(bitmap);

            gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;

            // Draw
            gr.DrawImageUnscaled(this.Image, -x, -y);

            return bitmap;
        }
    }
}
