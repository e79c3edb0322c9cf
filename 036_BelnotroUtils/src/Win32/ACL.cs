/*
 * Eight-byte ACL header; AceCount entries follow it in memory, within AclSize bytes.
 */
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct ACL
	{
		public byte AclRevision;
		public byte Sbz1;
		public short AclSize;
		public short AceCount;
		public short Sbz2;
	}

}
