using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace Belnotro.Utils.Win32
{
	public class StateUtils
	{
		[DllImport("user32.dll", EntryPoint = "GetKeyState")]
		private static extern short NativeGetKeyState(int nVirtKey);

		/// <summary>
		/// The high bit (0x8000) is set while the key is down. Without user32 (Mono on Linux) the
		/// control key's state comes from Control.ModifierKeys.
		/// </summary>
		public static short GetKeyState(Constants.VirtualKeyStates nVirtKey)
		{
			try
			{
				return NativeGetKeyState((int)nVirtKey);
			}
			catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
			{
				bool down = nVirtKey == Constants.VirtualKeyStates.VK_CONTROL && (Control.ModifierKeys & Keys.Control) != 0;
				return down ? unchecked((short)0x8000) : (short)0;
			}
		}
	}
}
