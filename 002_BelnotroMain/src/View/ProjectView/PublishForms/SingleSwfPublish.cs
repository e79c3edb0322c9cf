/*
 * Publish-settings form for SWF output that shows a quality panel and a branding panel. The
 * constructor passes the file name to PublishSettingsForm, builds the designer controls, sets the
 * format to SWF and fills the inherited _panels list with just these two panels.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.View.ProjectView.OptionPanels;

namespace Belnotro.Main.View.ProjectView.PublishForms
{
    public partial class SingleSwfPublish : PublishSettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        QualityOptions qualityOptions1;

        BrandingOption brandingOption1;

        public SingleSwfPublish(string filename)
            : base(filename)
        {
            InitializeComponent();
            currentFormat = Format.SWF;
            // Clearing first drops any panels the base constructor added, so only the quality
            // panel and then the branding panel remain.
            _panels.Clear();
            _panels.Add(qualityOptions1);
            _panels.Add(brandingOption1);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
