using Belnotro.UIComponents.View.CustomControls;
namespace Belnotro.UIComponents.Dialogs
{
    partial class DownloadProgressForm : FBForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DownloadProgressForm));
            this.detailsLabel = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this.downloadProgressBar = new System.Windows.Forms.ProgressBar();
            this.messageLabel = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this.cancelButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this.fbPanel1 = new Belnotro.UIComponents.View.CustomControls.FBPanel();
            this.fbPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // detailsLabel
            // 
            this.detailsLabel.AutoSize = true;
            this.detailsLabel.Border = false;
            this.detailsLabel.BorderColor = System.Drawing.Color.Black;
            this.detailsLabel.BorderSize = 1;
            this.detailsLabel.ClearCorners = false;
            this.detailsLabel.Location = new System.Drawing.Point(6, 53);
            this.detailsLabel.Name = "detailsLabel";
            this.detailsLabel.Radius = 8;
            this.detailsLabel.RoundedBorder = false;
            this.detailsLabel.Size = new System.Drawing.Size(86, 13);
            this.detailsLabel.TabIndex = 0;
            this.detailsLabel.Text = "Received  0 of 0";
            // 
            // downloadProgressBar
            // 
            this.downloadProgressBar.Location = new System.Drawing.Point(9, 28);
            this.downloadProgressBar.Name = "downloadProgressBar";
            this.downloadProgressBar.Size = new System.Drawing.Size(296, 15);
            this.downloadProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.downloadProgressBar.TabIndex = 1;
            // 
            // messageLabel
            // 
            this.messageLabel.AutoSize = true;
            this.messageLabel.Border = false;
            this.messageLabel.BorderColor = System.Drawing.Color.Black;
            this.messageLabel.BorderSize = 1;
            this.messageLabel.ClearCorners = false;
            this.messageLabel.Location = new System.Drawing.Point(6, 8);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Radius = 8;
            this.messageLabel.RoundedBorder = false;
            this.messageLabel.Size = new System.Drawing.Size(78, 13);
            this.messageLabel.TabIndex = 2;
            this.messageLabel.Text = "Downloading...";
            // 
            // cancelButton
            // 
            this.cancelButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cancelButton.CurrentState = Belnotro.UIComponents.View.CustomControls.FBImageTextButton.ButtonState.Off;
            this.cancelButton.Disabled = ((System.Drawing.Image)(resources.GetObject("cancelButton.Disabled")));
            this.cancelButton.Down = ((System.Drawing.Image)(resources.GetObject("cancelButton.Down")));
            this.cancelButton.FlatAppearance.BorderSize = 0;
            this.cancelButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.cancelButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.cancelButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cancelButton.Location = new System.Drawing.Point(230, 47);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Off = ((System.Drawing.Image)(resources.GetObject("cancelButton.Off")));
            this.cancelButton.Over = ((System.Drawing.Image)(resources.GetObject("cancelButton.Over")));
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // fbPanel1
            // 
            this.fbPanel1.Border = false;
            this.fbPanel1.BorderColor = System.Drawing.Color.Black;
            this.fbPanel1.BorderPadding = new System.Windows.Forms.Padding(0);
            this.fbPanel1.BorderSize = 1;
            this.fbPanel1.ClearCorners = false;
            this.fbPanel1.Controls.Add(this.messageLabel);
            this.fbPanel1.Controls.Add(this.cancelButton);
            this.fbPanel1.Controls.Add(this.detailsLabel);
            this.fbPanel1.Controls.Add(this.downloadProgressBar);
            this.fbPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fbPanel1.Location = new System.Drawing.Point(0, 0);
            this.fbPanel1.Name = "fbPanel1";
            this.fbPanel1.Radius = 8;
            this.fbPanel1.RoundedBorder = false;
            this.fbPanel1.Size = new System.Drawing.Size(313, 76);
            this.fbPanel1.TabIndex = 4;
            // 
            // DownloadProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(313, 76);
            this.Controls.Add(this.fbPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FlvDownloadProgress";
            this.Opacity = 0.9D;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Download Progress";
            this.fbPanel1.ResumeLayout(false);
            this.fbPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private FBLabel detailsLabel;
        private System.Windows.Forms.ProgressBar downloadProgressBar;
        private FBLabel messageLabel;
        private FBButton cancelButton;
        private FBPanel fbPanel1;
    }
}
