/*
 * Holds the per-property state of the appearance panel: a re-entrancy flag and a list of bound
 * component attributes for each of x, y, width, height, rotation and alpha. Handlers set a flag
 * while copying values between a control and its attributes, so the echoed change event is
 * ignored.
 */
#region

using System.Collections.Generic;
using System.Windows.Forms;
using Belnotro.DesignCenter.Model;

#endregion

namespace Belnotro.DesignCenter.View
{
    public partial class AppearanceControl : FPControl
    {
        #region Fields
        private bool _isUpdatingX;
        private bool _isUpdatingY;
        private bool _isUpdatingWidth;
        private bool _isUpdatingHeight;
        private bool _isUpdatingRotation;
        private bool _isUpdatingAlpha;
        /// <summary>
        /// Set when AddComponent locks the aspect ratio for a group that was unlocked; Reset then
        /// unlocks it and clears this flag.
        /// </summary>
        private bool _unlockAspectRatio;

        /// <summary>
        /// AddComponent appends and subscribes; Reset unsubscribes and clears. Code locks each list
        /// before touching it.
        /// </summary>
        private readonly List<FPAttribute> _xAttributes = new List<FPAttribute>();
        private readonly List<FPAttribute> _yAttributes = new List<FPAttribute>();
        private readonly List<FPAttribute> _widthAttributes = new List<FPAttribute>();
        private readonly List<FPAttribute> _heightAttributes = new List<FPAttribute>();
        private readonly List<FPAttribute> _rotationAttributes = new List<FPAttribute>();
        private readonly List<FPAttribute> _alphaAttributes = new List<FPAttribute>();

        #endregion
    }
}
