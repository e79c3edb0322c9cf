using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Belnotro.UIComponents.View.CustomControls
{
    /// <summary>
    /// Standard FB combo box control
    /// </summary>
    public class FBComboBoxSmall : ComboBox
    {

        /// <summary>
        /// Starts as Near, the enum's zero value, matching the DefaultValue attribute.
        /// </summary>
        StringAlignment _alignItems;


        /// <summary>
        /// Align the text within the combobox.
        /// </summary>
        /// <value>
        /// The align items.
        /// </value>
        [Category("Layout"), Description("AlignItems"),
        EditorBrowsable(EditorBrowsableState.Always), Browsable(true),
        DefaultValue(StringAlignment.Near)]
        public StringAlignment AlignItems
        {
            get { return _alignItems; }
            set
            {
                // Only stored; no repaint is triggered here when the value changes.
                _alignItems = value;
            }
        }

        /// <summary>
        /// Hides the FlatStyle property; assigned values are ignored.
        /// </summary>
        public new FlatStyle FlatStyle
        {
            get
            {
                return base.FlatStyle;
            }
            // Setter is empty so the base style stays in place whatever callers or the designer
            // assign.
            set
            {
            }
        }

        /// <summary>
        /// Hides the DrawMode property; assigned values are ignored.
        /// </summary>
        public new DrawMode DrawMode
        {
            get
            {
                return base.DrawMode;
            }
            set
            {
            }
        }

        /// <summary>
        /// Always reports the system window colour; assigned values are dropped, so the background
        /// cannot be changed.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return SystemColors.Window;
            }

            set
            {
            }
        }


    }
}
