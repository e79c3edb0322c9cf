namespace Belnotro.Main.View.ProjectView.PublishForms
{
	partial class MoviePublish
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
			this.movieOptions1 = new Belnotro.Main.View.ProjectView.OptionPanels.MovieOptions();
			this.brandingOption1 = new Belnotro.Main.View.ProjectView.OptionPanels.BrandingOption();
			this.SuspendLayout();
			// 
			// movieOptions1
			// 
			this.movieOptions1.Location = new System.Drawing.Point(3, 2);
			this.movieOptions1.Name = "movieOptions1";
			this.movieOptions1.Size = new System.Drawing.Size(483, 206);
			this.movieOptions1.TabIndex = 101;
			// 
			// brandingOption1
			// 
			this.brandingOption1.Location = new System.Drawing.Point(227, 113);
			this.brandingOption1.Name = "brandingOption1";
			this.brandingOption1.Size = new System.Drawing.Size(217, 23);
			this.brandingOption1.TabIndex = 102;
			// 
			// MoviePublish
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(480, 247);
			this.Controls.Add(this.brandingOption1);
			this.Controls.Add(this.movieOptions1);
			this.Name = "MoviePublish";
			this.Text = "Video Options";
			this.Controls.SetChildIndex(this.movieOptions1, 0);
			this.Controls.SetChildIndex(this.brandingOption1, 0);
			this.ResumeLayout(false);
		}

		private Belnotro.Main.View.ProjectView.OptionPanels.MovieOptions movieOptions1;
		private Belnotro.Main.View.ProjectView.OptionPanels.BrandingOption brandingOption1;
	}
}
