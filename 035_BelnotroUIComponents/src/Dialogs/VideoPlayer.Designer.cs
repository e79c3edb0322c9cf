namespace Belnotro.UIComponents.Dialogs
{
    public partial class VideoPlayer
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VideoPlayer));
            this._flashControl = new f_in_box__lib.f_in_box__control();
            this._volumeLabel = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this._replayButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this._volumeTrackBar = new System.Windows.Forms.TrackBar();
            this._playButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this._progressBar = new Belnotro.UIComponents.View.CustomControls.FPProgressBar();
            this._currentTimeLabel = new System.Windows.Forms.Label();
            this._totalTimeLabel = new System.Windows.Forms.Label();
            this._timer = new System.Windows.Forms.Timer(this.components);
            this._mediaPlayer = new AxWMPLib.AxWindowsMediaPlayer();
            this._controlPanel = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this._volumeTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._mediaPlayer)).BeginInit();
            this._controlPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _flashControl
            // 
            this._flashControl.Context = "EFC802F3-5A55-48b8-9B1C-43F15A9ADE07";
            this._flashControl.FlashProperty_AlignMode = f_in_box__lib.FlashProperty_AlignMode.fipaCenter;
            this._flashControl.FlashProperty_AllowScriptAccess = "";
            this._flashControl.FlashProperty_BackgroundColor = -1;
            this._flashControl.FlashProperty_Base = "";
            this._flashControl.FlashProperty_BGColor = "";
            this._flashControl.FlashProperty_DeviceFont = false;
            this._flashControl.FlashProperty_EmbedMovie = false;
            this._flashControl.FlashProperty_FlashVars = "";
            this._flashControl.FlashProperty_FrameNum = -1;
            this._flashControl.FlashProperty_Loop = true;
            this._flashControl.FlashProperty_Menu = true;
            this._flashControl.FlashProperty_Movie = "";
            this._flashControl.FlashProperty_MovieData = "";
            this._flashControl.FlashProperty_Playing = true;
            this._flashControl.FlashProperty_Quality = f_in_box__lib.FlashProperty_Quality.fipqHigh;
            this._flashControl.FlashProperty_Quality2 = "High";
            this._flashControl.FlashProperty_SAlign = "";
            this._flashControl.FlashProperty_Scale = "ShowAll";
            this._flashControl.FlashProperty_ScaleMode = f_in_box__lib.FlashProperty_ScaleMode.fipsmShowAll;
            this._flashControl.FlashProperty_Stacking = "";
            this._flashControl.FlashProperty_SWRemote = "";
            this._flashControl.FlashProperty_WMode = "Window";
            this._flashControl.HandleKeys = true;
            this._flashControl.Location = new System.Drawing.Point(5, 5);
            this._flashControl.Name = "_flashControl";
            this._flashControl.Size = new System.Drawing.Size(320, 240);
            this._flashControl.StandardMenu = false;
            this._flashControl.TabIndex = 25;
            this._flashControl.TabStop = false;
            this._flashControl.Text = "f_in_box__control1";
            this._flashControl.TransparentMode = false;
            this._flashControl.Visible = false;
            this._flashControl.OnFlashCall += new f_in_box__lib.f_in_box__control.OnFlashCallEventHandler(this._flashControl_OnFlashCall);
            // 
            // _volumeLabel
            // 
            this._volumeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this._volumeLabel.AutoSize = true;
            this._volumeLabel.Border = false;
            this._volumeLabel.BorderColor = System.Drawing.Color.Black;
            this._volumeLabel.BorderSize = 1;
            this._volumeLabel.ClearCorners = false;
            this._volumeLabel.Location = new System.Drawing.Point(237, 71);
            this._volumeLabel.Name = "_volumeLabel";
            this._volumeLabel.Radius = 8;
            this._volumeLabel.RoundedBorder = false;
            this._volumeLabel.Size = new System.Drawing.Size(74, 13);
            this._volumeLabel.TabIndex = 5;
            this._volumeLabel.Text = "Volume: 100%";
            // 
            // _replayButton
            // 
            this._replayButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this._replayButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._replayButton.Disabled = null;
            this._replayButton.Down = null;
            this._replayButton.Image = global::Belnotro.Properties.Resources.play_first;
            this._replayButton.Location = new System.Drawing.Point(111, 37);
            this._replayButton.Name = "_replayButton";
            this._replayButton.Off = null;
            this._replayButton.Over = null;
            this._replayButton.Size = new System.Drawing.Size(46, 46);
            this._replayButton.TabIndex = 0;
            this._replayButton.UseVisualStyleBackColor = true;
            this._replayButton.Click += new System.EventHandler(this.replayButton_Click);
            // 
            // _volumeTrackBar
            // 
            this._volumeTrackBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this._volumeTrackBar.LargeChange = 10;
            this._volumeTrackBar.Location = new System.Drawing.Point(214, 38);
            this._volumeTrackBar.Maximum = 100;
            this._volumeTrackBar.Name = "_volumeTrackBar";
            this._volumeTrackBar.Size = new System.Drawing.Size(116, 42);
            this._volumeTrackBar.SmallChange = 10;
            this._volumeTrackBar.TabIndex = 2;
            this._volumeTrackBar.TickFrequency = 10;
            this._volumeTrackBar.Value = 100;
            this._volumeTrackBar.ValueChanged += new System.EventHandler(this._volumeTrackBar_ValueChanged);
            this._volumeTrackBar.KeyDown += new System.Windows.Forms.KeyEventHandler(this._volumeTrackBar_KeyDown);
            // 
            // _playButton
            // 
            this._playButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this._playButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._playButton.Disabled = null;
            this._playButton.Down = null;
            this._playButton.Image = global::Belnotro.Properties.Resources.play;
            this._playButton.Location = new System.Drawing.Point(163, 37);
            this._playButton.Name = "_playButton";
            this._playButton.Off = null;
            this._playButton.Over = null;
            this._playButton.Size = new System.Drawing.Size(46, 46);
            this._playButton.TabIndex = 1;
            this._playButton.UseVisualStyleBackColor = true;
            this._playButton.Click += new System.EventHandler(this.playButton_Click);
            // 
            // _progressBar
            // 
            this._progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._progressBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(186)))), ((int)(((byte)(186)))));
            this._progressBar.BoarderColor = System.Drawing.Color.DarkGray;
            this._progressBar.Color1 = System.Drawing.Color.FromArgb(((int)(((byte)(11)))), ((int)(((byte)(166)))), ((int)(((byte)(225)))));
            this._progressBar.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(4)))), ((int)(((byte)(56)))), ((int)(((byte)(147)))));
            this._progressBar.Location = new System.Drawing.Point(8, 9);
            this._progressBar.Maximum = 100;
            this._progressBar.Minimum = 0;
            this._progressBar.Name = "_progressBar";
            this._progressBar.Radius = 3;
            this._progressBar.Size = new System.Drawing.Size(314, 10);
            this._progressBar.TabIndex = 0;
            this._progressBar.Value = 0;
            // 
            // _currentTimeLabel
            // 
            this._currentTimeLabel.AutoSize = true;
            this._currentTimeLabel.ForeColor = System.Drawing.Color.Black;
            this._currentTimeLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._currentTimeLabel.Location = new System.Drawing.Point(6, 24);
            this._currentTimeLabel.Name = "_currentTimeLabel";
            this._currentTimeLabel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this._currentTimeLabel.Size = new System.Drawing.Size(34, 13);
            this._currentTimeLabel.TabIndex = 22;
            this._currentTimeLabel.Text = "00:00";
            this._currentTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _totalTimeLabel
            // 
            this._totalTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._totalTimeLabel.ForeColor = System.Drawing.Color.Black;
            this._totalTimeLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._totalTimeLabel.Location = new System.Drawing.Point(274, 23);
            this._totalTimeLabel.Name = "_totalTimeLabel";
            this._totalTimeLabel.Size = new System.Drawing.Size(50, 15);
            this._totalTimeLabel.TabIndex = 23;
            this._totalTimeLabel.Text = "00:00";
            this._totalTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _timer
            // 
            this._timer.Interval = 40;
            this._timer.Tick += new System.EventHandler(this._timer_Tick);
            // 
            // _mediaPlayer
            // 
            this._mediaPlayer.Enabled = true;
            this._mediaPlayer.Location = new System.Drawing.Point(5, 5);
            this._mediaPlayer.Name = "_mediaPlayer";
            this._mediaPlayer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("_mediaPlayer.OcxState")));
            this._mediaPlayer.Size = new System.Drawing.Size(320, 240);
            this._mediaPlayer.TabIndex = 24;
            this._mediaPlayer.TabStop = false;
            this._mediaPlayer.Visible = false;
            this._mediaPlayer.Buffering += new AxWMPLib._WMPOCXEvents_BufferingEventHandler(this._mediaPlayer_Buffering);
            this._mediaPlayer.MediaError += new AxWMPLib._WMPOCXEvents_MediaErrorEventHandler(this._mediaPlayer_MediaError);
            // 
            // _controlPanel
            // 
            this._controlPanel.Controls.Add(this._totalTimeLabel);
            this._controlPanel.Controls.Add(this._currentTimeLabel);
            this._controlPanel.Controls.Add(this._replayButton);
            this._controlPanel.Controls.Add(this._volumeLabel);
            this._controlPanel.Controls.Add(this._playButton);
            this._controlPanel.Controls.Add(this._volumeTrackBar);
            this._controlPanel.Controls.Add(this._progressBar);
            this._controlPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._controlPanel.Location = new System.Drawing.Point(0, 245);
            this._controlPanel.Name = "_controlPanel";
            this._controlPanel.Size = new System.Drawing.Size(330, 90);
            this._controlPanel.TabIndex = 25;
            // 
            // VideoPlayer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(330, 335);
            this.Controls.Add(this._mediaPlayer);
            this.Controls.Add(this._flashControl);
            this.Controls.Add(this._controlPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = true;
            this.Name = "VideoPlayer";
            this.ShowInTaskbar = true;
            this.Text = "Video Player";
            ((System.ComponentModel.ISupportInitialize)(this._volumeTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._mediaPlayer)).EndInit();
            this._controlPanel.ResumeLayout(false);
            this._controlPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private f_in_box__lib.f_in_box__control _flashControl;
        private System.Windows.Forms.TrackBar _volumeTrackBar;
        private Belnotro.UIComponents.View.CustomControls.FBButton _playButton;
        private Belnotro.UIComponents.View.CustomControls.FPProgressBar _progressBar;
        private Belnotro.UIComponents.View.CustomControls.FBButton _replayButton;
        private Belnotro.UIComponents.View.CustomControls.FBLabel _volumeLabel;
        private System.Windows.Forms.Label _currentTimeLabel;
        private System.Windows.Forms.Label _totalTimeLabel;
        private System.Windows.Forms.Timer _timer;
        private AxWMPLib.AxWindowsMediaPlayer _mediaPlayer;
        private System.Windows.Forms.Panel _controlPanel;
    }
}
