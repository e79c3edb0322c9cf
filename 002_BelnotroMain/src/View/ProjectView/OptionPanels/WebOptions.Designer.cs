namespace Belnotro.Main.View.ProjectView.OptionPanels
{
	partial class WebOptions
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		void InitializeComponent()
		{
            this._resolutionContainerPanel = new System.Windows.Forms.Panel();
            this._resolutionImagePanel = new System.Windows.Forms.Panel();
            this._resolutionImage = new System.Windows.Forms.Panel();
            this._popupCheckBox = new System.Windows.Forms.CheckBox();
            this._resolutionHeight = new Belnotro.UIComponents.View.CustomControls.FBNumericUpDown();
            this._resolutionWidth = new Belnotro.UIComponents.View.CustomControls.FBNumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this._lockCheckBox = new System.Windows.Forms.CheckBox();
            this.label17 = new System.Windows.Forms.Label();
            this._resolutionNoteLabel = new System.Windows.Forms.Label();
            this._resolutionContainerPanel.SuspendLayout();
            this._resolutionImagePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._resolutionHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._resolutionWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // _resolutionContainerPanel
            // 
            this._resolutionContainerPanel.Controls.Add(this._resolutionImagePanel);
            this._resolutionContainerPanel.Location = new System.Drawing.Point(245, 6);
            this._resolutionContainerPanel.Name = "_resolutionContainerPanel";
            this._resolutionContainerPanel.Size = new System.Drawing.Size(94, 71);
            this._resolutionContainerPanel.TabIndex = 63;
            // 
            // _resolutionImagePanel
            // 
            this._resolutionImagePanel.BackColor = System.Drawing.Color.Black;
            this._resolutionImagePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._resolutionImagePanel.Controls.Add(this._resolutionImage);
            this._resolutionImagePanel.Location = new System.Drawing.Point(0, 0);
            this._resolutionImagePanel.Name = "_resolutionImagePanel";
            this._resolutionImagePanel.Size = new System.Drawing.Size(94, 71);
            this._resolutionImagePanel.TabIndex = 53;
            // 
            // _resolutionImage
            // 
            this._resolutionImage.BackColor = System.Drawing.Color.Silver;
            this._resolutionImage.Location = new System.Drawing.Point(0, 0);
            this._resolutionImage.Margin = new System.Windows.Forms.Padding(0);
            this._resolutionImage.Name = "_resolutionImage";
            this._resolutionImage.Size = new System.Drawing.Size(92, 69);
            this._resolutionImage.TabIndex = 0;
            // 
            // _popupCheckBox
            // 
            this._popupCheckBox.AutoSize = true;
            this._popupCheckBox.Checked = true;
            this._popupCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this._popupCheckBox.Location = new System.Drawing.Point(19, 6);
            this._popupCheckBox.Name = "_popupCheckBox";
            this._popupCheckBox.Size = new System.Drawing.Size(154, 17);
            this._popupCheckBox.TabIndex = 62;
            this._popupCheckBox.Text = "Launch in a popup window";
            this._popupCheckBox.UseVisualStyleBackColor = true;
            this._popupCheckBox.CheckedChanged += new System.EventHandler(this._popupCheckBox_CheckedChanged);
            // 
            // _resolutionHeight
            // 
            this._resolutionHeight.Border = false;
            this._resolutionHeight.BorderColor = System.Drawing.Color.Black;
            this._resolutionHeight.BorderSize = 1;
            this._resolutionHeight.Location = new System.Drawing.Point(172, 53);
            this._resolutionHeight.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this._resolutionHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._resolutionHeight.Name = "_resolutionHeight";
            this._resolutionHeight.Size = new System.Drawing.Size(50, 20);
            this._resolutionHeight.TabIndex = 59;
            this._resolutionHeight.Value = new decimal(new int[] {
            768,
            0,
            0,
            0});
            this._resolutionHeight.Wrap = false;
            this._resolutionHeight.ValueChanged += new System.EventHandler(this._resolutionHeight_ValueChanged);
            // 
            // _resolutionWidth
            // 
            this._resolutionWidth.Border = false;
            this._resolutionWidth.BorderColor = System.Drawing.Color.Black;
            this._resolutionWidth.BorderSize = 1;
            this._resolutionWidth.Location = new System.Drawing.Point(96, 53);
            this._resolutionWidth.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this._resolutionWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._resolutionWidth.Name = "_resolutionWidth";
            this._resolutionWidth.Size = new System.Drawing.Size(50, 20);
            this._resolutionWidth.TabIndex = 58;
            this._resolutionWidth.Value = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this._resolutionWidth.Wrap = false;
            this._resolutionWidth.ValueChanged += new System.EventHandler(this._resolutionWidth_ValueChanged);
            // 
            // label16
            // 
            this.label16.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label16.Location = new System.Drawing.Point(9, 57);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(85, 15);
            this.label16.TabIndex = 57;
            this.label16.Text = "Window size:";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lockCheckBox
            // 
            this._lockCheckBox.AutoSize = true;
            this._lockCheckBox.Location = new System.Drawing.Point(19, 32);
            this._lockCheckBox.Name = "_lockCheckBox";
            this._lockCheckBox.Size = new System.Drawing.Size(107, 17);
            this._lockCheckBox.TabIndex = 56;
            this._lockCheckBox.Text = "Lock Dimensions";
            this._lockCheckBox.UseVisualStyleBackColor = true;
            this._lockCheckBox.CheckedChanged += new System.EventHandler(this._lockCheckBox_CheckedChanged);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label17.Location = new System.Drawing.Point(149, 57);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(18, 13);
            this.label17.TabIndex = 60;
            this.label17.Text = "by";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _resolutionNoteLabel
            // 
            this._resolutionNoteLabel.Location = new System.Drawing.Point(14, 80);
            this._resolutionNoteLabel.Name = "_resolutionNoteLabel";
            this._resolutionNoteLabel.Size = new System.Drawing.Size(328, 30);
            this._resolutionNoteLabel.TabIndex = 61;
            this._resolutionNoteLabel.Text = "Note: Belnotro is built to display in an aspect ratio of 4:3.\r\nYou will have extr" +
                "a space around your content.";
            this._resolutionNoteLabel.Visible = false;
            // 
            // WebOptions
            // 
            this.Controls.Add(this._resolutionContainerPanel);
            this.Controls.Add(this._popupCheckBox);
            this.Controls.Add(this._resolutionHeight);
            this.Controls.Add(this._resolutionWidth);
            this.Controls.Add(this.label16);
            this.Controls.Add(this._lockCheckBox);
            this.Controls.Add(this.label17);
            this.Controls.Add(this._resolutionNoteLabel);
            this.Name = "WebOptions";
            this.Size = new System.Drawing.Size(350, 116);
            this._resolutionContainerPanel.ResumeLayout(false);
            this._resolutionImagePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._resolutionHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._resolutionWidth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        private System.Windows.Forms.Panel _resolutionContainerPanel;
        private System.Windows.Forms.Panel _resolutionImagePanel;
        private System.Windows.Forms.Panel _resolutionImage;
		private System.Windows.Forms.CheckBox _popupCheckBox;
		private Belnotro.UIComponents.View.CustomControls.FBNumericUpDown _resolutionHeight;
		private Belnotro.UIComponents.View.CustomControls.FBNumericUpDown _resolutionWidth;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.CheckBox _lockCheckBox;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label _resolutionNoteLabel;
		#endregion
	}
}
