/*
 * Bitmap header with 16-bit width and height; bcSize holds its 12-byte size.
 */
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct BITMAPCOREHEADER
	{
		public int bcSize;
		public short bcWidth;
		public short bcHeight;
		public short bcPlanes;
		public short bcBitCount;
	}

}
