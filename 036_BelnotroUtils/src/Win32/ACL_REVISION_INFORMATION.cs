/*
 * Single-int interop struct that carries an ACL revision number.
 */
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct ACL_REVISION_INFORMATION
	{
		public int AclRevision;
	}

}
