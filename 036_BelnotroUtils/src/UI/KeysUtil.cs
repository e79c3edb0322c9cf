/*
 * Exposes a static flag that is true while Control is held, testing bit 0x8000 of the key state
 * from StateUtils.
 */
using Belnotro.Utils;
using Belnotro.Utils.Win32;
using System.Windows.Forms;

namespace Belnotro.Utils.UI
{
	public class KeysUtil
	{
		public KeysUtil() { }



		static public bool CntrlPressed
		{
			get {

				short s = StateUtils.GetKeyState(Constants.VirtualKeyStates.VK_CONTROL);
				if ((s & 0x8000) == 0)
					return false;
				return true;
			
			}
			
		}

	}
}
