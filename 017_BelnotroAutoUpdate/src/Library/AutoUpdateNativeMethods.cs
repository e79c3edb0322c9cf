using System;
using System.Runtime.InteropServices;

namespace Belnotro.AutoUpdate.Library
{
    /// <summary>
    /// Wraps a number of native Windows functions used to signal
    /// the running application instance.
    /// </summary>
    public static class AutoUpdateNativeMethods
    {
        /// <summary>
        /// Restores a minimized or maximized window to its normal size and position.
        /// </summary>
        public const int SW_RESTORE = 9;

        /// <summary>
        /// Registers a custom window message and returns the message id value.
        /// </summary>
        /// <param name="lpString">A string describing the window message to
        /// register.</param>
        /// <returns>The unique id of the message, or zero on failure.</returns>
        [DllImport("user32", EntryPoint = "RegisterWindowMessage")]
        internal static extern int RegisterWindowMessage(string lpString);

        /// <summary>
        /// Shows the window.
        /// </summary>
        /// <param name="hwnd">A handle to the window to show.</param>
        /// <param name="nCmdShow">One of the SW_ values</param>
        [DllImport("user32", EntryPoint = "ShowWindow")]
        public static extern int ShowWindow(IntPtr hwnd, int nCmdShow);

        /// <summary>
        /// Sends a message to a window asynchronously.
        /// </summary>
        /// <param name="hwnd">Target window.</param>
        /// <param name="wMsg">The message to post</param>
        /// <param name="wParam">Parameter to send with the message</param>
        /// <param name="lParam">Parameter to send with the message</param>
        /// <returns>Non-zero if successful, 0 on failure</returns>
        [DllImport("user32", EntryPoint = "PostMessage")]
        private static extern int PostMessageInner(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Queues the message and returns without waiting for the target window to handle it.
        /// </summary>
        public static int PostMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam)
        {
            return PostMessageInner(hwnd, wMsg, wParam, lParam);
        }

        /// <summary>
        /// The id is obtained once, when the type is initialised. Any process registering the same
        /// string gets the same id, so sender and listener agree on it. The id is 0 if registration
        /// failed.
        /// </summary>
        public readonly static int WM_SHOWME = RegisterWindowMessage("WM_SHOWBELNOTROUPDATE");

        public static IntPtr HWND_BROADCAST
        {
           // Posting to this handle delivers the message to every top-level window, not just one.
           get { return new IntPtr(0xFFFF); }
        }
    }
}
