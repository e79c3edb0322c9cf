using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	/// <summary>
	/// Fixed header fields come first, followed by Data.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct DDEML_MSG_HOOK_DATA
	{
		public int uiLo;
		public int uiHi;
		public int cbData;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
		public int Data;
	}

}
