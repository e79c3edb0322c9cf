/*
 * Shows a splash window either on the calling thread or on a new background STA thread, and
 * forwards hide, pause and reshow requests to that window's dispatcher. A lock around the hide
 * flag and the window reference lets Hide arrive before the window exists; the window is then
 * created but never shown. Errors from showing and from each forwarded call are logged rather than
 * thrown.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.Threading;

namespace Belnotro.WpfControls {
    internal class SplashScreenLauncher {
        SplashScreen _splashScreen;
        int _centerX, _centerY;
        bool _async;
        /// <summary>
        /// Set by Hide and cleared by each public Show call; read under _sync right after the
        /// window is created.
        /// </summary>
        bool _hideRequested;
        readonly object _sync = new object();

        public SplashScreenLauncher() { }

        public void Show(int centerX, int centerY, bool async) {
            _async = async;
            _hideRequested = false;
            _centerX = centerX;
            _centerY = centerY;

            if (_async) {
                // WPF windows need an STA thread; marking it background keeps it from holding the
                // process open.
                Thread th = new Thread(Show);
                th.SetApartmentState(ApartmentState.STA);
                th.IsBackground = true;
                th.Start();
            }
            else {
                Show();
            }
        }

        private void Show() {
            try {
                lock (_sync) {
                    // A second Show finds the window already created and returns, so at most one
                    // window is made per launcher.
                    if (_splashScreen != null)
                        return;
                    _splashScreen = new SplashScreen();
                    if (_hideRequested)
                        return;
                }
                _splashScreen.Left = _centerX;
                _splashScreen.Top = _centerY;
                VisualHints.ShowWindow(_splashScreen, _async);
            }
            catch (Exception x) {
                FaultTracking.LogException(x, "Error showing Splash Screen");
            }
        }

        /// <summary>
        /// If Show has not yet created the window, the request is remembered so the window is not
        /// shown. BeginInvoke queues the call and returns without waiting for the splash thread.
        /// </summary>
        public void Hide() {
            lock (_sync) {
                _hideRequested = true;
                if (_splashScreen == null)
                    return;
            }
            // The call runs on the splash window's own dispatcher thread, since the window belongs
            // to the thread that created it.
            _splashScreen.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(HideDelegate));
        }

        private void HideDelegate() {
            try {
                _splashScreen.Stop();
            }
            catch (Exception x) {
                FaultTracking.LogException(x, "Error hiding Splash Screen");
            }
        }

        public void Pause() {
            // Unlike Hide, there is no lock and no remembered request: a call made before the
            // window exists is dropped, and Reshow behaves the same way.
            if (_splashScreen == null)
                return;
            _splashScreen.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(PauseDelegate));
        }

        private void PauseDelegate() {
            try {
                _splashScreen.Pause();
            }
            catch (Exception x) {
                FaultTracking.LogException(x, "Error pausing Splash Screen");
            }
        }

        public void Reshow() {
            if (_splashScreen == null)
                return;
            _splashScreen.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(ReshowDelegate));
        }

        private void ReshowDelegate() {
            try {
                _splashScreen.Reshow();
            }
            catch (Exception x) {
                FaultTracking.LogException(x, "Error reshowing Splash Screen");
            }
        }
    }
}
