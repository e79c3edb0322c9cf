using System;
using System.Drawing;
using System.Windows.Forms;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.Main.View
{
    /// <summary>
    /// Asks for the size of the web browser window that a web preview opens in.
    /// </summary>
    internal class WebBrowserOptions : FBForm
    {
        private System.ComponentModel.IContainer components = null;

        private FBLabel m_widthLabel;
        private FBLabel m_heightLabel;
        private NumericUpDown m_widthUpDown;
        private NumericUpDown m_heightUpDown;
        private FBButton m_okButton;
        private FBButton m_cancelButton;

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so only the base disposal does any work
            // here.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_widthLabel = new FBLabel();
            this.m_heightLabel = new FBLabel();
            this.m_widthUpDown = new NumericUpDown();
            this.m_heightUpDown = new NumericUpDown();
            this.m_okButton = new FBButton();
            this.m_cancelButton = new FBButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_widthUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_heightUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // m_widthLabel
            // 
            this.m_widthLabel.AutoSize = true;
            this.m_widthLabel.Location = new System.Drawing.Point(12, 15);
            this.m_widthLabel.Name = "m_widthLabel";
            this.m_widthLabel.Text = "Browser width:";
            // 
            // m_widthUpDown
            // 
            this.m_widthUpDown.Location = new System.Drawing.Point(110, 12);
            this.m_widthUpDown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.m_widthUpDown.Name = "m_widthUpDown";
            this.m_widthUpDown.Size = new System.Drawing.Size(80, 20);
            this.m_widthUpDown.TabIndex = 0;
            // 
            // m_heightLabel
            // 
            this.m_heightLabel.AutoSize = true;
            this.m_heightLabel.Location = new System.Drawing.Point(12, 45);
            this.m_heightLabel.Name = "m_heightLabel";
            this.m_heightLabel.Text = "Browser height:";
            // 
            // m_heightUpDown
            // 
            this.m_heightUpDown.Location = new System.Drawing.Point(110, 42);
            this.m_heightUpDown.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.m_heightUpDown.Name = "m_heightUpDown";
            this.m_heightUpDown.Size = new System.Drawing.Size(80, 20);
            this.m_heightUpDown.TabIndex = 1;
            // 
            // m_okButton
            // 
            this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_okButton.Location = new System.Drawing.Point(34, 80);
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Size = new System.Drawing.Size(75, 23);
            this.m_okButton.TabIndex = 2;
            this.m_okButton.Text = "OK";
            this.m_okButton.UseVisualStyleBackColor = true;
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Location = new System.Drawing.Point(115, 80);
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_cancelButton.TabIndex = 3;
            this.m_cancelButton.Text = "Cancel";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            // 
            // WebBrowserOptions
            // 
            this.AcceptButton = this.m_okButton;
            this.CancelButton = this.m_cancelButton;
            this.ClientSize = new System.Drawing.Size(202, 115);
            this.Controls.Add(this.m_widthLabel);
            this.Controls.Add(this.m_widthUpDown);
            this.Controls.Add(this.m_heightLabel);
            this.Controls.Add(this.m_heightUpDown);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "WebBrowserOptions";
            this.Text = "Web Browser Size";
            ((System.ComponentModel.ISupportInitialize)(this.m_widthUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_heightUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public WebBrowserOptions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The browser window size in pixels.
        /// </summary>
        public Size BrowserSize
        {
            get { return new Size((int)m_widthUpDown.Value, (int)m_heightUpDown.Value); }
            set
            {
                // NumericUpDown.Value throws outside Minimum..Maximum, so each side is first
                // clamped to 0..10000. A width of 12000 becomes 10000, and -5 becomes 0.
                m_widthUpDown.Value = Math.Min(m_widthUpDown.Maximum, Math.Max(0, value.Width));
                m_heightUpDown.Value = Math.Min(m_heightUpDown.Maximum, Math.Max(0, value.Height));
            }
        }
    }
}
