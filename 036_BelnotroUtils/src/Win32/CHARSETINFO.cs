/*
 * Character set, ANSI code page and font signature, laid out for interop.
 */
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct CHARSETINFO
	{
		public int ciCharset;
		public int ciACP;
		public FONTSIGNATURE fs;
	}

}
