/*
 * Edits a Theme live: the side-panel controls change one shared theme object, then either re-lay
 * out the ThemePanel preview or push the theme back into it. The static CurrentTheme holder
 * carries the theme plus its packaged files, file name, title, description and preview, and both
 * loading and saving read and write it. Loading turns a ThemeZip's XML back into a Theme, syncs
 * the visibility checkboxes under a guard flag and refreshes the panel. Saving turns the theme
 * into XML, packs it with CurrentTheme's files and metadata into a ThemeZip, writes it and raises
 * ThemeSaved. Constructors run init before LoadTheme because LoadTheme indexes the checkbox map
 * that init fills.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.ThemeEditor.Editor;
using System.IO;
using Belnotro.Domain.Management;
using ICSharpCode.SharpZipLib.Zip;
using System.Xml.Serialization;
using Belnotro.ThemeEditor.Controls;
using Belnotro.ThemeEditor.Model;
using Belnotro.ThemeEditor.View;
using System.Collections.Generic;


namespace Belnotro.ThemeEditor {
	public class ThemeDesigner : FBForm {
		#region Designer

        private System.ComponentModel.IContainer components;

		#region Dispose

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion


		#region Windows Form Designer generated code

		#region InitializeComponent

		/// <summary>
		/// Builds the layout: the preview on the left of a fixed splitter, the editing panel on the
		/// right and the button row at the bottom; padding and spacing start at 3 with a maximum of
		/// 100, and Save is wired to iaButton3_Click.
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ThemeDesigner));
            Belnotro.ThemeEditor.Model.FontInfo fontInfo1 = new Belnotro.ThemeEditor.Model.FontInfo();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.themePanel1 = new Belnotro.ThemeEditor.View.ThemePanel();
            this.iaPanel1 = new Belnotro.UIComponents.View.CustomControls.FBPanel();
            this.btnBackgroundOptions = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this.numSpacing = new Belnotro.UIComponents.View.CustomControls.FBNumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.numPadding = new Belnotro.UIComponents.View.CustomControls.FBNumericUpDown();
            this.btnStyle = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this.MasterFont = new Belnotro.ThemeEditor.Controls.FontSelect();
            this.btnBackground = new Belnotro.UIComponents.View.CustomControls.FBImageButton();
            this.btnLogo = new Belnotro.UIComponents.View.CustomControls.FBImageButton();
            this.txtBackground = new Belnotro.UIComponents.View.CustomControls.FBTextBox();
            this.txtLogo = new Belnotro.UIComponents.View.CustomControls.FBTextBox();
            this.grpButtonsContainer = new System.Windows.Forms.GroupBox();
            this.grpButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblMasterColors = new System.Windows.Forms.Label();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnCancel = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this.btnLoad = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this.btnSaveAs = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this.btnSave = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this.btnSkin = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.iaPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSpacing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPadding)).BeginInit();
            this.grpButtonsContainer.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.splitContainer1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.pnlBottom, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1103, 696);
            this.tableLayoutPanel1.TabIndex = 11;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(214)))), ((int)(((byte)(207)))));
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.themePanel1);
            this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(10, 10, 0, 10);
            this.splitContainer1.Width = 1000;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.iaPanel1);
            this.splitContainer1.Panel2MinSize = 250;
            this.splitContainer1.Size = new System.Drawing.Size(1103, 660);
            this.splitContainer1.SplitterDistance = 844;
            this.splitContainer1.TabIndex = 0;
            // 
            // themePanel1
            // 
            this.themePanel1.BackColor = System.Drawing.Color.White;
            this.themePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.themePanel1.Location = new System.Drawing.Point(10, 10);
            this.themePanel1.Name = "themePanel1";
            this.themePanel1.Size = new System.Drawing.Size(834, 640);
            this.themePanel1.TabIndex = 0;
            this.themePanel1.Load += new System.EventHandler(this.themePanel1_Load);

			// 
			// iaPanel1
			// 
			this.iaPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.iaPanel1.Border = false;
			this.iaPanel1.BorderColor = System.Drawing.Color.Black;
			this.iaPanel1.BorderPadding = new System.Windows.Forms.Padding(0);
			this.iaPanel1.BorderSize = 1;
			this.iaPanel1.ClearCorners = false;
			this.iaPanel1.Controls.Add(this.btnSkin);
			this.iaPanel1.Controls.Add(btnBackgroundOptions);
			this.iaPanel1.Controls.Add(numSpacing);
			this.iaPanel1.Controls.Add(this.label7);
			this.iaPanel1.Controls.Add(this.label6);
			this.iaPanel1.Controls.Add(numPadding);
			this.iaPanel1.Controls.Add(this.btnStyle);
			this.iaPanel1.Controls.Add(this.MasterFont);
			this.iaPanel1.Controls.Add(this.btnBackground);
			this.iaPanel1.Controls.Add(this.btnLogo);
			this.iaPanel1.Controls.Add(this.txtBackground);
			this.iaPanel1.Controls.Add(this.txtLogo);
			this.iaPanel1.Controls.Add(this.grpButtonsContainer);
			this.iaPanel1.Controls.Add(this.label3);
			this.iaPanel1.Controls.Add(this.label2);
			this.iaPanel1.Controls.Add(this.label1);
			this.iaPanel1.Controls.Add(this.lblMasterColors);
			this.iaPanel1.Location = new System.Drawing.Point(3, -2);
			this.iaPanel1.Name = "iaPanel1";
			this.iaPanel1.Radius = 8;
			this.iaPanel1.RoundedBorder = false;
			this.iaPanel1.Size = new System.Drawing.Size(252, 659);
			this.iaPanel1.TabIndex = 29;
			// 
			// btnBackgroundOptions
			// 
			this.btnBackgroundOptions.BackgroundImageLayout = ImageLayout.Center;
			this.btnBackgroundOptions.CurrentState = Belnotro.UIComponents.View.CustomControls.FBImageTextButton.ButtonState.Normal;
			this.btnBackgroundOptions.Disabled = ((System.Drawing.Image)(resources.GetObject("btnBackgroundOptions.Disabled")));
			this.btnBackgroundOptions.Down = ((System.Drawing.Image)(resources.GetObject("btnBackgroundOptions.Down")));
			this.btnBackgroundOptions.FlatAppearance.BorderSize = 0;
			this.btnBackgroundOptions.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			this.btnBackgroundOptions.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnBackgroundOptions.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnBackgroundOptions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnBackgroundOptions.Location = new System.Drawing.Point(14, 219);
			this.btnBackgroundOptions.Name = "btnBackgroundOptions";
			this.btnBackgroundOptions.Off = ((System.Drawing.Image)(resources.GetObject("btnBackgroundOptions.Off")));
			this.btnBackgroundOptions.Over = ((System.Drawing.Image)(resources.GetObject("btnBackgroundOptions.Over")));
			this.btnBackgroundOptions.Size = new System.Drawing.Size(203, 23);
			this.btnBackgroundOptions.TabIndex = 52;
			this.btnBackgroundOptions.Text = "Background Options...";
			this.btnBackgroundOptions.UseVisualStyleBackColor = true;
            this.btnBackgroundOptions.Click += new System.EventHandler(this.btnBackgroundOptions_Click);
			// 
			// numSpacing
			// 
			this.numSpacing.Border = false;
			this.numSpacing.BorderColor = System.Drawing.Color.Black;
			this.numSpacing.BorderSize = 1;
			this.numSpacing.Location = new System.Drawing.Point(126, 468);
            this.numSpacing.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.numSpacing.Measure = "";
			this.numSpacing.Name = "numSpacing";
			this.numSpacing.Size = new System.Drawing.Size(39, 20);
			this.numSpacing.TabIndex = 51;
            this.numSpacing.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
			this.numSpacing.Wrap = false;
            this.numSpacing.ValueChanged += new System.EventHandler(this.numSpacing_ValueChanged);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(11, 470);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(49, 13);
			this.label7.TabIndex = 50;
			this.label7.Text = "Spacing:";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(11, 443);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(109, 13);
			this.label6.TabIndex = 49;
			this.label6.Text = "Surrounding Padding:";
			// 
			// numPadding
			// 
			this.numPadding.Border = false;
			this.numPadding.BorderColor = System.Drawing.Color.Black;
			this.numPadding.BorderSize = 1;
			this.numPadding.Location = new System.Drawing.Point(126, 438);
            this.numPadding.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.numPadding.Measure = "";
			this.numPadding.Name = "numPadding";
			this.numPadding.Size = new System.Drawing.Size(39, 20);
			this.numPadding.TabIndex = 48;
			this.numPadding.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
			this.numPadding.Wrap = false;
            this.numPadding.ValueChanged += new System.EventHandler(this.iaNumericUpDown1_ValueChanged);
			// 
			// btnStyle
			// 
			this.btnStyle.BackgroundImageLayout = ImageLayout.Center;
			this.btnStyle.CurrentState = Belnotro.UIComponents.View.CustomControls.FBImageTextButton.ButtonState.Normal;
			this.btnStyle.Disabled = ((System.Drawing.Image)(resources.GetObject("btnStyle.Disabled")));
			this.btnStyle.Down = ((System.Drawing.Image)(resources.GetObject("btnStyle.Down")));
			this.btnStyle.FlatAppearance.BorderSize = 0;
			this.btnStyle.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			this.btnStyle.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnStyle.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnStyle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnStyle.Location = new System.Drawing.Point(12, 401);
			this.btnStyle.Name = "btnStyle";
			this.btnStyle.Off = ((System.Drawing.Image)(resources.GetObject("btnStyle.Off")));
			this.btnStyle.Over = ((System.Drawing.Image)(resources.GetObject("btnStyle.Over")));
			this.btnStyle.Size = new System.Drawing.Size(205, 23);
			this.btnStyle.TabIndex = 47;
			this.btnStyle.Text = "Edit Button Style";
			this.btnStyle.UseVisualStyleBackColor = true;
            this.btnStyle.Click += new System.EventHandler(this.btnStyle_Click);
			// 
			// MasterFont
			// 
			this.MasterFont.AutoSize = true;
			this.MasterFont.FontInfo = fontInfo1;
			this.MasterFont.Location = new System.Drawing.Point(0, 3);
			this.MasterFont.Name = "MasterFont";
			this.MasterFont.Size = new System.Drawing.Size(251, 116);
			this.MasterFont.TabIndex = 46;
            this.MasterFont.Changed += new System.EventHandler(this.MasterFont_Changed);
			// 
			// btnBackground
			// 
			this.btnBackground.BackgroundImageLayout = ImageLayout.Center;
			this.btnBackground.FlatAppearance.BorderSize = 0;
			this.btnBackground.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			this.btnBackground.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnBackground.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnBackground.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnBackground.Image = ((System.Drawing.Image)(resources.GetObject("btnBackground.Image")));
			this.btnBackground.ImageActive = null;
			this.btnBackground.ImageActiveKey = null;
			this.btnBackground.ImageDown = null;
			this.btnBackground.ImageDownKey = null;
			this.btnBackground.ImageInactive = null;
			this.btnBackground.ImageInactiveKey = null;
			this.btnBackground.ImageOver = null;
			this.btnBackground.ImageOverKey = null;
			this.btnBackground.Location = new System.Drawing.Point(200, 190);
			this.btnBackground.Name = "btnBackground";
			this.btnBackground.Size = new System.Drawing.Size(26, 24);
			this.btnBackground.TabIndex = 42;
			this.btnBackground.UseVisualStyleBackColor = true;
			this.btnBackground.Click += new System.EventHandler(this.btnBackground_Click);
			// 
			// btnLogo
			// 
			this.btnLogo.BackgroundImageLayout = ImageLayout.Center;
			this.btnLogo.FlatAppearance.BorderSize = 0;
			this.btnLogo.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			this.btnLogo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnLogo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnLogo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnLogo.Image = ((System.Drawing.Image)(resources.GetObject("btnLogo.Image")));
			this.btnLogo.ImageActive = null;
			this.btnLogo.ImageActiveKey = null;
			this.btnLogo.ImageDown = null;
			this.btnLogo.ImageDownKey = null;
			this.btnLogo.ImageInactive = null;
			this.btnLogo.ImageInactiveKey = null;
			this.btnLogo.ImageOver = null;
			this.btnLogo.ImageOverKey = null;
			this.btnLogo.Location = new System.Drawing.Point(200, 149);
			this.btnLogo.Name = "btnLogo";
			this.btnLogo.Size = new System.Drawing.Size(24, 24);
			this.btnLogo.TabIndex = 41;
			this.btnLogo.UseVisualStyleBackColor = true;
			this.btnLogo.Click += new System.EventHandler(this.btnLogo_Click);
			// 
			// txtBackground
			// 
			this.txtBackground.Location = new System.Drawing.Point(14, 193);
			this.txtBackground.MinimumSize = new System.Drawing.Size(10, 10);
			this.txtBackground.Name = "txtBackground";
			this.txtBackground.Size = new System.Drawing.Size(173, 20);
			this.txtBackground.TabIndex = 37;
			// 
			// txtLogo
			// 
			this.txtLogo.Location = new System.Drawing.Point(14, 149);
			this.txtLogo.MinimumSize = new System.Drawing.Size(10, 10);
			this.txtLogo.Name = "txtLogo";
			this.txtLogo.Size = new System.Drawing.Size(173, 20);
			this.txtLogo.TabIndex = 36;
			// 
			// grpButtonsContainer
			// 
			this.grpButtonsContainer.Controls.Add(this.grpButtons);
			this.grpButtonsContainer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.grpButtonsContainer.Location = new System.Drawing.Point(4, 249);
			this.grpButtonsContainer.Name = "grpButtonsContainer";
			this.grpButtonsContainer.Size = new System.Drawing.Size(240, 146);
			this.grpButtonsContainer.TabIndex = 33;
			this.grpButtonsContainer.TabStop = false;
			this.grpButtonsContainer.Text = "Show:";
			// 
			// grpButtons
			// 
			this.grpButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grpButtons.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.grpButtons.Location = new System.Drawing.Point(6, 19);
			this.grpButtons.Name = "grpButtons";
			this.grpButtons.Size = new System.Drawing.Size(228, 121);
			this.grpButtons.TabIndex = 0;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(11, 175);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(116, 13);
			this.label3.TabIndex = 31;
			this.label3.Text = "Background Image File";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(11, 131);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(31, 13);
			this.label2.TabIndex = 30;
			this.label2.Text = "Logo";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(14, 91);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(49, 13);
			this.label1.TabIndex = 29;
			this.label1.Text = "Branding";
			// 
			// lblMasterColors
			// 
			this.lblMasterColors.AutoSize = true;
			this.lblMasterColors.Location = new System.Drawing.Point(11, 69);
			this.lblMasterColors.Name = "lblMasterColors";
			this.lblMasterColors.Size = new System.Drawing.Size(74, 13);
			this.lblMasterColors.TabIndex = 2;
			this.lblMasterColors.Text = "Master Colors:";
			// 
			// pnlBottom
			// 
			this.pnlBottom.BackColor = System.Drawing.Color.Transparent;
			this.pnlBottom.Controls.Add(this.btnCancel);
			this.pnlBottom.Controls.Add(this.btnLoad);
			this.pnlBottom.Controls.Add(this.btnSaveAs);
			this.pnlBottom.Controls.Add(this.btnSave);
			this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlBottom.Location = new System.Drawing.Point(0, 660);
			this.pnlBottom.Margin = new System.Windows.Forms.Padding(0);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new System.Drawing.Size(1103, 36);
			this.pnlBottom.TabIndex = 2;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.BackgroundImageLayout = ImageLayout.Center;
			this.btnCancel.CurrentState = Belnotro.UIComponents.View.CustomControls.FBImageTextButton.ButtonState.Normal;
			this.btnCancel.Disabled = ((System.Drawing.Image)(resources.GetObject("btnCancel.Disabled")));
			this.btnCancel.Down = ((System.Drawing.Image)(resources.GetObject("btnCancel.Down")));
			this.btnCancel.FlatAppearance.BorderSize = 0;
			this.btnCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Location = new System.Drawing.Point(1025, 7);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Off = ((System.Drawing.Image)(resources.GetObject("btnCancel.Off")));
			this.btnCancel.Over = ((System.Drawing.Image)(resources.GetObject("btnCancel.Over")));
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 41;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnLoad
			// 
			this.btnLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnLoad.BackgroundImageLayout = ImageLayout.Center;
			this.btnLoad.CurrentState = Belnotro.UIComponents.View.CustomControls.FBImageTextButton.ButtonState.Normal;
			this.btnLoad.Disabled = ((System.Drawing.Image)(resources.GetObject("btnLoad.Disabled")));
			this.btnLoad.Down = ((System.Drawing.Image)(resources.GetObject("btnLoad.Down")));
			this.btnLoad.FlatAppearance.BorderSize = 0;
			this.btnLoad.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			this.btnLoad.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnLoad.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnLoad.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnLoad.Location = new System.Drawing.Point(819, 7);
			this.btnLoad.Name = "btnLoad";
			this.btnLoad.Off = ((System.Drawing.Image)(resources.GetObject("btnLoad.Off")));
			this.btnLoad.Over = ((System.Drawing.Image)(resources.GetObject("btnLoad.Over")));
			this.btnLoad.Size = new System.Drawing.Size(63, 24);
			this.btnLoad.TabIndex = 38;
			this.btnLoad.Text = "Load";
			this.btnLoad.UseVisualStyleBackColor = true;
			this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
			// 
			// btnSaveAs
			// 
			this.btnSaveAs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSaveAs.BackgroundImageLayout = ImageLayout.Center;
			this.btnSaveAs.CurrentState = Belnotro.UIComponents.View.CustomControls.FBImageTextButton.ButtonState.Normal;
			this.btnSaveAs.Disabled = ((System.Drawing.Image)(resources.GetObject("btnSaveAs.Disabled")));
			this.btnSaveAs.Down = ((System.Drawing.Image)(resources.GetObject("btnSaveAs.Down")));
			this.btnSaveAs.FlatAppearance.BorderSize = 0;
			this.btnSaveAs.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			this.btnSaveAs.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnSaveAs.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnSaveAs.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSaveAs.Location = new System.Drawing.Point(944, 7);
			this.btnSaveAs.Name = "btnSaveAs";
			this.btnSaveAs.Off = ((System.Drawing.Image)(resources.GetObject("btnSaveAs.Off")));
			this.btnSaveAs.Over = ((System.Drawing.Image)(resources.GetObject("btnSaveAs.Over")));
			this.btnSaveAs.Size = new System.Drawing.Size(75, 24);
			this.btnSaveAs.TabIndex = 39;
			this.btnSaveAs.Text = "Save as";
			this.btnSaveAs.UseVisualStyleBackColor = true;
			this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
			// 
			// btnSave
			// 
			this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSave.BackgroundImageLayout = ImageLayout.Center;
			this.btnSave.CurrentState = Belnotro.UIComponents.View.CustomControls.FBImageTextButton.ButtonState.Normal;
			this.btnSave.Disabled = ((System.Drawing.Image)(resources.GetObject("btnSave.Disabled")));
			this.btnSave.Down = ((System.Drawing.Image)(resources.GetObject("btnSave.Down")));
			this.btnSave.FlatAppearance.BorderSize = 0;
			this.btnSave.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			this.btnSave.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSave.Location = new System.Drawing.Point(892, 7);
			this.btnSave.Name = "btnSave";
			this.btnSave.Off = ((System.Drawing.Image)(resources.GetObject("btnSave.Off")));
			this.btnSave.Over = ((System.Drawing.Image)(resources.GetObject("btnSave.Over")));
			this.btnSave.Size = new System.Drawing.Size(46, 24);
			this.btnSave.TabIndex = 40;
			this.btnSave.Text = "Save";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.iaButton3_Click);
			// 
			// btnSkin
			// 
			this.btnSkin.BackgroundImageLayout = ImageLayout.Center;
			this.btnSkin.CurrentState = Belnotro.UIComponents.View.CustomControls.FBImageTextButton.ButtonState.Normal;
			this.btnSkin.Disabled = ((System.Drawing.Image)(resources.GetObject("btnSkin.Disabled")));
			this.btnSkin.Down = ((System.Drawing.Image)(resources.GetObject("btnSkin.Down")));
			this.btnSkin.FlatAppearance.BorderSize = 0;
			this.btnSkin.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			this.btnSkin.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnSkin.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnSkin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSkin.Location = new System.Drawing.Point(17, 501);
			this.btnSkin.Name = "btnSkin";
			this.btnSkin.Off = ((System.Drawing.Image)(resources.GetObject("btnSkin.Off")));
			this.btnSkin.Over = ((System.Drawing.Image)(resources.GetObject("btnSkin.Over")));
			this.btnSkin.Size = new System.Drawing.Size(200, 23);
			this.btnSkin.TabIndex = 53;
			this.btnSkin.Text = "Load Skin Swf";
			this.btnSkin.UseVisualStyleBackColor = true;
            this.btnSkin.Click += new System.EventHandler(this.btnSkin_Click);
			// 
			// ThemeDesigner
			// 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1103, 696);
			this.Controls.Add(this.tableLayoutPanel1);
			this.DoubleBuffered = true;
			this.Name = "ThemeDesigner";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Theme Editor";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.iaPanel1.ResumeLayout(false);
			this.iaPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numSpacing)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPadding)).EndInit();
			this.grpButtonsContainer.ResumeLayout(false);
			this.pnlBottom.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion


        private TableLayoutPanel tableLayoutPanel1;
        private Panel pnlBottom;
        private SplitContainer splitContainer1;
        FBButton btnCancel;
		FBButton btnSaveAs;
		FBButton btnLoad;

		private Label lblMasterColors;
		private OpenFileDialog openFileDialog1;
		private FBPanel iaPanel1;
		FBButton btnSave;
		FBTextBox txtBackground;
		FBTextBox txtLogo;
		GroupBox grpButtonsContainer;
		FlowLayoutPanel grpButtons;
		Label label3;
		Label label2;
		Label label1;
		FBImageButton btnBackground;
		FBImageButton btnLogo;
		FontSelect MasterFont;
		FBButton btnStyle;
		Label label7;
		Label label6;
		FBNumericUpDown numPadding;
		FBNumericUpDown numSpacing;
		private Belnotro.ThemeEditor.View.ThemePanel themePanel1;
		private FBButton btnBackgroundOptions;
        private FBButton btnSkin;

		#endregion


		#endregion


        /// <summary>
        /// Add and remove lock the form instance; handlers receive the ThemeZip built at the end of
        /// save.
        /// </summary>
        public event ThemeHandler ThemeSaved
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                themeSaved += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                themeSaved -= value;
            }
        }
        private ThemeHandler themeSaved;
		/// <summary>
		/// True while LoadTheme sets checkboxes, so cb_CheckedChanged leaves the layout lists alone
		/// during that sync.
		/// </summary>
		private bool _checkingBoxes = false;
		private Theme theme;

        /// <summary>
        /// Keyed by the raw item name from themePanel1.Items, which is also each checkbox's Name,
        /// not its display text.
        /// </summary>
        private Dictionary<string, FBCheckBox> checkboxes = new Dictionary<string, FBCheckBox>();
		public ThemeDesigner() {
		  init();
        }

		public ThemeDesigner(ThemeZip theme) {
			init();
			LoadTheme(theme);
		}

		public ThemeDesigner(string theme) {
			init();
			LoadTheme(theme);
		}

		/// <summary>
		/// CurrentTheme.Theme is cleared before the panel is built and then pointed at the panel's
		/// own Theme, so the form, the panel and CurrentTheme start on one instance.
		/// </summary>
		private void init() {

			CurrentTheme.Theme=null;
			InitializeComponent();


		   // Caps the form at 80% of the screen: on a 1280x720 screen the designed 1103x696
		   // becomes min(1103,1024) by min(696,576), i.e. 1024x576.
		   var bounds = Screen.GetBounds(this);
		   this.Width = (int)Math.Min(this.Width, bounds.Width * 0.8 );
		   this.Height = (int)Math.Min(this.Height, bounds.Height * 0.8 );

		   SetStyle(ControlStyles.UserPaint | 
				 ControlStyles.AllPaintingInWmPaint | 
				 ControlStyles.OptimizedDoubleBuffer, true);

			CurrentTheme.Theme = themePanel1.Theme;
			this.theme = themePanel1.Theme;
			MasterFont.FontInfo = theme.MasterFont;
            foreach (string i in themePanel1.Items)
            {
                FBCheckBox cb = new FBCheckBox();
                cb.AutoSize = true;
                cb.Text = i;
                // Only the label changes: item "Prev" shows as "Previous Button", and an item
                // containing "Logo" gets no suffix.
                if (cb.Text == "Prev")
                    cb.Text = "Previous";
                if (!cb.Text.Contains("Logo"))
                    cb.Text += " Button";
                // Every item starts checked, matching a panel whose layouts are assumed to list
                // all items.
                cb.Checked = true;
                cb.Name = i;
                cb.CheckedChanged += new EventHandler(cb_CheckedChanged);
                grpButtons.Controls.Add(cb);

                checkboxes[i] = cb;
            }
		}

		/// <summary>
		/// Unchecking removes the name from every layout list; checking appends it to the
		/// bottom-left list, so a re-shown item lands there whatever its earlier position, and that
		/// list must already exist in Layouts.
		/// </summary>
		void cb_CheckedChanged(object sender, EventArgs e)
		{
			if (_checkingBoxes) return;
			var chk = (CheckBox)sender;
			if (!chk.Checked)
			{
				foreach (List<string> list in theme.Layouts.Values)
				{
					if (list.Contains(chk.Name))
					{
						list.Remove(chk.Name);
					}
				}
			}
			else
			{
				theme.Layouts[AnchorStyles.Bottom | AnchorStyles.Left].Add(chk.Name);
			}
			                    themePanel1.Layout();
		}

		Point _lastPosition;

		void refresh() {
			themePanel1.Theme = theme;
			MasterFont.FontInfo = theme.MasterFont;
		}

		/// <summary>
		/// The chosen image is stretched over the background; on cancel the text box still gets the
		/// file name, which was cleared to empty.
		/// </summary>
		private void btnBackground_Click(object sender, EventArgs e) {
			openFileDialog1.Filter = "Image Files|*.jpg;*.png;*.gif";
			openFileDialog1.FileName = "";
			if (openFileDialog1.ShowDialog() == DialogResult.OK) {
				theme.Background.Image = Image.FromFile(openFileDialog1.FileName);
				theme.Background.Type = BackgroundType.Stretch;
				refresh();
			}
			txtBackground.Text = openFileDialog1.FileName;
		}
		private void btnLogo_Click(object sender, EventArgs e) {
			openFileDialog1.Filter = "Image Files|*.jpg;*.png;*.gif;*.swf";
			openFileDialog1.FileName = "";
			if (openFileDialog1.ShowDialog() == DialogResult.OK) {
				DisplayItem image = new DisplayItem("Logo");
				string filename= openFileDialog1.FileName;

				// An SWF is detected by ".swf" anywhere in the path, ignoring case; anything else
				// is loaded as an image.
				if (filename.IndexOf(".swf", StringComparison.OrdinalIgnoreCase) >= 0) {
					image.Swf = new Swf();
					image.Swf.SwfLocation = filename;
					image.Type = DisplayItemType.Swf;
				}
				else {
					image.Image = Image.FromFile(openFileDialog1.FileName);
					// Either side over 300 triggers scaling, e.g. a 600x200 image is passed to
					// ScaleImage with 300,300.
					if (image.Image.Width > 300 || image.Image.Height > 300) {
						image.Image = ThemeSaver.ScaleImage(image.Image, 300, 300);
					}
					image.Type = DisplayItemType.Image;
				}
				txtLogo.Text = filename;
				theme.Logo = image;
				refresh();
			}
		}

		/// <summary>
		/// Without a file name Save behaves as Save as.
		/// </summary>
		private void iaButton3_Click(object sender, EventArgs e) {
			if (CurrentTheme.Filename == null) {
				saveas();
				return;
			}
			save();
		}

		/// <summary>
		/// A snapshot of the preview is handed to the SaveTheme dialog, and the theme is written
		/// only when that dialog returns OK.
		/// </summary>
		void saveas() {
			var bmp = new Bitmap(themePanel1.Width, themePanel1.Height);
			themePanel1.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
			SaveTheme s = new SaveTheme(bmp);
			if (s.ShowDialog() == DialogResult.OK) {
				save();
			}
		}

		/// <summary>
		/// The filename "Current" skips both disk writes, yet ThemeSaved is still raised with the
		/// zip.
		/// </summary>
		void save() {

			MemoryStream stream = new MemoryStream();
			XmlSerializer xmlX = new XmlSerializer(typeof (Theme));
			xmlX.Serialize(stream, theme);

			ThemeZip zip = new ThemeZip();

			zip.Files = CurrentTheme.Files;
			zip.ThemeXML = stream.ToArray();
			zip.Description = CurrentTheme.Description;
			zip.Title = CurrentTheme.Title;
			zip.Preview = CurrentTheme.Preview;


			if (CurrentTheme.Filename != "Current") {
				ThemeSaver.SaveTheme(zip, CurrentTheme.Filename);
				//save to userTheme directory to be selectable by this user always
				string userfilename = zip.Title + ".fth";
				foreach (var c in Path.GetInvalidFileNameChars()) {
					userfilename = userfilename.Replace("" + c, "");
				} //remove invalid chars
				ThemeSaver.SaveTheme(zip, Path.Combine(FileManager.Current.UserThemesDirectory, userfilename));
			}

			if (themeSaved != null) themeSaved(zip);
		}

		private void btnSaveAs_Click(object sender, EventArgs e) {
			saveas();
		}

		private void btnLoad_Click(object sender, EventArgs e) {
			openFileDialog1.Filter = FileFilters.Values(FileFilter.Theme);
			openFileDialog1.FileName = "";
			if (openFileDialog1.ShowDialog() == DialogResult.OK) {
				LoadTheme(openFileDialog1.FileName);
			}
		}

		public void LoadTheme(string theme) {

			ThemeZip zip= ThemeSaver.LoadTheme(theme);

			LoadTheme(zip);
		}

		/// <summary>
		/// A null zip or one without XML returns without changing anything.
		/// </summary>
		public void LoadTheme(ThemeZip themefile) {

			if (themefile == null || themefile.ThemeXML == null) return;
			CurrentTheme.Files = themefile.Files;

			MemoryStream s = new MemoryStream(themefile.ThemeXML);
			XmlSerializer des = new XmlSerializer(typeof (Theme));
			object obj = des.Deserialize(s);
			this.theme = (Theme) obj;
			CurrentTheme.Theme = theme;
			CurrentTheme.Filename = themefile.Location;
			CurrentTheme.Description = themefile.Description;
			CurrentTheme.Preview = themefile.Preview;
			CurrentTheme.Title = themefile.Title;

            // Sync order: clear all boxes, then check each name found in any layout list; names
            // with no checkbox are ignored.
            _checkingBoxes = true;

			foreach (string i in themePanel1.Items)
            {
                checkboxes[i].Checked = false;
            }

            foreach (var lst in theme.Layouts.Values)
            {
                foreach (var s1 in lst)
                {
                    if (checkboxes.ContainsKey(s1))
                        checkboxes[s1].Checked = true;
                }
            }
            _checkingBoxes = false;

			refresh();
			if (theme.Background != null) txtBackground.Text = theme.Background.FileName;
			if (theme.Logo != null) txtLogo.Text = theme.Logo._XMLFileName;
			// The spinners show the loaded padding and spacing, not those of the theme before.
			numPadding.Value = theme.Padding;
			// Setting Value raises ValueChanged, which writes the value back into the theme and
			// re-lays out; a value outside 0 to 100 makes NumericUpDown throw.
			numSpacing.Value = theme.Spacing;
		}

		private void iaColorPicker1_ColorChanged(object sender, EventArgs e) {

		}
		private void iaColorPicker2_ColorChanged(object sender, EventArgs e) {

		}
		private void iaColorPicker3_ColorChanged(object sender, EventArgs e) {

		}

		private void MasterFont_Changed(object sender, EventArgs e) {
			refresh();
		}

		private void pnlTop_MouseUp(object sender, MouseEventArgs e) {
			_draggingWindow = false;
		}
		bool _draggingWindow = false;
		private void pnlTop_MouseDown(object sender, MouseEventArgs e) {
			_lastPosition = new Point(this.Left + e.X, this.Top + e.Y);
			_draggingWindow = true;
		}
		private void pnlTop_MouseMove(object sender, MouseEventArgs e) {
			if (_draggingWindow) {
				Point newPosition = new Point(this.Left + e.X, this.Top + e.Y);
				// The form moves by the difference between successive pointer positions, and the
				// newest position becomes the base for the next move.
				Point dif = new Point(newPosition.X - _lastPosition.X, newPosition.Y - _lastPosition.Y);
				this.Top += dif.Y;
				this.Left += dif.X;

				_lastPosition = newPosition;
			}
		}

		private void btnCancel_Click(object sender, EventArgs e) {
			this.Close();
		}

		private void label5_Click(object sender, EventArgs e) {
			this.Close();
		}

		/// <summary>
		/// The returned style replaces the theme's style whatever the dialog result.
		/// </summary>
		private void btnStyle_Click(object sender, EventArgs e) {
			ButtonStyleEditor b = new ButtonStyleEditor(theme.ButtonStyle);
			b.ShowDialog();
			theme.ButtonStyle = b.Style;
			refresh();
		}

		private void iaNumericUpDown1_ValueChanged(object sender, EventArgs e) {
			// The decimal spinner value is truncated to int before it reaches the theme and the
			// panel is re-laid out.
			theme.Padding = (int) numPadding.Value;
			themePanel1.Layout();
		}

		private void numSpacing_ValueChanged(object sender, EventArgs e) {
			theme.Spacing = (int) numSpacing.Value;
			themePanel1.Layout();
		}

		private void btnBackgroundOptions_Click(object sender, EventArgs e) {
			themePanel1.EditBackground();
		}

        private void themePanel1_Load(object sender, EventArgs e) {
        }

        /// <summary>
        /// The skin is stored in CurrentTheme.Files under its bare file name, so two skins with the
        /// same name in different folders share one entry.
        /// </summary>
        private void btnSkin_Click(object sender, EventArgs e) {

            openFileDialog1.Filter = "Swf files(*.swf)|*.swf";
            openFileDialog1.FileName = "";

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                byte[] file = File.ReadAllBytes(openFileDialog1.FileName);
                if (file == null) return;

                if (theme.SkinSwf != null)
                    CurrentTheme.Files[theme.SkinSwf] = null; //remove old skin from files
                theme.SkinSwf = Path.GetFileName(openFileDialog1.FileName);
                CurrentTheme.Files[theme.SkinSwf] = file;
            }
        }
        
	}

	
}
