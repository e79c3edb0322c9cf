/*
 * Wraps a one-decimal numeric up-down between two labels and reports its value through
 * OnValueChanged with Property. Both the Text and Value setters notify listeners even when the new
 * value equals the current one. Text reads and parses through DesignControl.DecimalFormatInfo.
 */
using System;
using System.Windows.Forms;

namespace Belnotro.DesignCenter.View
{
    public partial class DurationControl : FPControl
    {
        #region Initialization
        public DurationControl()
        {
            InitializeComponent();
        }
        #endregion
        #region Properties
        public override string Text
        {
            get
            {
                return durationNUPControl.Value.ToString(DesignControl.DecimalFormatInfo);
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // The string is parsed with DesignControl.DecimalFormatInfo and then rewritten
                    // with the default decimal formatting before it reaches the up-down. An equal
                    // value raises OnValueChanged here, so listeners still hear about it.
                    decimal number = decimal.Parse(value, DesignControl.DecimalFormatInfo);
                    value = number.ToString();
                    if (number == durationNUPControl.Value)
                    {
                        OnValueChanged(Property, durationNUPControl.Value);
                    }
                }
                // A null or empty string skips parsing and goes straight to the up-down's Text.
                durationNUPControl.Text = value;
            }
        }

        public decimal Value
        {
            get
            {
                return durationNUPControl.Value;
            }
            set
            {
                // An equal value is re-announced through the handler, so callers can force a
                // notification by assigning the current value.
                if (durationNUPControl.Value == value)
                {
                    durationControl_ValueChanged(durationNUPControl, EventArgs.Empty);
                }
                else
                {
                    durationNUPControl.Value = value;
                }
            }
        }

        public Control Control
        {
            get
            {
                return durationNUPControl;
            }
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// Wired to the up-down's ValueChanged in InitializeComponent.
        /// </summary>
        void durationControl_ValueChanged(object sender, EventArgs e)
        {
            OnValueChanged(Property, durationNUPControl.Value);
        }
        #endregion
    }
}
