/*
 * Edits a FontInfo model (face, size, ARGB color, bold, italic, underline) inside a captioned
 * group box. The constructor fills the face list from FileManager.Current.FlashFonts, then loads
 * the current theme's master font through the FontInfo setter, which pushes each value into its
 * control. Every control's change handler writes its one value back into the held FontInfo and
 * raises Changed. The model object is therefore shared and changed in place, and listeners learn
 * only that something changed, not what.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Belnotro.ThemeEditor.Model;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.ThemeEditor.Controls
{
    public class FontSelect : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.GroupBox groupBox1;
        private FBColorPicker clrColor;
        private System.Windows.Forms.Label colorLabel;
        private FBNumericUpDown numSize;
        private System.Windows.Forms.Label sizeLabel;
        private FBCheckBox chkUnderline;
        private FBComboBox cboFont;
        private CheckBox _underlineButton;
        private CheckBox _italicButton;
        private CheckBox _boldButton;
        private System.ComponentModel.IContainer components;

        [Browsable(false)]
        FontInfo fontInfo = new FontInfo();

        public FontSelect()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        
            if (!this.DesignMode)
            {
                foreach (string fontItem in FileManager.Current.FlashFonts)
                {
                    cboFont.Items.Add(fontItem);
                }
            }

            // The font list is filled first, so cboFont can select the master font by its text.
            if (CurrentTheme.Theme != null)
                FontInfo = CurrentTheme.Theme.MasterFont;
        }


        public FontInfo FontInfo
        {
            get
            {
                return fontInfo;
            }
            set
            {
                if (value == null)
                    return;
                // Stored before the controls are touched, so handlers fired by the updates below
                // write into the new object rather than the old one, and each such handler also
                // raises Changed.
                fontInfo = value;
                // A null face, zero size or zero color counts as unset and leaves the control's
                // current value. An ARGB of 0 (fully transparent black) can't be loaded, so the
                // picker keeps its previous color.
                if (FontInfo.Font != null)
                    cboFont.Text = FontInfo.Font;
                if (FontInfo.Size != 0)
                    numSize.Value = FontInfo.Size;
                if (FontInfo.Color != 0)
                    clrColor.Color = Color.FromArgb(FontInfo.Color);
                // The style flags are always assigned, but a CheckBox raises CheckedChanged only
                // when the value differs, and that event is also what swaps its button image.
                _boldButton  .Checked = FontInfo.Bold;
                _italicButton.Checked = FontInfo.Italic;
                _underlineButton.Checked = FontInfo.Underline;
            }

        }

        /// <summary>
        /// Hides Control.Text so a caption set by callers appears on the group box frame instead.
        /// </summary>
        public new string Text
        {
            get
            {
                return groupBox1.Text;
            }
            set
            {
                groupBox1.Text = value; 
            }
        }

        /// <summary>
        /// Backing delegate for Changed, invoked by changed().
        /// </summary>
        EventHandler changedHandler;
        public event EventHandler Changed
        {
            add { this.changedHandler += value; }
            remove { this.changedHandler -= value; }
        }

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
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.colorLabel = new System.Windows.Forms.Label();
            this.sizeLabel = new System.Windows.Forms.Label();
            this.cboFont = new Belnotro.UIComponents.View.CustomControls.FBComboBox();
            this._underlineButton = new System.Windows.Forms.CheckBox();
            this.clrColor = new Belnotro.UIComponents.View.CustomControls.FBColorPicker();
            this._italicButton = new System.Windows.Forms.CheckBox();
            this.numSize = new Belnotro.UIComponents.View.CustomControls.FBNumericUpDown();
            this._boldButton = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSize)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.colorLabel);
            this.groupBox1.Controls.Add(this.sizeLabel);
            this.groupBox1.Controls.Add(this.cboFont);
            this.groupBox1.Controls.Add(this._underlineButton);
            this.groupBox1.Controls.Add(this.clrColor);
            this.groupBox1.Controls.Add(this._italicButton);
            this.groupBox1.Controls.Add(this.numSize);
            this.groupBox1.Controls.Add(this._boldButton);
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(245, 110);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Font";
            // 
            // colorLabel
            // 
            this.colorLabel.AutoSize = true;
            this.colorLabel.Location = new System.Drawing.Point(161, 51);
            this.colorLabel.Name = "colorLabel";
            this.colorLabel.Size = new System.Drawing.Size(34, 13);
            this.colorLabel.TabIndex = 5;
            this.colorLabel.Text = "Color:";
            // 
            // sizeLabel
            // 
            this.sizeLabel.AutoSize = true;
            this.sizeLabel.Location = new System.Drawing.Point(4, 51);
            this.sizeLabel.Name = "sizeLabel";
            this.sizeLabel.Size = new System.Drawing.Size(30, 13);
            this.sizeLabel.TabIndex = 1;
            this.sizeLabel.Text = "Size:";
            // 
            // cboFont
            // 
            this.cboFont.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cboFont.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cboFont.BackColor = System.Drawing.Color.White;
            this.cboFont.Border = true;
            this.cboFont.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(168)))), ((int)(((byte)(159)))));
            this.cboFont.BorderSize = 1;
            this.cboFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFont.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cboFont.FormattingEnabled = true;
            this.cboFont.Location = new System.Drawing.Point(6, 19);
            this.cboFont.Name = "cboFont";
            this.cboFont.Size = new System.Drawing.Size(232, 21);
            this.cboFont.TabIndex = 10;
            this.cboFont.SelectedIndexChanged += new System.EventHandler(this.cboFont_SelectedIndexChanged);
            // 
            // _underlineButton
            // 
            this._underlineButton.Appearance = System.Windows.Forms.Appearance.Button;
            this._underlineButton.FlatAppearance.BorderSize = 0;
            this._underlineButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._underlineButton.Image = global::Belnotro.Properties.Resources.underline_active;
            this._underlineButton.Location = new System.Drawing.Point(81, 75);
            this._underlineButton.Margin = new System.Windows.Forms.Padding(0);
            this._underlineButton.Name = "_underlineButton";
            this._underlineButton.Size = new System.Drawing.Size(41, 25);
            this._underlineButton.TabIndex = 5;
            this._underlineButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._underlineButton.UseVisualStyleBackColor = false;
            this._underlineButton.CheckedChanged += new System.EventHandler(this.chkUnderline_CheckedChanged);
            // 
            // clrColor
            // 
            this.clrColor.Color = System.Drawing.Color.Black;
            this.clrColor.Disposable = false;
            this.clrColor.FullOpenDialog = false;
            this.clrColor.Location = new System.Drawing.Point(202, 46);
            this.clrColor.Name = "clrColor";
            this.clrColor.Size = new System.Drawing.Size(36, 20);
            this.clrColor.TabIndex = 16;
            this.clrColor.ColorChanged += new System.EventHandler(this.clrColor_ColorChanged);
            // 
            // _italicButton
            // 
            this._italicButton.Appearance = System.Windows.Forms.Appearance.Button;
            this._italicButton.FlatAppearance.BorderSize = 0;
            this._italicButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._italicButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._italicButton.Image = global::Belnotro.Properties.Resources.italic_active;
            this._italicButton.Location = new System.Drawing.Point(42, 75);
            this._italicButton.Margin = new System.Windows.Forms.Padding(0);
            this._italicButton.Name = "_italicButton";
            this._italicButton.Size = new System.Drawing.Size(40, 25);
            this._italicButton.TabIndex = 4;
            this._italicButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._italicButton.UseVisualStyleBackColor = false;
            this._italicButton.CheckedChanged += new System.EventHandler(this.chkItalic_CheckedChanged);
            // 
            // numSize
            // 
            this.numSize.Border = false;
            this.numSize.BorderColor = System.Drawing.Color.Black;
            this.numSize.BorderSize = 1;
            this.numSize.Location = new System.Drawing.Point(46, 47);
            this.numSize.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numSize.Measure = "";
            this.numSize.Name = "numSize";
            this.numSize.Size = new System.Drawing.Size(39, 20);
            this.numSize.TabIndex = 12;
            this.numSize.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.numSize.Wrap = false;
            this.numSize.ValueChanged += new System.EventHandler(this.numSize_ValueChanged);
            // 
            // _boldButton
            // 
            this._boldButton.Appearance = System.Windows.Forms.Appearance.Button;
            this._boldButton.FlatAppearance.BorderSize = 0;
            this._boldButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._boldButton.Image = global::Belnotro.Properties.Resources.bold_active;
            this._boldButton.Location = new System.Drawing.Point(6, 75);
            this._boldButton.Margin = new System.Windows.Forms.Padding(0);
            this._boldButton.Name = "_boldButton";
            this._boldButton.Size = new System.Drawing.Size(37, 25);
            this._boldButton.TabIndex = 3;
            this._boldButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._boldButton.UseVisualStyleBackColor = false;
            this._boldButton.CheckedChanged += new System.EventHandler(this.chkBold_CheckedChanged);
            // 
            // FontSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.groupBox1);
            this.Name = "FontSelect";
            this.Size = new System.Drawing.Size(251, 116);
            this.BackColorChanged += new System.EventHandler(this.FontSelect_BackColorChanged);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSize)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private void cboFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            FontInfo.Font = cboFont.Text;
            changed();
        }

        private void numSize_ValueChanged(object sender, EventArgs e)
        {
           FontInfo.Size = (int)numSize.Value; 
            changed();
        }

        private void clrColor_ColorChanged(object sender, EventArgs e)
        {
            FontInfo.Color = clrColor.Color.ToArgb();
            changed();
        }

        /// <summary>
        /// Records the flag, then switches the toggle's image between the selected and active
        /// resources to show its state; the italic and underline handlers follow the same pattern.
        /// </summary>
        private void chkBold_CheckedChanged(object sender, EventArgs e)
        {
            FontInfo.Bold = _boldButton.Checked;
            if (_boldButton.Checked)
                _boldButton.Image = global::Belnotro.Properties.Resources.bold_selected;
            else
                _boldButton.Image = global::Belnotro.Properties.Resources.bold_active;
            changed();
        }

        private void chkItalic_CheckedChanged(object sender, EventArgs e)
        {
            FontInfo.Italic = _italicButton.Checked;
            if (_italicButton.Checked)
                _italicButton.Image = global::Belnotro.Properties.Resources.italic_selected;
            else
                _italicButton.Image = global::Belnotro.Properties.Resources.italic_active;
            changed();
        }

        private void chkUnderline_CheckedChanged(object sender, EventArgs e)
        {
            FontInfo.Underline = _underlineButton.Checked;
            if (_underlineButton.Checked)
                _underlineButton.Image = global::Belnotro.Properties.Resources.underline_selected;
            else
                _underlineButton.Image = global::Belnotro.Properties.Resources.underline_active;
            changed();
        }

        /// <summary>
        /// Passes this control as sender and null instead of EventArgs.Empty, so handlers must not
        /// dereference e.
        /// </summary>
        private void changed()
        {
            if (this.changedHandler != null)
                this.changedHandler(this, null);
        }

        private void FontSelect_BackColorChanged(object sender, EventArgs e)
        {

        }



    }
}
