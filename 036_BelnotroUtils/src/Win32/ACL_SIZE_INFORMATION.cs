/*
 * An ACL's entry count and its bytes in use and free, as three ints.
 */
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct ACL_SIZE_INFORMATION
	{
		public int AceCount;
		public int AclBytesInUse;
		public int AclBytesFree;
	}

}
