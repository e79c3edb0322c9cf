/*
 * Sets up the e-learning publish dialog: the constructor lays out five option panels and a
 * separator, replaces the base form's panel list with those five panels, and selects the ELC
 * format.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Belnotro.Main.View.ProjectView.OptionPanels;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.Main.View.ProjectView.PublishForms
{
    public class ElearningPublish : PublishSettingsForm
    {
        public ElearningPublish(string filename)
            : base(filename)
        {
            // Must run before the panels are added below, because the panel fields stay null until
            // it creates them.
            InitializeComponent();

            // remove default panel and replace with my own
            _panels.Clear();
            _panels.Add(_elearningOptions);
            _panels.Add(_qualityOptions);
            _panels.Add(_webOptions);
            _panels.Add(flyplayerOption1);
            _panels.Add(brandingOption1);
            
            currentFormat = Format.ELC;
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null here and only the
            // base disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components = null;
        private ElearningOptions _elearningOptions;
        private WebOptions _webOptions;
        private QualityOptions _qualityOptions;
        private BrandingOption brandingOption1;
        private FlyplayerOption flyplayerOption1;
        private FBSeparator fbSeparator1;

        private void InitializeComponent()
        {
            this._elearningOptions = new Belnotro.Main.View.ProjectView.OptionPanels.ElearningOptions();
            this._webOptions = new Belnotro.Main.View.ProjectView.OptionPanels.WebOptions();
            this._qualityOptions = new Belnotro.Main.View.ProjectView.OptionPanels.QualityOptions();
            this.brandingOption1 = new Belnotro.Main.View.ProjectView.OptionPanels.BrandingOption();
            this.flyplayerOption1 = new Belnotro.Main.View.ProjectView.OptionPanels.FlyplayerOption();
            this.fbSeparator1 = new Belnotro.UIComponents.View.CustomControls.FBSeparator();
            this.SuspendLayout();
            // 
            // _elearningOptions
            // 
            this._elearningOptions.Location = new System.Drawing.Point(0, 0);
            this._elearningOptions.Name = "_elearningOptions";
            this._elearningOptions.Size = new System.Drawing.Size(601, 105);
            this._elearningOptions.TabIndex = 101;
            // 
            // _webOptions
            // 
            this._webOptions.Location = new System.Drawing.Point(0, 119);
            this._webOptions.Name = "_webOptions";
            this._webOptions.Size = new System.Drawing.Size(350, 116);
            this._webOptions.TabIndex = 102;
            // 
            // _qualityOptions
            // 
            this._qualityOptions.Location = new System.Drawing.Point(356, 119);
            this._qualityOptions.Name = "_qualityOptions";
            this._qualityOptions.Size = new System.Drawing.Size(271, 147);
            this._qualityOptions.TabIndex = 103;
            // 
            // brandingOption1
            // 
            this.brandingOption1.Location = new System.Drawing.Point(153, 240);
            this.brandingOption1.Name = "brandingOption1";
            this.brandingOption1.Size = new System.Drawing.Size(170, 26);
            this.brandingOption1.TabIndex = 104;
            // 
            // flyplayerOption1
            // 
            this.flyplayerOption1.Flyplayer = false;
            this.flyplayerOption1.Location = new System.Drawing.Point(20, 240);
            this.flyplayerOption1.Name = "flyplayerOption1";
            this.flyplayerOption1.Size = new System.Drawing.Size(127, 26);
            this.flyplayerOption1.TabIndex = 105;
            // 
            // fbSeparator1
            // 
            this.fbSeparator1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fbSeparator1.Color = System.Drawing.SystemColors.ControlDark;
            this.fbSeparator1.Location = new System.Drawing.Point(0, 103);
            this.fbSeparator1.Margin = new System.Windows.Forms.Padding(0);
            this.fbSeparator1.MinimumSize = new System.Drawing.Size(2, 2);
            this.fbSeparator1.Name = "fbSeparator1";
            this.fbSeparator1.Offset = 10;
            this.fbSeparator1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.fbSeparator1.Size = new System.Drawing.Size(628, 13);
            this.fbSeparator1.TabIndex = 106;
            // 
            // ElearningPublish
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(628, 304);
            this.Controls.Add(this.fbSeparator1);
            this.Controls.Add(this.brandingOption1);
            this.Controls.Add(this.flyplayerOption1);
            this.Controls.Add(this._webOptions);
            this.Controls.Add(this._elearningOptions);
            this.Controls.Add(this._qualityOptions);
            this.Name = "ElearningPublish";
            this.Text = "Elearning";
            this.Controls.SetChildIndex(this._qualityOptions, 0);
            this.Controls.SetChildIndex(this._elearningOptions, 0);
            this.Controls.SetChildIndex(this._webOptions, 0);
            this.Controls.SetChildIndex(this.flyplayerOption1, 0);
            this.Controls.SetChildIndex(this.brandingOption1, 0);
            this.Controls.SetChildIndex(this.fbSeparator1, 0);
            this.ResumeLayout(false);
        }
    }
}
