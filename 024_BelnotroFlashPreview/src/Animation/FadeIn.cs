/*
 * Draws one step of a grow-and-fade entrance: the original is scaled from a reduced rectangle up
 * to full size at the origin while its opacity rises. The base Animation passes elapsed
 * milliseconds, clamped to the length, as frame.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace Belnotro.FlashPreview.Animation
{
    public class FadeIn : Belnotro.FlashPreview.Animation.Animation
    {
        private int m_width;
        private int m_height;
        private int m_x;
        private int m_y;

        public FadeIn(Bitmap bitmap, double percent, int x, int y)
            : base(bitmap)
        {
            m_width = (int)(bitmap.Width * percent);
            m_height = (int)(bitmap.Height * percent);
            m_x = x;
            m_y = y;
        }

        /// <summary>
        /// Centres the starting rectangle: with a 200-pixel width and percent 0.5, m_width is 100
        /// and m_x is 50.
        /// </summary>
        public FadeIn(Bitmap bitmap, double percent)
            : base(bitmap)
        {
            m_width = (int)(bitmap.Width * percent);
            m_height = (int)(bitmap.Height * percent);
            m_x = (bitmap.Width - m_width) / 2;
            m_y = (bitmap.Height - m_height) / 2;
        }

        protected override bool DrawFrame(Graphics g, int frame, int totalFrames)
        {
            // At half the length in that example, width is 100 + 100/2 = 150 and x is 50 - 25 =
            // 25.
            int width = m_width + ((Original.Width - m_width) * frame / totalFrames);
            int height = m_height + ((Original.Height - m_height) * frame / totalFrames);

            int x = m_x + (-m_x * frame / totalFrames);
            int y = m_y + (-m_y * frame / totalFrames);

            // Rises linearly from 0.5 to 1; the next line reduces to alpha squared, so opacity
            // goes from 0.25 to 1.
            float alpha = 0.5f + (frame * 1f / (totalFrames * 2));
            alpha = 3 * alpha * alpha - 2 * alpha * alpha;

            ImageAttributes ia = new ImageAttributes();
            
            #region FadeInUsingMatrix
            float[][] colorMatrixItems ={
                                            new float[5]{ 1.0f,  0,  0, 0, 0},
                                            new float[5]{ 0,  1.0f,  0, 0, 0},
                                            new float[5]{ 0,  0,  1.0f, 0, 0},
                                            new float[5]{ 0,  0,  0, alpha, 0},
                                            new float[5]{ 0,  0,  0, 0, 1}
                                        };
               
            ColorMatrix colorMatrix = new ColorMatrix(colorMatrixItems);

            // Without a background the matrix is not applied and the opacity is left in Alpha for
            // the caller.
            if(this.Background != null)
            {
                //  set the color matrix
                ia.SetColorMatrix(colorMatrix);
            }
            else
            {
                this.Alpha = (byte)(alpha*255) ;
            }
            #endregion FadeInUsingMatrix
            
     

            g.DrawImage(Original, new Rectangle(x, y, width, height), 0, 0, Original.Width, Original.Height, GraphicsUnit.Pixel,ia);

            return true;
        }
    }
}
