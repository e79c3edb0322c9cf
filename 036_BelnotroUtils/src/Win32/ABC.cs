/*
 * Three ints laid out sequentially to mirror the native ABC structure.
 */
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct ABC
	{
		public int abcA;
		public int abcB;
		public int abcC;
	}

}
