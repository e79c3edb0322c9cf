/*
 * Base for animations that hold a second bitmap, Final, besides the original; the buffers default
 * to zero and size the frame in Animation.
 */
using System.Drawing;

namespace Belnotro.FlashPreview.Animation
{
    public abstract class TransformAnimation : Animation
    {
        protected Bitmap Final;

        public TransformAnimation(Bitmap original, Bitmap final)
            : this(original, final, 0, 0)
        {
        }

        public TransformAnimation(Bitmap original, Bitmap final, double xBuffer, double yBuffer)
            : base(original, xBuffer, yBuffer)
        {
            Final = final;
        }
    }
}
