/*
 * Console character position as two 16-bit values, column then row.
 */
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct COORD
	{
		public short x;
		public short y;
	}

}
