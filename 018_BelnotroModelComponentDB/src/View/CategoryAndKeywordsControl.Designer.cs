namespace Belnotro.ModelComponentDB.View
{
	partial class CategoryAndKeywordsControl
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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.categoryComboBox = new Belnotro.UIComponents.View.CustomControls.FBComboBox();
			this.fbLabel1 = new Belnotro.UIComponents.View.CustomControls.FBLabel();
			this.fbLabel2 = new Belnotro.UIComponents.View.CustomControls.FBLabel();
			this.keywordTextBox = new Belnotro.UIComponents.View.CustomControls.FBTextBox();
			this.SuspendLayout();
			// 
			// categoryComboBox
			// 
			this.categoryComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.categoryComboBox.Border = true;
			this.categoryComboBox.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(143)))), ((int)(((byte)(137)))));
			this.categoryComboBox.BorderSize = 1;
			this.categoryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.categoryComboBox.FormattingEnabled = true;
			this.categoryComboBox.Location = new System.Drawing.Point(6, 25);
			this.categoryComboBox.Name = "categoryComboBox";
			this.categoryComboBox.Size = new System.Drawing.Size(345, 21);
			this.categoryComboBox.TabIndex = 0;
			this.categoryComboBox.SelectedIndexChanged += new System.EventHandler(this.categoryComboBox_SelectedIndexChanged);
			// 
			// fbLabel1
			// 
			this.fbLabel1.AutoSize = true;
			this.fbLabel1.Border = false;
			this.fbLabel1.BorderColor = System.Drawing.Color.Black;
			this.fbLabel1.BorderSize = 1;
			this.fbLabel1.ClearCorners = false;
			this.fbLabel1.Location = new System.Drawing.Point(3, 4);
			this.fbLabel1.Name = "fbLabel1";
			this.fbLabel1.Radius = 8;
			this.fbLabel1.RoundedBorder = false;
			this.fbLabel1.Size = new System.Drawing.Size(52, 13);
			this.fbLabel1.TabIndex = 1;
			this.fbLabel1.Text = "Category:";
			// 
			// fbLabel2
			// 
			this.fbLabel2.AutoSize = true;
			this.fbLabel2.Border = false;
			this.fbLabel2.BorderColor = System.Drawing.Color.Black;
			this.fbLabel2.BorderSize = 1;
			this.fbLabel2.ClearCorners = false;
			this.fbLabel2.Location = new System.Drawing.Point(3, 56);
			this.fbLabel2.Name = "fbLabel2";
			this.fbLabel2.Radius = 8;
			this.fbLabel2.RoundedBorder = false;
			this.fbLabel2.Size = new System.Drawing.Size(170, 13);
			this.fbLabel2.TabIndex = 2;
			this.fbLabel2.Text = "Keywords (separate with commas):";
			// 
			// keywordTextBox
			// 
			this.keywordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.keywordTextBox.AutoSpellCheck = false;
			this.keywordTextBox.ContextMenuDefault = null;
			this.keywordTextBox.ContextMenuStripDefault = null;
			this.keywordTextBox.CueText = null;
			this.keywordTextBox.GetFocusOnContextMenu = false;
			this.keywordTextBox.Location = new System.Drawing.Point(6, 77);
			this.keywordTextBox.Margin = new System.Windows.Forms.Padding(8);
			this.keywordTextBox.Multiline = true;
			this.keywordTextBox.Name = "keywordTextBox";
			this.keywordTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.keywordTextBox.ShowCutCopyPasteContextMenu = false;
			this.keywordTextBox.ShowCutCopyPasteContextMenuStrip = false;
			this.keywordTextBox.Size = new System.Drawing.Size(345, 55);
			this.keywordTextBox.TabIndex = 3;
			this.keywordTextBox.UnderlineYOffset = 0;
			this.keywordTextBox.Validated += new System.EventHandler(this.keywordTextBox_Validated);
			// 
			// CategoryAndKeywordsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.keywordTextBox);
			this.Controls.Add(this.fbLabel2);
			this.Controls.Add(this.fbLabel1);
			this.Controls.Add(this.categoryComboBox);
			this.Name = "CategoryAndKeywordsControl";
			this.Size = new System.Drawing.Size(354, 140);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private UIComponents.View.CustomControls.FBComboBox categoryComboBox;
		private UIComponents.View.CustomControls.FBLabel fbLabel1;
		private UIComponents.View.CustomControls.FBLabel fbLabel2;
		private UIComponents.View.CustomControls.FBTextBox keywordTextBox;
	}
}
