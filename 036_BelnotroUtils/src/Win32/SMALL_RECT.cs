using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	/// <summary>
	/// Four shorts in native order: left, top, right, bottom.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct SMALL_RECT
	{
		public short Left;
		public short Top;
		public short Right;
		public short Bottom;
	}

}
