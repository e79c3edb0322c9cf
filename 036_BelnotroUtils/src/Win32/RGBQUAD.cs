using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	/// <summary>
	/// Blue, green, red, then a reserved byte, as the native colour table entry.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct RGBQUAD
	{
		public byte rgbBlue;
		public byte rgbGreen;
		public byte rgbRed;
		public byte rgbReserved;
	}

}
