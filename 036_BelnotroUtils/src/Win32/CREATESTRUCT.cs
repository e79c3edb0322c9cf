using System;
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	/// <summary>
	/// Field order matches the native struct; lpCreateParams is declared as int, not pointer width.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CREATESTRUCT
	{
		public int lpCreateParams;
		public IntPtr hInstance;
		public IntPtr hMenu;
		public IntPtr hwndParent;
		public int cy;
		public int cx;
		public int y;
		public int x;
		public int style;
		public string lpszName;
		public string lpszClass;
		public int dwExStyle;
	}

}
