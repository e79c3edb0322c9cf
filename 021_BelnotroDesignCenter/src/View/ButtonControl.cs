/*
 * A designer toggle button that maps its on/off state to string values and keeps them in step with
 * a bound model Property. The Text setter derives the state from a matching OnValue or OffValue,
 * and a click flips the state and picks the matching value; both report through OnValueChanged.
 * AddProperties subscribes to the group property named by ComponentControl.Property, and Reset
 * detaches and clears them. SetData and DataBind handle DefaultValue, OnValue and OffValue only
 * after the base class declines the name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Belnotro.DesignCenter.Model;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.DesignCenter.View
{
    public class ButtonControl : FPControl
    {
        /// <summary>
        /// Toggle state; changed only by a matching Text value or a click.
        /// </summary>
        bool _on;
        string _value;

        private IContainer components;
        private FBButton _button;

        string _defaultValue = null;
        public string DefaultValue
        {
            get
            {
                return _defaultValue;
            }
            set
            {
                if (_defaultValue != value)
                {
                    // Setting a default also replaces the current value, but raises only a
                    // property change and no value change.
                    _defaultValue = _value = value;
                    OnPropertyChanged("DefaultValue", _defaultValue);
                }
            }
        }

        string _onValue = null;
        public string OnValue
        {
            get
            {
                return _onValue;
            }
            set
            {
                if (_onValue != value)
                {
                    _onValue = value;
                    OnPropertyChanged("OnValue", _onValue);
                }
            }
        }

        string _offValue = null;
        public string OffValue
        {
            get
            {
                return _offValue;
            }
            set
            {
                if (_offValue != value)
                {
                    _offValue = value;
                    OnPropertyChanged("OffValue", _offValue);
                }
            }
        }

        public ButtonControl()
        {
            InitializeComponent();
        }

        public override string Label
        {
            get { return _button.Text; }
            set { _button.Text = value; }
        }

        public override string Text
        {
            get
            {
                return _value;
            }
            set
            {
                // A null or empty value, or one matching neither OnValue nor OffValue, leaves the
                // state as is but is still stored and reported. If OnValue and OffValue are equal,
                // the on branch wins.
                if (!string.IsNullOrEmpty(value))
                {
                    if (value.Equals(_onValue))
                    {
                        _on = true;
                    }
                    else if (value.Equals(_offValue))
                    {
                        _on = false;
                    }
                }

                _value = value;
                UpdateValueChanged();
            }
        }

        private void UpdateValueChanged()
        {
            OnValueChanged(Property, _value, m_Properties);
        }

        /// <summary>
        /// The flag is raised while handlers are detached so property_ValueChanged ignores any
        /// change during the clear.
        /// </summary>
        public override void Reset()
        {
            IsSelfUpdating = true;
            foreach (Property property in m_Properties)
            {
                property.ValueChanged -= new EventHandler(property_ValueChanged);
            }
            m_Properties.Clear();
            IsSelfUpdating = false;
        }

        /// <summary>
        /// Binds only when ComponentControl names a property and the group contains it.
        /// </summary>
        public override void AddProperties(PropertyGroup group)
        {
            if (!string.IsNullOrEmpty(ComponentControl.Property))
            {
                Property property = group.GetProperty(ComponentControl.Property);
                if (property != null)
                {
                    property.ValueChanged += new EventHandler(property_ValueChanged);
                    m_Properties.Add(property);
                }
            }
        }

        /// <summary>
        /// The IsSelfUpdating guard stops a change raised while this control is updating from being
        /// echoed back as a new value change.
        /// </summary>
        void property_ValueChanged(object sender, EventArgs e)
        {
            if (!IsSelfUpdating)
            {
                IsSelfUpdating = true;
                OnValueChanged(ComponentControl.Property, ((Property)sender).Value);
                IsSelfUpdating = false;
            }
        }

        /// <summary>
        /// Example: OnValue "1", OffValue "0", state off; a click sets the state on and the value
        /// to "1". With no OffValue the state still flips, but the value is left unchanged and
        /// reported again.
        /// </summary>
        void button_Click(object sender, EventArgs e)
        {
            if (ContentControl != null)
            {
                ContentControl.SelectControl();
            }

            _on = !_on;

            if (!string.IsNullOrEmpty(_offValue))
            {
                if (_on)
                {
                    _value = _onValue;
                }
                else
                {
                    _value = _offValue;
                }
            }

            UpdateValueChanged();
        }

        private void button_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            OnPreviewKeyDown(e);
        }

        /// <summary>
        /// The base class gets the first chance; paused binding rejects the rest. Broadcast is set
        /// back to true on every path past the pause check, and non-string values arrive as null
        /// through the as casts.
        /// </summary>
        public override bool SetData(FPControl sender, string property, object value)
        {
            if (base.SetData(sender, property, value)) return true;

            if (PausedBinding) return false;

            SetBroadcast(property);

            bool retVal = true;

            switch (property)
            {
                case "DefaultValue":
                    DefaultValue = value as string;
                    break;
                case "OnValue":
                    OnValue = value as string;
                    break;
                case "OffValue":
                    OffValue = value as string;
                    break;
                default:
                    retVal = false;
                    break;
            }

            Broadcast = true;

            return retVal;
        }

        /// <summary>
        /// Re-raises the current value of the named property so listeners can pick it up; unknown
        /// names return false.
        /// </summary>
        public override bool DataBind(string property)
        {
            if (base.DataBind(property)) return true;

            SetBroadcast(property);

            bool retVal = true;

            switch (property)
            {
                case "DefaultValue":
                    OnPropertyChanged("DefaultValue", _defaultValue);
                    break;
                case "OnValue":
                    OnPropertyChanged("OnValue", _onValue);
                    break;
                case "OffValue":
                    OnPropertyChanged("OffValue", _offValue);
                    break;
                default:
                    retVal = false;
                    break;
            }

            Broadcast = true;

            return retVal;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this._button = new FBButton();
            this.SuspendLayout();
            // 
            // _button
            // 
            this._button.AutoSize = true;
            this._button.BackgroundImageLayout = ImageLayout.Center;
            this._button.FlatAppearance.BorderSize = 0;
            this._button.FlatAppearance.CheckedBackColor = Color.Transparent;
            this._button.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this._button.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this._button.FlatStyle = FlatStyle.Flat;
            this._button.Location = new Point(5, 5);
            this._button.Name = "_button";
            this._button.Size = new Size(75, 23);
            this._button.TabIndex = 0;
            this._button.Text = "Button";
            this._button.UseVisualStyleBackColor = true;
            this._button.PreviewKeyDown += new PreviewKeyDownEventHandler(this.button_PreviewKeyDown);
            this._button.Click += new EventHandler(this.button_Click);
            // 
            // ButtonControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this._button);
            this.Margin = new Padding(0);
            this.Name = "ButtonControl";
            this.Size = new Size(83, 31);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
