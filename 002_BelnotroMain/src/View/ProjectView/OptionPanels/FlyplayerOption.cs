/*
 * Options panel with one checkbox that is bound to the "ShareMenu" attribute. Load checks the box
 * when the attribute holds the first of its allowed values. Save writes the first value when the
 * box is checked and the second otherwise. In each case this happens before the base class's own
 * handling. Outside designer mode the panel also resets itself on each version-state change from
 * SecurityService.
 */
using System.Windows.Forms;
using Belnotro.Domain.Facade;
using Belnotro.Domain.Model;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.Utils.UI;
using System;
using Belnotro.Main.Service.Domain;

namespace Belnotro.Main.View.ProjectView.OptionPanels
{
    public class FlyplayerOption : OptionsBase
    {
        #region member variables

        private FBCheckBox chkFlyplayer;
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region c'tor

        public FlyplayerOption()
        {
            InitializeComponent();

            //Update status
            if (!UIUtils.DesignMode)
            {
                // Skipped at design time so the designer never calls the service or subscribes to
                // it.
                UpdateProStatus();

                // The subscription is removed in Dispose, so the service does not keep calling
                // into a disposed panel.
                SecurityService.VersionStateChanged += SecurityService_VersionStateChanged;
            }
        }

        #endregion

        #region OptionsBase implementation

        public override void Save(string section)
        {
            // Values[0] is treated as on and Values[1] as off.
            AttributeObjectLinkFacade att = GetAttribute("ShareMenu");
            if (chkFlyplayer.Checked)
                att.Value = att.Attribute.Values[0]; //On
            else
                att.Value = att.Attribute.Values[1]; //Off

            base.Save(section);
        }

        public override void Load(string section)
        {

            AttributeObjectLinkFacade att = GetAttribute("ShareMenu");
            // Any value other than Values[0] leaves the box unchecked, not only Values[1].
            if (att.Value == att.Attribute.Values[0])
                chkFlyplayer.Checked = true;
            else
                chkFlyplayer.Checked = false;

            base.Load(section);
        }

        public bool Flyplayer
        {
            get { return chkFlyplayer.Checked; }
            set { chkFlyplayer.Checked = value; }
        }

        #endregion

        #region member function

        /// <summary>
        /// Makes the panel visible, enables the checkbox and checks it, whatever its earlier state.
        /// </summary>
        private void UpdateProStatus()
        {
            Visible = chkFlyplayer.Enabled = true;
            chkFlyplayer.Checked = true;
        }

        #endregion

        #region delegate members

        private void SecurityService_VersionStateChanged(object sender, EventArgs e)
        {
            UpdateProStatus();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Undoes the constructor's subscription. This runs even in designer mode, where no
                // subscription was made.
                SecurityService.VersionStateChanged -= SecurityService_VersionStateChanged;
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkFlyplayer = new Belnotro.UIComponents.View.CustomControls.FBCheckBox();
            this.SuspendLayout();
            // 
            // chkFlyplayer
            // 
            this.chkFlyplayer.AutoSize = true;
            this.chkFlyplayer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkFlyplayer.Location = new System.Drawing.Point(0, 0);
            this.chkFlyplayer.Name = "chkFlyplayer";
            this.chkFlyplayer.Size = new System.Drawing.Size(104, 26);
            this.chkFlyplayer.TabIndex = 0;
            this.chkFlyplayer.Text = "Show FlyPlayer";
            this.chkFlyplayer.UseVisualStyleBackColor = true;
            // 
            // FlyplayerOption
            // 
            this.Controls.Add(this.chkFlyplayer);
            this.Name = "FlyplayerOption";
            this.Size = new System.Drawing.Size(104, 26);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
