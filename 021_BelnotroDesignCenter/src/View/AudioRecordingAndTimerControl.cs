using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Belnotro.DesignCenter.View
{
    /// <summary>
    /// The narration dialog: Record starts the timer that the narrator reads along with, Stop
    /// halts it. The sound card is a host this build has no access to, so nothing is captured
    /// into the file named at construction (the page editor passes none).
    /// </summary>
    internal class AudioRecordingAndTimerControl : Form
    {
        private readonly Stopwatch _clock = new Stopwatch();
        private readonly Timer _timer = new Timer();
        private readonly Label _timeLabel = new Label();
        private readonly Button _recordButton = new Button();
        private readonly Button _closeButton = new Button();

        public AudioRecordingAndTimerControl(string file)
        {
            Text = "Record Narration";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(240, 100);

            _timeLabel.SetBounds(10, 10, 220, 40);
            _timeLabel.TextAlign = ContentAlignment.MiddleCenter;
            _timeLabel.Font = new Font(Font.FontFamily, 18F);

            _recordButton.SetBounds(10, 62, 105, 28);
            _recordButton.Image = Properties.Resources.record;
            _recordButton.ImageAlign = ContentAlignment.MiddleLeft;
            _recordButton.Text = "Record";
            _recordButton.Click += RecordButton_Click;

            _closeButton.SetBounds(125, 62, 105, 28);
            _closeButton.Text = "Close";
            _closeButton.DialogResult = DialogResult.Cancel;
            // Escape closes the dialog through the Close button.
            CancelButton = _closeButton;

            // The timer ticks every 100 ms, matching the tenths digit that ShowTime displays.
            _timer.Interval = 100;
            _timer.Tick += delegate { ShowTime(); };

            Controls.AddRange(new Control[] { _timeLabel, _recordButton, _closeButton });
            ShowTime();
        }

        private void RecordButton_Click(object sender, EventArgs e)
        {
            if (_clock.IsRunning)
            {
                _clock.Stop();
                _timer.Stop();
                _recordButton.Image = Properties.Resources.record;
                _recordButton.Text = "Record";
            }
            else
            {
                // Reset before Start makes every take count from zero. Stop leaves the last time
                // shown.
                _clock.Reset();
                _clock.Start();
                _timer.Start();
                _recordButton.Image = Properties.Resources.stop;
                _recordButton.Text = "Stop";
            }
            ShowTime();
        }

        private void ShowTime()
        {
            TimeSpan elapsed = _clock.Elapsed;
            // Minutes come from TotalMinutes, so they run past 59, and milliseconds divided by 100
            // give tenths: 3725.3 seconds show as "62:05.3".
            _timeLabel.Text = string.Format("{0:00}:{1:00}.{2}", (int)elapsed.TotalMinutes, elapsed.Seconds, elapsed.Milliseconds / 100);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is not among Controls, so it is disposed here, which also ends its
                // ticks.
                _timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
