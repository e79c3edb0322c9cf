/*
 * A labeled drop-down that lets the user bind a property of the selected components to a story
 * variable by name. The list is rebuilt from the application manager's variables with an extra
 * empty entry, and is rebuilt again whenever the manager raises StoryVariablesChanged.
 * AddProperties attaches to the property named by ComponentControl.Property in each given group,
 * and the value common to those properties selects the variable with that name, otherwise the
 * first entry. A user selection reports the combo text through OnValueChanged. IsSelfUpdating is
 * set around the control's own updates, and property events are ignored while it is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Belnotro.DesignCenter.Model;
using Belnotro.UIComponents.View.CustomControls;


namespace Belnotro.DesignCenter.View
{
    public class VariableControl : FPControl
    {
        private IContainer components;
        private System.Windows.Forms.Label _label;
        private Belnotro.UIComponents.View.CustomControls.FBComboBox _comboBoxControl;

        public VariableControl()
        {
            IsSelfUpdating = true;

            InitializeComponent();
            UpdateItems();

            DesignControl.Manager.ApplicationManager.StoryVariablesChanged += new EventHandler(ApplicationManager_StoryVariablesChanged);

            IsSelfUpdating = false;
        }
        void ApplicationManager_StoryVariablesChanged(object sender, EventArgs e)
        {
            UpdateItems();
        }

        public override string Text
        {
            get { return _comboBoxControl.Text; }
            set
            {
                // Picks the variable whose Name equals the text; an unknown or empty name falls
                // back to the first entry.
                IStoryVariable var = this.GetItem(value);
                if (var != null)
                {
                    _comboBoxControl.SelectedItem = var;
                }
                else
                {
                    _comboBoxControl.SelectedIndex = 0;
                }
            }
        }

        public override string Label
        {
            get { return _label.Text; }
            set { _label.Text = value; }
        }
        /// <summary>
        /// Remembers the selected variable and restores it after the rebuild if the new list still
        /// contains it; otherwise the first entry is selected.
        /// </summary>
        void UpdateItems()
        {
            IsSelfUpdating = true;
            IStoryVariable selectedItem = _comboBoxControl.SelectedItem as IStoryVariable;
            IEnumerable<IStoryVariable> items = DesignControl.Manager.ApplicationManager.GetVariables();
            _comboBoxControl.Items.Clear();
            _comboBoxControl.Items.Add(string.Empty);
            if (items != null)
            {
                _comboBoxControl.Items.AddRange(items.ToArray());
            }
            if (selectedItem != null && _comboBoxControl.Items.Contains(selectedItem))
            {
                _comboBoxControl.SelectedItem = selectedItem;
            }
            else
            {
                _comboBoxControl.SelectedIndex = 0;
            }
            IsSelfUpdating = false;
        }
        /// <summary>
        /// Detaches from every tracked property before clearing the list, so earlier selections
        /// stop updating this control.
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
        /// Does nothing when no property name is configured. The selection is recomputed across all
        /// properties tracked so far.
        /// </summary>
        public override void AddProperties(PropertyGroup group)
        {
            if (!string.IsNullOrEmpty(this.ComponentControl.Property))
            {
                Property property = group.GetProperty(this.ComponentControl.Property);
                property.ValueChanged += new EventHandler(property_ValueChanged);
                m_Properties.Add(property);
                UpdateValues();
            }
        }
        /// <summary>
        /// An outside change re-selects from the common value. The flag keeps the selection change
        /// from being handled as another property event.
        /// </summary>
        void property_ValueChanged(object sender, EventArgs e)
        {
            if (!IsSelfUpdating)
            {
                IsSelfUpdating = true;
                this.Text = GetCommonValue(m_Properties);
                IsSelfUpdating = false;
            }
        }
        /// <summary>
        /// Skipped while the list is empty, since there is then no entry to select.
        /// </summary>
        private void UpdateValues()
        {
            IsSelfUpdating = true;
            if (_comboBoxControl.Items.Count > 0)
            {
                string value = GetCommonValue(m_Properties);
                IStoryVariable item = this.GetItem(value);
                if (item != null)
                {
                    _comboBoxControl.SelectedItem = item;
                }
                else
                {
                    _comboBoxControl.SelectedIndex = 0;
                }
            }
            IsSelfUpdating = false;
        }
        /// <summary>
        /// Non-variable entries, such as the empty string, are skipped; a null or empty name
        /// returns null.
        /// </summary>
        private IStoryVariable GetItem(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                foreach (object item in _comboBoxControl.Items)
                {
                    IStoryVariable var = item as IStoryVariable;
                    if (var != null && name.Equals(var.Name))
                    {
                        return var;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Reports the displayed text of the chosen entry for every tracked property.
        /// </summary>
        private void _comboBoxControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnValueChanged(Property, _comboBoxControl.Text, m_Properties);
        }

        public override string ToString()
        {
            return _comboBoxControl.Text;
        }

        private void VariableControl_Resize(object sender, EventArgs e)
        {
            // Keeps 9 px for padding and gap. For example, a 94 px control with a 37 px label
            // gives a 48 px combo.
            _comboBoxControl.Width = this.Width - _label.Width - 9;
        }

        private void _label_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }

        private void _label_Resize(object sender, EventArgs e)
        {
            // The combo starts 6 px right of the label's width: 37 + 6 = 43, matching its designer
            // position.
            _comboBoxControl.Left = _label.Width + 6;
            _comboBoxControl.Width = this.Width - _label.Width - 9;
        }

        private void _comboBoxControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.ContentControl != null)
                this.ContentControl.SelectControl();
        }

        public override int GetLabelLength()
        {
            return _label.Text.Length;
        }

        public override void SetLabelWidth(int width)
        {
            // AutoSize is turned off so the fixed width holds; the label's Resize handler then
            // realigns the combo.
            _label.AutoSize = false;
            _label.Width = width;
        }

        private void Control_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            this.OnPreviewKeyDown(e);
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
            this._label = new System.Windows.Forms.Label();
            this._comboBoxControl = new Belnotro.UIComponents.View.CustomControls.FBComboBox();
            this.SuspendLayout();
            // 
            // _label
            // 
            this._label.AutoSize = true;
            this._label.Location = new System.Drawing.Point(3, 6);
            this._label.Margin = new System.Windows.Forms.Padding(0);
            this._label.Name = "_label";
            this._label.Size = new System.Drawing.Size(37, 13);
            this._label.TabIndex = 0;
            this._label.Text = "Label:";
            this._label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._label.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Control_PreviewKeyDown);
            this._label.MouseDown += new System.Windows.Forms.MouseEventHandler(this._label_MouseDown);
            this._label.Resize += new System.EventHandler(this._label_Resize);
            // 
            // _comboBoxControl
            // 
            this._comboBoxControl.Border = true;
            this._comboBoxControl.BorderColor = global::Belnotro.DesignCenter.Properties.Settings.Default.ControlBorderColor;
            this._comboBoxControl.BorderSize = 1;
            this._comboBoxControl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxControl.FormattingEnabled = true;
            this._comboBoxControl.Location = new System.Drawing.Point(43, 3);
            this._comboBoxControl.Name = "_comboBoxControl";
            this._comboBoxControl.Size = new System.Drawing.Size(45, 21);
            this._comboBoxControl.Sorted = true;
            this._comboBoxControl.TabIndex = 1;
            this._comboBoxControl.SelectedIndexChanged += new System.EventHandler(this._comboBoxControl_SelectedIndexChanged);
            this._comboBoxControl.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Control_PreviewKeyDown);
            this._comboBoxControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this._comboBoxControl_MouseDown);
            // 
            // VariableControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._comboBoxControl);
            this.Controls.Add(this._label);
            this.Name = "VariableControl";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(94, 30);
            this.Resize += new System.EventHandler(this.VariableControl_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
