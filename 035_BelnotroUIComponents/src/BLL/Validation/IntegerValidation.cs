/*
 * Limits typing in a combo box or text box to digits by cancelling any other non-control key
 * press, with an optional system beep on each rejected key.
 */
using System.Windows.Forms;
using System.Media;

namespace Belnotro.UIComponents.BLL.Validation
{
    public class IntegerValidation
    {
        Control control;
        bool beep = true;

        public IntegerValidation(ComboBox control)
        {
            init(control);
        }

        public IntegerValidation(TextBoxBase control)
        {
            init(control);
        }

        private void init(Control control)
        {
            this.control = control;
            this.control.KeyPress += control_KeyPress;
        }

        private void control_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control characters such as backspace pass so editing still works; char.IsDigit also
            // accepts non-Latin Unicode decimal digits.
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
                if(beep)
                    SystemSounds.Beep.Play();
            }
        }

        public bool Beep
        {
            get { return beep; }
            set { beep = value; }
        }
    }
}
