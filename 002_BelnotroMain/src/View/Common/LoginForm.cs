using System;
using System.Windows.Forms;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.Main.View.Common
{
    /// <summary>
    /// Asks for a user name and password. OK returns the entries, Cancel gives up, and the
    /// Register button closes the form with DialogResult.Retry so the caller opens the
    /// registration form instead.
    /// </summary>
    internal class LoginForm : FBForm
    {
        #region "Member Fields"

        private System.ComponentModel.IContainer components = null;

        private FBLabel m_usernameLabel;
        private FBLabel m_passwordLabel;
        private FBTextBox m_usernameTextBox;
        private FBTextBox m_passwordTextBox;
        private FBButton m_okButton;
        private FBButton m_cancelButton;
        private FBButton m_registerButton;

        private bool m_validateUser;

        #endregion

        #region "Component Designer generated code"

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_usernameLabel = new FBLabel();
            this.m_passwordLabel = new FBLabel();
            this.m_usernameTextBox = new FBTextBox();
            this.m_passwordTextBox = new FBTextBox();
            this.m_okButton = new FBButton();
            this.m_cancelButton = new FBButton();
            this.m_registerButton = new FBButton();
            this.SuspendLayout();
            // 
            // m_usernameLabel
            // 
            this.m_usernameLabel.AutoSize = true;
            this.m_usernameLabel.Location = new System.Drawing.Point(12, 15);
            this.m_usernameLabel.Name = "m_usernameLabel";
            this.m_usernameLabel.Text = "Username:";
            // 
            // m_usernameTextBox
            // 
            this.m_usernameTextBox.Location = new System.Drawing.Point(90, 12);
            this.m_usernameTextBox.Name = "m_usernameTextBox";
            this.m_usernameTextBox.Size = new System.Drawing.Size(200, 20);
            this.m_usernameTextBox.TabIndex = 0;
            // 
            // m_passwordLabel
            // 
            this.m_passwordLabel.AutoSize = true;
            this.m_passwordLabel.Location = new System.Drawing.Point(12, 45);
            this.m_passwordLabel.Name = "m_passwordLabel";
            this.m_passwordLabel.Text = "Password:";
            // 
            // m_passwordTextBox
            // 
            this.m_passwordTextBox.Location = new System.Drawing.Point(90, 42);
            this.m_passwordTextBox.Name = "m_passwordTextBox";
            this.m_passwordTextBox.Size = new System.Drawing.Size(200, 20);
            this.m_passwordTextBox.TabIndex = 1;
            this.m_passwordTextBox.UseSystemPasswordChar = true;
            // 
            // m_registerButton
            // 
            this.m_registerButton.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.m_registerButton.Location = new System.Drawing.Point(12, 80);
            this.m_registerButton.Name = "m_registerButton";
            this.m_registerButton.Size = new System.Drawing.Size(75, 23);
            this.m_registerButton.TabIndex = 4;
            this.m_registerButton.Text = "Register...";
            this.m_registerButton.UseVisualStyleBackColor = true;
            // 
            // m_okButton
            // 
            this.m_okButton.Location = new System.Drawing.Point(134, 80);
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Size = new System.Drawing.Size(75, 23);
            this.m_okButton.TabIndex = 2;
            this.m_okButton.Text = "Log In";
            this.m_okButton.UseVisualStyleBackColor = true;
            this.m_okButton.Click += new EventHandler(this.m_okButton_Click);
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Location = new System.Drawing.Point(215, 80);
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_cancelButton.TabIndex = 3;
            this.m_cancelButton.Text = "Cancel";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            // 
            // LoginForm
            // 
            this.AcceptButton = this.m_okButton;
            this.CancelButton = this.m_cancelButton;
            this.ClientSize = new System.Drawing.Size(302, 115);
            this.Controls.Add(this.m_usernameLabel);
            this.Controls.Add(this.m_usernameTextBox);
            this.Controls.Add(this.m_passwordLabel);
            this.Controls.Add(this.m_passwordTextBox);
            this.Controls.Add(this.m_registerButton);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "LoginForm";
            this.Text = "Belnotro Login";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region "Constructor"

        public LoginForm()
        {
            InitializeComponent();
        }

        #endregion

        #region "Public Methods and Properties"

        /// <summary>
        /// When set, OK is accepted only with both a user name and a password entered.
        /// </summary>
        public bool ValidateUser
        {
            get { return m_validateUser; }
            set { m_validateUser = value; }
        }

        public string Username
        {
            get { return m_usernameTextBox.Text.Trim(); }
            set { m_usernameTextBox.Text = value; }
        }

        public string Password
        {
            get { return m_passwordTextBox.Text; }
        }

        public bool ShowCancelButton
        {
            get { return m_cancelButton.Visible; }
            set { m_cancelButton.Visible = value; }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // A prefilled user name moves the cursor straight to the password.
            if (Username.Length > 0)
                m_passwordTextBox.Focus();
        }

        #endregion

        private void m_okButton_Click(object sender, EventArgs e)
        {
            if (m_validateUser && (Username.Length == 0 || Password.Length == 0))
            {
                MessageBox.Show(this, "Enter your username and password.", "Belnotro Login");
                return;
            }

            DialogResult = DialogResult.OK;
        }
    }
}
