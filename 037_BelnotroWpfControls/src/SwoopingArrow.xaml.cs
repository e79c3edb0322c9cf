/*
 * Animates an arrow control through a fixed cycle. Show mirrors the arrow for the chosen
 * direction, places it relative to Origin on the parent Canvas, and starts the show storyboard.
 * When that finishes, a DispatcherTimer waits Duration milliseconds, then the hide storyboard runs
 * and its completion raises Completed. Hide skips the wait by stopping the timer and starting the
 * hide storyboard at once. Set SwoopDirection, Origin and Duration before calling Show.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Belnotro.WpfControls
{
	public partial class SwoopingArrow : UserControl
	{
        /// <summary>
        /// Left, Down and Up are aliases with the same values as UpAndLeft, DownAndLeft and
        /// UpAndRight, so they fall into the same switch cases everywhere.
        /// </summary>
        public enum Direction
        {
            DownAndLeft,
            UpAndLeft,
            DownAndRight,
            UpAndRight,
            Left = UpAndLeft,
            Down = DownAndLeft,
            Up = UpAndRight
        }

        public event EventHandler Completed;

        /// <summary>
        /// Times the pause between the end of the show storyboard and the start of the hide
        /// storyboard.
        /// </summary>
        DispatcherTimer _dispatcherTimer;
        Storyboard _showStoryboard;
        Storyboard _hideStoryboard;

        Direction _swoopDirection;

        Point _origin = new Point(0, 0);

		public SwoopingArrow()
		{
			// Required to initialize variables
			this.InitializeComponent();

            _dispatcherTimer = new DispatcherTimer();
            _dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);

            _showStoryboard = (Storyboard)(this.FindResource("showAnimation"));
            _showStoryboard.Completed += new EventHandler(showAnimation_Completed);

            _hideStoryboard = (Storyboard)(this.FindResource("hideAnimation"));
            _hideStoryboard.Completed += new EventHandler(hideAnimation_Completed);
		}

        public int Duration
        {
            // In milliseconds; the setter builds a TimeSpan from the value and the getter
            // truncates the interval back to whole milliseconds.
            get { return (int)_dispatcherTimer.Interval.TotalMilliseconds; }
            set { _dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, value); }
        }

        public Direction SwoopDirection
        {
            get { return _swoopDirection; }
            set { _swoopDirection = value; }
        }

        public Point Origin
        {
            get { return _origin; }
            set { _origin = value; }
        }

        public void Show()
        {
            SetDirectionTransform();
            userControl_LayoutUpdated(this, EventArgs.Empty);
            _showStoryboard.Begin(userControl);
        }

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

        private void SetDirectionTransform()
        {
            // The unscaled arrow is used for DownAndLeft; a ScaleX of -1 mirrors it horizontally
            // and a ScaleY of -1 mirrors it vertically.
            switch (_swoopDirection)
            {
                case Direction.DownAndLeft:
                    scaleTransform.ScaleX = 1;
                    scaleTransform.ScaleY = 1;
                    break;

                case Direction.DownAndRight:
                    scaleTransform.ScaleX = -1;
                    scaleTransform.ScaleY = 1;
                    break;

                case Direction.UpAndLeft:
                    scaleTransform.ScaleX = 1;
                    scaleTransform.ScaleY = -1;
                    break;

                case Direction.UpAndRight:
                    scaleTransform.ScaleX = -1;
                    scaleTransform.ScaleY = -1;
                    break;
            }
        }

        private void userControl_LayoutUpdated(object sender, EventArgs e)
        {
            // Places the control so Origin sits at the corner the arrow starts from: for
            // left-going directions the control lies to the left of Origin, and for upward ones it
            // lies above it. For example, Origin (400,0) with width 400 and DownAndLeft gives
            // Canvas.Left 0 and Top 0, while DownAndRight keeps Origin as the top-left corner.
            Point oldOrigin = new Point(_origin.X, _origin.Y);

            switch (_swoopDirection)
            {
                case Direction.DownAndLeft:
                    oldOrigin.X -= this.ActualWidth;
                    break;

                case Direction.UpAndLeft:
                    oldOrigin.X -= this.ActualWidth;
                    oldOrigin.Y -= this.ActualHeight;
                    break;

                case Direction.UpAndRight:
                    oldOrigin.Y -= this.ActualHeight;
                    break;
            }

            SetValue(Canvas.LeftProperty, oldOrigin.X);
            SetValue(Canvas.TopProperty, oldOrigin.Y);
        }

        private void showAnimation_Completed(object sender, EventArgs e)
        {
            // start the dispatcher to wait duration before hiding the control...
            _dispatcherTimer.Start();
        }

        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            // Stopping makes the timer fire once per show, so the hide storyboard starts only
            // once.
            _dispatcherTimer.Stop();
            _hideStoryboard.Begin(userControl);
        }

        private void hideAnimation_Completed(object sender, EventArgs e)
        {
            OnCompleted();
        }
	}
}
