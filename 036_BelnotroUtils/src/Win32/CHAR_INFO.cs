/*
 * Console cell: a 16-bit character and its attribute word, four bytes in all.
 */
using System;
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct CHAR_INFO
	{
		public short Char;
		public short Attributes;
	}

}
