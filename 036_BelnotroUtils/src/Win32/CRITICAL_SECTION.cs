/*
 * Six ints in native order: debug info, lock and recursion counts, owning thread, semaphore and a
 * reserved field.
 */
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct CRITICAL_SECTION
	{
		public int pDebugInfo;
		public int LockCount;
		public int RecursionCount;
		public int pOwningThread;
		public int pLockSemaphore;
		public int Reserved;
	}

}
