/*
 * Red, green and blue CIEXYZ endpoints in sequence, nine ints in all.
 */
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct CIEXYZTRIPLE
	{
		public CIEXYZ ciexyzRed;
		public CIEXYZ ciexyzGreen;
		public CIEXYZ ciexyBlue;
	}

}
