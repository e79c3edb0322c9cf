/*
 * Same layout as ACCESS_ALLOWED_ACE, used for entries that deny access.
 */
using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	[StructLayout(LayoutKind.Sequential)]
	public struct ACCESS_DENIED_ACE
	{
		public ACE_HEADER Header;
		public int Mask;
		public int SidStart;
	}

}
