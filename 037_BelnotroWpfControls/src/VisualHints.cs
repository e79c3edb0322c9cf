/*
 * Offers static calls that show a tooltip or a swooping arrow in a separate overlay window placed
 * over the application, and that control one shared splash screen. Each overlay call builds a
 * launcher holding the arguments. The launcher turns the application-relative point into screen
 * coordinates, sizes a VisualHintsOverlay window around it, converts the point back into window
 * coordinates, and starts the hint from the window's Loaded event. With async set, the launcher
 * runs on a new background STA thread that pumps its own dispatcher until the window closes;
 * otherwise the window is shown on the calling thread. Errors in the launchers are logged through
 * FaultTracking instead of being thrown.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.Threading;

namespace Belnotro.WpfControls
{
    public class VisualHints
    {
        /// <summary>
        /// Holds the one splash launcher. It is set by the first ShowSplashScreen call and never
        /// cleared in this class, so later Show calls return at once and the other splash calls act
        /// on that launcher.
        /// </summary>
        static SplashScreenLauncher _splashScreen = null;

        public static void ShowTooltipOverlay(string titleText, string bodyText, 
            int duration, int width, Point centerPosition, Point appUpperLeft, bool async)
        {
            TooltipLauncher tooltipLauncher = new TooltipLauncher(titleText, bodyText,
                duration, width, centerPosition, appUpperLeft);
            tooltipLauncher.Show(async);
        }

        public static void ShowArrowOverlay(SwoopingArrow.Direction swoopDirection, int duration,
                                            Point origin, Point appUpperLeft, bool async)
        {
            ArrowLauncher arrowLauncher = new ArrowLauncher(swoopDirection, duration,
                origin, appUpperLeft);
            arrowLauncher.Show(async);
        }

        public static void ShowSplashScreen(int centerX, int centerY, bool async)
        {
            if (_splashScreen != null)
                return;

            _splashScreen = new SplashScreenLauncher();
            _splashScreen.Show(centerX, centerY, async);
        }

        /// <summary>
        /// Hide, Pause and Reshow do nothing until a splash screen has been shown.
        /// </summary>
        public static void HideSplashScreen()
        {
            if (_splashScreen == null)
                return;

            _splashScreen.Hide();
        }

        public static void PauseSplashScreen()
        {
            if (_splashScreen == null)
                return;

            _splashScreen.Pause();
        }

        public static void ReshowSplashScreen()
        {
            if (_splashScreen == null)
                return;

            _splashScreen.Reshow();
        }

        internal static void ShowWindow(Window window, Point windowOrigin,
                                        Size windowSize, bool async)
        {
            window.Left = windowOrigin.X;
            window.Top = windowOrigin.Y;
            window.Width = windowSize.Width;
            window.Height = windowSize.Height;

            ShowWindow(window, async);
        }

        /// <summary>
        /// With async, the caller must be the thread that created the window. Dispatcher.Run blocks
        /// here pumping messages for this thread, and the Closed handler shuts that dispatcher down
        /// so Run returns and the thread can end; without that handler the thread would keep
        /// pumping. Without async, Show returns at once and the window lives on the caller's
        /// dispatcher.
        /// </summary>
        internal static void ShowWindow(Window window, bool async)
        {
            if (async)
            {
                window.Closed += delegate(Object sender, EventArgs e)
                {
                    window.Dispatcher.InvokeShutdown();
                };

                window.Show();

                System.Windows.Threading.Dispatcher.Run();
            }
            else
            {
                window.Show();
            }
        }
    }

    class TooltipLauncher
    {
        string _titleText;
        string _bodyText;
        int _duration;
        int _width;
        Point _centerPosition;
        Point _appUpperLeft;
        bool _async;

        public TooltipLauncher(string titleText, string bodyText,
                               int duration, int width, Point centerPosition, Point appUpperLeft)
        {
            _titleText = titleText;
            _bodyText = bodyText;
            _duration = duration;
            _width = width;
            _centerPosition = centerPosition;
            _appUpperLeft = appUpperLeft;
        }

        public void Show(bool async)
        {
            _async = async;
            if (_async)
            {
                // this.Show resolves to the private parameterless overload, which fits
                // ThreadStart. WPF windows need an STA thread, and a background thread does not
                // keep the process alive.
                Thread thread = new Thread(this.Show);
                thread.SetApartmentState(ApartmentState.STA);
                thread.IsBackground = true;
                thread.Start();
            }
            else
            {
                Show();
            }
        }

        private void Show()
        {
            try
            {
                ShowOverlay();
            }
            catch (Exception ex)
            {
                FaultTracking.LogException(ex, "Error showing WPF Tooltips");
            }
        }

        /// <summary>
        /// Apart from Show, so that where WPF cannot be loaded (Mono) the failure to compile this
        /// method reaches Show's catch instead of ending the process on the worker thread.
        /// </summary>
        private void ShowOverlay()
        {
            try
            {
                // The window is twice the hint width wide and 450 high, centered on the hint's
                // screen point, so the recomputed center always lands at the window's middle. For
                // example, app corner (100,50), center (300,200) and width 200 give a 400x450
                // window at (200,25), and the center becomes (200,225).
                Size windowSize = new Size((double)_width * 2, 450);
                Point windowOrigin = new Point(_appUpperLeft.X + _centerPosition.X, _appUpperLeft.Y + _centerPosition.Y);
                windowOrigin.X -= (windowSize.Width / 2);
                windowOrigin.Y -= (windowSize.Height / 2);
                _centerPosition.X -= (windowOrigin.X - _appUpperLeft.X);
                _centerPosition.Y -= (windowOrigin.Y - _appUpperLeft.Y);

                VisualHintsOverlay hintsWindow = new VisualHintsOverlay();
                // Deferred to Loaded so ShowTooltip runs once the window's content is loaded; the
                // delegate reads the fields when the event fires, after they have been recomputed.
                hintsWindow.Loaded += delegate(Object sender, RoutedEventArgs e)
                {
                    hintsWindow.ShowTooltip(_titleText, _bodyText, _duration, _width, _centerPosition);
                };

                // Show at the given position...
                VisualHints.ShowWindow(hintsWindow, windowOrigin, windowSize, _async);
            }
            catch (Exception ex)
            {
                FaultTracking.LogException(ex, "Error showing WPF Tooltips");
            }
        }

    }

    class ArrowLauncher
    {
        SwoopingArrow.Direction _swoopDirection; 
        int _duration;
        Point _origin;
        Point _appUpperLeft;
        bool _async;

        public ArrowLauncher(SwoopingArrow.Direction swoopDirection, int duration,
                             Point origin, Point appUpperLeft)
        {
            _swoopDirection = swoopDirection;
            _duration = duration;
            _origin = origin;
            _appUpperLeft = appUpperLeft;
        }

        public void Show(bool async)
        {
            _async = async;
            if (_async)
            {
                // Same thread setup as TooltipLauncher: STA for WPF, and background so it does not
                // keep the process alive.
                Thread thread = new Thread(this.Show);
                thread.SetApartmentState(ApartmentState.STA);
                thread.IsBackground = true;
                thread.Start();
            }
            else
            {
                Show();
            }
        }

        private void Show()
        {
            try
            {
                ShowOverlay();
            }
            catch (Exception ex)
            {
                FaultTracking.LogException(ex, "Error showing WPF Arrows");
            }
        }

        /// <summary>
        /// Apart from Show for the same reason as TooltipLauncher.ShowOverlay.
        /// </summary>
        private void ShowOverlay()
        {
            try
            {
                Size windowSize = new Size(400, 250);
                Point windowOrigin = new Point(_appUpperLeft.X + _origin.X, _appUpperLeft.Y + _origin.Y);

                int xShift = 0;
                int yShift = 0;
                // Moves the window so the arrow's start point sits at the window corner the arrow
                // grows away from: left-going directions put it on the right edge, upward ones on
                // the bottom edge, and _origin becomes that point inside the window. For example,
                // app corner (100,50), origin (500,300) and DownAndLeft give a 400x250 window at
                // (200,350) with _origin (400,0). The aliases Left, Down and Up share these cases.
                switch (_swoopDirection)
                {
                    case SwoopingArrow.Direction.DownAndLeft:
                        xShift = (int)windowSize.Width;
                        yShift = 0;
                        break;

                    case SwoopingArrow.Direction.DownAndRight:
                        xShift = 0;
                        yShift = 0;
                        break;

                    case SwoopingArrow.Direction.UpAndLeft:
                        xShift = (int)windowSize.Width;
                        yShift = (int)windowSize.Height;
                        break;

                    case SwoopingArrow.Direction.UpAndRight:
                        xShift = 0;
                        yShift = (int)windowSize.Height;
                        break;
                }

                windowOrigin.X -= xShift;
                _origin.X = xShift;
                windowOrigin.Y -= yShift;
                _origin.Y = yShift;

                VisualHintsOverlay hintsWindow = new VisualHintsOverlay();
                hintsWindow.Loaded += delegate(Object sender, RoutedEventArgs e)
                {
                    hintsWindow.ShowArrow(_swoopDirection, _duration, _origin);
                };

                // Show at the given position...
                VisualHints.ShowWindow(hintsWindow, windowOrigin, windowSize, _async);
            }
            catch (Exception ex)
            {
                FaultTracking.LogException(ex, "Error showing WPF Arrows");
            }
        }


    }
}
