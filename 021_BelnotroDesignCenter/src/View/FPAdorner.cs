using System.Windows.Forms;

namespace Belnotro.DesignCenter.View
{
    /// <summary>
    /// Watches the mouse on an editing control. While enabled, a mouse press on the control is
    /// passed on through MouseDown, so the first click on a text box can select its content row
    /// before editing starts; the owner disables the adorner until the control is left.
    /// </summary>
    internal class FPAdorner
    {
        private Control _control;
        private bool _enabled = true;

        public event MouseEventHandler MouseDown;

        /// <summary>
        /// The watched control; setting another one stops watching the previous one.
        /// </summary>
        public Control Control
        {
            get { return _control; }
            set
            {
                if (_control != null)
                    _control.MouseDown -= Control_MouseDown;
                _control = value;
                if (_control != null)
                    _control.MouseDown += Control_MouseDown;
            }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            if (_enabled && MouseDown != null)
                MouseDown(this, e);
        }
    }
}
