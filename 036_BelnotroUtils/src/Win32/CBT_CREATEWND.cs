using System;
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	/// <summary>
	/// lpcs is declared inline as a struct instead of as a pointer.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CBT_CREATEWND
	{
		public CREATESTRUCT lpcs;
		public IntPtr hwndInsertAfter;
	}

}
