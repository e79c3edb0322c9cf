namespace Belnotro.Utils.Win32
{
	public class Constants
	{
		/// <summary>
		/// Virtual-key codes as user32 numbers them.
		/// </summary>
		public enum VirtualKeyStates : int
		{
			VK_CONTROL = 0x11
		}
	}
}
