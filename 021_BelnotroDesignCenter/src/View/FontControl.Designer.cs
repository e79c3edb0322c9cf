using System.Windows.Forms;
using Belnotro.DesignCenter.Properties;
using Belnotro.UIComponents.View.CustomControls;
namespace Belnotro.DesignCenter.View
{
    partial class FontControl
    {
        #region Generated Methods

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox = new System.Windows.Forms.GroupBox();
            this._bulletsCheckBox = new System.Windows.Forms.CheckBox();
            this._leftAlignButton = new System.Windows.Forms.RadioButton();
            this._boldButton = new System.Windows.Forms.CheckBox();
            this._italicButton = new System.Windows.Forms.CheckBox();
            this.colorPickerControl = new FBColorPicker();
            this.colorLabel = new System.Windows.Forms.Label();
            this.sizeComboBox = new FBComboBox();
            this.sizeLabel = new System.Windows.Forms.Label();
            this.fontComboBox = new FBComboBox();
            this._underlineButton = new System.Windows.Forms.CheckBox();
            this._centerAlignButton = new System.Windows.Forms.RadioButton();
            this._rightAlignButton = new System.Windows.Forms.RadioButton();
            this.groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox
            // 
            this.groupBox.Controls.Add(this._bulletsCheckBox);
            this.groupBox.Controls.Add(this._leftAlignButton);
            this.groupBox.Controls.Add(this._boldButton);
            this.groupBox.Controls.Add(this._italicButton);
            this.groupBox.Controls.Add(this.colorPickerControl);
            this.groupBox.Controls.Add(this.colorLabel);
            this.groupBox.Controls.Add(this.sizeComboBox);
            this.groupBox.Controls.Add(this.sizeLabel);
            this.groupBox.Controls.Add(this.fontComboBox);
            this.groupBox.Controls.Add(this._underlineButton);
            this.groupBox.Controls.Add(this._centerAlignButton);
            this.groupBox.Controls.Add(this._rightAlignButton);
            this.groupBox.Location = new System.Drawing.Point(3, 2);
            this.groupBox.Margin = new System.Windows.Forms.Padding(0);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(245, 110);
            this.groupBox.TabIndex = 0;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "Font";
            // 
            // _bulletsCheckBox
            // 
            this._bulletsCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this._bulletsCheckBox.FlatAppearance.BorderSize = 0;
            this._bulletsCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._bulletsCheckBox.Image = global::Belnotro.DesignCenter.Properties.Resources.text_bullet;
            this._bulletsCheckBox.Location = new System.Drawing.Point(206, 47);
            this._bulletsCheckBox.Margin = new System.Windows.Forms.Padding(0);
            this._bulletsCheckBox.Name = "_bulletsCheckBox";
            this._bulletsCheckBox.Size = new System.Drawing.Size(24, 24);
            this._bulletsCheckBox.TabIndex = 9;
            this._bulletsCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._bulletsCheckBox.UseVisualStyleBackColor = false;
            this._bulletsCheckBox.CheckedChanged += new System.EventHandler(this._bulletsCheckBox_CheckedChanged);
            // 
            // _leftAlignButton
            // 
            this._leftAlignButton.Appearance = System.Windows.Forms.Appearance.Button;
            this._leftAlignButton.FlatAppearance.BorderSize = 0;
            this._leftAlignButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._leftAlignButton.Image = global::Belnotro.DesignCenter.Properties.Resources.leftalign_active;
            this._leftAlignButton.Location = new System.Drawing.Point(126, 75);
            this._leftAlignButton.Margin = new System.Windows.Forms.Padding(0);
            this._leftAlignButton.Name = "_leftAlignButton";
            this._leftAlignButton.Size = new System.Drawing.Size(37, 25);
            this._leftAlignButton.TabIndex = 6;
            this._leftAlignButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._leftAlignButton.UseVisualStyleBackColor = false;
            this._leftAlignButton.CheckedChanged += new System.EventHandler(this.TextAlignButton_CheckedChanged);
            // 
            // _boldButton
            // 
            this._boldButton.Appearance = System.Windows.Forms.Appearance.Button;
            this._boldButton.FlatAppearance.BorderSize = 0;
            this._boldButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._boldButton.Image = global::Belnotro.DesignCenter.Properties.Resources.bold_active;
            this._boldButton.Location = new System.Drawing.Point(6, 75);
            this._boldButton.Margin = new System.Windows.Forms.Padding(0);
            this._boldButton.Name = "_boldButton";
            this._boldButton.Size = new System.Drawing.Size(37, 25);
            this._boldButton.TabIndex = 3;
            this._boldButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._boldButton.UseVisualStyleBackColor = false;
            this._boldButton.CheckedChanged += new System.EventHandler(this._boldButton_CheckedChanged);
            // 
            // _italicButton
            // 
            this._italicButton.Appearance = System.Windows.Forms.Appearance.Button;
            this._italicButton.FlatAppearance.BorderSize = 0;
            this._italicButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._italicButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._italicButton.Image = global::Belnotro.DesignCenter.Properties.Resources.italic_active;
            this._italicButton.Location = new System.Drawing.Point(42, 75);
            this._italicButton.Margin = new System.Windows.Forms.Padding(0);
            this._italicButton.Name = "_italicButton";
            this._italicButton.Size = new System.Drawing.Size(40, 25);
            this._italicButton.TabIndex = 4;
            this._italicButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._italicButton.UseVisualStyleBackColor = false;
            this._italicButton.CheckedChanged += new System.EventHandler(this._italicButton_CheckedChanged);
            // 
            // colorPickerControl
            // 
            this.colorPickerControl.Color = System.Drawing.Color.Black;
            this.colorPickerControl.Disposable = false;
            this.colorPickerControl.FullOpenDialog = true;
            this.colorPickerControl.Location = new System.Drawing.Point(163, 49);
            this.colorPickerControl.MinimumSize = new System.Drawing.Size(17, 0);
            this.colorPickerControl.Name = "colorPickerControl";
            this.colorPickerControl.Padding = new System.Windows.Forms.Padding(3);
            this.colorPickerControl.Size = new System.Drawing.Size(36, 20);
            this.colorPickerControl.TabIndex = 2;
            this.colorPickerControl.ColorChanged += new System.EventHandler(this.colorPickerControl_ColorChanged);
            // 
            // colorLabel
            // 
            this.colorLabel.AutoSize = true;
            this.colorLabel.Location = new System.Drawing.Point(122, 52);
            this.colorLabel.Name = "colorLabel";
            this.colorLabel.Size = new System.Drawing.Size(38, 13);
            this.colorLabel.TabIndex = 5;
            this.colorLabel.Text = "Color:";
            // 
            // sizeComboBox
            // 
            this.sizeComboBox.Border = true;
            this.sizeComboBox.BorderColor = global::Belnotro.DesignCenter.Properties.Settings.Default.ControlBorderColor;
            this.sizeComboBox.BorderSize = 1;
            this.sizeComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.sizeComboBox.FormatString = "N0";
            this.sizeComboBox.FormattingEnabled = true;
            this.sizeComboBox.Location = new System.Drawing.Point(38, 48);
            this.sizeComboBox.MaxDropDownItems = 18;
            this.sizeComboBox.Name = "sizeComboBox";
            this.sizeComboBox.Size = new System.Drawing.Size(76, 23);
            this.sizeComboBox.TabIndex = 1;
            this.sizeComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.sizeComboBox_DrawItem);
            this.sizeComboBox.SelectedIndexChanged += new System.EventHandler(this.sizeComboBox_SelectedIndexChanged);
            this.sizeComboBox.Leave += new System.EventHandler(this.sizeComboBox_ValueChanged);
            this.sizeComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.sizeComboBox_KeyPress);
            this.sizeComboBox.DropDownClosed += new System.EventHandler(this.sizeComboBox_DropDownClosed);
            // 
            // sizeLabel
            // 
            this.sizeLabel.AutoSize = true;
            this.sizeLabel.Location = new System.Drawing.Point(4, 52);
            this.sizeLabel.Name = "sizeLabel";
            this.sizeLabel.Size = new System.Drawing.Size(30, 13);
            this.sizeLabel.TabIndex = 1;
            this.sizeLabel.Text = "Size:";
            // 
            // fontComboBox
            // 
            this.fontComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.fontComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.fontComboBox.Border = true;
            this.fontComboBox.BorderColor = global::Belnotro.DesignCenter.Properties.Settings.Default.ControlBorderColor;
            this.fontComboBox.BorderSize = 1;
            this.fontComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.fontComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fontComboBox.FormattingEnabled = true;
            this.fontComboBox.Location = new System.Drawing.Point(6, 19);
            this.fontComboBox.Name = "fontComboBox";
            this.fontComboBox.Size = new System.Drawing.Size(232, 23);
            this.fontComboBox.TabIndex = 0;
            this.fontComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.fontComboBox_DrawItem);
            this.fontComboBox.SelectedIndexChanged += new System.EventHandler(this.fontComboBox_SelectedIndexChanged);
            this.fontComboBox.DropDownClosed += new System.EventHandler(this.fontFamilyComboBox_DropDownClosed);
            // 
            // _underlineButton
            // 
            this._underlineButton.Appearance = System.Windows.Forms.Appearance.Button;
            this._underlineButton.FlatAppearance.BorderSize = 0;
            this._underlineButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._underlineButton.Image = global::Belnotro.DesignCenter.Properties.Resources.underline_active;
            this._underlineButton.Location = new System.Drawing.Point(81, 75);
            this._underlineButton.Margin = new System.Windows.Forms.Padding(0);
            this._underlineButton.Name = "_underlineButton";
            this._underlineButton.Size = new System.Drawing.Size(41, 25);
            this._underlineButton.TabIndex = 5;
            this._underlineButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._underlineButton.UseVisualStyleBackColor = false;
            this._underlineButton.CheckedChanged += new System.EventHandler(this._underlineButton_CheckedChanged);
            // 
            // _centerAlignButton
            // 
            this._centerAlignButton.Appearance = System.Windows.Forms.Appearance.Button;
            this._centerAlignButton.FlatAppearance.BorderSize = 0;
            this._centerAlignButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._centerAlignButton.Image = global::Belnotro.DesignCenter.Properties.Resources.centeralign_active;
            this._centerAlignButton.Location = new System.Drawing.Point(162, 75);
            this._centerAlignButton.Margin = new System.Windows.Forms.Padding(0);
            this._centerAlignButton.Name = "_centerAlignButton";
            this._centerAlignButton.Size = new System.Drawing.Size(37, 25);
            this._centerAlignButton.TabIndex = 7;
            this._centerAlignButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._centerAlignButton.UseVisualStyleBackColor = false;
            this._centerAlignButton.CheckedChanged += new System.EventHandler(this.TextAlignButton_CheckedChanged);
            // 
            // _rightAlignButton
            // 
            this._rightAlignButton.Appearance = System.Windows.Forms.Appearance.Button;
            this._rightAlignButton.FlatAppearance.BorderSize = 0;
            this._rightAlignButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._rightAlignButton.Image = global::Belnotro.DesignCenter.Properties.Resources.rightalign_active;
            this._rightAlignButton.Location = new System.Drawing.Point(198, 75);
            this._rightAlignButton.Margin = new System.Windows.Forms.Padding(0);
            this._rightAlignButton.Name = "_rightAlignButton";
            this._rightAlignButton.Size = new System.Drawing.Size(41, 25);
            this._rightAlignButton.TabIndex = 8;
            this._rightAlignButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._rightAlignButton.UseVisualStyleBackColor = false;
            this._rightAlignButton.CheckedChanged += new System.EventHandler(this.TextAlignButton_CheckedChanged);
            // 
            // FontControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.groupBox);
            this.MinimumSize = new System.Drawing.Size(251, 114);
            this.Name = "FontControl";
            this.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Size = new System.Drawing.Size(251, 114);
            this.DockChanged += new System.EventHandler(this.FontControl_DockChanged);
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region Data

        private System.ComponentModel.IContainer components;
        private static string[] fontSizeList = new string[] { "8", "9", "10", "11", "12", "14", "16", "18", "20", "22", "24", "26", "28", "36", "48", "60", "72", "100" };
        private static string m_fontColor = "000000";
        private FBComboBox fontComboBox;
        private GroupBox groupBox;
        private Belnotro.UIComponents.View.CustomControls.FBComboBox sizeComboBox;
        private Label sizeLabel;
        private FBColorPicker colorPickerControl;
        private Label colorLabel;
        private CheckBox _bulletsCheckBox;
        private RadioButton _leftAlignButton;
        private CheckBox _boldButton;
        private CheckBox _italicButton;
        private CheckBox _underlineButton;
        private RadioButton _centerAlignButton;
        private RadioButton _rightAlignButton;

        #endregion
    }
}
