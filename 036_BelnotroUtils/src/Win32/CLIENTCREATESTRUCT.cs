/*
 * MDI client creation data: the Window menu handle and the first child identifier.
 */
using System;
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct CLIENTCREATESTRUCT
	{
		public IntPtr hWindowMenu;
		public int idFirstChild;
	}

}
