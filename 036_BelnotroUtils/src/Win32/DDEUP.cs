/*
 * DDE update header: acknowledgement, release and request flags plus a clipboard format as shorts,
 * followed by one data byte, rgb.
 */
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct DDEUP
	{
		public short unused;
		public short fAck;
		public short fRelease;
		public short fReserved;
		public short fAckReq;
		public short cfFormat;
		[MarshalAs(UnmanagedType.U1)]
		public byte rgb;
	}

}
