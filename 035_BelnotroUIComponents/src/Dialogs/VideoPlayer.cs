/*
 * A single reusable dialog that previews a video from a URL. Files ending in .flv play through an
 * embedded Flash movie, driven by named function calls built with ASFunction; all other files play
 * through a Windows Media Player control. Play(url, fileName) stops current playback, picks the
 * backend and shows the window, but only loads and starts the video once the Flash movie has
 * reported itself loaded. A 40 ms timer polls the active backend, first for the duration and then
 * for the position, and fits the window to the video. The flags _isFlv, _isPlaying, _swfLoaded and
 * _sizeUpdated are shared by these paths.
 */
using f_in_box__lib;
using Belnotro.DesignCenter.PageEditor;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.Utils;
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Belnotro.UIComponents.Dialogs
{
	public partial class VideoPlayer : FBForm
	{
        /// <summary>
        /// Loads the embedded SWF from the assembly resources. The movie reports readiness later
        /// through OnFlashCall with CS_loadComplete, which sets _swfLoaded.
        /// </summary>
        public VideoPlayer()
		{
            InitializeComponent();
            _flashControl.VisibleChanged += _flashControl_VisibleChanged;
            _flashControl.PutMovieFromStream(GetType().Assembly.GetManifestResourceStream("Belnotro.UIComponents.Dialogs.Embedded_Movies.VideoPlayer.swf"));
            // _volume is static, so the last volume carries over to a new window after the
            // previous one was closed.
            _volumeTrackBar.Value = _volume;
		}

        /// <summary>
        /// Empty until Play is called and set to null after a media error. CS_loadComplete starts
        /// playback only when this is non-empty.
        /// </summary>
        private string _url = string.Empty;

        private void _flashControl_VisibleChanged(object sender, EventArgs e)
        {
            bool vis = _flashControl.Visible;
        }

        /// <summary>
        /// Percentage in the track bar's 0–100 range.
        /// </summary>
        private static int _volume = 100;

        #region Properties

        /// <summary>
        /// Creates the window lazily. Because OnClosed resets _instance to null, the next access
        /// after closing builds a new form.
        /// </summary>
        public static VideoPlayer Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new VideoPlayer();
                }
                return _instance;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Stop runs first with the previous _isFlv, so the old backend is the one stopped before
        /// the new file's backend is chosen. A null or empty url only disables the buttons. If the
        /// SWF is not loaded yet, nothing is loaded here; the CS_loadComplete callback later loads
        /// the stored _url.
        /// </summary>
        public void Play(string url, string fileName)
        {
            Stop();
            Text = fileName;
            _url = url;
            if (!String.IsNullOrEmpty(url))
            {
                _playButton.Enabled = _replayButton.Enabled = true;
                // The choice is made by extension only, case-insensitively, so "clip.FLV" also
                // selects Flash. fileName must not be null here.
                _isFlv = fileName.EndsWith(".flv", StringComparison.CurrentCultureIgnoreCase);
                if (!Visible)
                {
                    Show(Owner);
                }
                if (WindowState == FormWindowState.Minimized)
                {
                    WindowState = FormWindowState.Normal;
                }
                if (!Focused)
                {
                    ShowMe();
                }
                if (_swfLoaded)
                {
                    LoadMovie();
                    Play();
                }

            }
            else
            {
                _playButton.Enabled = _replayButton.Enabled = false;
            }
        }

        #endregion

        #region Event Handlers

        private void playButton_Click(object sender, EventArgs e)
        {
            if (_isPlaying)
            {
                Pause();
            }
            else
            {
                Play();
            }
        }

        /// <summary>
        /// Stop rewinds the active backend and clears the bar and time label, so Play restarts from
        /// the beginning.
        /// </summary>
        private void replayButton_Click(object sender, EventArgs e)
        {
            Stop();
            Play();
        }

        /// <summary>
        /// Also stores the value in the static _volume so later windows reuse it.
        /// </summary>
        private void UpdateVolume()
        {
            _volume = _volumeTrackBar.Value;

            if (_isFlv)
            {
                // Scales the percentage to the Flash volume range, multiplying before dividing so
                // integer division does not lose precision; 50% gives half of
                // AxCode.MaxSoundVolume. The media player takes the percentage directly.
                _flashControl.AxCode.SoundVolume = (ushort) (_volume*AxCode.MaxSoundVolume/100);
            }
            else
            {
                _mediaPlayer.settings.volume = _volume;

            }
            _volumeLabel.Text = String.Format("Volume: {0}%", _volume);
        }

        /// <summary>
        /// Resetting Maximum to 0 and _sizeUpdated makes the next timer ticks read the duration and
        /// size of the new video again. Only the control of the chosen backend is shown, and
        /// UpdateVolume passes the current volume to that backend.
        /// </summary>
        private void LoadMovie()
        {
            _progressBar.Maximum = 0;
            _sizeUpdated = false;
            if (_isFlv)
            {
                _flashControl.FlashMethod_CallFunction(new ASFunction("LoadMovie", _url).Invoke);
                _mediaPlayer.Visible = false;
                _mediaPlayer.Size = new System.Drawing.Size(0, 0);
                _flashControl.Visible = true;
            }
            else
            {
                _mediaPlayer.URL = _url;
                _flashControl.Visible = false;
                _mediaPlayer.Visible = true;
            }
            UpdateVolume();
        }

        private void Play()
        {
            _isPlaying = true;
            _playButton.Image = Belnotro.Properties.Resources.play_pause;
            if (_isFlv)
            {
                _flashControl.FlashMethod_CallFunction(new ASFunction("Play", null).Invoke);
            }
            else
            {
                _mediaPlayer.Ctlcontrols.play();
            }
            _timer.Start();
        }

        private void Pause()
        {
            _timer.Stop();
            _isPlaying = false;
            if (_isFlv)
            {
                _flashControl.FlashMethod_CallFunction(new ASFunction("Pause", null).Invoke);
            }
            else
            {
                _mediaPlayer.Ctlcontrols.pause();
            }
            _playButton.Image = Belnotro.Properties.Resources.play;
        }

        /// <summary>
        /// Keeps _progressBar.Maximum, so after a stop the timer goes straight on tracking position
        /// with the known duration.
        /// </summary>
        private void Stop()
        {
            _timer.Stop();
            _isPlaying = false;
            if (_isFlv)
            {
                _flashControl.FlashMethod_CallFunction(new ASFunction("Rewind", null).Invoke);
            }
            else
            {
                _mediaPlayer.Ctlcontrols.stop();
            }
            _progressBar.Value = 0;
            _currentTimeLabel.Text = "00:00";
        }

        /// <summary>
        /// Returns seconds. The Flash reply is wrapped in &lt;number&gt; tags, which are stripped
        /// before parsing with a US number format so the decimal point parses in any culture. An
        /// empty reply gives 0.
        /// </summary>
        private double GetCurrentTime()
        {
            double result = 0;
            if (_isFlv)
            {
                string rc = _flashControl.FlashMethod_CallFunction(new ASFunction("GetCurrentTime", null).Invoke);
                if (!String.IsNullOrEmpty(rc))
                {
                    rc = rc.Replace("<number>", "").Replace("</number>", "").Trim();
                    result = double.Parse(rc, StringUtils.USNumberFormatInfo);
                }
            }
            else
            {
                result = _mediaPlayer.Ctlcontrols.currentPosition;
            }
            return result;
        }

        /// <summary>
        /// Works in two phases. While Maximum is 0 the duration is unknown, so the tick asks for
        /// it; the media player is asked only once its status starts with "Playing". After that,
        /// each tick moves the bar to the position in milliseconds.
        /// </summary>
        private void _timer_Tick(object sender, EventArgs e)
        {
            if (_progressBar.Maximum > 0)
            {
                int currPos = Convert.ToInt32(GetCurrentTime() * 1000);
                // Playback within 250 ms of the end counts as finished. With Maximum 83500, a
                // position of 83300 gives 83550, which is not below 83500, so the timer stops, the
                // bar fills, the total time is copied and the button shows play again.
                if (currPos + 250 < _progressBar.Maximum)
                {
                    // Minutes are ms/60000 and seconds are ms/1000%60, so 83300 ms shows "01:23".
                    _currentTimeLabel.Text = String.Format("{0:00}:{1:00}", currPos / 60000, currPos / 1000 % 60);
                    _progressBar.Value = currPos;
                }
                else
                {
                    _timer.Stop();
                    _currentTimeLabel.Text = _totalTimeLabel.Text;
                    _progressBar.Value = _progressBar.Maximum;
                    _playButton.Image = Belnotro.Properties.Resources.play;
                    _isPlaying = false;
                }
            }
            else
            {
                double length = 0;
                if (_isFlv)
                {
                    string rc = _flashControl.FlashMethod_CallFunction(new ASFunction("Length", null).Invoke);
                    if (!String.IsNullOrEmpty(rc))
                    {
                        rc = rc.Replace("<number>", "").Replace("</number>", "").Trim();
                        length = double.Parse(rc, StringUtils.USNumberFormatInfo);
                    }
                }
                else
                {
                    if (_mediaPlayer.status.StartsWith("Playing", StringComparison.CurrentCultureIgnoreCase))
                    {
                        length = _mediaPlayer.currentMedia.duration;
                    }
                }
                if (length > 0)
                {
                    // Stored in milliseconds; a length of 83.5 s gives 83500.
                    _progressBar.Maximum = Convert.ToInt32(length * 1000);
                    _totalTimeLabel.Text = String.Format("{0:00}:{1:00}", _progressBar.Maximum / 60000, _progressBar.Maximum / 1000 % 60);
                }
            }
            // Retried on every tick until UpdateSize finds a non-zero video size.
            if (!_sizeUpdated)
            {
                UpdateSize();
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            _timer.Stop();
            base.OnClosed(e);
            _instance = null;
        }

        /// <summary>
        /// CS_loadComplete marks the SWF ready and loads any URL that was stored while it was
        /// loading, playing only if one is set. CS_VideoLoaded clears the duration and size state
        /// so the timer reads them again for the newly loaded video.
        /// </summary>
        private void _flashControl_OnFlashCall(object sender, string request)
        {
            var requestXML = new ASFunction(request);
            string function = requestXML.FunctionText;

            if ("CS_loadComplete".Equals(function))
            {
                _swfLoaded = true;
                LoadMovie();
                if (!String.IsNullOrEmpty(_url))
                {
                   Play(); 
                }
                return;
            }
            if ("CS_VideoLoaded".Equals(function))
            {
                _progressBar.Maximum = 0;
                _sizeUpdated = false;
            }
        }

        /// <summary>
        /// Only the media player control is repainted after a move.
        /// </summary>
        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);
            if (!_isFlv)
            {
                _mediaPlayer.Refresh();
            }
        }

        /// <summary>
        /// Clears the URL and disables both buttons, so the failing file cannot be replayed until
        /// Play is called again.
        /// </summary>
        private void _mediaPlayer_MediaError(object sender, AxWMPLib._WMPOCXEvents_MediaErrorEvent e)
        {
            _url = null;
            Stop();
            _playButton.Enabled = _replayButton.Enabled = false;
            MessageBox.Show(
                this, 
                "Belnotro cannot preview this file. The video player might not support the codec used to compress the file.",
                "Cannot preview video");
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Stops position polling while buffering begins and restarts it when buffering ends.
        /// </summary>
        private void _mediaPlayer_Buffering(object sender, AxWMPLib._WMPOCXEvents_BufferingEvent e)
        {
            if (e.start)
            {
                _timer.Stop();
            }
            else
            {
                _timer.Start();
            }
        }

        /// <summary>
        /// Reads the native video size from the active backend; Flash answers VideoWidth and
        /// VideoHeight calls, parsed as integers. The video control and the window are resized only
        /// when both sides are positive; otherwise _sizeUpdated stays false and the timer tries
        /// again.
        /// </summary>
        private void UpdateSize()
        {
            SuspendLayout();
            Size size = Size.Empty;
            if (_isFlv)
            {
                string rc = _flashControl.FlashMethod_CallFunction(new ASFunction("VideoWidth", null).Invoke);
                if (!String.IsNullOrEmpty(rc))
                {
                    rc = rc.Replace("<number>", "").Replace("</number>", "").Trim();
                    size.Width = Int32.Parse(rc);
                }
                rc = _flashControl.FlashMethod_CallFunction(new ASFunction("VideoHeight", null).Invoke);
                if (!String.IsNullOrEmpty(rc))
                {
                    rc = rc.Replace("<number>", "").Replace("</number>", "").Trim();
                    size.Height = Int32.Parse(rc);
                }

                if (size.Width > 0 && size.Height > 0)
                {
                    _flashControl.Size = size;
                }
            }
            else
            {
                size.Width = _mediaPlayer.currentMedia.imageSourceWidth;
                size.Height = _mediaPlayer.currentMedia.imageSourceHeight; 
                if (size.Width > 0 && size.Height > 0)
                {
                    _mediaPlayer.Size = size;
                }
            }


            if (size.Width > 0 && size.Height > 0)
            {
                Size formSize = Size.Empty;
                // The client area never shrinks below 330 by (panel + 245), the designer's 320x240
                // video area with a 5-pixel margin. Larger videos get width + 10 and height +
                // panel + 5.
                if (size.Width > 320)
                {
                    formSize.Width = size.Width + 10;
                }
                else
                {
                    formSize.Width = 330;
                }

                if (size.Height > 240)
                {
                    formSize.Height = size.Height + _controlPanel.Height + 5;
                }
                else
                {
                    formSize.Height = _controlPanel.Height + 245;
                }
                ClientSize = formSize;

                // Centers the video horizontally and within the area above the panel. For a
                // 200x150 video and a 90-pixel panel the form is 330x335, so x = 165 - 100 = 65
                // and y = 250/2 - 75 = 50.
                Point location = new Point(formSize.Width/2 - size.Width/2, (formSize.Height - _controlPanel.Height + 5)/2 - size.Height/2);
                
                if (_isFlv)
                {
                    _flashControl.Location = location;
                }
                else
                {
                    _mediaPlayer.Location = location;
                }

                _sizeUpdated = true;
            }
            else
            {
                _sizeUpdated = false;
            }
            ResumeLayout(true);
        }

        /// <summary>
        /// Arrow keys step the volume by 1 instead of the designer's SmallChange of 10. Setting
        /// Handled stops the TrackBar's own handling from moving it too, and the bounds checks keep
        /// Value within 0..Maximum. The change fires ValueChanged, which applies the volume.
        /// </summary>
        private void _volumeTrackBar_KeyDown(object sender, KeyEventArgs e)
        {
            switch(e.KeyCode)
            {
                case Keys.Left:
                case Keys.Down:
                    if (_volumeTrackBar.Value > 0)
                    {
                        _volumeTrackBar.Value -= 1;
                    }
                    e.Handled = true;
                    break;
                case Keys.Right:
                case Keys.Up:
                    if (_volumeTrackBar.Value < _volumeTrackBar.Maximum)
                    {
                        _volumeTrackBar.Value += 1;
                    }
                    e.Handled = true;
                    break;
            }
        }

        private void _volumeTrackBar_ValueChanged(object sender, EventArgs e)
        {
            UpdateVolume();
        }
        
        #endregion

        #region Fields

        private static VideoPlayer _instance;
        private bool _isPlaying;
        private bool _isFlv;
        /// <summary>
        /// Set only by the CS_loadComplete callback; until then Play stores the URL but does not
        /// load it.
        /// </summary>
        private bool _swfLoaded;
        private bool _sizeUpdated;

        #endregion

    }
}
