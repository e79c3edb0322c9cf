/*
 * Four-byte header shared by ACE structs: type, flags and total entry size.
 */
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct ACE_HEADER
	{
		public byte AceType;
		public byte AceFlags;
		public ushort AceSize;
	}

}
