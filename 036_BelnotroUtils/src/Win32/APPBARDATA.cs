/*
 * App-bar message data; cbSize is set to the marshalled struct size before the struct is passed to
 * the shell.
 */
using System;
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential), Serializable]
	public struct APPBARDATA
	{
		public int cbSize;
		public IntPtr hwnd;
		public int uCallbackMessage;
		public int uEdge;
		public RECT rc;
		public int lParam;
	}

}
