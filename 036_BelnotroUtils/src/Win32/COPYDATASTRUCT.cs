/*
 * WM_COPYDATA payload: a caller-defined value, a byte count, and a pointer to the data.
 */
using System;
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi), Serializable]
	public struct COPYDATASTRUCT
	{
		public IntPtr dwData;
		public int cbData;
		public IntPtr lpData;
	}

}
