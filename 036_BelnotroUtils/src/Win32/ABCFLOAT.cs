using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	/// <summary>
	/// Sequential layout; the three doubles mirror the native field order.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct ABCFLOAT
	{
		public double abcfA;
		public double abcfB;
		public double abcfC;
	}

}
