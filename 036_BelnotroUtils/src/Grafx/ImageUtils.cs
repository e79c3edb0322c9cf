/*
 * Converts GDI+ bitmaps to and from byte arrays: decoding, optional resize with JPEG re-encoding,
 * and alpha detection. SplitTransparency separates a 32-bit image into a JPEG colour stream and an
 * 8bpp grayscale PNG alpha mask, and MergeTransparency recombines those two arrays into a 32bpp
 * ARGB bitmap, so the two work as a pair. A grayscale palette is built once and kept in a static
 * field that every split reuses. Pixel access goes through LockBits and unsafe pointers, and each
 * lock is released before the bitmap is saved or disposed.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Drawing.Drawing2D;
using Belnotro.Utils.UI;

namespace Belnotro.Utils.Grafx
{
	public class ImageUtils
	{
		/// <summary>
		/// Grayscale palette for the alpha mask, created on the first SplitTransparency call and
		/// reused after that.
		/// </summary>
		private static ColorPalette _grayscale = null;

		/// <summary>
		/// P/Invoke declaration of GDI's BitBlt, which copies a pixel rectangle between device
		/// contexts using the raster operation dwRop.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		public static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest,
		int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);

		/// <summary>
		/// Returns null for null input, otherwise the bitmap decoded from the bytes.
		/// </summary>
		public static Bitmap GetBitmap(byte[] b)
		{
			if (b == null)
				return null;
			
			MemoryStream stream = new MemoryStream(b, true);
			stream.Write(b, 0, b.Length);
			// Rewinds, because the write left the position at the end and decoding must start at
			// byte 0.
			stream.Position = 0;
			// Image.FromStream needs its stream open for the image's lifetime, so the stream is
			// not disposed here.
			return (Bitmap)Image.FromStream(stream);

		}


		/// <summary>
		/// Returns encoded bytes of b, scaled by resizeFactor only when it is positive and not 1,
		/// and JPEG-encoded when quality is 0 to 100 and HasAlpha is false; otherwise the source's
		/// own format is used. Example: 800x600 at 0.5 gives 400x300 JPEG bytes, while a factor of
		/// 0 or -2 keeps 800x600.
		/// </summary>
		public static byte[] OptimizeBitmap(Bitmap b, double resizeFactor, int quality)
		{

			Bitmap bm;
			bool doResize = resizeFactor != 1 && resizeFactor > 0;

			if (doResize)
			{

				// Sizes are floored, so 333x333 at 0.5 becomes 166x166; a tiny factor can give 0
				// width, and the Bitmap constructor then throws.
				bm = new Bitmap((int)Math.Floor((double)b.Width * resizeFactor),
							(int)Math.Floor((double)b.Height * resizeFactor), b.PixelFormat);
				using (Graphics gfx = Graphics.FromImage(bm))
				{
					// SourceCopy overwrites instead of blending, and the high-quality settings
					// give bicubic resampling with half-pixel offsets.
					gfx.CompositingMode = CompositingMode.SourceCopy;
					gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;
					gfx.PixelOffsetMode = PixelOffsetMode.Half;
					gfx.SmoothingMode = SmoothingMode.HighQuality;
					// SetNoOp turns off colour adjustment for this draw.
					ImageAttributes imageAttributes = new ImageAttributes();
					imageAttributes.SetNoOp();
					gfx.DrawImage(b, new Rectangle(0, 0, bm.Width, bm.Height), 0, 0, b.Width, b.Height, GraphicsUnit.Pixel, imageAttributes);
				}
			}
			else
				bm = b;

			

			byte[] returnBytes;
			using (MemoryStream memImageStream = new MemoryStream())
			{
				
				// JPEG stores no alpha, so images with real transparency, or a quality outside 0
				// to 100, keep the source format.
				if (quality >= 0 && quality <= 100 && !HasAlpha(bm))
				{

					ImageCodecInfo[] info = ImageCodecInfo.GetImageEncoders();
					ImageCodecInfo encoding = null;
					// Takes the first encoder whose MIME type is image/jpeg; encoding stays null
					// if none matches.
					for (int x = 0; x < info.Length; x++)
					{
						if (info[x].MimeType == "image/jpeg")
						{
							encoding = info[x];
							break;
						}
					}

					// The Quality parameter is passed as a long, the type this encoder parameter
					// takes.
					EncoderParameter myEncoderParameter = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
					EncoderParameters myEncoderParameters = new EncoderParameters(1);
					myEncoderParameters.Param[0] = myEncoderParameter;
					bm.Save(memImageStream, encoding, myEncoderParameters);
				}
				else
				{
					// The format comes from the original b, since a resized bm is newly created
					// and carries no file format of its own.
					bm.Save(memImageStream, b.RawFormat);

				}

				// Only the resized copy is disposed; without a resize, bm is the caller's bitmap.
				if (doResize)
					bm.Dispose();
				returnBytes = memImageStream.ToArray();
				return returnBytes;
			}
			
		}

		/// <summary>
		/// Reports true as soon as a pixel of a 32bpp ARGB or PARGB bitmap has alpha below 240; any
		/// other pixel format returns false without scanning. Example: one pixel at alpha 239 gives
		/// true, and all pixels at 240 or more give false.
		/// </summary>
		public static unsafe bool HasAlpha(Bitmap b)
		{
			if (b.PixelFormat != PixelFormat.Format32bppArgb && b.PixelFormat != PixelFormat.Format32bppPArgb)
				return false;
			// Locked as 32bpp, each pixel is 4 bytes in B,G,R,A order, so alpha is at index 3 and
			// then every fourth byte.
			BitmapData bData = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppPArgb);
			byte* scan0 = (byte*)bData.Scan0;
			// The row stride of 32bpp data is width*4, so the pixels can be walked as one flat
			// run.
			int dataSize = b.Width * b.Height * 4;
			for (int i = 3; i < dataSize; i+=4)
			{
			if (scan0[i] < 240 )
				{
					// The bits are unlocked before the early return so the bitmap stays usable.
					b.UnlockBits(bData);
					return true;
				}
			}

			b.UnlockBits(bData);
			return false;
		}


		/// <summary>
		/// Forwards to the four-argument overload with 40 as the quality.
		/// </summary>
		public static bool SplitTransparency(Bitmap source, out byte[] image, out byte[] transparency)
		{
			return ImageUtils.SplitTransparency(source, 40, out image, out transparency);
		}

		/// <summary>
		/// Writes source's colour as JPEG bytes to image and its alpha as a grayscale PNG of the
		/// same size to transparency; MergeTransparency takes both back. The method returns true
		/// when it finishes.
		/// </summary>
		public static unsafe bool SplitTransparency(Bitmap source, int quality, out byte[] image, out byte[] transparency)
		{
			Bitmap imageBitmap = source;
			// The premultiplied 32bpp lock gives 4 bytes per pixel whatever source's format is,
			// with alpha at offset 3.
			BitmapData imageBmpData = imageBitmap.LockBits(new Rectangle(0, 0, imageBitmap.Width, imageBitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppPArgb);
			byte* imageScan0 = (byte*)imageBmpData.Scan0.ToPointer();
			Bitmap transparencyBitmap = new Bitmap(imageBitmap.Width, imageBitmap.Height, PixelFormat.Format8bppIndexed);
			BitmapData tBmpData = transparencyBitmap.LockBits(new Rectangle(0, 0, transparencyBitmap.Width, transparencyBitmap.Height), ImageLockMode.WriteOnly, transparencyBitmap.PixelFormat);
			byte* transparencyScan0 = (byte*)tBmpData.Scan0;

			// dataSize counts pixels, not bytes: 100x50 gives 5000 passes, which read source bytes
			// 3, 7, 11 and so on.
			int dataSize = imageBitmap.Width * imageBitmap.Height;

			for (int x = 0; x < dataSize; x++)
			{
				byte alpha = imageScan0[(x * 4) + 3];
				// The 8bpp mask rows may be padded, so each pixel is placed by row using the
				// mask's stride.
				transparencyScan0[(x / imageBitmap.Width) * tBmpData.Stride + (x % imageBitmap.Width)] = alpha;

			}

			// Both bitmaps are unlocked before the mask gets its palette and before either one is
			// saved.
			transparencyBitmap.UnlockBits(tBmpData);
			imageBitmap.UnlockBits(imageBmpData);




			if (_grayscale == null)
			{
				// Create grayscale palette first time used.
				Bitmap tempBitmap = new Bitmap(1, 1, PixelFormat.Format8bppIndexed);
				// ColorPalette has no public constructor, so one is taken from a temporary indexed
				// bitmap; the Palette getter returns a copy, which is why it is assigned back
				// below.
				_grayscale = tempBitmap.Palette;
				tempBitmap.Dispose();

				// Entry i becomes gray (i,i,i), so a mask byte of 128, meaning alpha 128, shows as
				// mid-gray.
				for (int index = 0; index < 255; index++)
				{
					_grayscale.Entries[index] = System.Drawing.Color.FromArgb(index, index, index);
				}
			}
			transparencyBitmap.Palette = _grayscale;
			ImageCodecInfo[] info = ImageCodecInfo.GetImageEncoders();
			ImageCodecInfo jpgEncoding = null;
			ImageCodecInfo pngEncoding = null;
			// Scans every encoder and keeps the last JPEG and PNG matches; either stays null if
			// not installed.
			for (int x = 0; x < info.Length; x++)
			{
				if (info[x].MimeType == "image/jpeg")
				{
					jpgEncoding = info[x];
				}
				if (info[x].MimeType == "image/png")
				{
					pngEncoding = info[x];
				}
			}

			EncoderParameter myEncoderParameter = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)70);
			EncoderParameters myEncoderParameters = new EncoderParameters(1);
			myEncoderParameters.Param[0] = myEncoderParameter;
			MemoryStream memStream = new MemoryStream();
			// PNG is lossless, so each alpha byte is stored exactly.
			transparencyBitmap.Save(memStream, pngEncoding, null);
			transparency = memStream.ToArray();
			memStream.Dispose();
			transparencyBitmap.Dispose();


			memStream = new MemoryStream();
			// The JPEG is saved from source itself, and JPEG keeps only the colour channels.
			source.Save(memStream, jpgEncoding, myEncoderParameters);
			image = memStream.ToArray();
			memStream.Dispose();


			return true;

		}

		/// <summary>
		/// Builds a new 32bpp ARGB bitmap: B, G and R come from the decoded image and alpha from
		/// the mask at the same pixel. A mask of a different size is first stretched bicubically,
		/// so a 200x100 image with a 100x50 mask uses a 200x100 mask. The caller owns the result.
		/// </summary>
		public static unsafe Bitmap MergeTransparency(byte[] image, byte[] transparency)
		{

			// This stream is not disposed while imageBitmap is in use, because GDI+ needs it open
			// for the bitmap's lifetime.
			MemoryStream memStream = new MemoryStream(image);
			Bitmap imageBitmap = new Bitmap(memStream);
			// The 24bpp lock gives 3 bytes per pixel in B,G,R order, whatever format was decoded.
			BitmapData imageBmpData = imageBitmap.LockBits(new Rectangle(0, 0, imageBitmap.Width, imageBitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
			Bitmap finalBitmap = new Bitmap(imageBitmap.Width, imageBitmap.Height, PixelFormat.Format32bppArgb);

			memStream = new MemoryStream(transparency);
			Bitmap transparencyBitmap = new Bitmap(memStream);
			// The mask is rescaled because the loop below reads it by the image's rows and
			// columns.
			if (transparencyBitmap.Size != finalBitmap.Size)
			{
				Bitmap resized = new Bitmap(finalBitmap.Width, finalBitmap.Height);
				Graphics g = Graphics.FromImage(resized);
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				g.DrawImage(transparencyBitmap, new Rectangle(0, 0, resized.Width, resized.Height));
				transparencyBitmap.Dispose();
				transparencyBitmap = resized;
			}

			// The mask is also read as 24bpp; for a mask written by SplitTransparency, the three
			// bytes of each pixel are equal gray levels.
			BitmapData tBmpData = transparencyBitmap.LockBits(new Rectangle(0, 0, transparencyBitmap.Width, transparencyBitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
			BitmapData bmpData = finalBitmap.LockBits(new Rectangle(0, 0, finalBitmap.Width, finalBitmap.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

			byte* imageScan0 = (byte*)imageBmpData.Scan0;
			byte* transparencyScan0 = (byte*)tBmpData.Scan0.ToPointer();
			byte* scan0 = (byte*)bmpData.Scan0;
			// The output offset advances linearly because 32bpp rows have no padding, but input
			// offsets use Stride because 24bpp rows can be padded: width 3 needs 9 bytes, padded
			// to 12.
			int finalByteOffset = 0;
			int imageByteOffset = 0;

			int dataSize = imageBitmap.Width * imageBitmap.Height;

			for (int x = 0; x < dataSize; x++)
			{
				int row = x / imageBitmap.Width;
				int col = x % imageBitmap.Width;
				imageByteOffset = row * imageBmpData.Stride + col * 3;
				scan0[finalByteOffset++] = imageScan0[imageByteOffset++];
				scan0[finalByteOffset++] = imageScan0[imageByteOffset++];
				scan0[finalByteOffset++] = imageScan0[imageByteOffset++];
				// Alpha is taken from the first byte of the mask pixel at the same row and column.
				scan0[finalByteOffset++] = transparencyScan0[row * tBmpData.Stride + col * 3];

			}

			imageBitmap.UnlockBits(imageBmpData);
			transparencyBitmap.UnlockBits(tBmpData);
			finalBitmap.UnlockBits(bmpData);
			// The decoded image and the mask are disposed, and only finalBitmap is returned.
			imageBitmap.Dispose();
			transparencyBitmap.Dispose();

			return finalBitmap;


		}

	

		
		/// <summary>
		/// Scales down to fit within width by height, keeping the aspect ratio, and returns BMP
		/// bytes; ScaleImage takes height before width.
		/// </summary>
		public static byte[] GetByteArray(Bitmap bitmap, int width, int height)
		{
			bitmap = UIUtils.ScaleImage(bitmap, height, width);
			MemoryStream stream = new MemoryStream();
			bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
			byte[] buffer = stream.ToArray();


			return buffer;

		}

		/// <summary>
		/// Returns null for null input, otherwise the bitmap saved as BMP bytes.
		/// </summary>
		public static byte[] GetByteArray(Bitmap bitmap)
		{
			if (bitmap == null)
				return null;
			MemoryStream stream = new MemoryStream();
			bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
			return stream.ToArray();
		}

		/// <summary>
		/// Draws at the origin without scaling, locking on the Graphics object so callers sharing
		/// it draw one at a time; any drawing exception is swallowed.
		/// </summary>
		public static void DrawBitBlit(System.Drawing.Bitmap bitmap, System.Drawing.Graphics graphicsDestination)
		{
			lock (graphicsDestination)
			{
				try
				{
					graphicsDestination.DrawImageUnscaled(bitmap, 0, 0);
				}
				catch (Exception)
				{
				}


			}
		}
	}


}
