using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.Main.View.Text {
    partial class FindReplaceControl {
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
        private void InitializeComponent() {
            this.m_matchCaseCheckBox = new FBCheckBox();
            this.m_findComboBox = new FBComboBox();
            this.m_replaceComboBox = new FBComboBox();
            this.m_findLabel = new FBLabel();
            this.m_replaceLabel = new FBLabel();
            this.SuspendLayout();
            // 
            // m_matchCaseCheckBox
            // 
            this.m_matchCaseCheckBox.AutoSize = true;
            this.m_matchCaseCheckBox.Location = new System.Drawing.Point(7, 62);
            this.m_matchCaseCheckBox.Name = "m_matchCaseCheckBox";
            this.m_matchCaseCheckBox.Size = new System.Drawing.Size(82, 17);
            this.m_matchCaseCheckBox.TabIndex = 4;
            this.m_matchCaseCheckBox.Text = "Match case";
            this.m_matchCaseCheckBox.UseVisualStyleBackColor = true;
            this.m_matchCaseCheckBox.CheckedChanged += new System.EventHandler(this.matchCaseCheckBox_CheckedChanged);
            // 
            // m_findComboBox
            // 
            this.m_findComboBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.m_findComboBox.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.m_findComboBox.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.m_findComboBox.Border = true;
            this.m_findComboBox.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(143)))), ((int)(((byte)(137)))));
            this.m_findComboBox.BorderSize = 1;
            this.m_findComboBox.FlatStyle = FlatStyle.Flat;
            this.m_findComboBox.FormattingEnabled = true;
            this.m_findComboBox.Location = new System.Drawing.Point(86, 4);
            this.m_findComboBox.MaxDropDownItems = 10;
            this.m_findComboBox.Name = "m_findComboBox";
            this.m_findComboBox.Size = new System.Drawing.Size(204, 21);
            this.m_findComboBox.TabIndex = 1;
            this.m_findComboBox.SelectionChangeCommitted += new System.EventHandler(this.findComboBox_SelectionChangeCommitted);
            this.m_findComboBox.Validated += new System.EventHandler(this.findComboBox_Validated);
            // 
            // m_replaceComboBox
            // 
            this.m_replaceComboBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.m_replaceComboBox.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.m_replaceComboBox.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.m_replaceComboBox.Border = true;
            this.m_replaceComboBox.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(143)))), ((int)(((byte)(137)))));
            this.m_replaceComboBox.BorderSize = 1;
            this.m_replaceComboBox.FlatStyle = FlatStyle.Flat;
            this.m_replaceComboBox.FormattingEnabled = true;
            this.m_replaceComboBox.Location = new System.Drawing.Point(86, 33);
            this.m_replaceComboBox.Name = "m_replaceComboBox";
            this.m_replaceComboBox.Size = new System.Drawing.Size(204, 21);
            this.m_replaceComboBox.TabIndex = 3;
            this.m_replaceComboBox.SelectionChangeCommitted += new System.EventHandler(this.replaceComboBox_SelectionChangeCommitted);
            this.m_replaceComboBox.Validated += new System.EventHandler(this.replaceComboBox_Validated);
            // 
            // m_findLabel
            // 
            this.m_findLabel.AutoSize = true;
            this.m_findLabel.Border = false;
            this.m_findLabel.BorderColor = System.Drawing.Color.Black;
            this.m_findLabel.BorderSize = 1;
            this.m_findLabel.ClearCorners = false;
            this.m_findLabel.Location = new System.Drawing.Point(4, 7);
            this.m_findLabel.Name = "m_findLabel";
            this.m_findLabel.Radius = 8;
            this.m_findLabel.RoundedBorder = false;
            this.m_findLabel.Size = new System.Drawing.Size(56, 13);
            this.m_findLabel.TabIndex = 0;
            this.m_findLabel.Text = "Fi&nd what:";
            // 
            // m_replaceLabel
            // 
            this.m_replaceLabel.AutoSize = true;
            this.m_replaceLabel.Border = false;
            this.m_replaceLabel.BorderColor = System.Drawing.Color.Black;
            this.m_replaceLabel.BorderSize = 1;
            this.m_replaceLabel.ClearCorners = false;
            this.m_replaceLabel.Location = new System.Drawing.Point(4, 36);
            this.m_replaceLabel.Name = "m_replaceLabel";
            this.m_replaceLabel.Radius = 8;
            this.m_replaceLabel.RoundedBorder = false;
            this.m_replaceLabel.Size = new System.Drawing.Size(72, 13);
            this.m_replaceLabel.TabIndex = 2;
            this.m_replaceLabel.Text = "R&eplace with:";
            // 
            // FindReplaceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_replaceLabel);
            this.Controls.Add(this.m_findLabel);
            this.Controls.Add(this.m_replaceComboBox);
            this.Controls.Add(this.m_findComboBox);
            this.Controls.Add(this.m_matchCaseCheckBox);
            this.MinimumSize = new System.Drawing.Size(296, 86);
            this.Name = "FindReplaceControl";
            this.Size = new System.Drawing.Size(296, 86);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private FBCheckBox m_matchCaseCheckBox;
        private FBComboBox m_findComboBox;
        private FBComboBox m_replaceComboBox;
        private FBLabel m_findLabel;
        private FBLabel m_replaceLabel;
    }
}
