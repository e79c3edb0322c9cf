/*
 * Data seen by a call-window-procedure hook, with lParam first in native order.
 */
using System;
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct CWPSTRUCT
	{
		public int lParam;
		public int wParam;
		public int message;
		public IntPtr hwnd;
	}

}
