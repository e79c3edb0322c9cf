/*
 * DDE acknowledgement: return code, reserved value, busy flag and acknowledgement flag, each a
 * short.
 */
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct DDEACK
	{
		public short bAppReturnCode;
		public short Reserved;
		public short fbusy;
		public short fack;
	}

}
