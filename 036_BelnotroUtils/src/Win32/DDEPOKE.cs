/*
 * DDE poke header: release flag, reserved field and clipboard format as shorts, then the first
 * data byte.
 */
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct DDEPOKE
	{
		public short unused;
		public short fRelease;
		public short fReserved;
		public short cfFormat;
		[MarshalAs(UnmanagedType.U1)]
		public byte Value;
	}

}
