using System;
using System.Windows.Forms;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.Main.View
{
    /// <summary>
    /// Modeless window with the notes of this build.
    /// </summary>
    internal class PatchNotesForm : FBForm
    {
        private System.ComponentModel.IContainer components = null;

        private FBRichTextBox m_notesTextBox;
        private FBButton m_closeButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Close is also the CancelButton, so Escape closes the window through the same handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_notesTextBox = new FBRichTextBox();
            this.m_closeButton = new FBButton();
            this.SuspendLayout();
            // 
            // m_notesTextBox
            // 
            this.m_notesTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_notesTextBox.Location = new System.Drawing.Point(12, 12);
            this.m_notesTextBox.Name = "m_notesTextBox";
            this.m_notesTextBox.ReadOnly = true;
            this.m_notesTextBox.Size = new System.Drawing.Size(416, 300);
            this.m_notesTextBox.TabIndex = 1;
            // 
            // m_closeButton
            // 
            this.m_closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_closeButton.Location = new System.Drawing.Point(353, 320);
            this.m_closeButton.Name = "m_closeButton";
            this.m_closeButton.Size = new System.Drawing.Size(75, 23);
            this.m_closeButton.TabIndex = 0;
            this.m_closeButton.Text = "Close";
            this.m_closeButton.UseVisualStyleBackColor = true;
            this.m_closeButton.Click += new EventHandler(this.m_closeButton_Click);
            // 
            // PatchNotesForm
            // 
            this.CancelButton = this.m_closeButton;
            this.ClientSize = new System.Drawing.Size(440, 355);
            this.Controls.Add(this.m_notesTextBox);
            this.Controls.Add(this.m_closeButton);
            this.MinimizeBox = true;
            this.Name = "PatchNotesForm";
            this.Text = "Patch Notes";
            this.ResumeLayout(false);
        }

        public PatchNotesForm()
        {
            InitializeComponent();

            // The box shows only the product name and release date and is read-only.
            m_notesTextBox.Text = ApplicationInformation.ProductNameAndReleaseDate;
        }

        private void m_closeButton_Click(object sender, EventArgs e)
        {
            // Shown modeless, so Close disposes the form and the main window's Disposed handler
            // forgets it.
            Close();
        }
    }
}
