namespace Belnotro.Main.View.ProjectView.PublishForms
{
    partial class FullScreenPublish
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.qualityOptions1 = new Belnotro.Main.View.ProjectView.OptionPanels.QualityOptions();
            this.brandingOption1 = new Belnotro.Main.View.ProjectView.OptionPanels.BrandingOption();
            this.SuspendLayout();
            // 
            // qualityOptions1
            // 
            this.qualityOptions1.Location = new System.Drawing.Point(17, 9);
            this.qualityOptions1.Name = "qualityOptions1";
            this.qualityOptions1.Size = new System.Drawing.Size(268, 154);
            this.qualityOptions1.TabIndex = 101;
            // 
            // brandingOption1
            // 
            this.brandingOption1.Location = new System.Drawing.Point(22, 163);
            this.brandingOption1.Name = "brandingOption1";
            this.brandingOption1.Size = new System.Drawing.Size(205, 23);
            this.brandingOption1.TabIndex = 102;
            // 
            // FullScreenPublish
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(301, 227);
            this.Controls.Add(this.brandingOption1);
            this.Controls.Add(this.qualityOptions1);
            this.Name = "FullScreenPublish";
            this.Text = "Full Screen Presentation Options";
            this.Controls.SetChildIndex(this.qualityOptions1, 0);
            this.Controls.SetChildIndex(this.brandingOption1, 0);
            this.ResumeLayout(false);
        }

        private Belnotro.Main.View.ProjectView.OptionPanels.QualityOptions qualityOptions1;
        private Belnotro.Main.View.ProjectView.OptionPanels.BrandingOption brandingOption1;
    }
}
