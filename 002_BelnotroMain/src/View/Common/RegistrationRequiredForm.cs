using System;
using System.Windows.Forms;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.Main.View.Common
{
    /// <summary>
    /// Tells the user that Belnotro can be used only after logging in with a registered account.
    /// </summary>
    internal class RegistrationRequiredForm : FBForm
    {
        private System.ComponentModel.IContainer components = null;

        private FBLabel m_messageLabel;
        private FBButton m_okButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Enter and Escape both map to the OK button, so this dialog always closes with
        /// DialogResult OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_messageLabel = new FBLabel();
            this.m_okButton = new FBButton();
            this.SuspendLayout();
            // 
            // m_messageLabel
            // 
            this.m_messageLabel.Location = new System.Drawing.Point(12, 12);
            this.m_messageLabel.Name = "m_messageLabel";
            this.m_messageLabel.Size = new System.Drawing.Size(296, 50);
            this.m_messageLabel.Text = "Registration is required. Log in with your Belnotro account, or register a new one, to use Belnotro.";
            // 
            // m_okButton
            // 
            this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_okButton.Location = new System.Drawing.Point(233, 70);
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Size = new System.Drawing.Size(75, 23);
            this.m_okButton.TabIndex = 0;
            this.m_okButton.Text = "OK";
            this.m_okButton.UseVisualStyleBackColor = true;
            // 
            // RegistrationRequiredForm
            // 
            this.AcceptButton = this.m_okButton;
            this.CancelButton = this.m_okButton;
            this.ClientSize = new System.Drawing.Size(320, 105);
            this.Controls.Add(this.m_messageLabel);
            this.Controls.Add(this.m_okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "RegistrationRequiredForm";
            this.Text = "Registration Required";
            this.ResumeLayout(false);
        }

        public RegistrationRequiredForm()
        {
            InitializeComponent();
        }
    }
}
