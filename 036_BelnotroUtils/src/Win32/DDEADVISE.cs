/*
 * DDE advise options: deferred-update and acknowledgement-request flags plus a clipboard format,
 * as shorts.
 */
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct DDEADVISE
	{
		public short Reserved;
		public short fDeferUpd;
		public short fAckReq;
		public short cfFormat;
	}

}
