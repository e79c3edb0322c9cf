/*
 * DDE data message: six short flag and format fields, then Value, a single byte that marshals as
 * an unsigned 8-bit value.
 */
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct DDEDATA
	{
		public short unused;
		public short fresponse;
		public short fRelease;
		public short Reserved;
		public short fAckReq;
		public short cfFormat;
		[MarshalAs(UnmanagedType.U1)]
		public byte Value;
	}

}
