using System;
using System.ServiceModel;
using System.Windows.Forms;
using Belnotro.AppCloud;
using Belnotro.AppCloud.Services;
using Belnotro.AppCloud.UserManagement;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.Main.View.Common
{
    /// <summary>
    /// Registers a new user with the cloud user service. DialogResult OK means the account was
    /// created; UserName and Password then hold what was registered.
    /// </summary>
    internal class RegForm : FBForm
    {
        #region "Member Fields"

        private System.ComponentModel.IContainer components = null;

        private FBLabel m_usernameLabel;
        private FBLabel m_emailLabel;
        private FBLabel m_passwordLabel;
        private FBLabel m_confirmLabel;
        private FBTextBox m_usernameTextBox;
        private FBTextBox m_emailTextBox;
        private FBTextBox m_passwordTextBox;
        private FBTextBox m_confirmTextBox;
        private FBButton m_registerButton;
        private FBButton m_cancelButton;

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
            this.m_emailLabel = new FBLabel();
            this.m_passwordLabel = new FBLabel();
            this.m_confirmLabel = new FBLabel();
            this.m_usernameTextBox = new FBTextBox();
            this.m_emailTextBox = new FBTextBox();
            this.m_passwordTextBox = new FBTextBox();
            this.m_confirmTextBox = new FBTextBox();
            this.m_registerButton = new FBButton();
            this.m_cancelButton = new FBButton();
            this.SuspendLayout();
            // 
            // labels
            // 
            this.m_usernameLabel.AutoSize = true;
            this.m_usernameLabel.Location = new System.Drawing.Point(12, 15);
            this.m_usernameLabel.Name = "m_usernameLabel";
            this.m_usernameLabel.Text = "Username:";
            this.m_emailLabel.AutoSize = true;
            this.m_emailLabel.Location = new System.Drawing.Point(12, 45);
            this.m_emailLabel.Name = "m_emailLabel";
            this.m_emailLabel.Text = "E-mail:";
            this.m_passwordLabel.AutoSize = true;
            this.m_passwordLabel.Location = new System.Drawing.Point(12, 75);
            this.m_passwordLabel.Name = "m_passwordLabel";
            this.m_passwordLabel.Text = "Password:";
            this.m_confirmLabel.AutoSize = true;
            this.m_confirmLabel.Location = new System.Drawing.Point(12, 105);
            this.m_confirmLabel.Name = "m_confirmLabel";
            this.m_confirmLabel.Text = "Confirm password:";
            // 
            // text boxes
            // 
            this.m_usernameTextBox.Location = new System.Drawing.Point(120, 12);
            this.m_usernameTextBox.Name = "m_usernameTextBox";
            this.m_usernameTextBox.Size = new System.Drawing.Size(200, 20);
            this.m_usernameTextBox.TabIndex = 0;
            this.m_emailTextBox.Location = new System.Drawing.Point(120, 42);
            this.m_emailTextBox.Name = "m_emailTextBox";
            this.m_emailTextBox.Size = new System.Drawing.Size(200, 20);
            this.m_emailTextBox.TabIndex = 1;
            this.m_passwordTextBox.Location = new System.Drawing.Point(120, 72);
            this.m_passwordTextBox.Name = "m_passwordTextBox";
            this.m_passwordTextBox.Size = new System.Drawing.Size(200, 20);
            this.m_passwordTextBox.TabIndex = 2;
            this.m_passwordTextBox.UseSystemPasswordChar = true;
            this.m_confirmTextBox.Location = new System.Drawing.Point(120, 102);
            this.m_confirmTextBox.Name = "m_confirmTextBox";
            this.m_confirmTextBox.Size = new System.Drawing.Size(200, 20);
            this.m_confirmTextBox.TabIndex = 3;
            this.m_confirmTextBox.UseSystemPasswordChar = true;
            // 
            // m_registerButton
            // 
            this.m_registerButton.Location = new System.Drawing.Point(164, 140);
            this.m_registerButton.Name = "m_registerButton";
            this.m_registerButton.Size = new System.Drawing.Size(75, 23);
            this.m_registerButton.TabIndex = 4;
            this.m_registerButton.Text = "Register";
            this.m_registerButton.UseVisualStyleBackColor = true;
            this.m_registerButton.Click += new EventHandler(this.m_registerButton_Click);
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Location = new System.Drawing.Point(245, 140);
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_cancelButton.TabIndex = 5;
            this.m_cancelButton.Text = "Cancel";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            // 
            // RegForm
            // 
            this.AcceptButton = this.m_registerButton;
            this.CancelButton = this.m_cancelButton;
            this.ClientSize = new System.Drawing.Size(332, 175);
            this.Controls.Add(this.m_usernameLabel);
            this.Controls.Add(this.m_usernameTextBox);
            this.Controls.Add(this.m_emailLabel);
            this.Controls.Add(this.m_emailTextBox);
            this.Controls.Add(this.m_passwordLabel);
            this.Controls.Add(this.m_passwordTextBox);
            this.Controls.Add(this.m_confirmLabel);
            this.Controls.Add(this.m_confirmTextBox);
            this.Controls.Add(this.m_registerButton);
            this.Controls.Add(this.m_cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "RegForm";
            this.Text = "Register with Belnotro";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region "Constructor"

        public RegForm()
        {
            InitializeComponent();
        }

        #endregion

        #region "Public Methods and Properties"

        public string UserName
        {
            // Trimmed, so leading or trailing spaces in the username are never sent to the service
            // and do not count toward the empty check.
            get { return m_usernameTextBox.Text.Trim(); }
        }

        public string Password
        {
            // Returned exactly as typed, spaces included; the match check against the confirm box
            // also compares untrimmed text.
            get { return m_passwordTextBox.Text; }
        }

        #endregion

        private void m_registerButton_Click(object sender, EventArgs e)
        {
            // Username and e-mail count as empty when only spaces, but a password of spaces has
            // non-zero length and passes.
            if (UserName.Length == 0 || Password.Length == 0 || m_emailTextBox.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, "Enter a username, an e-mail address and a password.", Text);
                return;
            }

            if (Password != m_confirmTextBox.Text)
            {
                MessageBox.Show(this, "The passwords do not match.", Text);
                return;
            }

            UserRegistration registration = new UserRegistration();
            registration.UserName = UserName;
            registration.Password = Password;
            registration.EmailAddress = m_emailTextBox.Text.Trim();
            // Creation time is taken from the client clock in UTC.
            registration.CreateDate = DateTime.UtcNow;

            // Each caught failure shows a message and returns, leaving the dialog open for another
            // attempt; finally restores the cursor either way.
            try
            {
                Cursor = Cursors.WaitCursor;
                new UserRegistrationService().RegisterUser(new UserRegistrationRequest(registration));
            }
            catch (FaultException<GeneralFault> ex)
            {
                MessageBox.Show(this, ex.Detail.Message, Text);
                return;
            }
            catch (FaultException<ValidationFault>)
            {
                MessageBox.Show(this, "The registration was refused. Check the username and e-mail address.", Text);
                return;
            }
            catch (TimeoutException ex)
            {
                MessageBox.Show(this, ex.Message, Text);
                return;
            }
            catch (ServiceNotFoundException ex)
            {
                MessageBox.Show(this, ex.Message, Text);
                return;
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            // Reached only when RegisterUser returned without throwing.
            DialogResult = DialogResult.OK;
        }
    }
}
