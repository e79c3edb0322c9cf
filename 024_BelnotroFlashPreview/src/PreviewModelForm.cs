/*
 * Plays a component model in a single preview window with a play button, a progress bar and
 * elapsed and total time labels. The model setter loads the model into the embedded preview
 * control and sizes the progress bar from its running time. Play resets the clock and display,
 * brings the window forward and starts the control. The control's Ready event starts a stopwatch
 * and a 40 ms timer, and each tick moves the bar until the total length is reached.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Resources;
using Belnotro.UIComponents;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.FlashPreview.Properties;
using Belnotro.Services;
using FenriVel.Domain.Framework.Model.Domain.Model;

namespace Belnotro.FlashPreview
{
    public partial class PreviewModelForm : FBForm
    {
        #region Private section
        /// <summary>
        /// The one shared window; it is cleared in OnClosed so that Instance builds a new one after
        /// the window closes.
        /// </summary>
        private static PreviewModelForm _instance;
        /// <summary>
        /// Set just before Play shows the form itself, so the Shown handler does not start a second
        /// playback.
        /// </summary>
        private bool _isSelfShowing;
        /// <summary>
        /// Measures playback time from the control's Ready event, not from the call to Play.
        /// </summary>
        private Stopwatch _sw;
        private ComponentModel _model;

        public PreviewModelForm()
        {
            InitializeComponent();
            this._sw = new Stopwatch();
        }

        public PreviewModelForm(ComponentModel model) : this()
        {
            Model = model;
        }
        #endregion

        #region Public section
        public static PreviewModelForm Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Opening this preview first closes the other two preview windows, so only one
                    // kind is open at a time.
                    StoryPreviewForm.CloseForm();
                    WebPreviewForm.CloseForm();
                    _instance = new PreviewModelForm ();
                }
                return _instance;
            }
        }

        public ComponentModel Model 
        {
            get { return _model; }
            set 
            { 
                // Stops any running clock first, so a timer tick cannot move the bar against the
                // old model's length.
                _sw.Reset ();
                _timer.Stop ();
                _model = value;
                if (_model != null)
                {
                    Text = _model.Name;
                    _preview.PreviewModel = _model;
                    double seconds = _preview.TimeLength;
                    // Converts the length to milliseconds and adds one second; for example, 74.5 s
                    // gives 75500.
                    _progressBar.Maximum = Convert.ToInt32(seconds * 1000) + 1000;
                    // Shows the padded maximum as mm:ss: 75500 gives 75500/60000 = 1 and
                    // (75500/1000)%60 = 15, which is "01:15".
                    _totalTimeLabel.Text = string.Format("{0:00}:{1:00}", _progressBar.Maximum / 60000, (_progressBar.Maximum / 1000) % 60);
                }
            }
        }

        void _preview_Ready(object sender, EventArgs e)
        {
            _sw.Start ();
            _timer.Start ();
        }

        public void Play(ComponentModel model)
        {
            this.Model = model;
            Play();
        }

        /// <summary>
        /// Does nothing when no model is set; otherwise it resets the display, shows, restores and
        /// focuses the window, then starts the control.
        /// </summary>
        public void Play ()
        {
            if (_model != null)
            {
                _sw.Reset();
                _timer.Stop();
                _progressBar.Value = 0;
                _currentTimeLabel.Text = "00:00";
                if (!Visible)
                {
                    _isSelfShowing = true;
                    Show();
                }
                if (this.WindowState == FormWindowState.Minimized)
                {
                    this.WindowState = FormWindowState.Normal;
                }
                if (!Focused)
                {
                    ShowMe ();
                }

                _preview.Play();
            }
        }

        /// <summary>
        /// Unlike the parameterless Play, this overload makes the form top-level before showing it
        /// and uses Activate instead of ShowMe.
        /// </summary>
        public void Play(IWin32Window owner)
        {
            if (_model != null)
            {
                _sw.Reset();
                _timer.Stop();
                _progressBar.Value = 0;
                _currentTimeLabel.Text = "00:00";
                if (!Visible)
                {
                    _isSelfShowing = true;
                    this.SetTopLevel(true);
                    Show();
                }
                
                if (this.WindowState == FormWindowState.Minimized)
                {
                    this.WindowState = FormWindowState.Normal;
                }
                if (!Focused)
                {
                    Activate();
                }
                
                _preview.Play();
            }
        }

        void PreviewModelForm_Shown(object sender, EventArgs e)
        {
            // Starts playback when the form is shown by a caller other than Play.
            if (!_isSelfShowing)
            {
                Play();
            }
        }

        void _playButton_Click(object sender, EventArgs e)
        {
            Play();
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            // Runs every 40 ms once Ready has started the timer; for example, an elapsed 75,499 ms
            // against a maximum of 75500 still shows "01:15".
            if (_sw.ElapsedMilliseconds < _progressBar.Maximum)
            {
                TimeSpan ts = _sw.Elapsed;
                _currentTimeLabel.Text = string.Format("{0:00}:{1:00}", ts.Minutes, ts.Seconds);
                _progressBar.Value = (int)_sw.ElapsedMilliseconds;
            }
            else
            {
                // At the end, it stops the clock, fills the bar and copies the total label, so the
                // display rests at the full length.
                _sw.Reset();
                _timer.Stop();
                _progressBar.Value = _progressBar.Maximum;
                _currentTimeLabel.Text = _totalTimeLabel.Text;
            }
        }

        public static void CloseForm()
        {
            if (_instance != null)
            {
                _instance.Close();
            }
        }
        
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            _instance = null;
        }
        #endregion
    }
}
