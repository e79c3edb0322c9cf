using Belnotro.Domain.Management;

namespace Belnotro.Main.Service.Application {
    /// <summary>
    /// Represents a manager for app delegate properties.
    /// </summary>
    public static class ApplicationDelegate {
        /// <summary>
        /// Indicates that the system is still initializing from a previous instance.
        /// </summary>
        static bool _isInitializing;

        /// <summary>
        /// Gets or sets whether the app is initializing from a previous instance.
        /// </summary>
        public static bool IsInitializing {
            // Plain static flag with no locking. It holds whatever the last caller set and starts
            // false.
            get { return _isInitializing; }
            set { _isInitializing = value; }
        }

        /// <summary>
        /// Gets or sets whether drawing is enabled.
        /// </summary>
        public static bool DrawEnabled {
            // Starts true, so drawing stays on until some caller turns it off.
            get { return sm_drawEnabled; }
            set { sm_drawEnabled = value; }
        }

        #region Private Vars
        /// <summary>
        /// Indicates whether drawing is enabled.
        /// </summary>
        private static bool sm_drawEnabled = true;
        #endregion //Private Vars

        #region Application Status
        /// <summary>
        /// Gets the current status of the applciation.
        /// </summary>
        public static ApplicationStatus ApplicationStatus {
            // Starts as ApplicationStatus.Default and changes only when a caller assigns it.
            get { return _applicationStatus; }
            set { _applicationStatus = value; }
        }

        /// <summary>
        /// Represents the current status of the application.
        /// </summary>
        static ApplicationStatus _applicationStatus = ApplicationStatus.Default;
        #endregion //Application Status

    }
}
