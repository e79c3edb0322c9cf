namespace Belnotro.Main.View.UserView
{
    partial class UserPreferencesForm
    {
        private System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserPreferencesForm));
            this.loadDefaultComponentsButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this.loadDefaultModelsButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this.loadDefaultComponentsOnStartUpCheckBox = new Belnotro.UIComponents.View.CustomControls.FBCheckBox();
            this.loadDefaultModelsOnStartupCheckBox = new Belnotro.UIComponents.View.CustomControls.FBCheckBox();
            this.labelRenderDescription = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this.storyMapQualityLabel = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this.storyMapRenderQuality = new Belnotro.UIComponents.View.FBTrackBar();
            this.defaultPublishFolderBrowseButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this.defaultPublishPathTextBox = new Belnotro.UIComponents.View.CustomControls.FBTextBox();
            this.defaultPublishFolderLabel = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this.cancelButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this.storyDisplayCountListSizeNumericUpDown = new Belnotro.UIComponents.View.CustomControls.FBNumericUpDown();
            this.storyAutoOpenCourseCheckBox = new Belnotro.UIComponents.View.CustomControls.FBCheckBox();
            this.storyShowRecentlyUsedStoryListCheckBox = new Belnotro.UIComponents.View.CustomControls.FBCheckBox();
            this.tabControl = new Belnotro.UIComponents.View.CustomControls.FBTabControl();
            this.generalTabPage = new System.Windows.Forms.TabPage();
            this.defaultGroupBox = new System.Windows.Forms.GroupBox();
            this.previewGroupBox = new System.Windows.Forms.GroupBox();
            this.heightNumericUpDown = new Belnotro.UIComponents.View.CustomControls.FBNumericUpDown();
            this.widthNumericUpDown = new Belnotro.UIComponents.View.CustomControls.FBNumericUpDown();
            this.fbLabel2 = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this.fbLabel1 = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this.webBrowserRadioButton = new System.Windows.Forms.RadioButton();
            this.fullScreenRadioButton = new System.Windows.Forms.RadioButton();
            this.groupComboBox = new Belnotro.UIComponents.View.CustomControls.FBComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.copyPasteOffsetNumericUpDown = new Belnotro.UIComponents.View.CustomControls.FBNumericUpDown();
            this.copyPasteOffsetLabel = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this.defaultSelectedModelIdComboBox = new Belnotro.UIComponents.View.CustomControls.FBComboBox();
            this.defaultModelLabel = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this.helpLoadingGroupBox = new System.Windows.Forms.GroupBox();
            this.helpLocalOnlyRadioButton = new Belnotro.UIComponents.View.CustomControls.FBRadioButton();
            this.helpOnlineThenLocalRadioButton = new Belnotro.UIComponents.View.CustomControls.FBRadioButton();
            this.storyGroupBox = new System.Windows.Forms.GroupBox();
            this.viewTabPage = new System.Windows.Forms.TabPage();
            this.showToolBarCheckBox = new Belnotro.UIComponents.View.CustomControls.FBCheckBox();
            this.showToolTipsCheckBox = new Belnotro.UIComponents.View.CustomControls.FBCheckBox();
            this.panelsGroupBox = new System.Windows.Forms.GroupBox();
            this.panelNavigationCheckBox = new Belnotro.UIComponents.View.CustomControls.FBCheckBox();
            this.panelNarrationCheckBox = new Belnotro.UIComponents.View.CustomControls.FBCheckBox();
            this.panelCommunityCheckBox = new Belnotro.UIComponents.View.CustomControls.FBCheckBox();
            this.panelMediaSearchCheckBox = new Belnotro.UIComponents.View.CustomControls.FBCheckBox();
            this.storyMapGroupBox = new System.Windows.Forms.GroupBox();
            this.storyMapLinksCheckBox = new Belnotro.UIComponents.View.CustomControls.FBCheckBox();
            this.storyMapModelNameCheckBox = new Belnotro.UIComponents.View.CustomControls.FBCheckBox();
            this.storyMapTransfersCheckBox = new Belnotro.UIComponents.View.CustomControls.FBCheckBox();
            this.storyMapPageNameCheckBox = new Belnotro.UIComponents.View.CustomControls.FBCheckBox();
            this.storyMapEstimatedTimeCheckBox = new Belnotro.UIComponents.View.CustomControls.FBCheckBox();
            this.storyMapPageIdCheckBox = new Belnotro.UIComponents.View.CustomControls.FBCheckBox();
            this.pageEditorGroupBox = new System.Windows.Forms.GroupBox();
            this.pageEditorGridGroupBox = new System.Windows.Forms.GroupBox();
            this.pageEditorGridColorPickerLabel = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this.pageEditorGridColorPicker = new Belnotro.UIComponents.View.CustomControls.FBColorPicker();
            this.pageEditorGridSpacingLabel = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this.pageEditorGridSpacingNumericUpDown = new Belnotro.UIComponents.View.CustomControls.FBNumericUpDown();
            this.pageEditorSnapAlignCheckBox = new Belnotro.UIComponents.View.CustomControls.FBCheckBox();
            this.pageEditorShowGridCheckBox = new Belnotro.UIComponents.View.CustomControls.FBCheckBox();
            this.pageEditorShowThemeCheckBox = new Belnotro.UIComponents.View.CustomControls.FBCheckBox();
            this.pageEditorShowTimelineCheckBox = new Belnotro.UIComponents.View.CustomControls.FBCheckBox();
            this.autoUpdateTabPage = new System.Windows.Forms.TabPage();
            this.autoUpdateDateLastCheckedDisplay = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this.autoUpdateDateLastCheckedLabel = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this.autoUpdateFrequencyInDaysLabel = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this.autoUpdateFrequencyInDays = new Belnotro.UIComponents.View.CustomControls.FBNumericUpDown();
            this.autoUpdateCheckatStartup = new Belnotro.UIComponents.View.CustomControls.FBCheckBox();
            this.performanceTabPage = new System.Windows.Forms.TabPage();
            this.accountTabPage = new System.Windows.Forms.TabPage();
            this.loadTabPage = new System.Windows.Forms.TabPage();
            this.applyButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this.okButton = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.storyMapRenderQuality)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.storyDisplayCountListSizeNumericUpDown)).BeginInit();
            this.tabControl.SuspendLayout();
            this.generalTabPage.SuspendLayout();
            this.defaultGroupBox.SuspendLayout();
            this.previewGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.heightNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.widthNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.copyPasteOffsetNumericUpDown)).BeginInit();
            this.helpLoadingGroupBox.SuspendLayout();
            this.storyGroupBox.SuspendLayout();
            this.viewTabPage.SuspendLayout();
            this.panelsGroupBox.SuspendLayout();
            this.storyMapGroupBox.SuspendLayout();
            this.pageEditorGroupBox.SuspendLayout();
            this.pageEditorGridGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pageEditorGridSpacingNumericUpDown)).BeginInit();
            this.autoUpdateTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.autoUpdateFrequencyInDays)).BeginInit();
            this.performanceTabPage.SuspendLayout();
            this.loadTabPage.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // loadDefaultComponentsButton
            // 
            resources.ApplyResources(this.loadDefaultComponentsButton, "loadDefaultComponentsButton");
            this.loadDefaultComponentsButton.CausesValidation = false;
            this.loadDefaultComponentsButton.Disabled = null;
            this.loadDefaultComponentsButton.Down = null;
            this.loadDefaultComponentsButton.Name = "loadDefaultComponentsButton";
            this.loadDefaultComponentsButton.Off = null;
            this.loadDefaultComponentsButton.Over = null;
            this.loadDefaultComponentsButton.UseVisualStyleBackColor = true;
            this.loadDefaultComponentsButton.Click += new System.EventHandler(this.LoadDefaultComponentsButton_Click);
            // 
            // loadDefaultModelsButton
            // 
            resources.ApplyResources(this.loadDefaultModelsButton, "loadDefaultModelsButton");
            this.loadDefaultModelsButton.CausesValidation = false;
            this.loadDefaultModelsButton.Disabled = null;
            this.loadDefaultModelsButton.Down = null;
            this.loadDefaultModelsButton.Name = "loadDefaultModelsButton";
            this.loadDefaultModelsButton.Off = null;
            this.loadDefaultModelsButton.Over = null;
            this.loadDefaultModelsButton.UseVisualStyleBackColor = true;
            this.loadDefaultModelsButton.Click += new System.EventHandler(this.LoadDefaultModelsButton_Click);
            // 
            // loadDefaultComponentsOnStartUpCheckBox
            // 
            resources.ApplyResources(this.loadDefaultComponentsOnStartUpCheckBox, "loadDefaultComponentsOnStartUpCheckBox");
            this.loadDefaultComponentsOnStartUpCheckBox.Name = "loadDefaultComponentsOnStartUpCheckBox";
            this.loadDefaultComponentsOnStartUpCheckBox.UseVisualStyleBackColor = true;
            // 
            // loadDefaultModelsOnStartupCheckBox
            // 
            resources.ApplyResources(this.loadDefaultModelsOnStartupCheckBox, "loadDefaultModelsOnStartupCheckBox");
            this.loadDefaultModelsOnStartupCheckBox.Name = "loadDefaultModelsOnStartupCheckBox";
            this.loadDefaultModelsOnStartupCheckBox.UseVisualStyleBackColor = true;
            // 
            // labelRenderDescription
            // 
            resources.ApplyResources(this.labelRenderDescription, "labelRenderDescription");
            this.labelRenderDescription.Border = false;
            this.labelRenderDescription.BorderColor = System.Drawing.Color.Black;
            this.labelRenderDescription.BorderSize = 1;
            this.labelRenderDescription.ClearCorners = false;
            this.labelRenderDescription.Name = "labelRenderDescription";
            this.labelRenderDescription.Radius = 8;
            this.labelRenderDescription.RoundedBorder = false;
            // 
            // storyMapQualityLabel
            // 
            resources.ApplyResources(this.storyMapQualityLabel, "storyMapQualityLabel");
            this.storyMapQualityLabel.Border = false;
            this.storyMapQualityLabel.BorderColor = System.Drawing.Color.Black;
            this.storyMapQualityLabel.BorderSize = 1;
            this.storyMapQualityLabel.ClearCorners = false;
            this.storyMapQualityLabel.Name = "storyMapQualityLabel";
            this.storyMapQualityLabel.Radius = 8;
            this.storyMapQualityLabel.RoundedBorder = false;
            // 
            // storyMapRenderQuality
            // 
            resources.ApplyResources(this.storyMapRenderQuality, "storyMapRenderQuality");
            this.storyMapRenderQuality.LargeChange = 1;
            this.storyMapRenderQuality.Maximum = 5;
            this.storyMapRenderQuality.Name = "storyMapRenderQuality";
            this.storyMapRenderQuality.TickFrequency = 10;
            this.storyMapRenderQuality.ValueChanged += new System.EventHandler(this.storyMapRenderQuality_ValueChanged);
            // 
            // defaultPublishFolderBrowseButton
            // 
            resources.ApplyResources(this.defaultPublishFolderBrowseButton, "defaultPublishFolderBrowseButton");
            this.defaultPublishFolderBrowseButton.Disabled = null;
            this.defaultPublishFolderBrowseButton.Down = null;
            this.defaultPublishFolderBrowseButton.Name = "defaultPublishFolderBrowseButton";
            this.defaultPublishFolderBrowseButton.Off = null;
            this.defaultPublishFolderBrowseButton.Over = null;
            this.defaultPublishFolderBrowseButton.UseVisualStyleBackColor = true;
            this.defaultPublishFolderBrowseButton.Click += new System.EventHandler(this.publishFolderBrowseButton_Click);
            // 
            // defaultPublishPathTextBox
            // 
            this.defaultPublishPathTextBox.AutoSpellCheck = false;
            this.defaultPublishPathTextBox.ContextMenuDefault = null;
            this.defaultPublishPathTextBox.CueText = "";
            this.defaultPublishPathTextBox.CueTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.defaultPublishPathTextBox.CueTextForeColor = System.Drawing.SystemColors.GrayText;
            this.defaultPublishPathTextBox.FocusSelect = true;
            this.defaultPublishPathTextBox.GetFocusOnContextMenu = false;
            resources.ApplyResources(this.defaultPublishPathTextBox, "defaultPublishPathTextBox");
            this.defaultPublishPathTextBox.MinimumSize = new System.Drawing.Size(10, 10);
            this.defaultPublishPathTextBox.Name = "defaultPublishPathTextBox";
            this.defaultPublishPathTextBox.ShowCutCopyPasteContextMenu = false;
            this.defaultPublishPathTextBox.ShowCutCopyPasteContextMenuStrip = true;
            this.defaultPublishPathTextBox.UnderlineYOffset = 0;
            // 
            // defaultPublishFolderLabel
            // 
            resources.ApplyResources(this.defaultPublishFolderLabel, "defaultPublishFolderLabel");
            this.defaultPublishFolderLabel.Border = false;
            this.defaultPublishFolderLabel.BorderColor = System.Drawing.Color.Black;
            this.defaultPublishFolderLabel.BorderSize = 1;
            this.defaultPublishFolderLabel.ClearCorners = false;
            this.defaultPublishFolderLabel.Name = "defaultPublishFolderLabel";
            this.defaultPublishFolderLabel.Radius = 8;
            this.defaultPublishFolderLabel.RoundedBorder = false;
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.CausesValidation = false;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Disabled = null;
            this.cancelButton.Down = null;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Off = null;
            this.cancelButton.Over = null;
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // storyDisplayCountListSizeNumericUpDown
            // 
            this.storyDisplayCountListSizeNumericUpDown.Border = false;
            this.storyDisplayCountListSizeNumericUpDown.BorderColor = System.Drawing.Color.Black;
            this.storyDisplayCountListSizeNumericUpDown.BorderSize = 1;
            resources.ApplyResources(this.storyDisplayCountListSizeNumericUpDown, "storyDisplayCountListSizeNumericUpDown");
            this.storyDisplayCountListSizeNumericUpDown.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.storyDisplayCountListSizeNumericUpDown.Name = "storyDisplayCountListSizeNumericUpDown";
            this.storyDisplayCountListSizeNumericUpDown.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.storyDisplayCountListSizeNumericUpDown.Wrap = false;
            this.storyDisplayCountListSizeNumericUpDown.ValueChanged += new System.EventHandler(this.numericUpDownCourseListSize_ValueChanged);
            // 
            // storyAutoOpenCourseCheckBox
            // 
            resources.ApplyResources(this.storyAutoOpenCourseCheckBox, "storyAutoOpenCourseCheckBox");
            this.storyAutoOpenCourseCheckBox.Name = "storyAutoOpenCourseCheckBox";
            this.storyAutoOpenCourseCheckBox.UseVisualStyleBackColor = true;
            // 
            // storyShowRecentlyUsedStoryListCheckBox
            // 
            resources.ApplyResources(this.storyShowRecentlyUsedStoryListCheckBox, "storyShowRecentlyUsedStoryListCheckBox");
            this.storyShowRecentlyUsedStoryListCheckBox.Checked = true;
            this.storyShowRecentlyUsedStoryListCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.storyShowRecentlyUsedStoryListCheckBox.Name = "storyShowRecentlyUsedStoryListCheckBox";
            this.storyShowRecentlyUsedStoryListCheckBox.UseVisualStyleBackColor = true;
            this.storyShowRecentlyUsedStoryListCheckBox.CheckedChanged += new System.EventHandler(this.checkBoxRecentlyUsedCourseList_CheckedChanged);
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.generalTabPage);
            this.tabControl.Controls.Add(this.viewTabPage);
            this.tabControl.HotTrack = true;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // generalTabPage
            // 
            this.generalTabPage.Controls.Add(this.defaultGroupBox);
            this.generalTabPage.Controls.Add(this.helpLoadingGroupBox);
            this.generalTabPage.Controls.Add(this.storyGroupBox);
            resources.ApplyResources(this.generalTabPage, "generalTabPage");
            this.generalTabPage.Name = "generalTabPage";
            this.generalTabPage.UseVisualStyleBackColor = true;
            // 
            // defaultGroupBox
            // 
            this.defaultGroupBox.Controls.Add(this.previewGroupBox);
            this.defaultGroupBox.Controls.Add(this.groupComboBox);
            this.defaultGroupBox.Controls.Add(this.label1);
            this.defaultGroupBox.Controls.Add(this.defaultPublishPathTextBox);
            this.defaultGroupBox.Controls.Add(this.copyPasteOffsetNumericUpDown);
            this.defaultGroupBox.Controls.Add(this.copyPasteOffsetLabel);
            this.defaultGroupBox.Controls.Add(this.defaultSelectedModelIdComboBox);
            this.defaultGroupBox.Controls.Add(this.defaultModelLabel);
            this.defaultGroupBox.Controls.Add(this.defaultPublishFolderBrowseButton);
            this.defaultGroupBox.Controls.Add(this.defaultPublishFolderLabel);
            resources.ApplyResources(this.defaultGroupBox, "defaultGroupBox");
            this.defaultGroupBox.Name = "defaultGroupBox";
            this.defaultGroupBox.TabStop = false;
            // 
            // previewGroupBox
            // 
            this.previewGroupBox.Controls.Add(this.heightNumericUpDown);
            this.previewGroupBox.Controls.Add(this.widthNumericUpDown);
            this.previewGroupBox.Controls.Add(this.fbLabel2);
            this.previewGroupBox.Controls.Add(this.fbLabel1);
            this.previewGroupBox.Controls.Add(this.webBrowserRadioButton);
            this.previewGroupBox.Controls.Add(this.fullScreenRadioButton);
            resources.ApplyResources(this.previewGroupBox, "previewGroupBox");
            this.previewGroupBox.Name = "previewGroupBox";
            this.previewGroupBox.TabStop = false;
            // 
            // heightNumericUpDown
            // 
            this.heightNumericUpDown.Border = false;
            this.heightNumericUpDown.BorderColor = System.Drawing.Color.Black;
            this.heightNumericUpDown.BorderSize = 1;
            resources.ApplyResources(this.heightNumericUpDown, "heightNumericUpDown");
            this.heightNumericUpDown.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.heightNumericUpDown.Minimum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.heightNumericUpDown.Name = "heightNumericUpDown";
            this.heightNumericUpDown.Value = new decimal(new int[] {
            768,
            0,
            0,
            0});
            this.heightNumericUpDown.Wrap = false;
            // 
            // widthNumericUpDown
            // 
            this.widthNumericUpDown.Border = false;
            this.widthNumericUpDown.BorderColor = System.Drawing.Color.Black;
            this.widthNumericUpDown.BorderSize = 1;
            resources.ApplyResources(this.widthNumericUpDown, "widthNumericUpDown");
            this.widthNumericUpDown.Maximum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.widthNumericUpDown.Minimum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.widthNumericUpDown.Name = "widthNumericUpDown";
            this.widthNumericUpDown.Value = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.widthNumericUpDown.Wrap = false;
            // 
            // fbLabel2
            // 
            resources.ApplyResources(this.fbLabel2, "fbLabel2");
            this.fbLabel2.Border = false;
            this.fbLabel2.BorderColor = System.Drawing.Color.Black;
            this.fbLabel2.BorderSize = 1;
            this.fbLabel2.ClearCorners = false;
            this.fbLabel2.Name = "fbLabel2";
            this.fbLabel2.Radius = 8;
            this.fbLabel2.RoundedBorder = false;
            // 
            // fbLabel1
            // 
            resources.ApplyResources(this.fbLabel1, "fbLabel1");
            this.fbLabel1.Border = false;
            this.fbLabel1.BorderColor = System.Drawing.Color.Black;
            this.fbLabel1.BorderSize = 1;
            this.fbLabel1.ClearCorners = false;
            this.fbLabel1.Name = "fbLabel1";
            this.fbLabel1.Radius = 8;
            this.fbLabel1.RoundedBorder = false;
            // 
            // webBrowserRadioButton
            // 
            resources.ApplyResources(this.webBrowserRadioButton, "webBrowserRadioButton");
            this.webBrowserRadioButton.Name = "webBrowserRadioButton";
            this.webBrowserRadioButton.TabStop = true;
            this.webBrowserRadioButton.UseVisualStyleBackColor = true;
            // 
            // fullScreenRadioButton
            // 
            resources.ApplyResources(this.fullScreenRadioButton, "fullScreenRadioButton");
            this.fullScreenRadioButton.Name = "fullScreenRadioButton";
            this.fullScreenRadioButton.TabStop = true;
            this.fullScreenRadioButton.UseVisualStyleBackColor = true;
            this.fullScreenRadioButton.CheckedChanged += new System.EventHandler(this.fullScreenRadioButton_CheckedChanged);
            // 
            // groupComboBox
            // 
            this.groupComboBox.Border = true;
            this.groupComboBox.BorderColor = System.Drawing.Color.FromArgb(146, 143, 137);
            this.groupComboBox.BorderSize = 1;
            this.groupComboBox.DisplayMember = "Name";
            this.groupComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.groupComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.groupComboBox, "groupComboBox");
            this.groupComboBox.Name = "groupComboBox";
            this.groupComboBox.Sorted = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // copyPasteOffsetNumericUpDown
            // 
            this.copyPasteOffsetNumericUpDown.Border = false;
            this.copyPasteOffsetNumericUpDown.BorderColor = System.Drawing.Color.Black;
            this.copyPasteOffsetNumericUpDown.BorderSize = 1;
            resources.ApplyResources(this.copyPasteOffsetNumericUpDown, "copyPasteOffsetNumericUpDown");
            this.copyPasteOffsetNumericUpDown.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.copyPasteOffsetNumericUpDown.Name = "copyPasteOffsetNumericUpDown";
            this.copyPasteOffsetNumericUpDown.Wrap = false;
            // 
            // copyPasteOffsetLabel
            // 
            resources.ApplyResources(this.copyPasteOffsetLabel, "copyPasteOffsetLabel");
            this.copyPasteOffsetLabel.Border = false;
            this.copyPasteOffsetLabel.BorderColor = System.Drawing.Color.Black;
            this.copyPasteOffsetLabel.BorderSize = 1;
            this.copyPasteOffsetLabel.ClearCorners = false;
            this.copyPasteOffsetLabel.Name = "copyPasteOffsetLabel";
            this.copyPasteOffsetLabel.Radius = 8;
            this.copyPasteOffsetLabel.RoundedBorder = false;
            // 
            // defaultSelectedModelIdComboBox
            // 
            this.defaultSelectedModelIdComboBox.Border = true;
            this.defaultSelectedModelIdComboBox.BorderColor = System.Drawing.Color.FromArgb(146, 143, 137);
            this.defaultSelectedModelIdComboBox.BorderSize = 1;
            this.defaultSelectedModelIdComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.defaultSelectedModelIdComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.defaultSelectedModelIdComboBox, "defaultSelectedModelIdComboBox");
            this.defaultSelectedModelIdComboBox.Name = "defaultSelectedModelIdComboBox";
            this.defaultSelectedModelIdComboBox.Sorted = true;
            // 
            // defaultModelLabel
            // 
            resources.ApplyResources(this.defaultModelLabel, "defaultModelLabel");
            this.defaultModelLabel.Border = false;
            this.defaultModelLabel.BorderColor = System.Drawing.Color.Black;
            this.defaultModelLabel.BorderSize = 1;
            this.defaultModelLabel.ClearCorners = false;
            this.defaultModelLabel.Name = "defaultModelLabel";
            this.defaultModelLabel.Radius = 8;
            this.defaultModelLabel.RoundedBorder = false;
            // 
            // helpLoadingGroupBox
            // 
            this.helpLoadingGroupBox.Controls.Add(this.helpLocalOnlyRadioButton);
            this.helpLoadingGroupBox.Controls.Add(this.helpOnlineThenLocalRadioButton);
            resources.ApplyResources(this.helpLoadingGroupBox, "helpLoadingGroupBox");
            this.helpLoadingGroupBox.Name = "helpLoadingGroupBox";
            this.helpLoadingGroupBox.TabStop = false;
            // 
            // helpLocalOnlyRadioButton
            // 
            resources.ApplyResources(this.helpLocalOnlyRadioButton, "helpLocalOnlyRadioButton");
            this.helpLocalOnlyRadioButton.Name = "helpLocalOnlyRadioButton";
            this.helpLocalOnlyRadioButton.TabStop = true;
            this.helpLocalOnlyRadioButton.UseVisualStyleBackColor = true;
            // 
            // helpOnlineThenLocalRadioButton
            // 
            resources.ApplyResources(this.helpOnlineThenLocalRadioButton, "helpOnlineThenLocalRadioButton");
            this.helpOnlineThenLocalRadioButton.Name = "helpOnlineThenLocalRadioButton";
            this.helpOnlineThenLocalRadioButton.TabStop = true;
            this.helpOnlineThenLocalRadioButton.UseVisualStyleBackColor = true;
            // 
            // storyGroupBox
            // 
            this.storyGroupBox.Controls.Add(this.storyShowRecentlyUsedStoryListCheckBox);
            this.storyGroupBox.Controls.Add(this.storyDisplayCountListSizeNumericUpDown);
            this.storyGroupBox.Controls.Add(this.storyAutoOpenCourseCheckBox);
            resources.ApplyResources(this.storyGroupBox, "storyGroupBox");
            this.storyGroupBox.Name = "storyGroupBox";
            this.storyGroupBox.TabStop = false;
            // 
            // viewTabPage
            // 
            this.viewTabPage.Controls.Add(this.showToolBarCheckBox);
            this.viewTabPage.Controls.Add(this.showToolTipsCheckBox);
            this.viewTabPage.Controls.Add(this.panelsGroupBox);
            this.viewTabPage.Controls.Add(this.storyMapGroupBox);
            this.viewTabPage.Controls.Add(this.pageEditorGroupBox);
            resources.ApplyResources(this.viewTabPage, "viewTabPage");
            this.viewTabPage.Name = "viewTabPage";
            this.viewTabPage.UseVisualStyleBackColor = true;
            // 
            // showToolBarCheckBox
            // 
            this.showToolBarCheckBox.Checked = true;
            this.showToolBarCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.showToolBarCheckBox, "showToolBarCheckBox");
            this.showToolBarCheckBox.Name = "showToolBarCheckBox";
            this.showToolBarCheckBox.UseVisualStyleBackColor = true;
            // 
            // showToolTipsCheckBox
            // 
            this.showToolTipsCheckBox.Checked = true;
            this.showToolTipsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.showToolTipsCheckBox, "showToolTipsCheckBox");
            this.showToolTipsCheckBox.Name = "showToolTipsCheckBox";
            this.showToolTipsCheckBox.UseVisualStyleBackColor = true;
            // 
            // panelsGroupBox
            // 
            this.panelsGroupBox.Controls.Add(this.panelNavigationCheckBox);
            this.panelsGroupBox.Controls.Add(this.panelNarrationCheckBox);
            this.panelsGroupBox.Controls.Add(this.panelCommunityCheckBox);
            this.panelsGroupBox.Controls.Add(this.panelMediaSearchCheckBox);
            resources.ApplyResources(this.panelsGroupBox, "panelsGroupBox");
            this.panelsGroupBox.Name = "panelsGroupBox";
            this.panelsGroupBox.TabStop = false;
            // 
            // panelNavigationCheckBox
            // 
            resources.ApplyResources(this.panelNavigationCheckBox, "panelNavigationCheckBox");
            this.panelNavigationCheckBox.Name = "panelNavigationCheckBox";
            this.panelNavigationCheckBox.UseVisualStyleBackColor = true;
            // 
            // panelNarrationCheckBox
            // 
            resources.ApplyResources(this.panelNarrationCheckBox, "panelNarrationCheckBox");
            this.panelNarrationCheckBox.Name = "panelNarrationCheckBox";
            this.panelNarrationCheckBox.UseVisualStyleBackColor = true;
            // 
            // panelCommunityCheckBox
            // 
            this.panelCommunityCheckBox.Checked = true;
            this.panelCommunityCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.panelCommunityCheckBox, "panelCommunityCheckBox");
            this.panelCommunityCheckBox.Name = "panelCommunityCheckBox";
            this.panelCommunityCheckBox.UseVisualStyleBackColor = true;
            // 
            // panelMediaSearchCheckBox
            // 
            this.panelMediaSearchCheckBox.Checked = true;
            this.panelMediaSearchCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.panelMediaSearchCheckBox, "panelMediaSearchCheckBox");
            this.panelMediaSearchCheckBox.Name = "panelMediaSearchCheckBox";
            this.panelMediaSearchCheckBox.UseVisualStyleBackColor = true;
            // 
            // storyMapGroupBox
            // 
            this.storyMapGroupBox.Controls.Add(this.storyMapLinksCheckBox);
            this.storyMapGroupBox.Controls.Add(this.storyMapModelNameCheckBox);
            this.storyMapGroupBox.Controls.Add(this.storyMapTransfersCheckBox);
            this.storyMapGroupBox.Controls.Add(this.storyMapPageNameCheckBox);
            this.storyMapGroupBox.Controls.Add(this.storyMapEstimatedTimeCheckBox);
            this.storyMapGroupBox.Controls.Add(this.storyMapPageIdCheckBox);
            resources.ApplyResources(this.storyMapGroupBox, "storyMapGroupBox");
            this.storyMapGroupBox.Name = "storyMapGroupBox";
            this.storyMapGroupBox.TabStop = false;
            // 
            // storyMapLinksCheckBox
            // 
            resources.ApplyResources(this.storyMapLinksCheckBox, "storyMapLinksCheckBox");
            this.storyMapLinksCheckBox.Checked = true;
            this.storyMapLinksCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.storyMapLinksCheckBox.Name = "storyMapLinksCheckBox";
            this.storyMapLinksCheckBox.UseVisualStyleBackColor = true;
            // 
            // storyMapModelNameCheckBox
            // 
            resources.ApplyResources(this.storyMapModelNameCheckBox, "storyMapModelNameCheckBox");
            this.storyMapModelNameCheckBox.Name = "storyMapModelNameCheckBox";
            this.storyMapModelNameCheckBox.UseVisualStyleBackColor = true;
            // 
            // storyMapTransfersCheckBox
            // 
            resources.ApplyResources(this.storyMapTransfersCheckBox, "storyMapTransfersCheckBox");
            this.storyMapTransfersCheckBox.Checked = true;
            this.storyMapTransfersCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.storyMapTransfersCheckBox.Name = "storyMapTransfersCheckBox";
            this.storyMapTransfersCheckBox.UseVisualStyleBackColor = true;
            // 
            // storyMapPageNameCheckBox
            // 
            resources.ApplyResources(this.storyMapPageNameCheckBox, "storyMapPageNameCheckBox");
            this.storyMapPageNameCheckBox.Checked = true;
            this.storyMapPageNameCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.storyMapPageNameCheckBox.Name = "storyMapPageNameCheckBox";
            this.storyMapPageNameCheckBox.UseVisualStyleBackColor = true;
            // 
            // storyMapEstimatedTimeCheckBox
            // 
            resources.ApplyResources(this.storyMapEstimatedTimeCheckBox, "storyMapEstimatedTimeCheckBox");
            this.storyMapEstimatedTimeCheckBox.Name = "storyMapEstimatedTimeCheckBox";
            this.storyMapEstimatedTimeCheckBox.UseVisualStyleBackColor = true;
            // 
            // storyMapPageIdCheckBox
            // 
            resources.ApplyResources(this.storyMapPageIdCheckBox, "storyMapPageIdCheckBox");
            this.storyMapPageIdCheckBox.Name = "storyMapPageIdCheckBox";
            this.storyMapPageIdCheckBox.UseVisualStyleBackColor = true;
            // 
            // pageEditorGroupBox
            // 
            this.pageEditorGroupBox.Controls.Add(this.pageEditorGridGroupBox);
            this.pageEditorGroupBox.Controls.Add(this.pageEditorShowThemeCheckBox);
            this.pageEditorGroupBox.Controls.Add(this.pageEditorShowTimelineCheckBox);
            resources.ApplyResources(this.pageEditorGroupBox, "pageEditorGroupBox");
            this.pageEditorGroupBox.Name = "pageEditorGroupBox";
            this.pageEditorGroupBox.TabStop = false;
            // 
            // pageEditorGridGroupBox
            // 
            this.pageEditorGridGroupBox.Controls.Add(this.pageEditorGridColorPickerLabel);
            this.pageEditorGridGroupBox.Controls.Add(this.pageEditorGridColorPicker);
            this.pageEditorGridGroupBox.Controls.Add(this.pageEditorGridSpacingLabel);
            this.pageEditorGridGroupBox.Controls.Add(this.pageEditorGridSpacingNumericUpDown);
            this.pageEditorGridGroupBox.Controls.Add(this.pageEditorSnapAlignCheckBox);
            this.pageEditorGridGroupBox.Controls.Add(this.pageEditorShowGridCheckBox);
            resources.ApplyResources(this.pageEditorGridGroupBox, "pageEditorGridGroupBox");
            this.pageEditorGridGroupBox.Name = "pageEditorGridGroupBox";
            this.pageEditorGridGroupBox.TabStop = false;
            // 
            // pageEditorGridColorPickerLabel
            // 
            resources.ApplyResources(this.pageEditorGridColorPickerLabel, "pageEditorGridColorPickerLabel");
            this.pageEditorGridColorPickerLabel.Border = false;
            this.pageEditorGridColorPickerLabel.BorderColor = System.Drawing.Color.Black;
            this.pageEditorGridColorPickerLabel.BorderSize = 1;
            this.pageEditorGridColorPickerLabel.ClearCorners = false;
            this.pageEditorGridColorPickerLabel.Name = "pageEditorGridColorPickerLabel";
            this.pageEditorGridColorPickerLabel.Radius = 8;
            this.pageEditorGridColorPickerLabel.RoundedBorder = false;
            // 
            // pageEditorGridColorPicker
            // 
            this.pageEditorGridColorPicker.Color = System.Drawing.Color.Gray;
            this.pageEditorGridColorPicker.Disposable = true;
            this.pageEditorGridColorPicker.FullOpenDialog = true;
            resources.ApplyResources(this.pageEditorGridColorPicker, "pageEditorGridColorPicker");
            this.pageEditorGridColorPicker.MinimumSize = new System.Drawing.Size(17, 0);
            this.pageEditorGridColorPicker.Name = "pageEditorGridColorPicker";
            // 
            // pageEditorGridSpacingLabel
            // 
            resources.ApplyResources(this.pageEditorGridSpacingLabel, "pageEditorGridSpacingLabel");
            this.pageEditorGridSpacingLabel.Border = false;
            this.pageEditorGridSpacingLabel.BorderColor = System.Drawing.Color.Black;
            this.pageEditorGridSpacingLabel.BorderSize = 1;
            this.pageEditorGridSpacingLabel.ClearCorners = false;
            this.pageEditorGridSpacingLabel.Name = "pageEditorGridSpacingLabel";
            this.pageEditorGridSpacingLabel.Radius = 8;
            this.pageEditorGridSpacingLabel.RoundedBorder = false;
            // 
            // pageEditorGridSpacingNumericUpDown
            // 
            this.pageEditorGridSpacingNumericUpDown.Border = false;
            this.pageEditorGridSpacingNumericUpDown.BorderColor = System.Drawing.Color.Black;
            this.pageEditorGridSpacingNumericUpDown.BorderSize = 1;
            resources.ApplyResources(this.pageEditorGridSpacingNumericUpDown, "pageEditorGridSpacingNumericUpDown");
            this.pageEditorGridSpacingNumericUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.pageEditorGridSpacingNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.pageEditorGridSpacingNumericUpDown.Name = "pageEditorGridSpacingNumericUpDown";
            this.pageEditorGridSpacingNumericUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.pageEditorGridSpacingNumericUpDown.Wrap = true;
            // 
            // pageEditorSnapAlignCheckBox
            // 
            resources.ApplyResources(this.pageEditorSnapAlignCheckBox, "pageEditorSnapAlignCheckBox");
            this.pageEditorSnapAlignCheckBox.Name = "pageEditorSnapAlignCheckBox";
            this.pageEditorSnapAlignCheckBox.UseVisualStyleBackColor = true;
            // 
            // pageEditorShowGridCheckBox
            // 
            resources.ApplyResources(this.pageEditorShowGridCheckBox, "pageEditorShowGridCheckBox");
            this.pageEditorShowGridCheckBox.Name = "pageEditorShowGridCheckBox";
            this.pageEditorShowGridCheckBox.UseVisualStyleBackColor = true;
            // 
            // pageEditorShowThemeCheckBox
            // 
            this.pageEditorShowThemeCheckBox.Checked = true;
            this.pageEditorShowThemeCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.pageEditorShowThemeCheckBox, "pageEditorShowThemeCheckBox");
            this.pageEditorShowThemeCheckBox.Name = "pageEditorShowThemeCheckBox";
            this.pageEditorShowThemeCheckBox.UseVisualStyleBackColor = true;
            // 
            // pageEditorShowTimelineCheckBox
            // 
            this.pageEditorShowTimelineCheckBox.Checked = true;
            this.pageEditorShowTimelineCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.pageEditorShowTimelineCheckBox, "pageEditorShowTimelineCheckBox");
            this.pageEditorShowTimelineCheckBox.Name = "pageEditorShowTimelineCheckBox";
            this.pageEditorShowTimelineCheckBox.UseVisualStyleBackColor = true;
            // 
            // autoUpdateTabPage
            // 
            this.autoUpdateTabPage.Controls.Add(this.autoUpdateDateLastCheckedDisplay);
            this.autoUpdateTabPage.Controls.Add(this.autoUpdateDateLastCheckedLabel);
            this.autoUpdateTabPage.Controls.Add(this.autoUpdateFrequencyInDaysLabel);
            this.autoUpdateTabPage.Controls.Add(this.autoUpdateFrequencyInDays);
            this.autoUpdateTabPage.Controls.Add(this.autoUpdateCheckatStartup);
            resources.ApplyResources(this.autoUpdateTabPage, "autoUpdateTabPage");
            this.autoUpdateTabPage.Name = "autoUpdateTabPage";
            this.autoUpdateTabPage.UseVisualStyleBackColor = true;
            // 
            // autoUpdateDateLastCheckedDisplay
            // 
            resources.ApplyResources(this.autoUpdateDateLastCheckedDisplay, "autoUpdateDateLastCheckedDisplay");
            this.autoUpdateDateLastCheckedDisplay.Border = false;
            this.autoUpdateDateLastCheckedDisplay.BorderColor = System.Drawing.Color.Black;
            this.autoUpdateDateLastCheckedDisplay.BorderSize = 1;
            this.autoUpdateDateLastCheckedDisplay.ClearCorners = false;
            this.autoUpdateDateLastCheckedDisplay.Name = "autoUpdateDateLastCheckedDisplay";
            this.autoUpdateDateLastCheckedDisplay.Radius = 8;
            this.autoUpdateDateLastCheckedDisplay.RoundedBorder = false;
            // 
            // autoUpdateDateLastCheckedLabel
            // 
            resources.ApplyResources(this.autoUpdateDateLastCheckedLabel, "autoUpdateDateLastCheckedLabel");
            this.autoUpdateDateLastCheckedLabel.Border = false;
            this.autoUpdateDateLastCheckedLabel.BorderColor = System.Drawing.Color.Black;
            this.autoUpdateDateLastCheckedLabel.BorderSize = 1;
            this.autoUpdateDateLastCheckedLabel.ClearCorners = false;
            this.autoUpdateDateLastCheckedLabel.Name = "autoUpdateDateLastCheckedLabel";
            this.autoUpdateDateLastCheckedLabel.Radius = 8;
            this.autoUpdateDateLastCheckedLabel.RoundedBorder = false;
            // 
            // autoUpdateFrequencyInDaysLabel
            // 
            this.autoUpdateFrequencyInDaysLabel.Border = false;
            this.autoUpdateFrequencyInDaysLabel.BorderColor = System.Drawing.Color.Black;
            this.autoUpdateFrequencyInDaysLabel.BorderSize = 1;
            this.autoUpdateFrequencyInDaysLabel.ClearCorners = false;
            resources.ApplyResources(this.autoUpdateFrequencyInDaysLabel, "autoUpdateFrequencyInDaysLabel");
            this.autoUpdateFrequencyInDaysLabel.Name = "autoUpdateFrequencyInDaysLabel";
            this.autoUpdateFrequencyInDaysLabel.Radius = 8;
            this.autoUpdateFrequencyInDaysLabel.RoundedBorder = false;
            // 
            // autoUpdateFrequencyInDays
            // 
            this.autoUpdateFrequencyInDays.Border = false;
            this.autoUpdateFrequencyInDays.BorderColor = System.Drawing.Color.Black;
            this.autoUpdateFrequencyInDays.BorderSize = 1;
            resources.ApplyResources(this.autoUpdateFrequencyInDays, "autoUpdateFrequencyInDays");
            this.autoUpdateFrequencyInDays.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.autoUpdateFrequencyInDays.Name = "autoUpdateFrequencyInDays";
            this.autoUpdateFrequencyInDays.Wrap = false;
            // 
            // autoUpdateCheckatStartup
            // 
            resources.ApplyResources(this.autoUpdateCheckatStartup, "autoUpdateCheckatStartup");
            this.autoUpdateCheckatStartup.Name = "autoUpdateCheckatStartup";
            this.autoUpdateCheckatStartup.UseVisualStyleBackColor = true;
            // 
            // performanceTabPage
            // 
            this.performanceTabPage.Controls.Add(this.labelRenderDescription);
            this.performanceTabPage.Controls.Add(this.storyMapRenderQuality);
            this.performanceTabPage.Controls.Add(this.storyMapQualityLabel);
            resources.ApplyResources(this.performanceTabPage, "performanceTabPage");
            this.performanceTabPage.Name = "performanceTabPage";
            // 
            // accountTabPage
            // 
            resources.ApplyResources(this.accountTabPage, "accountTabPage");
            this.accountTabPage.Name = "accountTabPage";
            // 
            // loadTabPage
            // 
            this.loadTabPage.Controls.Add(this.loadDefaultModelsOnStartupCheckBox);
            this.loadTabPage.Controls.Add(this.loadDefaultComponentsOnStartUpCheckBox);
            this.loadTabPage.Controls.Add(this.loadDefaultComponentsButton);
            this.loadTabPage.Controls.Add(this.loadDefaultModelsButton);
            resources.ApplyResources(this.loadTabPage, "loadTabPage");
            this.loadTabPage.Name = "loadTabPage";
            // 
            // applyButton
            // 
            resources.ApplyResources(this.applyButton, "applyButton");
            this.applyButton.Disabled = null;
            this.applyButton.Down = null;
            this.applyButton.Name = "applyButton";
            this.applyButton.Off = null;
            this.applyButton.Over = null;
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Disabled = null;
            this.okButton.Down = null;
            this.okButton.Name = "okButton";
            this.okButton.Off = null;
            this.okButton.Over = null;
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.cancelButton);
            this.flowLayoutPanel1.Controls.Add(this.applyButton);
            this.flowLayoutPanel1.Controls.Add(this.okButton);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // UserPreferencesForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.tabControl);
            this.Font = Belnotro.Properties.Settings.Default.SystemFont;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "UserPreferencesForm";
            this.ShowIcon = false;
            ((System.ComponentModel.ISupportInitialize)(this.storyMapRenderQuality)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.storyDisplayCountListSizeNumericUpDown)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.generalTabPage.ResumeLayout(false);
            this.defaultGroupBox.ResumeLayout(false);
            this.defaultGroupBox.PerformLayout();
            this.previewGroupBox.ResumeLayout(false);
            this.previewGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.heightNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.widthNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.copyPasteOffsetNumericUpDown)).EndInit();
            this.helpLoadingGroupBox.ResumeLayout(false);
            this.helpLoadingGroupBox.PerformLayout();
            this.storyGroupBox.ResumeLayout(false);
            this.storyGroupBox.PerformLayout();
            this.viewTabPage.ResumeLayout(false);
            this.panelsGroupBox.ResumeLayout(false);
            this.storyMapGroupBox.ResumeLayout(false);
            this.storyMapGroupBox.PerformLayout();
            this.pageEditorGroupBox.ResumeLayout(false);
            this.pageEditorGridGroupBox.ResumeLayout(false);
            this.pageEditorGridGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pageEditorGridSpacingNumericUpDown)).EndInit();
            this.autoUpdateTabPage.ResumeLayout(false);
            this.autoUpdateTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.autoUpdateFrequencyInDays)).EndInit();
            this.performanceTabPage.ResumeLayout(false);
            this.performanceTabPage.PerformLayout();
            this.loadTabPage.ResumeLayout(false);
            this.loadTabPage.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Belnotro.UIComponents.View.CustomControls.FBButton loadDefaultComponentsButton;
        private Belnotro.UIComponents.View.CustomControls.FBButton loadDefaultModelsButton;
        private Belnotro.UIComponents.View.CustomControls.FBCheckBox loadDefaultComponentsOnStartUpCheckBox;
        private Belnotro.UIComponents.View.CustomControls.FBCheckBox loadDefaultModelsOnStartupCheckBox;
        private Belnotro.UIComponents.View.CustomControls.FBLabel labelRenderDescription;
        private Belnotro.UIComponents.View.CustomControls.FBLabel storyMapQualityLabel;
        private Belnotro.UIComponents.View.FBTrackBar storyMapRenderQuality;
        private Belnotro.UIComponents.View.CustomControls.FBButton defaultPublishFolderBrowseButton;
        private Belnotro.UIComponents.View.CustomControls.FBTextBox defaultPublishPathTextBox;
        private Belnotro.UIComponents.View.CustomControls.FBLabel defaultPublishFolderLabel;
        private Belnotro.UIComponents.View.CustomControls.FBButton cancelButton;
        private Belnotro.UIComponents.View.CustomControls.FBNumericUpDown storyDisplayCountListSizeNumericUpDown;
        private Belnotro.UIComponents.View.CustomControls.FBCheckBox storyAutoOpenCourseCheckBox;
        private Belnotro.UIComponents.View.CustomControls.FBCheckBox storyShowRecentlyUsedStoryListCheckBox;
        private Belnotro.UIComponents.View.CustomControls.FBTabControl tabControl;
        private System.Windows.Forms.TabPage generalTabPage;
        private System.Windows.Forms.TabPage viewTabPage;
        private System.Windows.Forms.TabPage performanceTabPage;
        private System.Windows.Forms.TabPage accountTabPage;
        private System.Windows.Forms.TabPage loadTabPage;
        private System.Windows.Forms.TabPage autoUpdateTabPage;
        private System.Windows.Forms.GroupBox storyGroupBox;
        private System.Windows.Forms.GroupBox defaultGroupBox;
        private System.Windows.Forms.GroupBox helpLoadingGroupBox;
        private Belnotro.UIComponents.View.CustomControls.FBRadioButton helpOnlineThenLocalRadioButton;
        private Belnotro.UIComponents.View.CustomControls.FBRadioButton helpLocalOnlyRadioButton;
        private Belnotro.UIComponents.View.CustomControls.FBLabel defaultModelLabel;
        private System.Windows.Forms.GroupBox storyMapGroupBox;
        private Belnotro.UIComponents.View.CustomControls.FBCheckBox storyMapEstimatedTimeCheckBox;
        private Belnotro.UIComponents.View.CustomControls.FBCheckBox storyMapPageIdCheckBox;
        private Belnotro.UIComponents.View.CustomControls.FBCheckBox storyMapPageNameCheckBox;
        private Belnotro.UIComponents.View.CustomControls.FBCheckBox storyMapModelNameCheckBox;
        private Belnotro.UIComponents.View.CustomControls.FBCheckBox storyMapTransfersCheckBox;
        private Belnotro.UIComponents.View.CustomControls.FBCheckBox storyMapLinksCheckBox;
        private System.Windows.Forms.GroupBox pageEditorGroupBox;
        private Belnotro.UIComponents.View.CustomControls.FBCheckBox pageEditorShowThemeCheckBox;
        private Belnotro.UIComponents.View.CustomControls.FBCheckBox pageEditorShowTimelineCheckBox;
        private System.Windows.Forms.GroupBox panelsGroupBox;
        private Belnotro.UIComponents.View.CustomControls.FBCheckBox panelNavigationCheckBox;
        private Belnotro.UIComponents.View.CustomControls.FBCheckBox panelNarrationCheckBox;
        private Belnotro.UIComponents.View.CustomControls.FBCheckBox panelCommunityCheckBox;
        private Belnotro.UIComponents.View.CustomControls.FBCheckBox panelMediaSearchCheckBox;
        private Belnotro.UIComponents.View.CustomControls.FBCheckBox pageEditorSnapAlignCheckBox;
        private Belnotro.UIComponents.View.CustomControls.FBCheckBox pageEditorShowGridCheckBox;
        private Belnotro.UIComponents.View.CustomControls.FBNumericUpDown pageEditorGridSpacingNumericUpDown;
        private System.Windows.Forms.GroupBox pageEditorGridGroupBox;
        private Belnotro.UIComponents.View.CustomControls.FBCheckBox showToolTipsCheckBox;
        private Belnotro.UIComponents.View.CustomControls.FBLabel pageEditorGridSpacingLabel;
        private Belnotro.UIComponents.View.CustomControls.FBLabel pageEditorGridColorPickerLabel;
        private Belnotro.UIComponents.View.CustomControls.FBColorPicker pageEditorGridColorPicker;
        private Belnotro.UIComponents.View.CustomControls.FBButton applyButton;
        private Belnotro.UIComponents.View.CustomControls.FBButton okButton;
        private Belnotro.UIComponents.View.CustomControls.FBNumericUpDown autoUpdateFrequencyInDays;
        private Belnotro.UIComponents.View.CustomControls.FBCheckBox autoUpdateCheckatStartup;
        private Belnotro.UIComponents.View.CustomControls.FBLabel autoUpdateFrequencyInDaysLabel;
        private Belnotro.UIComponents.View.CustomControls.FBLabel autoUpdateDateLastCheckedLabel;
        private Belnotro.UIComponents.View.CustomControls.FBLabel autoUpdateDateLastCheckedDisplay;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private Belnotro.UIComponents.View.CustomControls.FBComboBox defaultSelectedModelIdComboBox;
        private Belnotro.UIComponents.View.CustomControls.FBLabel copyPasteOffsetLabel;
        private Belnotro.UIComponents.View.CustomControls.FBNumericUpDown copyPasteOffsetNumericUpDown;
        private Belnotro.UIComponents.View.CustomControls.FBCheckBox showToolBarCheckBox;
        private Belnotro.UIComponents.View.CustomControls.FBComboBox groupComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox previewGroupBox;
        private Belnotro.UIComponents.View.CustomControls.FBLabel fbLabel2;
        private Belnotro.UIComponents.View.CustomControls.FBLabel fbLabel1;
        private System.Windows.Forms.RadioButton webBrowserRadioButton;
        private System.Windows.Forms.RadioButton fullScreenRadioButton;
        private Belnotro.UIComponents.View.CustomControls.FBNumericUpDown widthNumericUpDown;
        private Belnotro.UIComponents.View.CustomControls.FBNumericUpDown heightNumericUpDown;
    }
}
