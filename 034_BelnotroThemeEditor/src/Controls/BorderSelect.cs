/*
 * Edits one Border model in place: the Border setter copies its ARGB color and size into a color
 * picker and a numeric box. Each control's change handler writes the new value straight back into
 * that same Border object, so whoever supplied it sees the edits without any notification event.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Belnotro.ThemeEditor.Model;
using Belnotro.UIComponents.View.CustomControls;
namespace Belnotro.ThemeEditor.Controls
{
    public class BorderSelect : UserControl
    {
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private FBNumericUpDown numSize;
        private FBColorPicker clrColor;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Starts with a fresh Border so the getter never returns null, and the setter ignores null
        /// to keep it that way.
        /// </summary>
        Border border = new Border();

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.numSize = new Belnotro.UIComponents.View.CustomControls.FBNumericUpDown();
            this.clrColor = new Belnotro.UIComponents.View.CustomControls.FBColorPicker();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSize)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.numSize);
            this.groupBox2.Controls.Add(this.clrColor);
            this.groupBox2.Location = new System.Drawing.Point(3, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(133, 73);
            this.groupBox2.TabIndex = 19;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Border";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(9, 42);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(58, 13);
            this.label7.TabIndex = 22;
            this.label7.Text = "BorderSize";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(9, 16);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(31, 13);
            this.label6.TabIndex = 21;
            this.label6.Text = "Color";
            // 
            // numSize
            // 
            this.numSize.Border = false;
            this.numSize.BorderColor = System.Drawing.Color.Black;
            this.numSize.BorderSize = 1;
            this.numSize.Location = new System.Drawing.Point(73, 40);
            this.numSize.Measure = "";
            this.numSize.Name = "numSize";
            this.numSize.Wrap = false;
            this.numSize.Size = new System.Drawing.Size(42, 20);
            this.numSize.TabIndex = 20;
            this.numSize.ValueChanged += new System.EventHandler(this.numSize_ValueChanged);
            // 
            // clrColor
            // 
            this.clrColor.Color = System.Drawing.Color.Black;
            this.clrColor.Disposable = true;
            this.clrColor.Location = new System.Drawing.Point(73, 16);
            this.clrColor.Name = "clrColor";
            this.clrColor.Size = new System.Drawing.Size(42, 18);
            this.clrColor.TabIndex = 19;
            this.clrColor.ColorChanged += new System.EventHandler(this.clrColor_ColorChanged);
            // 
            // BorderSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Name = "BorderSelect";
            this.Size = new System.Drawing.Size(139, 80);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSize)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion


        public BorderSelect()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        public Border Border
        {
            get
            {
                return border;
            }
            set
            {
                if (value == null)
                    return;
                // The reference is stored before the controls are updated, so any change handlers
                // they raise write into the new Border rather than the old one.
                border = value;
                clrColor.Color = Color.FromArgb(border.Color);
                numSize.Value = border.Size;
            }

        }

        private void clrColor_ColorChanged(object sender, EventArgs e)
        {
            this.Border.Color = clrColor.Color.ToArgb();
        }

        private void numSize_ValueChanged(object sender, EventArgs e)
        {
            // The cast truncates the decimal, so 2.7 becomes 2.
            this.Border.Size = (int)numSize.Value;
        }
    }
}
