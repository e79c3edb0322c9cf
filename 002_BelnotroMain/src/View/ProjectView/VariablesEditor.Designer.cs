using Belnotro.Main;
namespace Belnotro.Main.View.ProjectView
{
    partial class VariablesEditor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VariablesEditor));
            this._topLabel = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._cancelButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this._applyButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this._okButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this.label1 = new System.Windows.Forms.Label();
            this._variablesListBox = new System.Windows.Forms.ListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._nameTextBox = new Belnotro.UIComponents.View.CustomControls.FBTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this._noteLabel = new System.Windows.Forms.Label();
            this._errorMessagelabel = new System.Windows.Forms.Label();
            this._deleteButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this._addButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this.flowLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _topLabel
            // 
            this._topLabel.BackColor = global::Belnotro.Properties.Settings.Default.InstructionBackColor;
            this._topLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this._topLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._topLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this._topLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._topLabel.Location = new System.Drawing.Point(0, 0);
            this._topLabel.Margin = new System.Windows.Forms.Padding(0);
            this._topLabel.Name = "_topLabel";
            this._topLabel.Padding = new System.Windows.Forms.Padding(5);
            this._topLabel.Size = new System.Drawing.Size(464, 27);
            this._topLabel.TabIndex = 92;
            this._topLabel.Text = "Add custom form variables.";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.CausesValidation = false;
            this.flowLayoutPanel1.Controls.Add(this._cancelButton);
            this.flowLayoutPanel1.Controls.Add(this._applyButton);
            this.flowLayoutPanel1.Controls.Add(this._okButton);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 271);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(8, 4, 0, 0);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(464, 35);
            this.flowLayoutPanel1.TabIndex = 4;
            // 
            // _cancelButton
            // 
            this._cancelButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._cancelButton.CausesValidation = false;
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Disabled = null;
            this._cancelButton.Down = null;
            this._cancelButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._cancelButton.Location = new System.Drawing.Point(391, 7);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Off = null;
            this._cancelButton.Over = null;
            this._cancelButton.Size = new System.Drawing.Size(62, 23);
            this._cancelButton.TabIndex = 2;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _applyButton
            // 
            this._applyButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._applyButton.Disabled = null;
            this._applyButton.Down = null;
            this._applyButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._applyButton.Location = new System.Drawing.Point(323, 7);
            this._applyButton.Name = "_applyButton";
            this._applyButton.Off = null;
            this._applyButton.Over = null;
            this._applyButton.Size = new System.Drawing.Size(62, 23);
            this._applyButton.TabIndex = 1;
            this._applyButton.Text = "Apply";
            this._applyButton.UseVisualStyleBackColor = true;
            this._applyButton.Click += new System.EventHandler(this._applyButton_Click);
            // 
            // _okButton
            // 
            this._okButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Disabled = null;
            this._okButton.Down = null;
            this._okButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._okButton.Location = new System.Drawing.Point(255, 7);
            this._okButton.Name = "_okButton";
            this._okButton.Off = null;
            this._okButton.Over = null;
            this._okButton.Size = new System.Drawing.Size(62, 23);
            this._okButton.TabIndex = 0;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(70, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 20);
            this.label1.TabIndex = 99;
            this.label1.Text = "Variables";
            // 
            // _variablesListBox
            // 
            this._variablesListBox.DisplayMember = "Name";
            this._variablesListBox.FormattingEnabled = true;
            this._variablesListBox.Location = new System.Drawing.Point(12, 60);
            this._variablesListBox.Name = "_variablesListBox";
            this._variablesListBox.Size = new System.Drawing.Size(200, 173);
            this._variablesListBox.Sorted = true;
            this._variablesListBox.TabIndex = 0;
            this._variablesListBox.SelectedIndexChanged += new System.EventHandler(this._variablesListBox_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._noteLabel);
            this.groupBox1.Controls.Add(this._errorMessagelabel);
            this.groupBox1.Controls.Add(this._nameTextBox);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(227, 37);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(225, 228);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Properties";
            // 
            // _nameTextBox
            // 
            this._nameTextBox.AutoSpellCheck = false;
            this._nameTextBox.ContextMenuDefault = null;
            this._nameTextBox.ContextMenuStripDefault = null;
            this._nameTextBox.CueText = "";
            this._nameTextBox.CueTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._nameTextBox.CueTextForeColor = System.Drawing.SystemColors.GrayText;
            this._nameTextBox.FocusSelect = true;
            this._nameTextBox.GetFocusOnContextMenu = false;
            this._nameTextBox.Location = new System.Drawing.Point(50, 20);
            this._nameTextBox.Name = "_nameTextBox";
            this._nameTextBox.ShowCutCopyPasteContextMenu = false;
            this._nameTextBox.ShowCutCopyPasteContextMenuStrip = false;
            this._nameTextBox.Size = new System.Drawing.Size(166, 20);
            this._nameTextBox.TabIndex = 0;
            this._nameTextBox.UnderlineYOffset = 0;
            this._nameTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._nameTextBox_Validating);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Name:";
            // 
            // _noteLabel
            // 
            this._noteLabel.AutoSize = true;
            this._noteLabel.Location = new System.Drawing.Point(6, 131);
            this._noteLabel.MaximumSize = new System.Drawing.Size(214, 0);
            this._noteLabel.Name = "_noteLabel";
            this._noteLabel.Size = new System.Drawing.Size(0, 13);
            this._noteLabel.TabIndex = 2;
            this._noteLabel.Text = "Note: Belnotro currently tracks user responses to form Components, but access to" +
                " form data is not yet available to Belnotro subscribers. Access to this data is " +
                "coming soon.";
            // 
            // _errorMessagelabel
            // 
            this._errorMessagelabel.AutoSize = true;
            this._errorMessagelabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._errorMessagelabel.ForeColor = System.Drawing.Color.Red;
            this._errorMessagelabel.Location = new System.Drawing.Point(6, 61);
            this._errorMessagelabel.MaximumSize = new System.Drawing.Size(214, 0);
            this._errorMessagelabel.Name = "_errorMessagelabel";
            this._errorMessagelabel.Size = new System.Drawing.Size(214, 39);
            this._errorMessagelabel.TabIndex = 1;
            this._errorMessagelabel.Text = "Two information entries cannot have the same name.  Please rename this informati" +
                "on entry.";
            this._errorMessagelabel.Visible = false;
            // 
            // _deleteButton
            // 
            this._deleteButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._deleteButton.CausesValidation = false;
            this._deleteButton.Disabled = null;
            this._deleteButton.Down = null;
            this._deleteButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._deleteButton.Location = new System.Drawing.Point(117, 242);
            this._deleteButton.Name = "_deleteButton";
            this._deleteButton.Off = null;
            this._deleteButton.Over = null;
            this._deleteButton.Size = new System.Drawing.Size(95, 23);
            this._deleteButton.TabIndex = 2;
            this._deleteButton.Text = "Delete Selected";
            this._deleteButton.UseVisualStyleBackColor = true;
            this._deleteButton.Click += new System.EventHandler(this._deleteButton_Click);
            // 
            // _addButton
            // 
            this._addButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._addButton.Disabled = null;
            this._addButton.Down = null;
            this._addButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._addButton.Location = new System.Drawing.Point(12, 242);
            this._addButton.Name = "_addButton";
            this._addButton.Off = null;
            this._addButton.Over = null;
            this._addButton.Size = new System.Drawing.Size(87, 23);
            this._addButton.TabIndex = 1;
            this._addButton.Text = "Add New";
            this._addButton.UseVisualStyleBackColor = true;
            this._addButton.Click += new System.EventHandler(this._addButton_Click);
            // 
            // VariablesEditor
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(464, 306);
            this.Controls.Add(this._deleteButton);
            this.Controls.Add(this._addButton);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._variablesListBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this._topLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "VariablesEditor";
            this.ShowIcon = false;
            this.Text = "Form Information";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _topLabel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private Belnotro.UIComponents.View.CustomControls.FBButton _cancelButton;
        private Belnotro.UIComponents.View.CustomControls.FBButton _applyButton;
        private Belnotro.UIComponents.View.CustomControls.FBButton _okButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox _variablesListBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private Belnotro.UIComponents.View.CustomControls.FBTextBox _nameTextBox;
        private System.Windows.Forms.Label label2;
        private Belnotro.UIComponents.View.CustomControls.FBButton _deleteButton;
        private Belnotro.UIComponents.View.CustomControls.FBButton _addButton;
        private System.Windows.Forms.Label _errorMessagelabel;
        private System.Windows.Forms.Label _noteLabel;
    }
}
