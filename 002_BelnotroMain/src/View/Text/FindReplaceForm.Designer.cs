namespace Belnotro.Main.View.Text
{
	partial class FindReplaceForm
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindReplaceForm));
			this.m_tabControl = new Belnotro.UIComponents.View.CustomControls.FBTabControl();
			this.m_findTabPage = new System.Windows.Forms.TabPage();
			this.m_findControl = new Belnotro.Main.View.Text.FindReplaceControl();
			this.m_replaceTabPage = new System.Windows.Forms.TabPage();
			this.m_replaceControl = new Belnotro.Main.View.Text.FindReplaceControl();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.m_closeButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
			this.m_findNextButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
			this.m_findAllButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
			this.m_replaceButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
			this.m_replaceAllButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
			this.loadPageWorker = new System.ComponentModel.BackgroundWorker();
			this.m_tabControl.SuspendLayout();
			this.m_findTabPage.SuspendLayout();
			this.m_replaceTabPage.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_tabControl
			// 
			this.m_tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_tabControl.Controls.Add(this.m_findTabPage);
			this.m_tabControl.Controls.Add(this.m_replaceTabPage);
			this.m_tabControl.ItemSize = new System.Drawing.Size(48, 18);
			this.m_tabControl.Location = new System.Drawing.Point(8, 12);
			this.m_tabControl.Name = "m_tabControl";
			this.m_tabControl.SelectedIndex = 0;
			this.m_tabControl.Size = new System.Drawing.Size(402, 116);
			this.m_tabControl.TabIndex = 0;
			this.m_tabControl.SelectedIndexChanged += new System.EventHandler(this.m_tabControl_SelectedIndexChanged);
			// 
			// m_findTabPage
			// 
			this.m_findTabPage.Controls.Add(this.m_findControl);
			this.m_findTabPage.Location = new System.Drawing.Point(4, 22);
			this.m_findTabPage.Name = "m_findTabPage";
			this.m_findTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.m_findTabPage.Size = new System.Drawing.Size(394, 90);
			this.m_findTabPage.TabIndex = 0;
			this.m_findTabPage.Text = "Find";
			this.m_findTabPage.UseVisualStyleBackColor = true;
			// 
			// m_findControl
			// 
			this.m_findControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_findControl.FindText = null;
			this.m_findControl.Location = new System.Drawing.Point(3, 3);
			this.m_findControl.MatchCase = false;
			this.m_findControl.MinimumSize = new System.Drawing.Size(296, 86);
			this.m_findControl.Name = "m_findControl";
			this.m_findControl.ReplaceText = null;
			this.m_findControl.Size = new System.Drawing.Size(388, 86);
			this.m_findControl.TabIndex = 0;
			// 
			// m_replaceTabPage
			// 
			this.m_replaceTabPage.Controls.Add(this.m_replaceControl);
			this.m_replaceTabPage.Location = new System.Drawing.Point(4, 22);
			this.m_replaceTabPage.Name = "m_replaceTabPage";
			this.m_replaceTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.m_replaceTabPage.Size = new System.Drawing.Size(392, 90);
			this.m_replaceTabPage.TabIndex = 1;
			this.m_replaceTabPage.Text = "Replace";
			this.m_replaceTabPage.UseVisualStyleBackColor = true;
			// 
			// m_replaceControl
			// 
			this.m_replaceControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_replaceControl.FindText = "";
			this.m_replaceControl.Location = new System.Drawing.Point(3, 3);
			this.m_replaceControl.MatchCase = false;
			this.m_replaceControl.MinimumSize = new System.Drawing.Size(296, 86);
			this.m_replaceControl.Name = "m_replaceControl";
			this.m_replaceControl.ReplaceMode = true;
			this.m_replaceControl.ReplaceText = null;
			this.m_replaceControl.Size = new System.Drawing.Size(386, 86);
			this.m_replaceControl.TabIndex = 0;
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
			this.flowLayoutPanel1.Controls.Add(this.m_closeButton);
			this.flowLayoutPanel1.Controls.Add(this.m_findNextButton);
			this.flowLayoutPanel1.Controls.Add(this.m_findAllButton);
			this.flowLayoutPanel1.Controls.Add(this.m_replaceButton);
			this.flowLayoutPanel1.Controls.Add(this.m_replaceAllButton);
			this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 145);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(8, 4, 0, 0);
			this.flowLayoutPanel1.Size = new System.Drawing.Size(418, 34);
			this.flowLayoutPanel1.TabIndex = 1;
			// 
			// m_closeButton
			// 
			this.m_closeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.m_closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_closeButton.Disabled = null;
			this.m_closeButton.Down = null;
			this.m_closeButton.Location = new System.Drawing.Point(332, 7);
			this.m_closeButton.Name = "m_closeButton";
			this.m_closeButton.Off = null;
			this.m_closeButton.Over = null;
			this.m_closeButton.Size = new System.Drawing.Size(75, 23);
			this.m_closeButton.TabIndex = 4;
			this.m_closeButton.Text = "Close";
			this.m_closeButton.UseVisualStyleBackColor = true;
			this.m_closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// m_findNextButton
			// 
			this.m_findNextButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.m_findNextButton.Disabled = null;
			this.m_findNextButton.Down = null;
			this.m_findNextButton.Location = new System.Drawing.Point(251, 7);
			this.m_findNextButton.Name = "m_findNextButton";
			this.m_findNextButton.Off = null;
			this.m_findNextButton.Over = null;
			this.m_findNextButton.Size = new System.Drawing.Size(75, 23);
			this.m_findNextButton.TabIndex = 3;
			this.m_findNextButton.Text = "&Find Next";
			this.m_findNextButton.UseVisualStyleBackColor = true;
			this.m_findNextButton.Click += new System.EventHandler(this.findNextButton_Click);
			// 
			// m_findAllButton
			// 
			this.m_findAllButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.m_findAllButton.Disabled = null;
			this.m_findAllButton.Down = null;
			this.m_findAllButton.Location = new System.Drawing.Point(170, 7);
			this.m_findAllButton.Name = "m_findAllButton";
			this.m_findAllButton.Off = null;
			this.m_findAllButton.Over = null;
			this.m_findAllButton.Size = new System.Drawing.Size(75, 23);
			this.m_findAllButton.TabIndex = 2;
			this.m_findAllButton.Text = "F&ind All";
			this.m_findAllButton.UseVisualStyleBackColor = true;
			this.m_findAllButton.Visible = false;
			this.m_findAllButton.Click += new System.EventHandler(this.findAllButton_Click);
			// 
			// m_replaceButton
			// 
			this.m_replaceButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.m_replaceButton.Disabled = null;
			this.m_replaceButton.Down = null;
			this.m_replaceButton.Location = new System.Drawing.Point(89, 7);
			this.m_replaceButton.Name = "m_replaceButton";
			this.m_replaceButton.Off = null;
			this.m_replaceButton.Over = null;
			this.m_replaceButton.Size = new System.Drawing.Size(75, 23);
			this.m_replaceButton.TabIndex = 1;
			this.m_replaceButton.Text = "&Replace";
			this.m_replaceButton.UseVisualStyleBackColor = true;
			this.m_replaceButton.Click += new System.EventHandler(this.replaceButton_Click);
			// 
			// m_replaceAllButton
			// 
			this.m_replaceAllButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.m_replaceAllButton.Disabled = null;
			this.m_replaceAllButton.Down = null;
			this.m_replaceAllButton.Location = new System.Drawing.Point(8, 7);
			this.m_replaceAllButton.Name = "m_replaceAllButton";
			this.m_replaceAllButton.Off = null;
			this.m_replaceAllButton.Over = null;
			this.m_replaceAllButton.Size = new System.Drawing.Size(75, 23);
			this.m_replaceAllButton.TabIndex = 0;
			this.m_replaceAllButton.Text = "Replace All";
			this.m_replaceAllButton.UseVisualStyleBackColor = true;
			this.m_replaceAllButton.Visible = false;
			this.m_replaceAllButton.Click += new System.EventHandler(this.replaceAllButton_Click);
			// 
			// FindReplaceForm
			// 
			this.AcceptButton = this.m_findNextButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_closeButton;
			this.ClientSize = new System.Drawing.Size(416, 179);
			this.Controls.Add(this.flowLayoutPanel1);
			this.Controls.Add(this.m_tabControl);
			this.DataBindings.Add(new System.Windows.Forms.Binding("Font", global::Belnotro.Properties.Settings.Default, "SystemFont", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.Font = global::Belnotro.Properties.Settings.Default.SystemFont;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(424, 206);
			this.Name = "FindReplaceForm";
			this.Text = "Find and Replace";
			this.m_tabControl.ResumeLayout(false);
			this.m_findTabPage.ResumeLayout(false);
			this.m_replaceTabPage.ResumeLayout(false);
			this.flowLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private Belnotro.UIComponents.View.CustomControls.FBTabControl m_tabControl;
		private System.Windows.Forms.TabPage m_findTabPage;
		private System.Windows.Forms.TabPage m_replaceTabPage;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private Belnotro.UIComponents.View.CustomControls.FBButton m_closeButton;
		private Belnotro.UIComponents.View.CustomControls.FBButton m_findNextButton;
		private Belnotro.UIComponents.View.CustomControls.FBButton m_findAllButton;
		private Belnotro.UIComponents.View.CustomControls.FBButton m_replaceButton;
		private Belnotro.UIComponents.View.CustomControls.FBButton m_replaceAllButton;
		private FindReplaceControl m_findControl;
		private FindReplaceControl m_replaceControl;

	}
}
