using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	/// <summary>
	/// Two inline int arrays of fixed length: four Unicode subset bits, then two code page bits.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct FONTSIGNATURE
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public int[] fsUsb;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public int[] fsCsb;
	}

}
