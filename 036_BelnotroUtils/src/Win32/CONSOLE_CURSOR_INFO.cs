/*
 * Console cursor size as a percentage, plus a visibility flag held as an int.
 */
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct CONSOLE_CURSOR_INFO
	{
		public int dwSize;
		public int bVisible;
	}

}
