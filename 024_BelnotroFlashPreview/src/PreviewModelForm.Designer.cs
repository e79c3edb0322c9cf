using System;
using System.Windows.Forms;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.FlashPreview
{
    partial class PreviewModelForm
    {
        private System.ComponentModel.IContainer components = null;
        
        private Panel _controlsPanel;
        private Button _playButton;
        private Label _totalTimeLabel;
        private Label _currentTimeLabel;
        private FPProgressBar _progressBar;
        private Timer _timer;
        private PreviewModelControl _preview;
        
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreviewModelForm));
            this._controlsPanel = new System.Windows.Forms.Panel();
            this._totalTimeLabel = new System.Windows.Forms.Label();
            this._currentTimeLabel = new System.Windows.Forms.Label();
            this._progressBar = new Belnotro.UIComponents.View.CustomControls.FPProgressBar();
            this._playButton = new System.Windows.Forms.Button();
            this._timer = new System.Windows.Forms.Timer(this.components);
            this._preview = new Belnotro.FlashPreview.PreviewModelControl();
            this._controlsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _controlsPanel
            // 
            this._controlsPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._controlsPanel.Controls.Add(this._totalTimeLabel);
            this._controlsPanel.Controls.Add(this._currentTimeLabel);
            this._controlsPanel.Controls.Add(this._progressBar);
            this._controlsPanel.Controls.Add(this._playButton);
            this._controlsPanel.Location = new System.Drawing.Point(-1, 601);
            this._controlsPanel.Name = "_controlsPanel";
            this._controlsPanel.Size = new System.Drawing.Size(802, 54);
            this._controlsPanel.TabIndex = 0;
            // 
            // _totalTimeLabel
            // 
            this._totalTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._totalTimeLabel.AutoSize = true;
            this._totalTimeLabel.Location = new System.Drawing.Point(753, 32);
            this._totalTimeLabel.Name = "_totalTimeLabel";
            this._totalTimeLabel.Size = new System.Drawing.Size(34, 13);
            this._totalTimeLabel.TabIndex = 4;
            this._totalTimeLabel.Text = "00:00";
            // 
            // _currentTimeLabel
            // 
            this._currentTimeLabel.AutoSize = true;
            this._currentTimeLabel.Location = new System.Drawing.Point(65, 32);
            this._currentTimeLabel.Name = "_currentTimeLabel";
            this._currentTimeLabel.Size = new System.Drawing.Size(34, 13);
            this._currentTimeLabel.TabIndex = 3;
            this._currentTimeLabel.Text = "00:00";
            // 
            // _progressBar
            // 
            this._progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._progressBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(186)))), ((int)(((byte)(186)))));
            this._progressBar.BoarderColor = System.Drawing.Color.DarkGray;
            this._progressBar.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(11)))), ((int)(((byte)(166)))), ((int)(((byte)(225)))));
            this._progressBar.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(56)))), ((int)(((byte)(147)))));
            this._progressBar.Location = new System.Drawing.Point(68, 14);
            this._progressBar.Maximum = 100;
            this._progressBar.Minimum = 0;
            this._progressBar.Name = "_progressBar";
            this._progressBar.Radius = 3;
            this._progressBar.Size = new System.Drawing.Size(714, 10);
            this._progressBar.TabIndex = 2;
            this._progressBar.Value = 0;
            // 
            // _playButton
            // 
            this._playButton.Image = global::Belnotro.FlashPreview.Properties.Resources.play_first;
            this._playButton.Location = new System.Drawing.Point(5, 4);
            this._playButton.Name = "_playButton";
            this._playButton.Size = new System.Drawing.Size(46, 46);
            this._playButton.TabIndex = 0;
            this._playButton.UseVisualStyleBackColor = true;
            this._playButton.Click += new System.EventHandler(this._playButton_Click);
            // 
            // _timer
            // 
            this._timer.Interval = 40;
            this._timer.Tick += new System.EventHandler(this._timer_Tick);
            // 
            // _preview
            // 
            this._preview.Location = new System.Drawing.Point(0, 0);
            this._preview.Name = "_preview";
            this._preview.PreviewModel = null;
            this._preview.Size = new System.Drawing.Size(800, 600);
            this._preview.StoryFile = null;
            this._preview.SuccessfullyLoaded = false;
            this._preview.TabIndex = 1;
            this._preview.Text = "previewModelControl1";
            this._preview.Ready += new System.EventHandler(this._preview_Ready);
            // 
            // PreviewModelForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 654);
            this.Controls.Add(this._preview);
            this.Controls.Add(this._controlsPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = true;
            this.Name = "PreviewModelForm";
            this.ShowInTaskbar = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Preview";
            this.Shown += new System.EventHandler(this.PreviewModelForm_Shown);
            this._controlsPanel.ResumeLayout(false);
            this._controlsPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
