/*
 * Sets up a publish-settings dialog for the web format. It lays out four option panels and
 * registers them in the base form's panel list. The constructor must run InitializeComponent
 * before filling _panels, because the panels are created there.
 */
using System.Drawing;
using System.Windows.Forms;
using Belnotro.UIComponents.Model;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.Utils;
using Belnotro.Main.View.ProjectView.OptionPanels;
using Belnotro.Main.View.ProjectView;

namespace Belnotro.Main.View.ProjectView.PublishForms
{
    public class WebStoryPublish : PublishSettingsForm
    {
		
        public WebStoryPublish(string filename) :base(filename)
        {
            InitializeComponent();
            this.currentFormat = Format.WEB;

            // Clearing first drops any panels registered earlier, so exactly these four remain, in
            // the order quality, web, flyplayer, branding.
            this._panels.Clear();
            this._panels.Add(this.qualityOptions1);
            this._panels.Add(this.webOptions1);
            this._panels.Add(this.flyplayerOption1);
            this._panels.Add(this.brandingOption1);			
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Managed cleanup runs only when disposing is true; base.Dispose still runs in both
            // cases.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.webOptions1 = new Belnotro.Main.View.ProjectView.OptionPanels.WebOptions();
			this.qualityOptions1 = new Belnotro.Main.View.ProjectView.OptionPanels.QualityOptions();
			this.flyplayerOption1 = new Belnotro.Main.View.ProjectView.OptionPanels.FlyplayerOption();
			this.brandingOption1 = new Belnotro.Main.View.ProjectView.OptionPanels.BrandingOption();
			this.SuspendLayout();

            // 
            // webOptions1
            // 
            this.webOptions1.Location = new System.Drawing.Point(0, -1);
            this.webOptions1.Name = "webOptions1";
            this.webOptions1.Size = new System.Drawing.Size(350, 117);
            this.webOptions1.TabIndex = 101;
			// 
            // qualityOptions1 
            // 
            this.qualityOptions1.Location = new System.Drawing.Point(356, -1);
            this.qualityOptions1.Name = "qualityOptions1";
            this.qualityOptions1.Size = new System.Drawing.Size(270, 150);
            this.qualityOptions1.TabIndex = 102;
			// 
            // flyplayerOption1
            // 
            this.flyplayerOption1.Flyplayer = false;
            this.flyplayerOption1.Location = new System.Drawing.Point(21, 122);
            this.flyplayerOption1.Name = "flyplayerOption1";
            this.flyplayerOption1.Size = new System.Drawing.Size(104, 26);
            this.flyplayerOption1.TabIndex = 103;
			// 
            // brandingOption1
            // 
            this.brandingOption1.Location = new System.Drawing.Point(149, 122);
            this.brandingOption1.Name = "brandingOption1";
            this.brandingOption1.Size = new System.Drawing.Size(170, 26);
            this.brandingOption1.TabIndex = 105;
			//			
			// WebStoryPublish
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(627, 186);
            this.Controls.Add(this.brandingOption1);
            this.Controls.Add(this.flyplayerOption1);
            this.Controls.Add(this.webOptions1);
            this.Controls.Add(this.qualityOptions1);
            this.Name = "WebStoryPublish";
            this.Text = "WebStory";
            this.Controls.SetChildIndex(this.qualityOptions1, 0);
            this.Controls.SetChildIndex(this.webOptions1, 0);
			this.Controls.SetChildIndex(this.flyplayerOption1, 0);
			this.Controls.SetChildIndex(this.brandingOption1, 0);
            this.ResumeLayout(false);
        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// These panel fields stay null until InitializeComponent assigns them, which is why the
        /// constructor calls it before using them.
        /// </summary>
        private WebOptions webOptions1;
		private QualityOptions qualityOptions1;
		private FlyplayerOption flyplayerOption1;
		private BrandingOption brandingOption1;

        #endregion
    }
}
