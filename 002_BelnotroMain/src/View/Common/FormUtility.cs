/*
 * Sets or clears an ErrorProvider message on a control depending on whether its required value is
 * empty, and returns whether it is valid.
 */
namespace Belnotro.Main.View.Common
{
    using System.Windows.Forms;

    public static class FormUtility
    {
        public static bool SetValidatorForRequiredValue(Control control, string value, string controlName, ErrorProvider error)
        {
            bool isValid = true;

            // Clearing first means an earlier error goes away once a value is supplied.
            error.SetError(control, "");

            if (string.IsNullOrEmpty(value))
            {
                isValid = false;
                error.SetError(control, string.Format("{0} is Required", controlName));
            }
            return isValid;
        }
    }
}
