/*
 * CBT activation data: whether a mouse click caused the activation, and the active window.
 */
using System;
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct CBTACTIVATESTRUCT
	{
		public int fMouse;
		public IntPtr hwndActive;
	}

}
