using System.Windows.Forms;

using Belnotro.Utils.Win32;

namespace Belnotro.UIComponents.View.CustomControls
{
    /// <summary>
    /// A basic implementation of a form that is useful for dialog boxes that 
    /// require user intervention
    /// </summary>
    public class FBForm : Form
    {
        #region Constructors

        public FBForm()
        {
            SizeGripStyle = SizeGripStyle.Hide;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        #endregion

        #region Event handling

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyData == Keys.Escape && CancelButton == null)
                this.Close();
        }
        protected override bool ProcessDialogKey(Keys keyData)
        {
            IButtonControl cancelbtn = CancelButton;
            if (keyData == Keys.Escape)
            {
                // Without a cancel button, Escape just closes the form.
                if (CancelButton == null)
                {
                    this.Close();
                    return true;
                }

                // Validation is switched off around the click so that a control holding invalid
                // input cannot block cancelling; the previous setting is restored afterwards.
                AutoValidate origValidate = this.AutoValidate;
                this.AutoValidate = AutoValidate.Disable;
                cancelbtn.PerformClick();
                this.AutoValidate = origValidate;
                return true;
            }
            else
                return base.ProcessDialogKey(keyData);

        }
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            // Character 27 is Escape; this covers key presses that reach the form as characters
            // rather than as key-down data.
            if (e.KeyChar == (char)27 && CancelButton == null)
                Close();
        }

        #endregion

        #region Protected methods
        protected virtual void ShowMe()
        {
            // restore the window if it's minimized
            if (this.WindowState == FormWindowState.Minimized)
                User32.ShowWindow(Handle, 9);

            // set the form as TopMost to bring it to the front, and then revert the setting
            // We're not using .TopMost as user cannot set focus back to main form
            // which is not TopMost.
            bool isTopMost = this.TopMost;
            // Toggling TopMost on and off raises the window to the front without leaving it
            // permanently above the other forms.
            this.TopMost = true;
            this.TopMost = isTopMost;
        }
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FBForm));
            this.SuspendLayout();
            // 
            // FBForm
            // 
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FBForm";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
