namespace Belnotro.ModelComponentDB.View
{
    partial class OutOfDateDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutOfDateDialog));
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.m_okButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this.fbRichTextBox1 = new Belnotro.UIComponents.View.CustomControls.FBRichTextBox();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.m_okButton);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 126);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(3);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(255, 34);
            this.flowLayoutPanel1.TabIndex = 3;
            // 
            // m_okButton
            // 
            this.m_okButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_okButton.Disabled = null;
            this.m_okButton.Down = null;
            this.m_okButton.Location = new System.Drawing.Point(171, 6);
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Off = null;
            this.m_okButton.Over = null;
            this.m_okButton.Size = new System.Drawing.Size(75, 23);
            this.m_okButton.TabIndex = 3;
            this.m_okButton.Text = "OK";
            this.m_okButton.UseVisualStyleBackColor = true;
            // 
            // fbRichTextBox1
            // 
            this.fbRichTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fbRichTextBox1.AutoSpellCheck = false;
            this.fbRichTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.fbRichTextBox1.ContextMenuDefault = null;
            this.fbRichTextBox1.ContextMenuStripDefault = null;
            this.fbRichTextBox1.Location = new System.Drawing.Point(14, 14);
            this.fbRichTextBox1.Margin = new System.Windows.Forms.Padding(5);
            this.fbRichTextBox1.Name = "fbRichTextBox1";
            this.fbRichTextBox1.ReadOnly = true;
            this.fbRichTextBox1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.fbRichTextBox1.ShowCutCopyPasteContextMenu = false;
            this.fbRichTextBox1.ShowCutCopyPasteContextMenuStrip = false;
            this.fbRichTextBox1.Size = new System.Drawing.Size(227, 95);
            this.fbRichTextBox1.TabIndex = 0;
            this.fbRichTextBox1.Text = resources.GetString("fbRichTextBox1.Text");
            this.fbRichTextBox1.UnderlineYOffset = 0;
            this.fbRichTextBox1.UseUndoCompatibleTextAccess = false;
            // 
            // OutOfDateDialog
            // 
            this.ClientSize = new System.Drawing.Size(255, 160);
            this.Controls.Add(this.fbRichTextBox1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "OutOfDateDialog";
            this.Text = "Update Suggested";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private UIComponents.View.CustomControls.FBButton m_okButton;
        private UIComponents.View.CustomControls.FBRichTextBox fbRichTextBox1;




    }
}
