using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	/// <summary>
	/// Blue, green and red bytes, in that order.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct RGBTRIPLE
	{
		public byte rgbtBlue;
		public byte rgbtGreen;
		public byte rgbtRed;
	}

}
