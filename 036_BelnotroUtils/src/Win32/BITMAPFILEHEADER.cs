using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	/// <summary>
	/// Sequential layout without packing, so padding follows the short fields.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct BITMAPFILEHEADER
	{
		public short bfType;
		public int bfSize;
		public short bfReserved1;
		public short bfReserved2;
		public int bfOffBits;
	}

}
