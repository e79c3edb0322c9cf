/*
 * Debug hook data: a module handle, a reserved int, then the lParam, wParam and code of the hooked
 * call.
 */
using System;
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct DEBUGHOOKINFO
	{
		public IntPtr hModuleHook;
		public int Reserved;
		public int lParam;
		public int wParam;
		public int code;
	}

}
