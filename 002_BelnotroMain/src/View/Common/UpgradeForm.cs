using System;
using System.Diagnostics;
using System.ServiceModel;
using System.Windows.Forms;
using Belnotro.AppCloud;
using Belnotro.AppCloud.Licensing;
using Belnotro.Main.Service.Domain;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.Main.View.Common
{
    /// <summary>
    /// Offers to buy Belnotro or to enter a product key. A key goes through SecurityService.Upgrade,
    /// which checks it and registers it with the licensing service; DialogResult OK means the key
    /// was registered.
    /// </summary>
    internal class UpgradeForm : FBForm
    {
        #region "Member Fields"

        private const string BuyWebSite = @"http://account.product.example/";

        private System.ComponentModel.IContainer components = null;

        private FBLabel m_statusLabel;
        private FBLabel m_keyLabel;
        private FBTextBox m_keyTextBox;
        private FBButton m_buyButton;
        private FBButton m_registerKeyButton;
        private FBButton m_closeButton;

        /// <summary>
        /// Passed to SecurityService.Upgrade together with the entered key.
        /// </summary>
        private string m_username;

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
            this.m_statusLabel = new FBLabel();
            this.m_keyLabel = new FBLabel();
            this.m_keyTextBox = new FBTextBox();
            this.m_buyButton = new FBButton();
            this.m_registerKeyButton = new FBButton();
            this.m_closeButton = new FBButton();
            this.SuspendLayout();
            // 
            // m_statusLabel
            // 
            this.m_statusLabel.Location = new System.Drawing.Point(12, 12);
            this.m_statusLabel.Name = "m_statusLabel";
            this.m_statusLabel.Size = new System.Drawing.Size(336, 40);
            // 
            // m_buyButton
            // 
            this.m_buyButton.Location = new System.Drawing.Point(12, 55);
            this.m_buyButton.Name = "m_buyButton";
            this.m_buyButton.Size = new System.Drawing.Size(120, 23);
            this.m_buyButton.TabIndex = 0;
            this.m_buyButton.Text = "Buy Belnotro...";
            this.m_buyButton.UseVisualStyleBackColor = true;
            this.m_buyButton.Click += new EventHandler(this.m_buyButton_Click);
            // 
            // m_keyLabel
            // 
            this.m_keyLabel.AutoSize = true;
            this.m_keyLabel.Location = new System.Drawing.Point(12, 95);
            this.m_keyLabel.Name = "m_keyLabel";
            this.m_keyLabel.Text = "Product key:";
            // 
            // m_keyTextBox
            // 
            this.m_keyTextBox.Location = new System.Drawing.Point(95, 92);
            this.m_keyTextBox.Name = "m_keyTextBox";
            this.m_keyTextBox.Size = new System.Drawing.Size(253, 20);
            this.m_keyTextBox.TabIndex = 1;
            // 
            // m_registerKeyButton
            // 
            this.m_registerKeyButton.Location = new System.Drawing.Point(192, 125);
            this.m_registerKeyButton.Name = "m_registerKeyButton";
            this.m_registerKeyButton.Size = new System.Drawing.Size(75, 23);
            this.m_registerKeyButton.TabIndex = 2;
            this.m_registerKeyButton.Text = "Enter Key";
            this.m_registerKeyButton.UseVisualStyleBackColor = true;
            this.m_registerKeyButton.Click += new EventHandler(this.m_registerKeyButton_Click);
            // 
            // m_closeButton
            // 
            this.m_closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_closeButton.Location = new System.Drawing.Point(273, 125);
            this.m_closeButton.Name = "m_closeButton";
            this.m_closeButton.Size = new System.Drawing.Size(75, 23);
            this.m_closeButton.TabIndex = 3;
            this.m_closeButton.Text = "Close";
            this.m_closeButton.UseVisualStyleBackColor = true;
            // 
            // UpgradeForm
            // 
            this.AcceptButton = this.m_registerKeyButton;
            this.CancelButton = this.m_closeButton;
            this.ClientSize = new System.Drawing.Size(360, 160);
            this.Controls.Add(this.m_statusLabel);
            this.Controls.Add(this.m_buyButton);
            this.Controls.Add(this.m_keyLabel);
            this.Controls.Add(this.m_keyTextBox);
            this.Controls.Add(this.m_registerKeyButton);
            this.Controls.Add(this.m_closeButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "UpgradeForm";
            this.Text = "Upgrade Belnotro";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region "Constructor"

        /// <summary>
        /// Zero or negative days means expired; usingPaidLicense only chooses the wording. For
        /// example, 5 days with a trial gives "Your trial has 5 day(s) left."
        /// </summary>
        public UpgradeForm(string username, int numberDaysLeft, bool usingPaidLicense)
        {
            InitializeComponent();

            m_username = username;

            if (numberDaysLeft <= 0)
                m_statusLabel.Text = usingPaidLicense ? "Your account has expired." : "Your trial account has expired.";
            else
                m_statusLabel.Text = string.Format(usingPaidLicense ? "Your account has {0} day(s) left." : "Your trial has {0} day(s) left.", numberDaysLeft);
        }

        #endregion

        private void m_buyButton_Click(object sender, EventArgs e)
        {
            // Process.Start with a URL hands it to the shell, which opens the default browser.
            Process.Start(BuyWebSite);
        }

        private void m_registerKeyButton_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // The key is sent as typed, untrimmed and possibly empty; checking it is left to
                // Upgrade, whose InvalidKeyFault message is shown.
                SecurityService.Upgrade(m_username, m_keyTextBox.Text);
            }
            catch (FaultException<InvalidKeyFault> ex)
            {
                MessageBox.Show(this, ex.Detail.Message, Text);
                return;
            }
            catch (FaultException<GeneralFault> ex)
            {
                MessageBox.Show(this, ex.Detail.Message, Text);
                return;
            }
            catch (CommunicationException ex)
            {
                MessageBox.Show(this, ex.Message, Text);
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

            // Reached only when Upgrade returned without throwing; any caught failure keeps the
            // form open.
            DialogResult = DialogResult.OK;
        }
    }
}
