/*
 * Core header followed by one RGBTRIPLE, the first colour-table entry.
 */
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct BITMAPCOREINFO
	{
		public BITMAPCOREHEADER bmciHeader;
		public RGBTRIPLE bmciColors;
	}

}
