/*
 * Serial status: packed flag bits, then the byte counts in the input and output queues.
 */
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct COMSTAT
	{
		public int fBitFields;
		public int cbInQue;
		public int cbOutQue;
	}

}
