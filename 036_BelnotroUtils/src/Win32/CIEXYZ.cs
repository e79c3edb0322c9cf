/*
 * CIE XYZ colour coordinates stored as three ints in native order.
 */
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct CIEXYZ
	{
		public int ciexyzX;
		public int ciexyzY;
		public int ciexyzZ;
	}

}
