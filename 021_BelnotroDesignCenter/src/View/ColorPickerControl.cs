/*
 * A property-editor row that pairs a label with a color picker and binds it to the Property named
 * by ComponentControl.Property in each added group. Data flows both ways. The picker's
 * ColorChanged passes its text to OnValueChanged for every bound property, and a bound property's
 * ValueChanged writes the common value back into the picker. IsSelfUpdating is raised around these
 * programmatic writes so the echo of a change does not feed back into itself. Reset detaches the
 * handlers and empties the bindings so the control can be bound again.
 */
namespace Belnotro.DesignCenter.View
{
    #region using

    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Belnotro.DesignCenter.Model;
    using Belnotro.UIComponents.View.CustomControls;

    #endregion using

    public class ColorPickerControl : FPControl
    {
        #region members

        private IContainer components;
        private Label _label;
        private FBColorPicker _colorPicker;

        #endregion members

        #region construction

        public ColorPickerControl()
        {
            // The flag is held while the designer code assigns the initial Color, so code that
            // checks IsSelfUpdating can skip events raised during setup.
            IsSelfUpdating = true;
            
            InitializeComponent();

            IsSelfUpdating = false;
        }

        #endregion construction

        #region control methods

        public override string Text
        {
            get
            {
                return _colorPicker.Text;
            }
            set
            {
                _colorPicker.Text = value;
            }
        }

        public override string Label
        {
            get { return _label.Text; }
            set { _label.Text = value; }
        }

        public override void Reset()
        {
            foreach (Property prop in m_Properties)
            {
                // Removing through a new delegate instance works because delegates compare equal
                // by target and method.
                prop.ValueChanged -= new EventHandler(property_ValueChanged);
            }
            m_Properties.Clear();
        }

        public override void AddProperties(PropertyGroup group)
        {
            // Controls with no property name bind nothing. Each call adds one property, so calls
            // across several groups accumulate in m_Properties and the picker shows their common
            // value.
            if (!string.IsNullOrEmpty(ComponentControl.Property))
            {
                Property prop = group.GetProperty(ComponentControl.Property);
                prop.ValueChanged += new EventHandler(property_ValueChanged);

                m_Properties.Add(prop);

                UpdateValues();
            }
        }

        private void property_ValueChanged(object sender, EventArgs e)
        {
            // Skips updates the control itself caused, so a picker write cannot re-enter through
            // the property event.
            if (!this.IsSelfUpdating)
            {
                IsSelfUpdating = true;
                _colorPicker.Text = GetCommonValue(m_Properties);
                IsSelfUpdating = false;
            }
        }

        private void UpdateValues()
        {
            this.IsSelfUpdating = true;
            // Unlike property_ValueChanged, this initial sync also clears Broadcast during the
            // write and restores it afterwards.
            this.Broadcast = false;
            _colorPicker.Text = GetCommonValue(m_Properties);
            this.Broadcast = true;
            this.IsSelfUpdating = false;
        }

        #endregion control methods

        #region event handlers

        private void _colorPicker_ColorChanged(object sender, EventArgs e)
        {
            this.OnValueChanged(this.Property, _colorPicker.Text, m_Properties);
        }

        public override string ToString()
        {
            return _colorPicker.Text;
        }
        #endregion event handlers

        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }

        private void _label_Resize(object sender, EventArgs e)
        {
            // Keeps the picker 6 pixels to the right of the label. With the designer label width
            // of 37, this gives the picker's start at 43.
            _colorPicker.Left = _label.Width + 6;
        }

        public override int GetLabelLength()
        {
            return _label.Text.Length;
        }

        public override void SetLabelWidth(int width)
        {
            // AutoSize is switched off so the fixed width holds. The Resize handler then moves the
            // picker to follow it.
            _label.AutoSize = false;
            _label.Width = width;
        }

        private void Control_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            this.OnPreviewKeyDown(e);
        }

        private void _colorPicker_MouseDown(object sender, MouseEventArgs e)
        {
            // Clicking the picker selects the owning content control when there is one.
            if (this.ContentControl != null)
            {
                this.ContentControl.SelectControl();
            }
        }

        #region component designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._label = new Label();
            this._colorPicker = new FBColorPicker();
            this.SuspendLayout();
            // 
            // _label
            // 
            this._label.AutoSize = true;
            this._label.Location = new Point(3, 6);
            this._label.Margin = new Padding(0);
            this._label.Name = "_label";
            this._label.Size = new Size(37, 13);
            this._label.TabIndex = 0;
            this._label.Text = "Label:";
            this._label.TextAlign = ContentAlignment.MiddleRight;
            this._label.PreviewKeyDown += new PreviewKeyDownEventHandler(this.Control_PreviewKeyDown);
            this._label.MouseDown += new MouseEventHandler(this.Control_MouseDown);
            this._label.Resize += new EventHandler(this._label_Resize);
            // 
            // _colorPicker
            // 
            this._colorPicker.Color = Color.Black;
            this._colorPicker.Disposable = true;
            this._colorPicker.FullOpenDialog = true;
            this._colorPicker.Location = new Point(43, 3);
            this._colorPicker.Name = "_colorPicker";
            this._colorPicker.Size = new Size(45, 20);
            this._colorPicker.TabIndex = 0;
            this._colorPicker.ColorChanged += new EventHandler(this._colorPicker_ColorChanged);
            this._colorPicker.PreviewKeyDown += new PreviewKeyDownEventHandler(this.Control_PreviewKeyDown);
            this._colorPicker.MouseDown += new MouseEventHandler(this._colorPicker_MouseDown);
            // 
            // ColorPickerControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this._colorPicker);
            this.Controls.Add(this._label);
            this.Name = "ColorPickerControl";
            this.Padding = new Padding(3);
            this.Size = new Size(94, 29);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion component designer
    }
}
