using System;
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	/// <summary>
	/// lpcs is a pointer to the CREATESTRUCT, as in the native struct; read it with
	/// Marshal.PtrToStructure.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CBT_CREATEWND
	{
		public IntPtr lpcs;
		public IntPtr hwndInsertAfter;
	}

}
