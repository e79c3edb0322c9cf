namespace Belnotro.DesignCenter.View
{
    partial class FormatControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.scrollablePanel = new System.Windows.Forms.Panel();
            this._topPanel = new System.Windows.Forms.Panel();
            this._componentsComboBox = new Belnotro.UIComponents.View.CustomControls.FBComboBox();
            this._icon = new System.Windows.Forms.PictureBox();
            this._topPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._icon)).BeginInit();
            this.SuspendLayout();
            // 
            // scrollablePanel
            // 
            this.scrollablePanel.AutoScroll = true;
            this.scrollablePanel.BackColor = System.Drawing.Color.Transparent;
            this.scrollablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scrollablePanel.Location = new System.Drawing.Point(0, 30);
            this.scrollablePanel.Name = "scrollablePanel";
            this.scrollablePanel.Size = new System.Drawing.Size(201, 407);
            this.scrollablePanel.TabIndex = 1;
            // 
            // _topPanel
            // 
            this._topPanel.BackColor = System.Drawing.SystemColors.Control;
            this._topPanel.Controls.Add(this._componentsComboBox);
            this._topPanel.Controls.Add(this._icon);
            this._topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._topPanel.Location = new System.Drawing.Point(0, 0);
            this._topPanel.Margin = new System.Windows.Forms.Padding(0);
            this._topPanel.Name = "_topPanel";
            this._topPanel.Padding = new System.Windows.Forms.Padding(6);
            this._topPanel.Size = new System.Drawing.Size(201, 30);
            this._topPanel.TabIndex = 0;
            this._topPanel.Text = "Label";
            // 
            // _componentsComboBox
            // 
            this._componentsComboBox.Border = true;
            this._componentsComboBox.BorderColor = System.Drawing.Color.FromArgb(146, 143, 137);
            this._componentsComboBox.BorderSize = 1;
            this._componentsComboBox.DisplayMember = "Label";
            this._componentsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._componentsComboBox.Location = new System.Drawing.Point(30, 5);
            this._componentsComboBox.Name = "_componentsComboBox";
            this._componentsComboBox.Size = new System.Drawing.Size(168, 21);
            this._componentsComboBox.Sorted = false;
            this._componentsComboBox.TabIndex = 2;
            this._componentsComboBox.ValueMember = "Label";
            this._componentsComboBox.SelectedIndexChanged += new System.EventHandler(this._componentsComboBox_SelectedIndexChanged);
            // 
            // _icon
            // 
            this._icon.Image = Belnotro.DesignCenter.Properties.Resources.DefaultComponentIcon;
            this._icon.Location = new System.Drawing.Point(7, 7);
            this._icon.Margin = new System.Windows.Forms.Padding(0);
            this._icon.Name = "_icon";
            this._icon.Size = new System.Drawing.Size(16, 16);
            this._icon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._icon.TabIndex = 1;
            this._icon.TabStop = false;
            // 
            // FormatControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.scrollablePanel);
            this.Controls.Add(this._topPanel);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.ForeColor = Belnotro.DesignCenter.Properties.Settings.Default.LabelTextColor;
            this.Name = "FormatControl";
            this.Size = new System.Drawing.Size(201, 437);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormatControl_MouseDown);
            this._topPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._icon)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel scrollablePanel;
        private System.Windows.Forms.Panel _topPanel;
        private System.Windows.Forms.PictureBox _icon;
        private Belnotro.UIComponents.View.CustomControls.FBComboBox _componentsComboBox;
    }
}
