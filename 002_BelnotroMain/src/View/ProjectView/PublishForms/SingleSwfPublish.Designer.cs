namespace Belnotro.Main.View.ProjectView.PublishForms
{
	partial class SingleSwfPublish
	{

		#region Windows Form Designer generated code

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
        /// 
        void InitializeComponent()
        {
            this.qualityOptions1 = new Belnotro.Main.View.ProjectView.OptionPanels.QualityOptions();
            this.brandingOption1 = new Belnotro.Main.View.ProjectView.OptionPanels.BrandingOption();
            this.SuspendLayout();
            // 
            // qualityOptions1
            // 
            this.qualityOptions1.Location = new System.Drawing.Point(9, 12);
            this.qualityOptions1.Name = "qualityOptions1";
            this.qualityOptions1.Size = new System.Drawing.Size(268, 154);
            this.qualityOptions1.TabIndex = 101;
            // 
            // brandingOption1
            // 
            this.brandingOption1.Location = new System.Drawing.Point(12, 171);
            this.brandingOption1.Name = "brandingOption1";
            this.brandingOption1.Size = new System.Drawing.Size(175, 23);
            this.brandingOption1.TabIndex = 102;
            // 
            // SingleSwfPublish
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 235);
            this.Controls.Add(this.brandingOption1);
            this.Controls.Add(this.qualityOptions1);
            this.Name = "SingleSwfPublish";
            this.Text = "Single Swf Presentaion Options";
            this.Controls.SetChildIndex(this.qualityOptions1, 0);
            this.Controls.SetChildIndex(this.brandingOption1, 0);
            this.ResumeLayout(false);

        }

		#endregion
    }
}
