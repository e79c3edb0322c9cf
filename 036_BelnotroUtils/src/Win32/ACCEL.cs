/*
 * Accelerator entry; default packing puts one pad byte after fVirt, so key sits at offset 2.
 */
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct ACCEL
	{
		public byte fVirt;
		public short key;
		public short cmd;
	}

}
