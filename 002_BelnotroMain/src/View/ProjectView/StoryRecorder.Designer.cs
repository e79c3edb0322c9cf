namespace Belnotro.Main.View.ProjectView
{
    partial class StoryRecorder
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblStatus = new System.Windows.Forms.Label();
            this.m_preview = new global::FlashRecord.RecordControl();
            this.SuspendLayout();
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(-1, 1);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(800, 19);
            this.lblStatus.TabIndex = 0;
            this.lblStatus.Text = "Preparing the Story";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_preview
            // 
            this.m_preview.Location = new System.Drawing.Point(0, 27);
            this.m_preview.Name = "m_preview";
            this.m_preview.OutputFile = null;
            this.m_preview.Size = new System.Drawing.Size(800, 600);
            this.m_preview.TabIndex = 1;
            this.m_preview.Text = "Preview";
            this.m_preview.Converting += new System.EventHandler(this.preview_Converting);
            this.m_preview.WriteComplete += new System.EventHandler(this.preview_Complete);
            this.m_preview.Canceled += new System.EventHandler(this.preview_Canceled);
            // 
            // StoryRecorder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 628);
            this.Controls.Add(this.m_preview);
            this.Controls.Add(this.lblStatus);
            this.Name = "StoryRecorder";
            this.Text = "Story Recorder";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblStatus;
        private global::FlashRecord.RecordControl m_preview;
    }
}
