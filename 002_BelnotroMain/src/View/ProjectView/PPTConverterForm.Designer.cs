namespace Belnotro.Main.View.ProjectView
{
    public partial class PPTConverterForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._porgressBar = new System.Windows.Forms.ProgressBar();
            this.convertButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this.slideRangeOptions = new System.Windows.Forms.GroupBox();
            this.slideCountLabel = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this.SelectedSlidesNotesTextBox = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this.SelectedSlidesTextBox = new Belnotro.UIComponents.View.CustomControls.FBTextBox();
            this.selectedSlidesRadioButton = new Belnotro.UIComponents.View.CustomControls.FBRadioButton();
            this.allSlidesRadioButton = new Belnotro.UIComponents.View.CustomControls.FBRadioButton();
            this.cancelButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this.fbLabel1 = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this.settingsPanel = new Belnotro.UIComponents.View.CustomControls.FBPanel();
            this.progressPanel = new Belnotro.UIComponents.View.CustomControls.FBPanel();
            this._buttonsPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._bgWorker = new System.ComponentModel.BackgroundWorker();
            this.slideRangeOptions.SuspendLayout();
            this.settingsPanel.SuspendLayout();
            this.progressPanel.SuspendLayout();
            this._buttonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _porgressBar
            // 
            this._porgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._porgressBar.Location = new System.Drawing.Point(11, 14);
            this._porgressBar.Margin = new System.Windows.Forms.Padding(2);
            this._porgressBar.Name = "_porgressBar";
            this._porgressBar.Size = new System.Drawing.Size(281, 13);
            this._porgressBar.Step = 1;
            this._porgressBar.TabIndex = 1;
            // 
            // convertButton
            // 
            this.convertButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.convertButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.convertButton.Disabled = null;
            this.convertButton.Down = null;
            this.convertButton.Location = new System.Drawing.Point(135, 7);
            this.convertButton.Name = "convertButton";
            this.convertButton.Off = null;
            this.convertButton.Over = null;
            this.convertButton.Size = new System.Drawing.Size(75, 23);
            this.convertButton.TabIndex = 0;
            this.convertButton.Text = "Convert";
            this.convertButton.UseVisualStyleBackColor = true;
            this.convertButton.Click += new System.EventHandler(this.convertButton_Click);
            // 
            // slideRangeOptions
            // 
            this.slideRangeOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.slideRangeOptions.Controls.Add(this.slideCountLabel);
            this.slideRangeOptions.Controls.Add(this.SelectedSlidesNotesTextBox);
            this.slideRangeOptions.Controls.Add(this.SelectedSlidesTextBox);
            this.slideRangeOptions.Controls.Add(this.selectedSlidesRadioButton);
            this.slideRangeOptions.Controls.Add(this.allSlidesRadioButton);
            this.slideRangeOptions.Location = new System.Drawing.Point(11, 46);
            this.slideRangeOptions.Name = "slideRangeOptions";
            this.slideRangeOptions.Size = new System.Drawing.Size(281, 106);
            this.slideRangeOptions.TabIndex = 1;
            this.slideRangeOptions.TabStop = false;
            this.slideRangeOptions.Text = "Slide Range";
            // 
            // slideCountLabel
            // 
            this.slideCountLabel.AutoSize = true;
            this.slideCountLabel.Border = false;
            this.slideCountLabel.BorderColor = System.Drawing.Color.Black;
            this.slideCountLabel.BorderSize = 1;
            this.slideCountLabel.ClearCorners = false;
            this.slideCountLabel.Location = new System.Drawing.Point(88, 20);
            this.slideCountLabel.Name = "slideCountLabel";
            this.slideCountLabel.Radius = 8;
            this.slideCountLabel.RoundedBorder = false;
            this.slideCountLabel.Size = new System.Drawing.Size(38, 13);
            this.slideCountLabel.TabIndex = 1;
            this.slideCountLabel.Text = "Count:";
            // 
            // SelectedSlidesNotesTextBox
            // 
            this.SelectedSlidesNotesTextBox.Border = false;
            this.SelectedSlidesNotesTextBox.BorderColor = System.Drawing.Color.Black;
            this.SelectedSlidesNotesTextBox.BorderSize = 1;
            this.SelectedSlidesNotesTextBox.ClearCorners = false;
            this.SelectedSlidesNotesTextBox.Location = new System.Drawing.Point(15, 66);
            this.SelectedSlidesNotesTextBox.Name = "SelectedSlidesNotesTextBox";
            this.SelectedSlidesNotesTextBox.Radius = 8;
            this.SelectedSlidesNotesTextBox.RoundedBorder = false;
            this.SelectedSlidesNotesTextBox.Size = new System.Drawing.Size(247, 37);
            this.SelectedSlidesNotesTextBox.TabIndex = 6;
            this.SelectedSlidesNotesTextBox.Text = "Enter slide numbers and/or slide ranges separated by commas. For example, 1, 3, 5" +
                "-12";
            // 
            // SelectedSlidesTextBox
            // 
            this.SelectedSlidesTextBox.AutoSpellCheck = false;
            this.SelectedSlidesTextBox.ContextMenuDefault = null;
            this.SelectedSlidesTextBox.ContextMenuStripDefault = null;
            this.SelectedSlidesTextBox.CueText = "";
            this.SelectedSlidesTextBox.CueTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SelectedSlidesTextBox.CueTextForeColor = System.Drawing.SystemColors.GrayText;
            this.SelectedSlidesTextBox.FocusSelect = true;
            this.SelectedSlidesTextBox.GetFocusOnContextMenu = false;
            this.SelectedSlidesTextBox.Location = new System.Drawing.Point(79, 42);
            this.SelectedSlidesTextBox.MinimumSize = new System.Drawing.Size(10, 10);
            this.SelectedSlidesTextBox.Name = "SelectedSlidesTextBox";
            this.SelectedSlidesTextBox.ShowCutCopyPasteContextMenu = false;
            this.SelectedSlidesTextBox.ShowCutCopyPasteContextMenuStrip = false;
            this.SelectedSlidesTextBox.Size = new System.Drawing.Size(183, 20);
            this.SelectedSlidesTextBox.TabIndex = 3;
            this.SelectedSlidesTextBox.UnderlineYOffset = 0;
            this.SelectedSlidesTextBox.TextChanged += new System.EventHandler(this.SelectedSlidesTextBox_TextChanged);
            // 
            // selectedSlidesRadioButton
            // 
            this.selectedSlidesRadioButton.AutoSize = true;
            this.selectedSlidesRadioButton.Location = new System.Drawing.Point(15, 42);
            this.selectedSlidesRadioButton.Name = "selectedSlidesRadioButton";
            this.selectedSlidesRadioButton.Size = new System.Drawing.Size(56, 17);
            this.selectedSlidesRadioButton.TabIndex = 2;
            this.selectedSlidesRadioButton.Text = "Slides:";
            this.selectedSlidesRadioButton.UseVisualStyleBackColor = true;
            // 
            // allSlidesRadioButton
            // 
            this.allSlidesRadioButton.AutoSize = true;
            this.allSlidesRadioButton.Checked = true;
            this.allSlidesRadioButton.Location = new System.Drawing.Point(15, 18);
            this.allSlidesRadioButton.Name = "allSlidesRadioButton";
            this.allSlidesRadioButton.Size = new System.Drawing.Size(67, 17);
            this.allSlidesRadioButton.TabIndex = 0;
            this.allSlidesRadioButton.TabStop = true;
            this.allSlidesRadioButton.Text = "All Slides";
            this.allSlidesRadioButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cancelButton.CausesValidation = false;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Disabled = null;
            this.cancelButton.Down = null;
            this.cancelButton.Location = new System.Drawing.Point(216, 7);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Off = null;
            this.cancelButton.Over = null;
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // fbLabel1
            // 
            this.fbLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fbLabel1.Border = false;
            this.fbLabel1.BorderColor = System.Drawing.Color.Black;
            this.fbLabel1.BorderSize = 1;
            this.fbLabel1.ClearCorners = false;
            this.fbLabel1.Location = new System.Drawing.Point(8, 10);
            this.fbLabel1.Name = "fbLabel1";
            this.fbLabel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.fbLabel1.Radius = 8;
            this.fbLabel1.RoundedBorder = false;
            this.fbLabel1.Size = new System.Drawing.Size(284, 31);
            this.fbLabel1.TabIndex = 0;
            this.fbLabel1.Text = "Converting your PowerPoint presentation to Belnotro. Each slide will create a new" +
                " Page.";
            // 
            // settingsPanel
            // 
            this.settingsPanel.Border = false;
            this.settingsPanel.BorderColor = System.Drawing.Color.Black;
            this.settingsPanel.BorderPadding = new System.Windows.Forms.Padding(0);
            this.settingsPanel.BorderSize = 1;
            this.settingsPanel.ClearCorners = false;
            this.settingsPanel.Controls.Add(this.fbLabel1);
            this.settingsPanel.Controls.Add(this.slideRangeOptions);
            this.settingsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.settingsPanel.Location = new System.Drawing.Point(0, 0);
            this.settingsPanel.Name = "settingsPanel";
            this.settingsPanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.settingsPanel.Radius = 8;
            this.settingsPanel.RoundedBorder = false;
            this.settingsPanel.Size = new System.Drawing.Size(302, 155);
            this.settingsPanel.TabIndex = 0;
            // 
            // progressPanel
            // 
            this.progressPanel.AutoSize = true;
            this.progressPanel.Border = false;
            this.progressPanel.BorderColor = System.Drawing.Color.Black;
            this.progressPanel.BorderPadding = new System.Windows.Forms.Padding(0);
            this.progressPanel.BorderSize = 1;
            this.progressPanel.ClearCorners = false;
            this.progressPanel.Controls.Add(this._porgressBar);
            this.progressPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.progressPanel.Location = new System.Drawing.Point(0, 155);
            this.progressPanel.Name = "progressPanel";
            this.progressPanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.progressPanel.Radius = 8;
            this.progressPanel.RoundedBorder = false;
            this.progressPanel.Size = new System.Drawing.Size(302, 37);
            this.progressPanel.TabIndex = 1;
            // 
            // _buttonsPanel
            // 
            this._buttonsPanel.Controls.Add(this.cancelButton);
            this._buttonsPanel.Controls.Add(this.convertButton);
            this._buttonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._buttonsPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._buttonsPanel.Location = new System.Drawing.Point(0, 194);
            this._buttonsPanel.Name = "_buttonsPanel";
            this._buttonsPanel.Padding = new System.Windows.Forms.Padding(8, 4, 0, 0);
            this._buttonsPanel.Size = new System.Drawing.Size(302, 35);
            this._buttonsPanel.TabIndex = 2;
            // 
            // _bgWorker
            // 
            this._bgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this._bgWorker_DoWork);
            this._bgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this._bgWorker_RunWorkerCompleted);
            // 
            // PPTConverterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(302, 229);
            this.Controls.Add(this.progressPanel);
            this.Controls.Add(this._buttonsPanel);
            this.Controls.Add(this.settingsPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MinimumSize = new System.Drawing.Size(300, 32);
            this.Name = "PPTConverterForm";
            this.Text = "Convert Microsoft PowerPoint to Belnotro";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PPTConverterForm_FormClosing);
            this.slideRangeOptions.ResumeLayout(false);
            this.slideRangeOptions.PerformLayout();
            this.settingsPanel.ResumeLayout(false);
            this.progressPanel.ResumeLayout(false);
            this._buttonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar _porgressBar;
        private UIComponents.View.CustomControls.FBButton convertButton;
        private System.Windows.Forms.GroupBox slideRangeOptions;
        private UIComponents.View.CustomControls.FBButton cancelButton;
        private UIComponents.View.CustomControls.FBTextBox SelectedSlidesTextBox;
        private UIComponents.View.CustomControls.FBRadioButton selectedSlidesRadioButton;
        private UIComponents.View.CustomControls.FBRadioButton allSlidesRadioButton;
        private global::Belnotro.UIComponents.View.CustomControls.FBLabel fbLabel1;
        private global::Belnotro.UIComponents.View.CustomControls.FBLabel SelectedSlidesNotesTextBox;
        private global::Belnotro.UIComponents.View.CustomControls.FBLabel slideCountLabel;
        private global::Belnotro.UIComponents.View.CustomControls.FBPanel settingsPanel;
        private global::Belnotro.UIComponents.View.CustomControls.FBPanel progressPanel;
        private System.Windows.Forms.FlowLayoutPanel _buttonsPanel;
        private System.ComponentModel.BackgroundWorker _bgWorker;
    }
}
