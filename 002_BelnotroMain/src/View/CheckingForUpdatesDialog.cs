/*
 * Shows a wait dialog while a background thread asks an AutoUpgrade object, built from a manifest
 * path, whether an upgrade is available. The check starts when the form is first shown. The answer
 * is marshalled back to the UI thread, which sets DialogResult to Yes when an upgrade exists and
 * then closes the form. The cancel button and both closing events abort the worker. The
 * AutoUpgrade instance stays readable through the property after the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using Belnotro.AutoUpdate.Library;
using Belnotro.Utils.UI;


namespace Belnotro.Main.View {
    public class CheckingForUpdatesDialog : Form {
        /// <summary>
        /// Matches IsFinishedChecking's signature so that method can be passed to Invoke and re-run
        /// on the UI thread.
        /// </summary>
        private delegate void IsFinishedCheckingCallback(bool value); 

        private IContainer components;
        private ProgressBar progressBar;
        private Button cancelButton;
        private PictureBox pictureBox1;
        private Label messageLabel;

        private string _manifestFile;
        private AutoUpgrade _autoUpgrade;
        private bool _isUpgradeAvailable;
        private Thread _checkThread;

        /// <summary>
        /// Chains to the private constructor first, so the controls exist before the null path is
        /// rejected.
        /// </summary>
        public CheckingForUpdatesDialog(string manifestFile) : this() {
            if (manifestFile == null) {
                throw new ArgumentNullException("manifestFile");
            }

            _manifestFile = manifestFile;
        }

        private CheckingForUpdatesDialog() {
            InitializeComponent();
        }

        /// <summary>
        /// Null until the worker has run AutoUpgrade.Create, so it stays null if the dialog closes
        /// before the check gets that far.
        /// </summary>
        public AutoUpgrade AutoUpgrade {
            get {
                return _autoUpgrade;
            }
        }

        private void CheckingForUpdatesDialog_Shown(object sender, EventArgs e) {
            if (!UIUtils.DesignMode) {
                //Bring window to front
                bool top = this.TopMost;
                // Setting TopMost to true and back raises the window without leaving it pinned
                // above other windows.
                this.TopMost = true;
                this.TopMost = top;
                
                // Started from Shown rather than the constructor, so the dialog is already visible
                // while the check runs.
                ThreadStart start = new ThreadStart(CheckForUpdates);

                _checkThread = new Thread(start);
                _checkThread.Start();
            }
        }

        private void CheckForUpdates() {
            Thread.Sleep(250);

            _autoUpgrade = AutoUpgrade.Create(_manifestFile);
            bool isUpgradeAvailable = _autoUpgrade.IsUpgradeAvailable(false);

            IsFinishedChecking(isUpgradeAvailable);
        }

        private void IsFinishedChecking(bool value) {
            // Called first on the worker thread; Invoke re-enters this method on the UI thread,
            // where DialogResult and Close may be used.
            if (this.InvokeRequired) {
                IsFinishedCheckingCallback callback = new IsFinishedCheckingCallback(IsFinishedChecking);
                this.Invoke(callback, new object[] { value });
                return;
            }

            _isUpgradeAvailable = value;

            //if upgrade available, close to download
            if (_isUpgradeAvailable) {
                // Only this path sets Yes, so callers can treat Yes as the sign that an upgrade
                // was found.
                DialogResult = DialogResult.Yes;
            }

            //close to continue on
            this.Close();
        }
        
        private void cancelButton_Click(object sender, EventArgs e) {
            if (_checkThread != null) {
                _checkThread.Abort();
            }

            this.Close();
        }

        private void CheckingForUpdatesDialog_FormClosed(object sender, FormClosedEventArgs e) {
            if (_checkThread != null) {
                _checkThread.Abort();
            }
        }

        private void CheckingForUpdatesDialog_FormClosing(object sender, FormClosingEventArgs e) {
            if (_checkThread != null) {
                _checkThread.Abort();
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CheckingForUpdatesDialog));
            this.progressBar = new ProgressBar();
            this.cancelButton = new Button();
            this.pictureBox1 = new PictureBox();
            this.messageLabel = new Label();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Font = new Font("Segoe UI", 8.25F);
            this.progressBar.Location = new Point(12, 57);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(320, 23);
            this.progressBar.Style = ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 0;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(135, 86);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(90, 35);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // messageLabel
            // 
            this.messageLabel.Location = new Point(119, 12);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new Size(213, 35);
            this.messageLabel.TabIndex = 5;
            this.messageLabel.Text = "Please wait while we check to see if an update is available.";
            // 
            // CheckingForUpdatesDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(344, 117);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckingForUpdatesDialog";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Checking for Updates";
            this.Shown += new EventHandler(this.CheckingForUpdatesDialog_Shown);
            this.FormClosed += new FormClosedEventHandler(this.CheckingForUpdatesDialog_FormClosed);
            this.FormClosing += new FormClosingEventHandler(this.CheckingForUpdatesDialog_FormClosing);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
