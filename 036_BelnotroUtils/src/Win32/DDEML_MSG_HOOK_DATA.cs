/*
 * Fixed at 44 bytes; the four ints fill 16, and the rest stays reserved.
 */
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential, Size = 44)]
	public struct DDEML_MSG_HOOK_DATA
	{
		public int uiLo;
		public int uiHi;
		public int cbData;
		public int Data;
	}

}
