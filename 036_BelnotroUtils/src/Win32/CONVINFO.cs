/*
 * DDE conversation details, with cb holding the marshalled struct size. Handles are IntPtr, so
 * they widen on 64-bit, while the format, type, status and error fields stay 32-bit ints.
 */
using System;
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct CONVINFO
	{
		public int cb;
		public IntPtr hUser;
		public IntPtr hConvPartner;
		public IntPtr hszSvcPartner;
		public IntPtr hszServiceReq;
		public IntPtr hszTopic;
		public IntPtr hszItem;
		public int wFmt;
		public int wType;
		public int wStatus;
		public int wConvst;
		public int wLastError;
		public IntPtr hConvList;
		public CONVCONTEXT ConvCtxt;
		public IntPtr hwnd;
		public IntPtr hwndPartner;
	}

}
