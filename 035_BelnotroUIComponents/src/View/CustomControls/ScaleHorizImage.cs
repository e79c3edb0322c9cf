/*
 * Scales a horizontal image to any width without scaling its height. The image is cut into five
 * vertical strips: three are kept at their own width and two are stretched to fill the gaps
 * between them. The strips are cut once in the constructor. Refresh composes them into a cached
 * bitmap at the current Size and rebuilds it only when Size changes, and both Draw and ScaledImage
 * read that cache.
 */
using System.Resources;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Belnotro.UIComponents.View.CustomControls
{
    public class ScaleHorizImage : IScaleImage
    {
        private Image fixedLeft, fixedMiddle, fixedRight, stretchLeftMiddle, stretchRightMiddle;
        public int leftFixedWidth, middleFixedWidth, rightFixedWidth;
        public int MinWidth;
        public ScaleHorizImage(Image origImage, int leftFixedWidth, int middleFixedWidth, int rightFixedWidth)
        {
            // With a null image the constructor returns before storing widths or cutting strips.
            if (origImage == null)
                return;
            this.leftFixedWidth = leftFixedWidth;
            this.middleFixedWidth = middleFixedWidth;
            this.rightFixedWidth = rightFixedWidth;

            // The fixed middle strip is centred in the source. For a 100-pixel image with widths
            // 10, 20 and 10, leftMiddleX is 40, middleRightX 60 and rightX 90, giving strips 0-9,
            // 10-39, 40-59, 60-89 and 90-99.
            int leftMiddleX = (origImage.Width - middleFixedWidth) / 2;
            int middleRightX = leftMiddleX + middleFixedWidth;
            int rightX = origImage.Width - rightFixedWidth;
            fixedLeft = GetSection(origImage, 0, leftFixedWidth - 1);
            stretchLeftMiddle = GetSection(origImage, leftFixedWidth, leftMiddleX - 1);
            fixedMiddle = GetSection(origImage, leftMiddleX, middleRightX - 1);
            stretchRightMiddle = GetSection(origImage, middleRightX, rightX - 1);
            fixedRight = GetSection(origImage, rightX, origImage.Width - 1);

            // don't scale height
            MinWidth = leftFixedWidth + middleFixedWidth + rightFixedWidth;
        }
        #region IScaleImage Members
        Bitmap _cache;
        public Image ScaledImage
        {
            get
            {
                if (_cache == null)
                    Refresh();
                return _cache;
            }
        }
        Size _size = new Size(100, 32);
        public Size Size
        {
            get
            {
                return _size;
            }
            set
            {
                _size = value;
                Refresh();
            }
        }
        void Refresh()
        {
            // The bitmap is rebuilt only when missing or of a different size, so repeated Draw
            // calls reuse it.
            if (_cache == null || _cache.Size != Size)
            {
                Size size = Size;
                int width = size.Width, height = size.Height;
                if (_cache != null)
                    _cache.Dispose();
                // this steps fixes a rendering bug with .net (http://support.microsoft.com/?scid=kb%3Ben-us%3B820590&x=11&y=15)
                _cache = new System.Drawing.Bitmap(width, height);
                Graphics graphics = Graphics.FromImage(_cache);
                graphics.SmoothingMode = SmoothingMode.None;
                // The same centring applies at the target width. At width 200 with widths 10, 20
                // and 10, the middle sits at 90 and the right part at 190, and each stretched part
                // is 80 pixels wide, the right one starting at 110.
                int fixedLeftMiddleX = ((width - this.middleFixedWidth) / 2);
                int fixedMiddleRightX = width - this.rightFixedWidth;
                // Each stretched part fills the gap between its fixed neighbours, so the parts
                // meet the centred middle without a gap or an overlap.
                int leftStretchWidth = fixedLeftMiddleX - this.leftFixedWidth;
                int rightStretchWidth = fixedMiddleRightX - fixedLeftMiddleX - this.middleFixedWidth;

                ImageAttributes tiledMiddle = new ImageAttributes();
                // The wrap mode sets how pixels past a strip's edge are sampled while the strip is
                // stretched.
                tiledMiddle.SetWrapMode(WrapMode.TileFlipXY);
                graphics.DrawImage(stretchLeftMiddle, new Rectangle(this.leftFixedWidth, 0, leftStretchWidth, stretchLeftMiddle.Height), 0, 0, stretchLeftMiddle.Width, stretchLeftMiddle.Height, GraphicsUnit.Pixel, tiledMiddle);
                graphics.DrawImage(stretchRightMiddle, new Rectangle(fixedMiddleRightX - rightStretchWidth, 0, rightStretchWidth, stretchRightMiddle.Height), 0, 0, stretchRightMiddle.Width, stretchRightMiddle.Height, GraphicsUnit.Pixel, tiledMiddle);
                // Fixed parts are drawn after the stretched ones, so they cover any overlap at the
                // seams.
                graphics.DrawImageUnscaled(fixedLeft, 0, 0);
                graphics.DrawImageUnscaled(fixedMiddle, fixedLeftMiddleX, 0);
                graphics.DrawImageUnscaled(fixedRight, fixedMiddleRightX, 0);
            }
        }

        public void Draw(Graphics graphics)
        {
            Refresh();
            graphics.DrawImageUnscaled(_cache, 0, 0);
        }
        #endregion
        Image GetSection(Image origImage, int leftX, int rightX)
        {
            // Both ends are inclusive, so the strip is rightX - leftX + 1 pixels wide and keeps
            // the source height; drawing the source shifted left by leftX puts column leftX at the
            // strip's x = 0.
            Bitmap section = new Bitmap(rightX - leftX + 1, origImage.Height);
            Graphics graphics = Graphics.FromImage(section);
            // this steps fixes a rendering bug with .net (http://support.microsoft.com/?scid=kb%3Ben-us%3B820590&x=11&y=15)
            graphics.SmoothingMode = SmoothingMode.None;
            graphics.DrawImageUnscaled(origImage, -leftX, 0);
            return section;
        }
    }
}
