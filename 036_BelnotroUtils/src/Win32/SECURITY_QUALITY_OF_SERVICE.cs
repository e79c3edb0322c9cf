using System.Runtime.InteropServices;


namespace Belnotro.Utils.Win32
{
	/// <summary>
	/// Length comes first, then the impersonation level, tracking mode and effective-only flag.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct SECURITY_QUALITY_OF_SERVICE
	{
		public int Length;
		public int ImpersonationLevel;
		public int ContextTrackingMode;
		public int EffectiveOnly;
	}

}
