using System;
using System.Windows.Forms;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.Main.View
{
    /// <summary>
    /// Shows the product name, build and copyright.
    /// </summary>
    internal class About : FBForm
    {
        private System.ComponentModel.IContainer components = null;

        private FBLabel m_productLabel;
        private FBLabel m_copyrightLabel;
        private FBButton m_okButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_productLabel = new FBLabel();
            this.m_copyrightLabel = new FBLabel();
            this.m_okButton = new FBButton();
            this.SuspendLayout();
            // 
            // m_productLabel
            // 
            this.m_productLabel.Location = new System.Drawing.Point(12, 12);
            this.m_productLabel.Name = "m_productLabel";
            this.m_productLabel.Size = new System.Drawing.Size(316, 40);
            // 
            // m_copyrightLabel
            // 
            this.m_copyrightLabel.Location = new System.Drawing.Point(12, 55);
            this.m_copyrightLabel.Name = "m_copyrightLabel";
            this.m_copyrightLabel.Size = new System.Drawing.Size(316, 20);
            // 
            // m_okButton
            // 
            this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_okButton.Location = new System.Drawing.Point(253, 85);
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Size = new System.Drawing.Size(75, 23);
            this.m_okButton.TabIndex = 0;
            this.m_okButton.Text = "OK";
            this.m_okButton.UseVisualStyleBackColor = true;
            // 
            // About
            // 
            this.AcceptButton = this.m_okButton;
            this.CancelButton = this.m_okButton;
            this.ClientSize = new System.Drawing.Size(340, 120);
            this.Controls.Add(this.m_productLabel);
            this.Controls.Add(this.m_copyrightLabel);
            this.Controls.Add(this.m_okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "About";
            this.Text = "About Belnotro";
            this.ResumeLayout(false);
        }

        public About()
        {
            InitializeComponent();

            m_productLabel.Text = ApplicationInformation.ProductNameFull;
            m_copyrightLabel.Text = ApplicationInformation.Copyright;
        }
    }
}
