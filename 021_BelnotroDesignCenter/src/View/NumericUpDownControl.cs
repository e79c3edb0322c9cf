/*
 * Shows a label beside a numeric spin field and keeps the field in step with one or more Property
 * objects. AddProperties subscribes to the Property named by the ComponentControl and loads its
 * value through UpdateValues; property_ValueChanged follows later changes and clamps them to
 * Minimum and Maximum, and Reset removes every subscription. Edits in the field pass through
 * _numericControl_ValueChanged, which can snap them to the increment before handing the value to
 * OnValueChanged. SetData and DataBind let property bindings set or publish settings such as
 * Maximum, Increment or Width by name.
 */
using System;

using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using Belnotro.DesignCenter.Model;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.DesignCenter.View
{
    /// <summary>
    /// IsSelfUpdating, Broadcast, m_Properties and OnPropertyChanged come from FPControl; this
    /// class only sets and reads them in the order shown.
    /// </summary>
    public class NumericUpDownControl : FPControl
    {
        private IContainer components;
        private Label _label;
        private FBNumericUpDown _numericControl;
        private decimal _multiplier = 1;
        /// <summary>
        /// When true, values typed or spun into the field are snapped to the nearest multiple of
        /// Increment.
        /// </summary>
        private bool _roundToIncrement;

        /// <summary>
        /// Places the label at x 3 and the numeric field at x 43, and starts the field with a
        /// maximum of 100 and no wrapping. It also wires the label and field events to the handlers
        /// below.
        /// </summary>
        private void InitializeComponent() {
            this._label = new System.Windows.Forms.Label();
            this._numericControl = new Belnotro.UIComponents.View.CustomControls.FBNumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this._numericControl)).BeginInit();
            this.SuspendLayout();
            // 
            // _label
            // 
            this._label.AutoSize = true;
            this._label.Location = new System.Drawing.Point(3, 6);
            this._label.Name = "_label";
            this._label.Size = new System.Drawing.Size(37, 13);
            this._label.TabIndex = 0;
            this._label.Text = "Label:";
            this._label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._label.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this._label_PreviewKeyDown);
            this._label.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textLabel_MouseDown);
            this._label.Resize += new System.EventHandler(this._label_Resize);
            // 
            // _numericControl
            // 
            this._numericControl.Border = false;
            this._numericControl.BorderColor = System.Drawing.Color.Black;
            this._numericControl.BorderSize = 1;
            this._numericControl.Location = new System.Drawing.Point(43, 3);
            this._numericControl.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this._numericControl.Measure = "";
            this._numericControl.Name = "_numericControl";
            this._numericControl.Wrap = false;
            this._numericControl.Size = new System.Drawing.Size(45, 22);
            this._numericControl.TabIndex = 1;
            this._numericControl.ValueChanged += new System.EventHandler(this._numericControl_ValueChanged);
            this._numericControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this._numericControl_KeyDown);
            // 
            // NumericUpDownControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this._numericControl);
            this.Controls.Add(this._label);
            this.Name = "NumericUpDownControl";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(94, 31);
            ((System.ComponentModel.ISupportInitialize)(this._numericControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		public NumericUpDownControl() {
            // IsSelfUpdating is held true while the child controls are created and set up, then
            // cleared, so the control starts in the normal non-updating state.
            IsSelfUpdating = true;
			InitializeComponent();
            IsSelfUpdating = false;
		}

        public override string Text {
            get { 
                return _numericControl.Text; 
            }
            set {
                if (!string.IsNullOrEmpty(value)) {
                    // The text is parsed with DesignControl.DecimalFormatInfo, not the current
                    // culture, so the same string gives the same number on every machine.
                    decimal newValue = decimal.Parse(value, DesignControl.DecimalFormatInfo);
                    if (_numericControl.Value != newValue) {
                        _numericControl.Value = newValue;
                    }
                    else {
                        // When the parsed value equals the current one, no assignment is made and
                        // the change is announced directly under the name "Value" instead.
                        OnPropertyChanged("Value", value);
                    }
                }
                else {
                    // Empty or null text blanks the field rather than setting a number.
                    _numericControl.Text = string.Empty;
                }
            }
        }

        public override string Label {
            get { return _label.Text; }
            set { _label.Text = value; }
        }

        public decimal Minimum {
            get { return _numericControl.Minimum; }
            set {
                if (_numericControl.Minimum != value) {
                    _numericControl.Minimum = value;
                    // Each setter below notifies only when the value actually differs, so
                    // assigning the same value again raises no notification.
                    OnPropertyChanged("Minimum", value);
                }
            }
        }

        public decimal Maximum {
            get { return _numericControl.Maximum; }
            set {
                if (_numericControl.Maximum != value) {
                    _numericControl.Maximum = value;
                    OnPropertyChanged("Maximum", value);
                }
            }
        }

        public int DecimalPlaces {
            get { return _numericControl.DecimalPlaces; }
            set {
                if (_numericControl.DecimalPlaces != value) {
                    _numericControl.DecimalPlaces = value;
                    OnPropertyChanged("DecimalPlaces", value);
                }
            }
        }

        public int ControlWidth {
            get { return _numericControl.Width; }
            set {
                if (_numericControl.Width != value) {
                    _numericControl.Width = value;
                    // The notification uses the name "Width", the same key that SetData and
                    // DataBind accept for this setting.
                    OnPropertyChanged("Width", value);
                }
            }
        }

        public decimal Increment {
            get { return _numericControl.Increment; }
            set {
                if (_numericControl.Increment != value) {
                    _numericControl.Increment = value;
                    OnPropertyChanged("Increment", value);
                }
            }
        }

        public decimal Multiplier {
            get { return _multiplier; }
            set {
                if (_multiplier != value) {
                    _multiplier = value;
                    // Only stored and announced here; the numeric field itself does not receive
                    // it.
                    OnPropertyChanged("Multiplier", value);
                }
            }
        }

        public string Measure {
            get { return _numericControl.Measure; }
            set {
                if (_numericControl.Measure != value) {
                    _numericControl.Measure = value;
                    OnPropertyChanged("Measure", value);
                }
            }
        }

        public bool Wrap {
            get { return _numericControl.Wrap; }
            set {
                if (_numericControl.Wrap != value) {
                    _numericControl.Wrap = value;
                    OnPropertyChanged("Wrap", value);
                }
            }
        }

        public bool ReadOnly {
            get { return _numericControl.ReadOnly; }
            set { 
                if (_numericControl.ReadOnly != value) {
                    _numericControl.ReadOnly = value;
                    OnPropertyChanged("ReadOnly", value);
                }
            }
        }

        public bool RoundToIncrement {
            get { return _roundToIncrement; }
            set {
                if (_roundToIncrement != value) {
                    _roundToIncrement = value;
                    OnPropertyChanged("RoundToIncrement", value);
                }
            }
        }

        public decimal Value {
            get { return _numericControl.Value; }
            set { _numericControl.Value = value; }
        }

        public override void Reset() {
            // remove property listeners
            foreach (Property control in m_Properties) {
                // Undoes the subscriptions made in AddProperties before the list is emptied, so a
                // removed Property no longer drives this control.
                control.ValueChanged -= property_ValueChanged;
            }
            m_Properties.Clear();
        }

        public override void AddProperties(PropertyGroup group) {
            // Nothing is bound when the ComponentControl has no Property name.
            if (!string.IsNullOrEmpty(ComponentControl.Property)) {
                Property property = group.GetProperty(ComponentControl.Property);
                // add value changed listeners
                property.ValueChanged += property_ValueChanged;
                m_Properties.Add(property);
                // Loads the starting value now, because property_ValueChanged only reacts to later
                // changes.
                UpdateValues();
            }
        }

        private void property_ValueChanged(object sender, EventArgs e) {
            // Skipped while this control is itself writing values, so a change it pushed out does
            // not come back in as a new update.
            if (!IsSelfUpdating) {
                IsSelfUpdating = true;
                // GetCommonValue gives one value for all bound properties; an empty result blanks
                // the field.
                string value = GetCommonValue(m_Properties);
                if (string.IsNullOrEmpty(value)) {
                    _numericControl.Text = string.Empty;
                }
                else {
                    decimal newValue = decimal.Parse(value, DesignControl.DecimalFormatInfo);
                    if (newValue < _numericControl.Minimum) {
                        _numericControl.Value = _numericControl.Minimum;
                        ((Property)sender).Value = _numericControl.Value.ToString(DesignControl.DecimalFormatInfo);
                    }
                    else if (newValue > _numericControl.Maximum) {
                        _numericControl.Value = _numericControl.Maximum;
                        ((Property)sender).Value = _numericControl.Value.ToString(DesignControl.DecimalFormatInfo);
                    }
                    else {
                        _numericControl.Value = newValue;
                    }
                }
                IsSelfUpdating = false;
            }
        }

        private void UpdateValues() {
            IsSelfUpdating = true;
            // Broadcast is switched off while the first value is loaded and switched back on
            // before returning.
            Broadcast = false;
            string value = GetCommonValue(m_Properties);
            if (string.IsNullOrEmpty(value)) {
                _numericControl.Text = string.Empty;
            }
            else {
                decimal newValue = decimal.Parse(value, DesignControl.DecimalFormatInfo);
                if (newValue < _numericControl.Minimum) {
                    // Clamps like property_ValueChanged, but only in the field; the bound
                    // properties keep their out-of-range value here.
                    newValue = _numericControl.Minimum;
                }
                else if (newValue > _numericControl.Maximum) {
                    newValue = _numericControl.Maximum;
                }
                _numericControl.Value = newValue;
            }
            Broadcast = true;
            IsSelfUpdating = false;
        }

        private void _numericControl_ValueChanged(object sender, EventArgs e) {
            // Rounds to the nearest multiple of Increment, rounding up only when that stays within
            // Maximum. For example, with Increment 5, 13 becomes 15 and 12 becomes 10. Setting
            // Value raises this handler again with the rounded number, so the return below lets
            // only that second pass report the value.
            if (_roundToIncrement && _numericControl.Increment > 0) {
                decimal remainder = _numericControl.Value%_numericControl.Increment;
                if (remainder != 0) {
                    decimal roundedVal = _numericControl.Value - remainder;
                    if (remainder > _numericControl.Increment/2 && roundedVal + _numericControl.Increment <= _numericControl.Maximum) {
                        _numericControl.Value = roundedVal + _numericControl.Increment;
                    }
                    else if (roundedVal >= _numericControl.Minimum) {
                        _numericControl.Value = roundedVal;
                    }
                    else {
                        _numericControl.Value = _numericControl.Minimum;
                    }
                    return;
                }
            }
            // The value is formatted with the same DecimalFormatInfo used for parsing elsewhere,
            // so bound properties always receive the invariant text form.
            string val = _numericControl.Value.ToString(DesignControl.DecimalFormatInfo);
            OnValueChanged(Property, val, m_Properties);
        }

        public override string ToString() {
            return _numericControl.Text;
        }

        private void textLabel_MouseDown(object sender, MouseEventArgs e) {
            // relay the mouse down event to the UserControl logic
            OnMouseDown(e);
        }

        private void _label_Resize(object sender, EventArgs e) {
            // Keeps the field 6 pixels to the right of the label; with the designer's 37-pixel
            // label this gives the field's starting x of 43.
            _numericControl.Left = _label.Width + 6;
        }

        private void _numericControl_KeyDown(object sender, KeyEventArgs e) {
            // Any key pressed in the field asks the ContentControl, when one is attached, to
            // select itself.
            if (ContentControl != null) {
                ContentControl.SelectControl();
            }
        }

        public override int GetLabelLength() {
            return _label.Text.Length;
        }

        public override void SetLabelWidth(int width) {
            // AutoSize is turned off so that the given width holds, letting several controls align
            // their fields on a shared label width.
            _label.AutoSize = false;
            _label.Width = width;
        }

        private void _label_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
            OnPreviewKeyDown(e);
        }

        public override bool SetData(FPControl sender, string property, object value) {
            // The base class gets the first chance at the property; paused binding then stops any
            // setting here.
            if (base.SetData(sender, property, value)) {
                return true;
            }
            else if (PausedBinding) {
                return false;
            }
            SetBroadcast(property);
            bool handled = true;
            switch (property) {
                case "Maximum":
                    decimal max;
                    // A null value or one that fails to parse leaves the current setting
                    // unchanged, and the case still counts as handled.
                    if (value != null && decimal.TryParse(value.ToString(), NumberStyles.Number, DesignControl.DecimalFormatInfo, out max)) {
                        Maximum = max;
                    }
                    break;
                case "Minimum":
                    decimal min;
                    if (value != null && decimal.TryParse(value.ToString(), NumberStyles.Number, DesignControl.DecimalFormatInfo, out min)) {
                        Minimum = min;
                    }
                    break;
                case "Multiplier":
                    decimal multiplier;
                    if (value != null && decimal.TryParse(value.ToString(), NumberStyles.Number, DesignControl.DecimalFormatInfo, out multiplier)) {
                        Multiplier = multiplier;
                    }
                    break;
                case "Increment":
                    decimal increment;
                    if (value != null && decimal.TryParse(value.ToString(), NumberStyles.Number, DesignControl.DecimalFormatInfo, out increment)) {
                        Increment = increment;
                    }
                    break;
                case "DecimalPlaces":
                    int dec;
                    if (value != null && int.TryParse(value.ToString(), out dec)) {
                        DecimalPlaces = dec;
                    }
                    break;
                case "Wrap":
                    // Anything other than "true" in any case, including null, turns the option
                    // off.
                    bool wrap = value != null && "true".Equals(value.ToString(), StringComparison.CurrentCultureIgnoreCase);
                    Wrap = wrap;
                    break;
                case "ReadOnly":
                    bool ro = value != null && "true".Equals(value.ToString(), StringComparison.CurrentCultureIgnoreCase);
                    ReadOnly = ro;
                    break;
                case "RoundToIncrement":
                    bool round = value != null && "true".Equals(value.ToString(), StringComparison.CurrentCultureIgnoreCase);
                    RoundToIncrement = round;
                    break;
                case "Measure":
                    // A value that is not a string gives null here.
                    Measure = value as string;
                    break;
                case "Width":
                    int width;
                    if (value != null && int.TryParse(value.ToString(), out width)) {
                        ControlWidth = width;
                    }
                    break;
                default:
                    handled = false;
                    break;
            }
            // Broadcast is restored after every case, including the unhandled one.
            Broadcast = true;
            return handled;
        }

        public override bool DataBind(string property) {
            // Publishes the current value of the named setting through OnPropertyChanged so bound
            // controls receive it; unknown names return false.
            if (base.DataBind(property)) {
                return true;
            }
            SetBroadcast(property);
            bool handled = true;
            switch (property) {
                case "Maximum":
                    OnPropertyChanged("Maximum", Maximum);
                    break;
                case "Minimum":
                    OnPropertyChanged("Minimum", Minimum);
                    break;
                case "Increment":
                    OnPropertyChanged("Increment", Increment);
                    break;
                case "Multiplier":
                    OnPropertyChanged("Multiplier", Multiplier);
                    break;
                case "DecimalPlaces":
                    OnPropertyChanged("DecimalPlaces", DecimalPlaces);
                    break;
                case "Wrap":
                    OnPropertyChanged("Wrap", Wrap);
                    break;
                case "ReadOnly":
                    OnPropertyChanged("ReadOnly", ReadOnly);
                    break;
                case "RoundToIncrement":
                    OnPropertyChanged("RoundToIncrement", RoundToIncrement);
                    break;
                case "Measure":
                    OnPropertyChanged("Measure", Measure);
                    break;
                case "Width":
                    OnPropertyChanged("Width", ControlWidth);
                    break;
                default:
                    handled = false;
                    break;
            }
            Broadcast = true;
            return handled;
        }

        protected override void Dispose(bool disposing) {
            // Disposes the designer container when present, then lets the base class dispose the
            // child controls.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
