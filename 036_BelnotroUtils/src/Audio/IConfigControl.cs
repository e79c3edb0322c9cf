using System;
using System.Windows.Forms;

namespace Belnotro.Utils.Audio
{
    /// <summary>
    /// A settings editor supplies a control, applies changes, and raises ConfigChange.
    /// </summary>
    public interface IConfigControl
    {
        void DoApply();
        void DoSetInitialValues();
        Control ConfigControl { get; }
        String ControlName { get; }
        event EventHandler ConfigChange;
    }
}
