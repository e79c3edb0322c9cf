using Belnotro.Utils.Win32;

namespace Belnotro.Main
{
    /// <summary>
    /// Class manages shared memory and window messages between running instances of the Belnotro StorySketch.
    /// </summary>
    internal class BelnotroNativeMethods
    {
        #region Public static variables

        /// <summary>
        /// Used to communicate that we need the existing app to show its window.
        /// </summary>
        public static readonly int WM_SHOWME = User32.RegisterWindowMessage("WM_SHOWBELNOTRO");

        /// <summary>
        /// Used to communicate that we should download a specific model.
        /// </summary>
        public static readonly int WM_DOWNLOADMODEL = User32.RegisterWindowMessage("WM_DOWNLOADMODEL");

        /// <summary>
        /// Used to communicate that we should open a specific story (included in the path variable).
        /// </summary>
        public static readonly int WM_OPENSTORY = User32.RegisterWindowMessage("WM_OPENSTORY");

        #endregion
    }
}
