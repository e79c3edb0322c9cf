using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	/// <summary>
	/// cb leads as the struct size; the quality of service struct is laid out inline at the end.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CONVCONTEXT
	{
		public int cb;
		public int wFlags;
		public int wCountryID;
		public int iCodePage;
		public int dwLangID;
		public int dwSecurity;
		public SECURITY_QUALITY_OF_SERVICE qos;
	}

}
