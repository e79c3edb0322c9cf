using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	/// <summary>
	/// Sequential layout; the three floats mirror the native field order.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct ABCFLOAT
	{
		public float abcfA;
		public float abcfB;
		public float abcfC;
	}

}
