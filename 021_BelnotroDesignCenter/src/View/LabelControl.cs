/*
 * Shows a bound property's value as read-only text in a single FBLabel, with font size, colour and
 * style that can be set at run time. Text and Label both read and write the same inner label text,
 * so a binding to either one changes what is shown. When a bound property changes,
 * property_ValueChanged reloads the shared value under IsSelfUpdating, so the Text setter notifies
 * listeners without writing the value back to the model. A mouse-down on the inner label focuses
 * this control, and the label's key previews are raised as this control's own.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Belnotro.DesignCenter.Model;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.DesignCenter.View
{
    public class LabelControl : FPControl {
        public LabelControl() {
            // The flag is held while the inner label is built, so a value change during
            // construction is not written to a model property.
            IsSelfUpdating = true;
            InitializeComponent();
            IsSelfUpdating = false;
        }
        
        public override string Label {
            // Returns the same text as Text, so setting the label replaces the displayed value.
            get { return _label.Text; }
            set { _label.Text = value; }
        }

        public override string Text {
            get { return _label.Text; }
            set { _label.Text = value;
                // Unlike the base setter, this one does not use _text; the inner label holds the
                // value.
                OnValueChanged(Property, value, m_Properties);
            }
        }

        public float FontSize {
            get { return _label.Font.Size; }
            set {
                var f = _label.Font;
                // The family and style are kept with the new size: a bold 8.25 font set to 10
                // becomes a bold 10. The old font is disposed after it is replaced.
                _label.Font = new Font(f.FontFamily, value, f.Style);
                DisposeReplacedFont(f);
            }
        }

        public Color Color {
            get { return _label.ForeColor; }
            set { _label.ForeColor = value; }
        }

        public bool Bold {
            get { return _label.Font.Bold; }
            set {
                // The font is replaced only when the state actually changes. The bit is known to
                // be set when clearing, so ^= removes it: Bold|Italic becomes Italic.
                if (value != _label.Font.Bold) {
                    var style = _label.Font.Style;
                    var f = _label.Font;
                    if (value) {
                        style |= FontStyle.Bold;
                        _label.Font = new Font(_label.Font, style);
                    } else {
                        style ^= FontStyle.Bold;
                        _label.Font = new Font(_label.Font, style);
                    }
                    DisposeReplacedFont(f);
                }
            }
        }

        public bool Italic {
            get { return _label.Font.Italic; }
            set {
                // Same pattern as Bold, for the italic bit.
                if (value != _label.Font.Italic) {
                    var style = _label.Font.Style;
                    var f = _label.Font;
                    if (value) {
                        style |= FontStyle.Italic;
                        _label.Font = new Font(_label.Font, style);
                    } else {
                        style ^= FontStyle.Italic;
                        _label.Font = new Font(_label.Font, style);
                    }
                    DisposeReplacedFont(f);
                }
            }
        }

        public bool Underline {
            get { return _label.Font.Underline; }
            set {
                // Same pattern as Bold, for the underline bit.
                if (value != _label.Font.Underline) {
                    var style = _label.Font.Style;
                    var f = _label.Font;
                    if (value) {
                        style |= FontStyle.Underline;
                        _label.Font = new Font(_label.Font, style);
                    } else {
                        style ^= FontStyle.Underline;
                        _label.Font = new Font(_label.Font, style);
                    }
                    DisposeReplacedFont(f);
                }
            }
        }

        /// <summary>
        /// Disposes a font the label no longer uses, unless it is shared: the control's own font or
        /// the default font, which a label whose font was never set shows.
        /// </summary>
        private void DisposeReplacedFont(Font f) {
            if (!ReferenceEquals(f, Font) && !ReferenceEquals(f, Control.DefaultFont))
                f.Dispose();
        }

        #region Property Functions

        /// <summary>
        /// This override is needed because this class hooks its own private property_ValueChanged,
        /// which the base Reset, unhooking its own handler, would leave attached.
        /// </summary>
        public override void Reset() {
            IsSelfUpdating = true;
            foreach (Property property in  m_Properties)
                property.ValueChanged -= property_ValueChanged;

            m_Properties.Clear();
            IsSelfUpdating = false;
        }

        public override void AddProperties(PropertyGroup group) {
            // Requires a non-empty bound property name. The fetched property is hooked to this
            // class's handler, and the shown text is then refreshed from all bound properties.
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
                // Reloads the common value; IsSelfUpdating keeps the Text setter from writing it
                // back.
                Text = GetCommonValue(m_Properties);
                IsSelfUpdating = false;
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Properties with mismatching values leave the label empty.
        /// </summary>
        private void UpdateValues() {
            IsSelfUpdating = true;
                Text = GetCommonValue(m_Properties);
            IsSelfUpdating = false;
        }

        #endregion

        #region EventRouting

        private void label_MouseDown(object sender, MouseEventArgs e) {
            // Clicking the inner label gives this control focus.
            Focus();
        }

        private void label_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
            // Key previews from the inner label are raised as this control's own.
            OnPreviewKeyDown(e);
        }

        #endregion

        #region Cleanup

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private IContainer components;
        private FBLabel _label;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
        	this.components = new System.ComponentModel.Container();
        	this._label = new Belnotro.UIComponents.View.CustomControls.FBLabel();
        	this.SuspendLayout();
        	// 
        	// _label
        	// 
        	this._label.AutoSize = true;
        	this._label.Border = false;
        	this._label.BorderColor = System.Drawing.Color.Black;
        	this._label.BorderSize = 1;
        	this._label.ClearCorners = false;
        	this._label.Location = new System.Drawing.Point(0, 0);
        	this._label.Margin = new System.Windows.Forms.Padding(0);
        	this._label.Name = "_label";
        	this._label.Radius = 8;
        	this._label.RoundedBorder = false;
        	this._label.Size = new System.Drawing.Size(34, 13);
        	this._label.TabIndex = 0;
        	this._label.Text = "Label";
        	this._label.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.label_PreviewKeyDown);
        	this._label.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label_MouseDown);
        	// 
        	// LabelControl
        	// 
        	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        	this.AutoSize = true;
        	this.CausesValidation = false;
        	this.Controls.Add(this._label);
        	this.Margin = new System.Windows.Forms.Padding(2);
        	this.Name = "LabelControl";
        	this.Size = new System.Drawing.Size(34, 13);
        	this.ResumeLayout(false);
        	this.PerformLayout();
        }

        #endregion
    }
}
