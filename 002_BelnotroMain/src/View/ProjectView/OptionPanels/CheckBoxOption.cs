/*
 * An option panel that binds one checkbox to a two-valued attribute, found by the name in
 * Attribute. When checked, Save stores the attribute's first listed value; otherwise it stores the
 * second. Load ticks the box only when the stored value equals the first. Both methods call the
 * base implementation only when the attribute is found, so an unknown name leaves everything
 * unchanged.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Belnotro.Domain.Facade;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.Main.View.ProjectView.OptionPanels {
    
    public class CheckBoxOption : OptionsBase {
        private IContainer components;
        private FBCheckBox m_checkBox;

        public CheckBoxOption() {
            InitializeComponent();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public override string Text {
            get {
                return m_checkBox.Text;
            }
            set {
                m_checkBox.Text = value;
            }
        }

        public bool Checked {
            get {
                return m_checkBox.Checked;
            }
            set {
                m_checkBox.Checked = value;
            }
        }

        public string Attribute { get; set; }

        public override void Save(string section) {
            AttributeObjectLinkFacade attr = GetAttribute(Attribute);

            if (attr != null) {
                //save our value
                if (m_checkBox.Checked) {
                    // Values[0] means checked and Values[1] unchecked, so the attribute needs at
                    // least two values; with values "Yes" and "No", a ticked box saves "Yes".
                    attr.Value = attr.Attribute.Values[0];
                } else {
                    attr.Value = attr.Attribute.Values[1];
                }

                base.Save(section);
            }
        }

        public override void Load(string section) {
            AttributeObjectLinkFacade attr = GetAttribute(Attribute);

            if (attr != null) {
                //load our value
                if (attr.Value == attr.Attribute.Values[0]) {
                    m_checkBox.Checked = true;
                } else {
                    m_checkBox.Checked = false;
                }

                base.Load(section);
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.m_checkBox = new FBCheckBox();
            this.SuspendLayout();
            // 
            // m_checkBox
            // 
            this.m_checkBox.AutoSize = true;
            this.m_checkBox.Dock = DockStyle.Fill;
            this.m_checkBox.Location = new Point(0, 0);
            this.m_checkBox.Name = "m_checkBox";
            this.m_checkBox.Size = new Size(110, 26);
            this.m_checkBox.TabIndex = 0;
            this.m_checkBox.Text = "CheckBoxOption";
            this.m_checkBox.UseVisualStyleBackColor = true;
            // 
            // CheckBoxOption
            // 
            this.Controls.Add(this.m_checkBox);
            this.Name = "CheckBoxOption";
            this.Size = new Size(110, 26);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
