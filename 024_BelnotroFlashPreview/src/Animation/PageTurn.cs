using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Belnotro.FlashPreview.Animation
{
    /// <summary>
    /// Turns the last picture of the previous page (final) over like a sheet of paper, uncovering
    /// the first picture of the next page (original). The sheet is folded along a line that moves
    /// from the lifted edge across the picture; the folded-over part shows the back of the sheet,
    /// the turned part mirrored and shaded.
    /// </summary>
    public class PageTurn : TransformAnimation
    {
        /// <summary>The way the sheet moves, in the order of the values callers pass (0 to 3).</summary>
        private enum Direction { Left, Right, Up, Down }

        private Direction m_direction;

        /// <summary>
        /// direction is any enumeration value 0 to 3: Left, Right, Up or Down.
        /// </summary>
        public PageTurn(Bitmap first, Bitmap end, Enum direction)
            : base(first, end)
        {
            m_direction = (Direction)Convert.ToInt32(direction);
        }

        protected override bool DrawFrame(Graphics g, int frame, int totalFrames)
        {
            int width = Original.Width;
            int height = Original.Height;
            bool horizontal = m_direction == Direction.Left || m_direction == Direction.Right;
            int size = horizontal ? width : height;
            // How far the fold line has moved from the lifted edge: nothing at frame 0, the whole
            // picture at the last frame.
            int turned = totalFrames > 0 ? (int)((long)size * Math.Min(frame, totalFrames) / totalFrames) : size;
            int rest = size - turned;

            Rectangle uncovered, covered, flap;
            switch (m_direction)
            {
                case Direction.Left:
                    // Lifted at the right edge; the fold moves to the left.
                    uncovered = new Rectangle(rest, 0, turned, height);
                    covered = new Rectangle(0, 0, rest, height);
                    flap = new Rectangle(rest - turned, 0, turned, height);
                    break;
                case Direction.Right:
                    uncovered = new Rectangle(0, 0, turned, height);
                    covered = new Rectangle(turned, 0, rest, height);
                    flap = new Rectangle(turned, 0, turned, height);
                    break;
                case Direction.Up:
                    // Lifted at the bottom edge; the fold moves up.
                    uncovered = new Rectangle(0, rest, width, turned);
                    covered = new Rectangle(0, 0, width, rest);
                    flap = new Rectangle(0, rest - turned, width, turned);
                    break;
                default:
                    uncovered = new Rectangle(0, 0, width, turned);
                    covered = new Rectangle(0, turned, width, rest);
                    flap = new Rectangle(0, turned, width, turned);
                    break;
            }

            Draw(g, Original, uncovered, uncovered, RotateFlipType.RotateNoneFlipNone, null);
            Draw(g, Final, covered, covered, RotateFlipType.RotateNoneFlipNone, null);

            // The back of the turned part lies mirrored across the fold, a little darker.
            using (ImageAttributes shade = new ImageAttributes())
            {
                shade.SetColorMatrix(new ColorMatrix(new float[][] {
                    new float[] { 0.8f, 0, 0, 0, 0 },
                    new float[] { 0, 0.8f, 0, 0, 0 },
                    new float[] { 0, 0, 0.8f, 0, 0 },
                    new float[] { 0, 0, 0, 1, 0 },
                    new float[] { 0, 0, 0, 0, 1 } }));
                Draw(g, Final, uncovered, flap, horizontal ? RotateFlipType.RotateNoneFlipX : RotateFlipType.RotateNoneFlipY, shade);
            }
            return true;
        }

        /// <summary>Draws the source part of image into destination, flipped as asked.</summary>
        private static void Draw(Graphics g, Bitmap image, Rectangle source, Rectangle destination, RotateFlipType flip, ImageAttributes attributes)
        {
            if (source.Width > 0 && source.Height > 0)
            {
                using (Bitmap part = image.Clone(source, image.PixelFormat))
                {
                    part.RotateFlip(flip);
                    g.DrawImage(part, destination, 0, 0, part.Width, part.Height, GraphicsUnit.Pixel, attributes);
                }
            }
        }
    }
}
