using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Belnotro.Domain.Facade;
using Belnotro.Main.Service.Domain;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.Utils.UI;

namespace Belnotro.Main.View.ProjectView.OptionPanels
{
    /// <summary>
    /// Option panel that controls whether the product logo is shown.
    /// </summary>
    public class BrandingOption : OptionsBase
    {
        public BrandingOption()
        {
            InitializeComponent();

            // In the designer no version state is read and no handler is attached to the static
            // service event.
            if (!UIUtils.DesignMode)
            {
                UpdateProStatus();
                // The service event is static, so the service keeps a reference to this panel
                // while the handler is attached.
                SecurityService.VersionStateChanged += SecurityService_VersionStateChanged;
            }
        }



        #region Methods

        /// <summary>
        /// Save the current value of the controls in the option panel to 
        /// the databaase.
        /// </summary>
        /// <param name="section">Name of the section where
        /// the data is to be stored.</param>
        public override void Save(string section)
        {
            // Values[0] stands for "logo shown" and Values[1] for "logo hidden"; Load reads them
            // the same way.
            AttributeObjectLinkFacade attribute = GetAttribute("Branding");

            if (chkBranding.Checked)
            {
                attribute.Value = attribute.Attribute.Values[0];
            }
            else
            {
                attribute.Value = attribute.Attribute.Values[1];
            }

            base.Save(section);
        }

        /// <summary>
        /// load the current value of the controls in the option panel from 
        /// the databaase.
        /// </summary>
        /// <param name="section">Name of the section where
        /// the data is stored.</param>
        public override void Load(string section)
        {
            // Only an exact match with Values[0] checks the box; any other value, null included,
            // leaves it unchecked.
            AttributeObjectLinkFacade attribute = GetAttribute("Branding");

            if (attribute.Value == attribute.Attribute.Values[0])
            {
                chkBranding.Checked = true;
            }
            else
            {
                chkBranding.Checked = false;
            }

            // The box is set before the base load runs.
            base.Load(section);
        }

        /// <summary>
        /// Always makes the panel visible and the box enabled and checked, so any version state
        /// change replaces the value that Load showed.
        /// </summary>
        private void UpdateProStatus()
        {
            Visible = chkBranding.Enabled = true;
            chkBranding.Checked = true;
        }

        #endregion

        #region Event Handlers

        void SecurityService_VersionStateChanged(object sender, EventArgs e)
        {
            UpdateProStatus();
        }

        #endregion


        #region Component Designer generated code
        private Container components = null;

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                SecurityService.VersionStateChanged -= SecurityService_VersionStateChanged;
            }
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }


        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkBranding = new Belnotro.UIComponents.View.CustomControls.FBCheckBox();
            this.SuspendLayout();
            // 
            // chkBranding
            // 
            this.chkBranding.AutoSize = true;
            this.chkBranding.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkBranding.Location = new System.Drawing.Point(0, 0);
            this.chkBranding.Name = "chkBranding";
            this.chkBranding.Size = new System.Drawing.Size(130, 26);
            this.chkBranding.TabIndex = 0;
            this.chkBranding.Text = "Show Belnotro Logo";
            this.chkBranding.UseVisualStyleBackColor = true;
            // 
            // BrandingOption
            // 
            this.Controls.Add(this.chkBranding);
            this.Name = "BrandingOption";
            this.Size = new System.Drawing.Size(130, 26);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private FBCheckBox chkBranding;

        #endregion
    }
}
