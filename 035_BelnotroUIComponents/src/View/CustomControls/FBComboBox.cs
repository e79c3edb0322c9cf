/*
 * A ComboBox subclass that adds a drop-down-closed callback carrying a by-ref flag, plus border
 * settings. It pins BackColor to the system window color and ignores writes to BackColor and
 * FlatStyle. Handlers receive UpdateButton set to true and may set it to false.
 */
namespace Belnotro.UIComponents.View.CustomControls
{
    using System;
    using System.Windows.Forms;
    using Belnotro.Properties;
    using System.Drawing;
    using System.Drawing.Imaging;
    using Belnotro.UIComponents.View.CustomControls.Draw;

    #region Documentation
    ///#expand <summary><codefile><file path="DeveloperDocumentation/UIComponents/FBComboBox.cs.xml" /></codefile></summary>
    #endregion
    public class FBComboBox : ComboBox
    {
        #region Drop Down Event Methods

        public delegate void DropDownClosedHandler(FBComboBox sender, ref bool UpdateButton);

        /// <summary>
        /// The backing delegate for the custom event accessors. Handlers run in subscription order,
        /// and each one sees the flag as the previous one left it.
        /// </summary>
        private DropDownClosedHandler DropDownClosedEvents = null;
        public event DropDownClosedHandler DropDownClosedEvent
        {
            add { DropDownClosedEvents += value; }
            remove { DropDownClosedEvents -= value; }
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            bool UpdateButton = true;
            // These handlers run before base.OnDropDownClosed, so they run ahead of the standard
            // DropDownClosed subscribers.
            if (DropDownClosedEvents != null)
                DropDownClosedEvents(this, ref UpdateButton);

            base.OnDropDownClosed(e);
        }

        #endregion

        public void ResetButtonImage()
        {
        }

        #region Properties
        public bool Border
        {
            get { return _Border; }
            set
            {
                _Border = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Unlike Border and BorderSize, setting BorderColor does not invalidate, so a new color
        /// appears on the next repaint.
        /// </summary>
        public Color BorderColor
        {
            get { return _BorderColor; }
            set
            {
                _BorderColor = value;
            }
        }
        public int BorderSize
        {
            get { return _BorderSize; }
            set
            {
                _BorderSize = value;
                Invalidate();
            }
        }
        private bool _Border = true;
        private Color _BorderColor = Colors.Default.ControlBorderColor;
        private int _BorderSize = 1;

        public override Color BackColor
        {
            get
            {
                // Always the system window color, whatever was set.
                return SystemColors.Window;
            }
            set { }
        }


        public new FlatStyle FlatStyle
        {
            get
            {
                // Reads through to the base, but writes through this type are ignored. Code that
                // holds the control as a ComboBox still reaches the base setter.
                return base.FlatStyle;
            }
            set
            {
            }
        }
        #endregion
    }
}
