/*
 * Edits a decimal property with a TrackBar whose integer position equals the value times
 * Multiplier: with Multiplier 10, position 25 reads as "2.5". Text and Value convert between the
 * two and clamp to Minimum and Maximum. trackBar_ValueChanged then writes the new value into the
 * bound properties through the base OnValueChanged. Model changes come back through
 * property_ValueChanged under IsSelfUpdating, so moving the bar to show them writes nothing back.
 * Range, step and multiplier settings can be bound through SetData and DataBind; names the base
 * class does not handle fall through to this class's switch.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Belnotro.DesignCenter.Model;

namespace Belnotro.DesignCenter.View
{
    public class TrackBarControl : FPControl
    {
        /// <summary>
        /// The scale between the stored decimal and the integer position, 1 by default.
        /// </summary>
        decimal _multiplier = new decimal(1);

        public TrackBarControl() {
            // The flag is held while the controls are built, so a ValueChanged raised during
            // construction writes nothing to the model.
            IsSelfUpdating = true;
            InitializeComponent();
            IsSelfUpdating = false;
        }

        private IContainer components;
        private Label label;
        private TrackBar trackBar;
        private Label minLabel;
        private Label maxLabel;
        private Label valueLabel;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.label = new System.Windows.Forms.Label();
            this.trackBar = new System.Windows.Forms.TrackBar();
            this.minLabel = new System.Windows.Forms.Label();
            this.maxLabel = new System.Windows.Forms.Label();
            this.valueLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.Location = new System.Drawing.Point(6, 9);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(37, 13);
            this.label.TabIndex = 0;
            this.label.Text = "Label:";
            this.label.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Control_PreviewKeyDown);
            this.label.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label_MouseDown);
            // 
            // trackBar
            // 
            this.trackBar.LargeChange = 10;
            this.trackBar.Location = new System.Drawing.Point(12, 26);
            this.trackBar.Maximum = 100;
            this.trackBar.Name = "trackBar";
            this.trackBar.Size = new System.Drawing.Size(170, 45);
            this.trackBar.TabIndex = 1;
            this.trackBar.TickFrequency = 10;
            this.trackBar.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Control_PreviewKeyDown);
            this.trackBar.ValueChanged += new System.EventHandler(this.trackBar_ValueChanged);
            // 
            // minLabel
            // 
            this.minLabel.AutoSize = true;
            this.minLabel.Location = new System.Drawing.Point(6, 34);
            this.minLabel.Name = "minLabel";
            this.minLabel.Size = new System.Drawing.Size(13, 13);
            this.minLabel.TabIndex = 2;
            this.minLabel.Text = "0";
            this.minLabel.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Control_PreviewKeyDown);
            this.minLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label_MouseDown);
            // 
            // maxLabel
            // 
            this.maxLabel.AutoSize = true;
            this.maxLabel.Location = new System.Drawing.Point(177, 34);
            this.maxLabel.Name = "maxLabel";
            this.maxLabel.Size = new System.Drawing.Size(25, 13);
            this.maxLabel.TabIndex = 3;
            this.maxLabel.Text = "100";
            this.maxLabel.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Control_PreviewKeyDown);
            this.maxLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label_MouseDown);
            // 
            // valueLabel
            // 
            this.valueLabel.AutoSize = true;
            this.valueLabel.Location = new System.Drawing.Point(95, 61);
            this.valueLabel.Name = "valueLabel";
            this.valueLabel.Size = new System.Drawing.Size(13, 13);
            this.valueLabel.TabIndex = 4;
            this.valueLabel.Text = "0";
            this.valueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.valueLabel.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Control_PreviewKeyDown);
            this.valueLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label_MouseDown);
            // 
            // TrackBarControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.maxLabel);
            this.Controls.Add(this.valueLabel);
            this.Controls.Add(this.minLabel);
            this.Controls.Add(this.label);
            this.Controls.Add(this.trackBar);
            this.Name = "TrackBarControl";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(208, 77);
            this.Resize += new System.EventHandler(this.TrackBarControl_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    
        public override string Text {
            // Position divided by the multiplier and formatted with
            // DesignControl.DecimalFormatInfo: position 7 with multiplier 2 gives "3.5".
            get { return (trackBar.Value / _multiplier).ToString(DesignControl.DecimalFormatInfo); }
            set {
                if (!String.IsNullOrEmpty(value)) {
                    // Parsed with the same format info and scaled. Convert.ToInt32 rounds to the
                    // nearest integer, with ties to even: "2.54" with multiplier 10 gives 25.4 and
                    // position 25.
                    var newValue = Convert.ToInt32(decimal.Parse(value, DesignControl.DecimalFormatInfo) * _multiplier);
                    if (newValue == trackBar.Value) {
                        // Assigning the current position raises no TrackBar.ValueChanged, so the
                        // handler is called directly to still show and propagate the value.
                        trackBar_ValueChanged(trackBar, null);
                    } else if (newValue < trackBar.Minimum) {
                        // An out-of-range value stops at the nearer end, so 150 with Maximum 100
                        // gives 100.
                        newValue = trackBar.Minimum;
                    } else if (newValue > trackBar.Maximum) {
                        newValue = trackBar.Maximum;
                    }
                    trackBar.Value = newValue;
                } else {
                    // Null or empty text moves the bar to Minimum.
                    trackBar.Value = trackBar.Minimum;
                }
            }
        }

        public override string Label {
            get { return label.Text; }
            set { label.Text = value; }
        }
        
        public Decimal Value {
            get { return trackBar.Value/_multiplier; }
            set {
                int val = Convert.ToInt32(value*_multiplier);
                if (trackBar.Value == val) {
                    // When the position is unchanged, listeners and ValueChanged are notified
                    // through the two-argument OnValueChanged, which writes nothing to the model.
                    OnValueChanged(Property, Text);
                } else {
                    // A value beyond either end stops at that end, as in the Text setter.
                    trackBar.Value = Math.Max(trackBar.Minimum, Math.Min(trackBar.Maximum, val));
                }
            }
        }

        public int Minimum {
            get { return trackBar.Minimum; }
            set {
                if (trackBar.Minimum != value) {
                    trackBar.Minimum = value;
                    // The value label is reset to the new minimum as well. It shows raw positions,
                    // not scaled values.
                    minLabel.Text = valueLabel.Text = value.ToString();
                    OnPropertyChanged("Minimum", value);
                }
            }
        }

        public int Maximum {
            get { return trackBar.Maximum; }
            set {
                if (trackBar.Maximum != value) {
                    trackBar.Maximum = value;
                    // The max label shows the raw integer bound, not the bound divided by the
                    // multiplier.
                    maxLabel.Text = value.ToString();
                    OnPropertyChanged("Maximum", value);
                }
            }
        }

        public int TickFrequency {
            get { return trackBar.TickFrequency; }
            set {
                if (trackBar.TickFrequency != value) {
                    trackBar.TickFrequency = value;
                    OnPropertyChanged("TickFrequency", value);
                }
            }
        }

        public int SmallChange {
            get { return trackBar.SmallChange; }
            set {
                if (trackBar.SmallChange != value) {
                    trackBar.SmallChange = value;
                    OnPropertyChanged("SmallChange", value);
                }
            }
        }

        public int LargeChange
        {
            get { return trackBar.LargeChange; }
            set {
                if (trackBar.LargeChange != value) {
                    trackBar.LargeChange = value;
                    OnPropertyChanged("LargeChange", value);
                }
            }
        }

        public decimal Multiplier {
            get { return _multiplier; }
            set {
                // Changing the multiplier does not move the bar, so Text reads the same position
                // differently: position 25 reads "25" at 1 and "2.5" at 10.
                if (_multiplier != value) {
                    _multiplier = value;
                    OnPropertyChanged("Multiplier", _multiplier);
                }
            }
        }

        #region Property Functions

        /// <summary>
        /// Needed because the base Reset unhooks only its own handler, not this class's private
        /// property_ValueChanged.
        /// </summary>
        public override void Reset() {
            IsSelfUpdating = true;
            foreach (Property property in  m_Properties)
                property.ValueChanged -= property_ValueChanged;

            m_Properties.Clear();
            IsSelfUpdating = false;
        }

        public override void AddProperties(PropertyGroup group) {
            // Requires a non-empty bound property name; the bar is then moved to the common value
            // of all bound properties.
            if (!String.IsNullOrEmpty(ComponentControl.Property)) {
                var property = group.GetProperty(ComponentControl.Property);
                property.ValueChanged += property_ValueChanged;
                m_Properties.Add(property);
                UpdateValues();
            }
        }

        #endregion

        #region Event Handlers

        private void property_ValueChanged(object sender, EventArgs e) {
            if (!IsSelfUpdating) {
                IsSelfUpdating = true;
                // Mismatching values give empty text, which moves the bar to Minimum.
                Text = GetCommonValue(m_Properties);
                IsSelfUpdating = false;
            }
        }

        #endregion

        #region Helpers

        private void UpdateValues() {
            IsSelfUpdating = true;
                Text = GetCommonValue(m_Properties);
            IsSelfUpdating = false;
        }

        #endregion

        private void TrackBarControl_Resize(object sender, EventArgs e) {
            // At width 208 the bar is 168 wide, maxLabel ends 8 pixels from the right edge, and
            // valueLabel is centred and then shifted 4 pixels left.
            trackBar.Width = Width - 40;
            maxLabel.Left = Width - maxLabel.Width - 8;
            valueLabel.Left = Convert.ToInt32(Math.Round((Width - valueLabel.Width - 4) / 2d)) - 4;
        }

        private void trackBar_ValueChanged(object sender, EventArgs e) {
            // Shows the raw integer position.
            valueLabel.Text = trackBar.Value.ToString();
            // Writes to the bound properties unless self-updating, and listeners receive the
            // scaled text.
            OnValueChanged(Property, Text, m_Properties);
        }

        #region EventRouting

        private void label_MouseDown(object sender, MouseEventArgs e) {
            // Mouse-downs on the labels are raised as this control's own MouseDown.
            OnMouseDown(e);
        }

        private void Control_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            OnPreviewKeyDown(e);
        }

        #endregion

        /// <summary>
        /// Names the base handles are tried first. A null or unparsable value leaves the setting as
        /// it is but still returns true. Integer settings parse with the current culture, and
        /// Multiplier parses with DesignControl.DecimalFormatInfo.
        /// </summary>
        public override bool SetData(FPControl sender, string property, object value) {
            if (base.SetData(sender, property, value)) {
                return true;
            }
            if (PausedBinding)
                return false;

            SetBroadcast(property);
            bool wasSwitch = true;
            switch (property) {
                case "Maximum":
                    if (value == null || !int.TryParse(value.ToString(), out var val ))
                        break;

                    Maximum = val;
                    break;
                case "Minimum":
                    if (value == null || !int.TryParse(value.ToString(), out var val1 ))
                        break;

                    Minimum = val1;
                    break;
                case "Multiplier":
                    if (value == null || !decimal.TryParse(value.ToString(), NumberStyles.Number, DesignControl.DecimalFormatInfo, out var dVal ))
                        break;

                    Multiplier = dVal;
                    break;
                case "LargeChange":
                    if (value == null || !int.TryParse(value.ToString(), out var val2 ))
                        break;

                    LargeChange = val2;
                    break;
                case "SmallChange":
                    if (value == null || !int.TryParse(value.ToString(), out var val3 ))
                        break;

                    SmallChange = val3;
                    break;
                case "TickFrequency":
                    if (value == null || !int.TryParse(value.ToString(), out var val4 ))
                        break;

                    TickFrequency = val4;
                    break;
                default:
                    wasSwitch = false;
                    break;
            }
            Broadcast = true;

            return wasSwitch;
        }

        /// <summary>
        /// Names the base handles are tried first. For the other names, the current range, step or
        /// multiplier setting is pushed to listeners, and any name not listed returns false.
        /// </summary>
        public override bool DataBind(string property) {
            if (base.DataBind(property)) {
                return true;
            }

            SetBroadcast(property);
            bool wasSwitch = true;
            switch (property) {
                case "Maximum":
                    OnPropertyChanged("Maximum", Maximum);
                    break;
                case "Minimum":
                    OnPropertyChanged("Minimum", Minimum);
                    break;
                case "Multiplier":
                    OnPropertyChanged("Multiplier", Multiplier);
                    break;
                case "LargeChange":
                    OnPropertyChanged("LargeChange", LargeChange);
                    break;
                case "SmallChange":
                    OnPropertyChanged("SmallChange", SmallChange);
                    break;
                case "TickFrequency":
                    OnPropertyChanged("TickFrequency", TickFrequency);
                    break;
                default:
                    wasSwitch = false;
                    break;
            }
            Broadcast = true;

            return wasSwitch;
        }
    }
}
