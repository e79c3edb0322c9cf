/*
 * DDE link options: release, deferred-update and acknowledgement-request flags plus a clipboard
 * format, all shorts.
 */
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct DDELN
	{
		public short unused;
		public short fRelease;
		public short fDeferUpd;
		public short fAckReq;
		public short cfFormat;
	}

}
