/*
 * Asks the user to confirm updating a named Story file before it opens. The OK and Cancel buttons
 * set the DialogResult, and SaveBackupCopy reports the state of a hidden checkbox that starts
 * checked.
 */
using System;
using System.Windows.Forms;
using Belnotro.Main.Management;

namespace Belnotro.Main.View.UserView
{
	/// <summary>
	/// Asks the user to confirm updating an older Story file before it is opened.
	/// </summary>
	internal class StoryUpgradeDialog : Belnotro.UIComponents.View.CustomControls.FBForm
	{
		#region "Member Fields"
		
		private System.ComponentModel.IContainer components = null;
		
		#endregion
		
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private Belnotro.UIComponents.View.CustomControls.FBButton m_cancelButton;
		private Belnotro.UIComponents.View.CustomControls.FBButton m_okButton;
		private System.Windows.Forms.CheckBox m_saveBackupCopyCheckbox;
		/// <summary>
		/// A read-only, borderless multiline text box serves as the message area. OnShown replaces
		/// its designer text.
		/// </summary>
		private System.Windows.Forms.TextBox m_label;
		
		private string m_filename;
		
		#region "Component Designer generated code"

		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if( components != null )
					components.Dispose();
			
			base.Dispose( disposing );
		}
		
		private void InitializeComponent()
		{
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.m_cancelButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
			this.m_okButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
			this.m_saveBackupCopyCheckbox = new System.Windows.Forms.CheckBox();
			this.m_label = new System.Windows.Forms.TextBox();
			this.flowLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
			this.flowLayoutPanel1.Controls.Add(this.m_cancelButton);
			this.flowLayoutPanel1.Controls.Add(this.m_okButton);
			this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 132);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(8, 4, 0, 0);
			this.flowLayoutPanel1.Size = new System.Drawing.Size(352, 34);
			this.flowLayoutPanel1.TabIndex = 2;
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Disabled = null;
			this.m_cancelButton.Down = null;
			this.m_cancelButton.Location = new System.Drawing.Point(266, 7);
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.Off = null;
			this.m_cancelButton.Over = null;
			this.m_cancelButton.Size = new System.Drawing.Size(75, 23);
			this.m_cancelButton.TabIndex = 4;
			this.m_cancelButton.Text = "Cancel";
			this.m_cancelButton.UseVisualStyleBackColor = true;
			// 
			// m_okButton
			// 
			this.m_okButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_okButton.Disabled = null;
			this.m_okButton.Down = null;
			this.m_okButton.Location = new System.Drawing.Point(185, 7);
			this.m_okButton.Name = "m_okButton";
			this.m_okButton.Off = null;
			this.m_okButton.Over = null;
			this.m_okButton.Size = new System.Drawing.Size(75, 23);
			this.m_okButton.TabIndex = 3;
			this.m_okButton.Text = "OK";
			this.m_okButton.UseVisualStyleBackColor = true;
			// 
			// m_saveBackupCopyCheckbox
			// 
			this.m_saveBackupCopyCheckbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_saveBackupCopyCheckbox.AutoSize = true;
			this.m_saveBackupCopyCheckbox.Checked = true;
			this.m_saveBackupCopyCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_saveBackupCopyCheckbox.Location = new System.Drawing.Point(16, 105);
			this.m_saveBackupCopyCheckbox.Name = "m_saveBackupCopyCheckbox";
			this.m_saveBackupCopyCheckbox.Size = new System.Drawing.Size(205, 17);
			this.m_saveBackupCopyCheckbox.TabIndex = 3;
			this.m_saveBackupCopyCheckbox.Text = "Save backup copy of original story.";
			this.m_saveBackupCopyCheckbox.UseVisualStyleBackColor = true;
			this.m_saveBackupCopyCheckbox.Visible = false;
			// 
			// m_label
			// 
			this.m_label.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_label.BackColor = System.Drawing.SystemColors.Control;
			this.m_label.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_label.Location = new System.Drawing.Point(12, 9);
			this.m_label.Multiline = true;
			this.m_label.Name = "m_label";
			this.m_label.ReadOnly = true;
			this.m_label.Size = new System.Drawing.Size(328, 113);
			this.m_label.TabIndex = 4;
			this.m_label.Text = "Set in OnShown";
			// 
			// StoryUpgradeDialog
			// 
			this.AcceptButton = this.m_okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = new System.Drawing.Size(352, 166);
			this.Controls.Add(this.m_saveBackupCopyCheckbox);
			this.Controls.Add(this.m_label);
			this.Controls.Add(this.flowLayoutPanel1);
			this.DataBindings.Add(new System.Windows.Forms.Binding("Font", global::Belnotro.Properties.Settings.Default, "SystemFont", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.Font = global::Belnotro.Properties.Settings.Default.SystemFont;
			this.MinimumSize = new System.Drawing.Size(360, 200);
			this.Name = "StoryUpgradeDialog";
			this.Text = "Story File Update";
			this.flowLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		#endregion

		#region "Constructor"
		
		/// <summary>
		/// Only for designer support; callers use the filename constructor.
		/// </summary>
		private StoryUpgradeDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		
		internal StoryUpgradeDialog(string filename)
			: this()
		{
			// Rejecting null here ensures OnShown always has a name to format.
			if( filename == null )
				throw new ArgumentNullException( "filename" );
			
			m_filename = filename;			
		}

		#endregion
		
		#region "Public Methods and Properties"
		
		/// <summary>
		/// The message is built when the dialog is first shown, after base.OnShown runs.
		/// </summary>
		protected override void OnShown( EventArgs e )
		{
			base.OnShown( e );
			
			System.Text.StringBuilder text = new System.Text.StringBuilder();

			text.AppendFormat( "Belnotro must update your Story \"{0}\" before you can open it.", m_filename );
			text.AppendLine();
			text.AppendLine();
			text.AppendLine( "Note: For best results after updating, save the Story, then close and reopen it.");
			text.AppendLine();
			text.AppendLine( "Do you want to update your Story now?" );
			
			m_label.Text = text.ToString();
		}
		
		internal bool SaveBackupCopy
		{
			// True when the checkbox is absent or checked. Because the checkbox is hidden and
			// starts checked, the user cannot clear it.
			get { return m_saveBackupCopyCheckbox == null || m_saveBackupCopyCheckbox.Checked; }
		}
		
		#endregion
	}
}
