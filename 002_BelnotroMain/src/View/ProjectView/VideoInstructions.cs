/*
 * Non-modal, top-most dialog showing step-by-step video upload instructions for one of three
 * sites, chosen by HelpType. The constructor is private, so ShowHelp is the only entry point. It
 * does nothing when the user preference ShowVideoHelp is off. Otherwise it waits two seconds on a
 * Windows Forms timer before opening the form. The "do not show again" checkbox writes the inverse
 * of its state back into that same preference, which suppresses later calls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Belnotro.Main.Management.Domain;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.Main.View.ProjectView
{
    /// <summary>
    /// A form that gives instructions for uploading a video 
    /// </summary>
    public class VideoInstructions : FBForm
    {
        #region Private members

        private Label _labelInstructions;
        private Container components = null;
        private FBCheckBox _checkboxShowAgain;

        #endregion

        public enum HelpType { Myspace, Facebook, YouTube}

        /// <summary>
        /// The constructor picks one of these three help texts to fill the instruction label.
        /// </summary>
        public const string MySpaceHelpText =
            "To upload a Video on your MySpace page:\n\n" +
            "   1.   Log in to MySpace.\n" +
            "   2.   In the “View My:” tab, click the Videos link.\n" +
            "   3.   Click the “Upload Videos” link in the upper right corner.\n" +
            "   4.   Enter the required information, including categories.\n" +
            "   5.   Browse to the location where you saved the Video.\n" +
            "   6.   Click Upload.";

        public const string FaceBookHelpText =
            "To upload a Video on your Facebook profile:\n\n" +
            "   1.   Log in to Facebook.\n" +
            "   2.   In the Applications column, click on “Video.”\n" +
            "   3.   Click the “Upload” button in the upper right corner.\n" +
            "   4.   Browse to the location where you saved the Video.\n" +
            "   5.   Enter the required information.\n" +
            "   6.   Click “Save Info.”";

        public const string YouTubeHelpText =
            "To upload a Video on YouTube:\n\n" +
            "   1.   Log in to YouTube.\n" +
            "   2.   Click the Upload button in the upper right.\n" +
            "   3.   Enter the required information, then click Upload.\n" +
            "   4.   Browse to the location where you saved the Video.\n" +
            "   5.   Click Upload Video.";

        private Button button1;

        /// <summary>
        /// Shows the Help message, if the user has chosen to see it
        /// </summary>
        public static void ShowHelp(HelpType type)
        {
            // Checked when the call is made, not when the timer fires.
            if(UserPreferencesManager.ShowVideoHelp)
            {
                Timer timer = new Timer();
                timer.Interval = 2000; // Two seconds
                // System.Windows.Forms.Timer raises Tick on the UI thread, so the form is created
                // and shown on that thread.
                timer.Tick += (sender, e) =>
                {
                    // Stopping the timer on the first tick ensures each call opens at most one
                    // dialog.
                    timer.Stop();
                    VideoInstructions help = new VideoInstructions(type);
                    help.Show();
                    help.Activate();
                };
                timer.Start();
            }
        }

        private VideoInstructions(HelpType type)
        {
            InitializeComponent();
            // The enum name is used as written, so Myspace gives "Myspace Video Upload
            // Instructions".
            Text = type + " Video Upload Instructions";
            // There is no default case, so any other value leaves the label showing the resource
            // text loaded in InitializeComponent.
            switch (type)
            {
                case HelpType.Facebook:
                    _labelInstructions.Text = FaceBookHelpText;
                    break;
                case HelpType.Myspace:
                    _labelInstructions.Text = MySpaceHelpText;
                    break;
                case HelpType.YouTube:
                    _labelInstructions.Text = YouTubeHelpText;
                    break;
            }
        }

        /// <summary>
        /// Occurs when the checked state of the 'do not show again' checkbox changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _checkboxShowAgain_CheckedChanged(object sender, EventArgs e)
        {
            // Checking the box sets ShowVideoHelp to false, so later ShowHelp calls do nothing.
            // Unchecking it turns the help back on.
            UserPreferencesManager.ShowVideoHelp = !_checkboxShowAgain.Checked;
        }

        
        /// <summary>
        /// Occurs when the user clicks the close button
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
              components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer data - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VideoInstructions));
            this._labelInstructions = new System.Windows.Forms.Label();
            this._checkboxShowAgain = new Belnotro.UIComponents.View.CustomControls.FBCheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _labelInstructions
            // 
            this._labelInstructions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._labelInstructions.BackColor = System.Drawing.Color.White;
            this._labelInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelInstructions.Location = new System.Drawing.Point(0, 0);
            this._labelInstructions.Name = "_labelInstructions";
            this._labelInstructions.Padding = new System.Windows.Forms.Padding(5);
            this._labelInstructions.Size = new System.Drawing.Size(525, 211);
            this._labelInstructions.TabIndex = 1;
            this._labelInstructions.Text = resources.GetString("_labelInstructions.Text");
            // 
            // _checkboxShowAgain
            // 
            this._checkboxShowAgain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._checkboxShowAgain.AutoSize = true;
            this._checkboxShowAgain.Location = new System.Drawing.Point(6, 218);
            this._checkboxShowAgain.Name = "_checkboxShowAgain";
            this._checkboxShowAgain.Size = new System.Drawing.Size(115, 17);
            this._checkboxShowAgain.TabIndex = 0;
            this._checkboxShowAgain.Text = "Do not show again";
            this._checkboxShowAgain.UseVisualStyleBackColor = true;
            this._checkboxShowAgain.CheckedChanged += _checkboxShowAgain_CheckedChanged;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(449, 216);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "Close";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // VideoInstructions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(525, 240);
            this.Controls.Add(this.button1);
            this.Controls.Add(this._labelInstructions);
            this.Controls.Add(this._checkboxShowAgain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "VideoInstructions";
            this.ShowInTaskbar = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "VideoInstructions";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }



}
