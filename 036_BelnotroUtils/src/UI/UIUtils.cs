/*
 * Static WinForms helpers for aspect-preserving image scaling, solid-colour checks, proportional
 * rectangle scaling, and conversions between Color and integer or hex forms. Every member is
 * independent, and no state is shared between calls.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Belnotro.Utils.UI
{
	public class UIUtils
	{
		

		/// <summary>
		/// Fits the image to maxHeight first and then to maxWidth, keeping the aspect ratio,
		/// truncating, and never enlarging. Example: 1000 wide by 500 high with max 200 high and
		/// 300 wide gives 400x200 after the height step, then 300x150.
		/// </summary>
		public static Bitmap ScaleImage(Bitmap image, int maxHeight, int maxWidth)
		{
			int newHeight = image.Height;
			int newWidth = image.Width;
			double resizeFactor;

			if (newHeight > maxHeight)
			{

				resizeFactor = (double)maxHeight / (double)newHeight;

				newHeight = maxHeight;
				newWidth = (int)((double)newWidth * resizeFactor);

			}
			if (newWidth > maxWidth)
			{
				resizeFactor = (double)maxWidth / (double)newWidth;
				newWidth = maxWidth;
				newHeight = (int)((double)newHeight * resizeFactor);
			}

			// A new bitmap is returned even when no scaling was needed, and the caller owns it.
			Bitmap resizedBitmap = new Bitmap(image, newWidth, newHeight);

			

			return resizedBitmap;
			
		}
		
		public static bool DesignMode
		{
			get
			{
				return false;
			}



		}


		/// <summary>
		/// The top-left pixel is the reference colour; an image with no pixels makes GetPixel(0,0)
		/// throw.
		/// </summary>
		public static bool IsSolidColorBitmap(Bitmap image)
		{
			if (image == null)
				return false;

			return IsSolidColorBitmap(image, image.GetPixel(0, 0));
		}

		public static bool IsSolidColorBitmap(Bitmap image, Color color)
		{
			if (image == null)
				return false;

			// Compares packed ARGB values, so equal RGB with different alpha counts as different,
			// and returns false at the first mismatch.
			for (int x = 0; x < image.Width; x++)
				for (int y = 0; y < image.Height; y++)
				{
					
					if (image.GetPixel(x, y).ToArgb() != color.ToArgb())
						return false;
				}
			return true;

		}

		
		/// <summary>
		/// Positions a rectangle based on a percentage.
		/// </summary>
		/// <param name="orgRectangle">Rectangle to position</param>
		/// <param name="scalePercent">percetage of original size and position</param>
		public static Rectangle ScaleAndPosition(Rectangle orgRectangle, double scalePercent)
		{
			// Position and size are scaled alike and rounded to integers; a factor of 0 or less,
			// exactly 1, or an empty rectangle returns the input. Example: (10,20,30,40) at 0.5
			// gives (5,10,15,20).
			if (scalePercent > 0 && scalePercent != 1 && !orgRectangle.IsEmpty)
				return new Rectangle(Convert.ToInt32(Math.Round(orgRectangle.X * scalePercent)),
											Convert.ToInt32(Math.Round(orgRectangle.Y * scalePercent)),
											Convert.ToInt32(Math.Round(orgRectangle.Width * scalePercent)),
											Convert.ToInt32(Math.Round(orgRectangle.Height * scalePercent)));
			return orgRectangle;
		}
		
		
		public static RectangleF ScaleAndPosition(RectangleF orgRectangle, float scalePercent)
		{
			// Values are still rounded to whole numbers: X of 3 at 0.5 gives 2, not 1.5.
			if (scalePercent > 0 && scalePercent != 1 && !orgRectangle.IsEmpty)
				return new RectangleF(Convert.ToSingle(Math.Round(orgRectangle.X * scalePercent)),
											Convert.ToSingle(Math.Round(orgRectangle.Y * scalePercent)),
											Convert.ToSingle(Math.Round(orgRectangle.Width * scalePercent)),
											Convert.ToSingle(Math.Round(orgRectangle.Height * scalePercent)));
			return orgRectangle;
		}
		

		/// <summary>
		/// Reads the low byte as red, the next as green and the third as blue, which is the Win32
		/// COLORREF layout; the top byte is ignored and alpha is 255. Example: 0x000000FF gives
		/// pure red.
		/// </summary>
		public static Color ColorFromRGB(int rgb)

		{
			byte b = (byte)((rgb & 0x000000FFL));
			byte g = (byte)((rgb & 0x0000FF00L) >> 8);
			byte r = (byte)((rgb & 0x00FF0000L) >> 16);

			return Color.FromArgb(b, g, r);
		}



		/// <summary>
		/// Formats the ARGB value as eight hex digits and drops the alpha pair, so opaque red gives
		/// FF0000.
		/// </summary>
		public static string ColorToHex(Color color)
		{
			return String.Format("{0:X8}", color.ToArgb()).Substring(2);
		}

		/// <summary>
		/// Adds # and parses it, so ColorToHex output comes back as an opaque colour.
		/// </summary>
		public static Color ColorFromHex(string hex)
		{
			return System.Drawing.ColorTranslator.FromHtml("#" + hex);
		}

	}
}
