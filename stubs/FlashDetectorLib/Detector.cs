// Stand-in for FlashDetectorLib.Detector, which checks for an installed Flash player and runs its
// installer. The program's Flash player is the f_in_box__lib stand-in it ships with, so the player
// counts as installed and no installer is ever run.
using System.Net.NetworkInformation;

namespace FlashDetectorLib
{
	public static class Detector
	{
		public static bool IsFlash9Installed()
		{
			return true;
		}

		/// <summary>Whether a network connection is up; looks at the local interfaces only.</summary>
		public static bool IsConnectedToInternet()
		{
			return NetworkInterface.GetIsNetworkAvailable();
		}

		/// <summary>Runs no installer: the stand-in player needs none.</summary>
		public static void ExecuteFlashInstall(string installerUrl, string arguments, bool wait)
		{
		}
	}
}
