using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Belnotro.WpfControls
{
	public partial class TooltipHint : UserControl
	{
        /// <summary>
        /// Raised when the hint has fully faded out for good, never after the fade that precedes a
        /// reshow.
        /// </summary>
        public event EventHandler Completed;

        DispatcherTimer _dispatcherTimer;
        Storyboard _showStoryboard;
        Storyboard _hideStoryboard;

        /// <summary>
        /// The flags track hover and timeout so the hint stays while hovered and can come back once
        /// the mouse returns after the timer has expired.
        /// </summary>
        Point _centerPosition;
        bool _mouseInControl;
        bool _timeExpired;
        bool _reShowing;

        public TooltipHint()
        {
            // Required to initialize variables
            InitializeComponent();

            _dispatcherTimer = new DispatcherTimer();
            _dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);

            _showStoryboard = (Storyboard)(this.FindResource("showAnimation"));
            _showStoryboard.Completed += new EventHandler(showAnimation_Completed);

            _hideStoryboard = (Storyboard)(this.FindResource("hideAnimation"));
            _hideStoryboard.Completed += new EventHandler(hideAnimation_Completed);
        }

        public string TitleText
        {
            get { return titleText.Text; }
            set { titleText.Text = value; }
        }

        public string BodyText
        {
            get { return bodyText.Text; }
            set { bodyText.Text = value; }
        }

        /// <summary>
        /// Milliseconds the hint stays after fading in, restarted on each show and on mouse leave.
        /// </summary>
        public int Duration
        {
            get { return (int)_dispatcherTimer.Interval.TotalMilliseconds; }
            set { _dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, value); }
        }

        public Point CenterPosition
        {
            get { return _centerPosition; }
            set { _centerPosition = value; }
        }

        /// <summary>
        /// Empty text blocks are collapsed so they take no space, and the bubble shrinks to the
        /// text present.
        /// </summary>
        public void Show()
        {
            // determine if titleText/bodyText should be collapsed/visible...
            if (titleText.Text == null || titleText.Text == string.Empty)
                titleText.Visibility = Visibility.Collapsed;
            else
                titleText.Visibility = Visibility.Visible;
            if (bodyText.Text == null || bodyText.Text == string.Empty)
                bodyText.Visibility = Visibility.Collapsed;
            else
                bodyText.Visibility = Visibility.Visible;

            // Clearing the expiry here means a reshow gets a fresh full timeout.
            _timeExpired = false;
            // stop the dispatcher timer, in case this routine called before duration expires..
            _dispatcherTimer.Stop();
            // stop the hide storyboard, in case hide is called while hiding..
            _hideStoryboard.Stop(userControl);
            // a stopped storyboard raises no Completed, so no interrupted fade is pending..
            _reShowing = false;
            // start the show storyboard..
            _showStoryboard.Begin(userControl);
        }

        /// <summary>
        /// Also called on any click on the bubble.
        /// </summary>
        public void Hide()
        {
            // stop the dispatcher timer, in case this routine called before duration expires..
            _dispatcherTimer.Stop();
            // start the hide storyboard..
            _hideStoryboard.Begin(userControl);
        }

        protected void OnCompleted()
        {
            if (Completed != null)
                Completed(this, EventArgs.Empty);
        }

        /// <summary>
        /// Keeps the bubble centred on CenterPosition as its size changes with text and width. For
        /// example a 200 by 80 bubble centred at 300,225 sits at 200,185.
        /// </summary>
        private void userControl_LayoutUpdated(object sender, EventArgs e)
        {
            SetValue(Canvas.LeftProperty, _centerPosition.X - (this.ActualWidth / 2));
            SetValue(Canvas.TopProperty, _centerPosition.Y - (this.ActualHeight / 2));
        }

        private void border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Hide();
        }

        private void border_MouseEnter(object sender, MouseEventArgs e)
        {
            _mouseInControl = true;

            // Hovering after the timeout has started the hide fade brings the hint back;
            // the interrupted fade is stopped and so raises no Completed.
            if (_timeExpired)
            {
                _reShowing = true;
                Show();
            }
        }

        private void border_MouseLeave(object sender, MouseEventArgs e)
        {
            _mouseInControl = false;

            // start the dispatcher to wait duration before hiding the control, as long as mouse not over it...
            if (_timeExpired)
            {
                _dispatcherTimer.Stop();
                _hideStoryboard.Begin(userControl);
            }
            else if (!_dispatcherTimer.IsEnabled)
            {
                _dispatcherTimer.Start();
            }
        }

        private void showAnimation_Completed(object sender, EventArgs e)
        {
            // start the dispatcher to wait duration before hiding the control, as long as mouse not over it...
            _dispatcherTimer.Start();
        }

        /// <summary>
        /// Marks expiry even when hovered, so that leaving later hides immediately.
        /// </summary>
        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            _dispatcherTimer.Stop();
            _timeExpired = true;

            // only hide if not over control...
            if (!_mouseInControl)
                _hideStoryboard.Begin(userControl);
        }

        /// <summary>
        /// Completed is raised only for a real hide, never for the fade that a reshow interrupts.
        /// </summary>
        private void hideAnimation_Completed(object sender, EventArgs e)
        {
            // if we are reshowing, just set the flag back to false
            if (!_reShowing)
                OnCompleted();
            else
                _reShowing = false;
        }
	}
}
