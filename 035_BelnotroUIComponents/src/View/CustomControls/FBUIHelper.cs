/*
 * Shared static UI values: a mid-gray for inactive text and a month/year date format string, built
 * fresh on each read.
 */
using System.Drawing;

namespace Belnotro.UIComponents.View.CustomControls
{
    class FBUIHelper
    {
        public static Color DEFAULT_INACTIVE_TEXT
        {
            get
            {
                return Color.FromArgb(153, 153, 153);
            }
        }

        public static string DATE_FORMAT
        {
            get
            {
                return "MM/yyyy";
            }
        }
    }
}
