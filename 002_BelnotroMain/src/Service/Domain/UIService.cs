/*
 * Works out the centre of the screen working area that holds the application's last stored window
 * bounds. The bounds are read from the current user's registry, so callers can place UI on the
 * monitor the app last used.
 */
using System.Drawing;
using System.Windows.Forms;
using Belnotro.Domain;
using Belnotro.Domain.Interfaces;
using Belnotro.Main.Management.Domain;
using Microsoft.Win32;
using Belnotro.Properties;

namespace Belnotro.Main.Service.Domain
{
    internal static class UIService
    {
        public static Point CalculateAppCenter()
        {
            Point appCenter = new Point();

            // CreateSubKey opens the key or creates it when absent, so on a first run every value
            // falls back to the defaults below: a 0,0 rectangle of 800 by 600.
            RegistryKey appKey = Registry.CurrentUser.CreateSubKey("Software\\Belnotro");

            int x = (int)appKey.GetValue("x", 0);
            int y = (int)appKey.GetValue("y", 0);
            int width = (int)appKey.GetValue("width", 800);
            int height = (int)appKey.GetValue("height", 600);

            Rectangle appRectangle = new Rectangle(x, y, width, height);
            Rectangle screenRectangle = Screen.GetWorkingArea(appRectangle);

            // This is the centre of the working area, not of the window: an area of 1920 by 1040
            // at 0,0 gives (960, 520).
            appCenter.X = screenRectangle.X + (screenRectangle.Width / 2);
            appCenter.Y = screenRectangle.Y + (screenRectangle.Height / 2);
            return appCenter;
        }
    }
}
