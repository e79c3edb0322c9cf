/*
 * Thread-creation debug data: thread handle, local storage base and start address.
 */
using System;
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct CREATE_THREAD_DEBUG_INFO
	{
		public IntPtr hThread;
		public int lpThreadLocalBase;
		public int lpStartAddress;
	}

}
