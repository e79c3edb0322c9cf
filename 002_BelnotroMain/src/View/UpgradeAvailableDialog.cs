using System;
using System.Windows.Forms;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.Main.View
{
    /// <summary>
    /// Asks whether to install the update that was found. Yes starts the upgrade, No keeps
    /// working with this version.
    /// </summary>
    internal class UpgradeAvailableDialog : FBForm
    {
        private System.ComponentModel.IContainer components = null;

        private FBLabel m_messageLabel;
        private FBButton m_yesButton;
        private FBButton m_noButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_messageLabel = new FBLabel();
            this.m_yesButton = new FBButton();
            this.m_noButton = new FBButton();
            this.SuspendLayout();
            // 
            // m_messageLabel
            // 
            this.m_messageLabel.Location = new System.Drawing.Point(12, 12);
            this.m_messageLabel.Name = "m_messageLabel";
            this.m_messageLabel.Size = new System.Drawing.Size(296, 50);
            this.m_messageLabel.Text = "An update for Belnotro is available. Belnotro will close your story and install it. Install the update now?";
            // 
            // m_yesButton
            // 
            this.m_yesButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.m_yesButton.Location = new System.Drawing.Point(152, 70);
            this.m_yesButton.Name = "m_yesButton";
            this.m_yesButton.Size = new System.Drawing.Size(75, 23);
            this.m_yesButton.TabIndex = 0;
            this.m_yesButton.Text = "Yes";
            this.m_yesButton.UseVisualStyleBackColor = true;
            // 
            // m_noButton
            // 
            this.m_noButton.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_noButton.Location = new System.Drawing.Point(233, 70);
            this.m_noButton.Name = "m_noButton";
            this.m_noButton.Size = new System.Drawing.Size(75, 23);
            this.m_noButton.TabIndex = 1;
            this.m_noButton.Text = "No";
            this.m_noButton.UseVisualStyleBackColor = true;
            // 
            // UpgradeAvailableDialog
            // 
            this.AcceptButton = this.m_yesButton;
            this.CancelButton = this.m_noButton;
            this.ClientSize = new System.Drawing.Size(320, 105);
            this.Controls.Add(this.m_messageLabel);
            this.Controls.Add(this.m_yesButton);
            this.Controls.Add(this.m_noButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "UpgradeAvailableDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Update Available";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Enter answers Yes and Escape answers No; closing the window by its title bar gives
        /// Cancel, which is neither.
        /// </summary>
        public UpgradeAvailableDialog()
        {
            InitializeComponent();
        }
    }
}
