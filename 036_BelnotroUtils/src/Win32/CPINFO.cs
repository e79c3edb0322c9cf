/*
 * Code page info with one-byte packing; the arrays marshal inline as 2 default-char bytes and 12
 * lead-byte bytes, 18 bytes in all.
 */
using System;
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential, Pack = 1), Serializable]
	public struct CPINFO
	{
		public int MaxCharSize;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public byte[] DefaultChar;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
		public byte[] LeadByte;
	}

}
