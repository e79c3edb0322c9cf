/*
 * Binds a single check box to one boolean-valued property of a property group. Property changes
 * update the box, and user toggles are reported as lowercase "true"/"false". The IsSelfUpdating
 * flag marks changes the control makes itself, so property notifications arriving meanwhile are
 * ignored.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Belnotro.DesignCenter.Model;

namespace Belnotro.DesignCenter.View
{
    public class CheckBoxControl : FPControl
    {
        public CheckBoxControl()
        {
            IsSelfUpdating = true;
            InitializeComponent();
            IsSelfUpdating = false;
        }

        /// <summary>
        /// Text is "true" or "false"; the setter checks the box only for a case-insensitive "true",
        /// so null or any other string unchecks it.
        /// </summary>
        public override string Text
        {
            get { return _checkBox.Checked.ToString().ToLower(); }
            set { _checkBox.Checked = "true".Equals(value, StringComparison.CurrentCultureIgnoreCase); }
        }

        public override string Label
        {
            get { return _checkBox.Text; }
            set { _checkBox.Text = value; }
        }

        public override void Reset()
        {
            // Handlers are removed before clearing so properties from a previous group no longer
            // drive this box.
            foreach (Property property in m_Properties)
                property.ValueChanged -= new EventHandler(property_ValueChanged);

            m_Properties.Clear();
        }

        public override void AddProperties(PropertyGroup group)
        {
            // Nothing is bound when the component names no property.
            if (!String.IsNullOrEmpty(ComponentControl.Property))
            {
                Property property = group.GetProperty(ComponentControl.Property);
                property.ValueChanged += new EventHandler(property_ValueChanged);
                m_Properties.Add(property);

                UpdateValues();
            }
        }

        private void property_ValueChanged(object sender, EventArgs e)
        {
            if (!IsSelfUpdating)
            {
                IsSelfUpdating = true;

                // The box is checked only if the common value equals "True" ignoring case; any
                // other result leaves it unchecked.
                _checkBox.Checked = (string.Compare(true.ToString(), GetCommonValue(m_Properties), true) == 0);

                IsSelfUpdating = false;
            }
        }

        private void UpdateValues()
        {
            IsSelfUpdating = true;

            _checkBox.Checked = (string.Compare(true.ToString(), GetCommonValue(m_Properties), true) == 0);

            IsSelfUpdating = false;
        }

        private void _checkBox_CheckedChanged(object sender, EventArgs e)
        {
            OnValueChanged(Property, _checkBox.Checked.ToString().ToLower(), m_Properties);
        }

        public override string ToString()
        {
            // Unlike Text, this gives the capitalised "True"/"False".
            return _checkBox.Checked.ToString();
        }

        private void _checkBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            OnPreviewKeyDown(e);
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
            this._checkBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _checkBox
            // 
            this._checkBox.AutoSize = true;
            this._checkBox.Location = new System.Drawing.Point(3, 3);
            this._checkBox.Name = "_checkBox";
            this._checkBox.Size = new System.Drawing.Size(55, 17);
            this._checkBox.TabIndex = 1;
            this._checkBox.Text = "Label.";
            this._checkBox.UseVisualStyleBackColor = true;
            this._checkBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this._checkBox_PreviewKeyDown);
            this._checkBox.CheckedChanged += new System.EventHandler(this._checkBox_CheckedChanged);
            // 
            // CheckBoxControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this._checkBox);
            this.Name = "CheckBoxControl";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(64, 26);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Designer

        private IContainer components;
        private CheckBox _checkBox;

        #endregion
    }
}
