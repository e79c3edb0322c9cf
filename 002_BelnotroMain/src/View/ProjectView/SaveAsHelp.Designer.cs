namespace Belnotro.Main.View.ProjectView
{
    partial class SaveAsHelp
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
            this.fbRcT_Instructions = new Belnotro.UIComponents.View.CustomControls.FBRichTextBox();
            this.fbbtn_Close = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this.SuspendLayout();
            // 
            // fbRcT_Instructions
            // 
            this.fbRcT_Instructions.AutoSpellCheck = false;
            this.fbRcT_Instructions.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.fbRcT_Instructions.ContextMenuDefault = null;
            this.fbRcT_Instructions.ContextMenuStripDefault = null;
            this.fbRcT_Instructions.DetectUrls = false;
            this.fbRcT_Instructions.Location = new System.Drawing.Point(2, 1);
            this.fbRcT_Instructions.Name = "fbRcT_Instructions";
            this.fbRcT_Instructions.ShowCutCopyPasteContextMenu = false;
            this.fbRcT_Instructions.ShowCutCopyPasteContextMenuStrip = false;
            this.fbRcT_Instructions.Size = new System.Drawing.Size(383, 280);
            this.fbRcT_Instructions.TabIndex = 0;
            this.fbRcT_Instructions.Text = "";
            this.fbRcT_Instructions.UnderlineYOffset = 0;
            this.fbRcT_Instructions.UseUndoCompatibleTextAccess = false;
            // 
            // fbbtn_Close
            // 
            this.fbbtn_Close.Disabled = null;
            this.fbbtn_Close.Down = null;
            this.fbbtn_Close.Location = new System.Drawing.Point(310, 287);
            this.fbbtn_Close.Name = "fbbtn_Close";
            this.fbbtn_Close.Off = null;
            this.fbbtn_Close.Over = null;
            this.fbbtn_Close.Size = new System.Drawing.Size(75, 23);
            this.fbbtn_Close.TabIndex = 1;
            this.fbbtn_Close.Text = "Close";
            this.fbbtn_Close.UseVisualStyleBackColor = false;
            this.fbbtn_Close.Click += new System.EventHandler(this.fbbtn_Close_Click);
            // 
            // SaveAsHelp
            // 
            this.ClientSize = new System.Drawing.Size(387, 312);
            this.Controls.Add(this.fbbtn_Close);
            this.Controls.Add(this.fbRcT_Instructions);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SaveAsHelp";
            this.Text = "Save as Help";
            this.ResumeLayout(false);

        }

        #endregion

        private UIComponents.View.CustomControls.FBRichTextBox fbRcT_Instructions;
        private UIComponents.View.CustomControls.FBButton fbbtn_Close;


    }
}
