/*
 * Splits a source image into a 3×3 grid from the margins in a Scale9 and paints it at any size:
 * the constructor cuts the nine pieces once, and Draw stretches the four edges and the middle to
 * fill the space between the corners, which keep their pixel size. Each result is rendered into a
 * cached bitmap that is rebuilt only when the requested size changes, then copied to the target
 * Graphics at its origin.
 */
using System;
using Belnotro.ThemeEditor.Model;
using System.Resources;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Imaging;

namespace Belnotro.ThemeEditor.Controls
{
    public class Scale9Display
    {
        /// <summary>
        /// The nine pieces cut by the constructor: four corners, four edges and the middle, all
        /// null if the constructor received a null argument.
        /// </summary>
        private Image TL;
        private Image T;
        private Image TR;
        private Image L;
        private Image M;
        private Image R;
        private Image BL;
        private Image B;
        private Image BR;
        /// <summary>
        /// Left and Top are copied from the Scale9; Right and Bottom are distances inward from the
        /// image's right and bottom edges, clamped to at least 1.
        /// </summary>
        public int Right = 0;
        public int Left = 0;
        public int Top = 0;
        public int Bottom = 0;
        /// <summary>
        /// The smallest size that holds the corners; Draw stretches the edges and middle over
        /// whatever exceeds it.
        /// </summary>
        public int MinWidth = 0;
        public int MinHeight = 0;
        public Image Image = null;

        private Scale9 _scale9 = null;
        /// <summary>
        /// The last rendering, reused while Draw is called again with the same width and height.
        /// </summary>
        private Bitmap _cache = null;
        public InterpolationMode InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
    
        public Scale9Display(Image i, Scale9 scale9)
        {
            if ((i == null) || (scale9 == null))
            {
                return;
            }
            
            Image = i;
            _scale9 = scale9;
            
            // Scale9.Right and Scale9.Bottom are coordinates of the centre's far edges, not
            // margins: for a 100×60 image with Left 10, Top 5, Right 90, Bottom 50, the centre is
            // 80×45 and the right and bottom margins are both 10.
            Rectangle scaleCenter = new Rectangle(scale9.Left, scale9.Top, scale9.Right - scale9.Left, scale9.Bottom - scale9.Top);
            this.Left = scale9.Left;
            this.Top = scale9.Top;
            this.Right = Math.Max(i.Width - scale9.Right, 1);
            this.Bottom = Math.Max(i.Height - scale9.Bottom, 1);
            
            // Each GetSection call reads the Image field, so it has to be assigned before these
            // calls.
            TL = GetSection(0, 0, Left, Top);
            TR = GetSection(scale9.Right, 0, Right, Top);
            T = GetSection(scale9.Left, 0, scaleCenter.Width, Top);
            L = GetSection(0, scale9.Top, Left, scaleCenter.Height);
            M = GetSection(scale9.Left, scale9.Top, scaleCenter.Width, scaleCenter.Height);
            R = GetSection(scale9.Right, scale9.Top, Right, scaleCenter.Height);
            BL = GetSection(0, scale9.Bottom, Left, Bottom);
            B = GetSection(scale9.Left, scale9.Bottom, scaleCenter.Width, Bottom);
            BR = GetSection(scale9.Right, scale9.Bottom, Right, Bottom);
         
            // With the example above, MinWidth is 10 + 10 = 20 and MinHeight is 10 + 5 = 15.
            MinWidth = BR.Width + TL.Width;
            MinHeight = BR.Height + TL.Height;
        }

        public void Draw(System.Drawing.Graphics graphics, int width, int height)
        {
            // A null TL means the constructor returned early, so there is nothing to draw.
            if (TL == null)
            {
                return;
            }

            if ((_cache == null) || ((_cache.Width != width) || (_cache.Height != height)))
            {
                if (_cache != null)
                {
                    _cache.Dispose();
                }

                _cache = new Bitmap(width, height);
                Graphics g = Graphics.FromImage(_cache);

                int tlWidth = TL.Width;
                int tlHeight = TL.Height;
                // Drawing the 100×60 example at 200×100 puts the right column at x 190 and the
                // bottom row at y 90, and stretches the edges over 180 by 85 pixels.
                int xOffset = width - TR.Width;
                int yOffset = height - BR.Height;
                int scaleWidth = (width - MinWidth);
                int scaleHeight = (height - MinHeight);

                g.InterpolationMode = this.InterpolationMode;
                
                ImageAttributes ia = new ImageAttributes();
                // TileFlipXY makes the stretched pieces sample mirrored pixels at their borders
                // instead of blending with empty space beyond them.
                ia.SetWrapMode(WrapMode.TileFlipXY);
                g.DrawImage(T, new Rectangle(tlWidth, 0, scaleWidth, T.Height), 0, 0, T.Width, T.Height, GraphicsUnit.Pixel, ia);
                g.DrawImage(M, new Rectangle(tlWidth, tlHeight, scaleWidth, scaleHeight), 0, 0, M.Width, M.Height, GraphicsUnit.Pixel, ia);
                g.DrawImage(B, new Rectangle(tlWidth, yOffset, scaleWidth, B.Height), 0, 0, B.Width, B.Height, GraphicsUnit.Pixel, ia);
                g.DrawImage(L, new Rectangle(0, tlHeight, L.Width, scaleHeight), 0, 0,  L.Width, L.Height, GraphicsUnit.Pixel, ia);
                g.DrawImage(R, new Rectangle(xOffset, tlHeight, R.Width, scaleHeight), 0, 0, R.Width, R.Height, GraphicsUnit.Pixel, ia);

                // The corners are drawn last so they sit over any edge pixels that spill into
                // their area.
                g.DrawImageUnscaled(TL, 0, 0);
                g.DrawImageUnscaled(TR, xOffset, 0);
                g.DrawImageUnscaled(BL, 0, yOffset);
                g.DrawImageUnscaled(BR, xOffset, yOffset);
            }

            graphics.DrawImageUnscaled(_cache, 0, 0);
        }

        /// <summary>
        /// Returns a bitmap of the given size holding the part of Image whose top-left is at (x,
        /// y); a zero size becomes 1.
        /// </summary>
        private Image GetSection(int x, int y, int width, int height)
        {
            // Width and height are kept at least 1, since a Bitmap cannot have zero width or height.
            Bitmap bitmap = new Bitmap(Math.Max(width, 1), Math.Max(height, 1));
            Graphics g = Graphics.FromImage(bitmap);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            // Drawing the whole image shifted by (-x, -y) leaves only the wanted region inside the
            // bitmap's bounds, at its original pixel size.
            g.DrawImage(Image, -x, -y, Image.Width, Image.Height);
            return bitmap;
        }
    }
}
