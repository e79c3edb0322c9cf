/*
 * Singleton Windows Forms panel that shows and edits the properties of the story held by
 * StoryFileManager. It covers description, category and keywords, page and chapter counts, the
 * source path, and six attribute-backed settings: web services, analytics, story loop, soundtrack
 * file, soundtrack loop and soundtrack volume. SetStoryProperties loads the story into the
 * controls and builds one AttributeObjectLinkFacade per attribute. The change handlers then write
 * edits back, either straight onto the story or through
 * AttributeService.UpdateAttributeObjectLinkRows. _isSelfUpdating is raised while controls are
 * being filled so that handlers fired by those assignments do not write the loaded values back.
 * Save only commits when the loaded story id still matches the current story.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Belnotro.AppCloud;

using Belnotro.Domain.Facade;
using Belnotro.Domain.Management;
using Belnotro.Main.Management;
using Belnotro.Main.Service.Domain;
using Belnotro.Main.View.NodeEdgeSetView.ControlPanel;
using Belnotro.Utils;
using Belnotro.Utils.UI;


namespace Belnotro.Main.View.NodeEdgeSetView.Builder
{
    public class StoryPropertiesControl : GenericBuilderControl
    {
        #region Private Data Members

        private System.ComponentModel.IContainer components;

        private Panel panel1;
        private GroupBox _autoAdvanceGroupBox;
        private GroupBox _dynamicDataGroupBox;
        private CheckBox _webTrackerCheckBox;
        private CheckBox _webServicesCheckBox;
        private Belnotro.Main.View.Common.CategoryAndKeywordsControl categoryAndKeywordsControl;
        private Belnotro.UIComponents.View.CustomControls.FBLabel m_fileNameLabel;
        private Belnotro.UIComponents.View.CustomControls.FBTextBox m_fileNameTextBox;

        /// <summary>
        /// Id of the story last loaded by SetStoryProperties. Save compares it with the current
        /// story, and Reset sets it back to Guid.Empty so that Save returns false until the next
        /// load.
        /// </summary>
        private Guid _storyId = Guid.Empty;

        private Panel _contentPanel;
        private CheckBox _loopCheckBox;
        private Belnotro.UIComponents.View.CustomControls.FBTextBox chaptersTextBox;
        private Belnotro.UIComponents.View.CustomControls.FBLabel chaptersLabel;
        private Belnotro.UIComponents.View.CustomControls.FBLabel pagesLabel;
        private Belnotro.UIComponents.View.CustomControls.FBTextBox pagesTextBox;
        private GroupBox _soundtrackGroupBox;
        private Belnotro.UIComponents.View.CustomControls.FBLabel fbLabel1;
        private Belnotro.UIComponents.View.CustomControls.FBLabel fbLabel4;
        private Belnotro.UIComponents.View.CustomControls.FBLabel fbLabel3;
        private Belnotro.UIComponents.View.CustomControls.FBLabel fbLabel2;
        private Belnotro.UIComponents.View.CustomControls.FBTextBox _backgroundAudioTextBox;
        private Belnotro.UIComponents.View.CustomControls.FBImageButton _browsAudioButton;
        private Belnotro.UIComponents.View.CustomControls.FBImageButton _clearAudioButton;
        private CheckBox _backgroundAudioLoopCheckBox;
        private TrackBar _backgroundAudioVolumeTrackBar;

        /// <summary>
        /// Lazily created shared instance behind Instance; the constructor is private, so this is
        /// the only way to get one.
        /// </summary>
        private static StoryPropertiesControl _instance;

        /// <summary>
        /// Placeholder returned by ContentControl; it is created on first request and reused
        /// afterwards.
        /// </summary>
        private PlaceHolderControl _placeHolder;
        /// <summary>
        /// Placeholder returned by FormatControl while no story is loaded.
        /// </summary>
        private PlaceHolderControl _formatPlaceHolder;

        #endregion

        #region Constructors

        private StoryPropertiesControl()
        {
            this.InitializeComponent();

            // In the designer, the pro-feature update and the subscription to SecurityService's
            // static event are both skipped.
            if (!UIUtils.DesignMode)
            {
                UpdateProFeatures();
                SecurityService.VersionStateChanged += this.SecurityService_VersionStateChanged;
            }
        }

        #endregion

        #region Overrides

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.categoryAndKeywordsControl = new Belnotro.Main.View.Common.CategoryAndKeywordsControl();
            this._dynamicDataGroupBox = new System.Windows.Forms.GroupBox();
            this._webTrackerCheckBox = new System.Windows.Forms.CheckBox();
            this._webServicesCheckBox = new System.Windows.Forms.CheckBox();
            this._autoAdvanceGroupBox = new System.Windows.Forms.GroupBox();
            this._loopCheckBox = new System.Windows.Forms.CheckBox();
            this.m_fileNameLabel = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this.m_fileNameTextBox = new Belnotro.UIComponents.View.CustomControls.FBTextBox();
            this._contentPanel = new System.Windows.Forms.Panel();
            this._soundtrackGroupBox = new System.Windows.Forms.GroupBox();
            this.fbLabel4 = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this.fbLabel3 = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this.fbLabel2 = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this._backgroundAudioVolumeTrackBar = new System.Windows.Forms.TrackBar();
            this._clearAudioButton = new Belnotro.UIComponents.View.CustomControls.FBImageButton();
            this._browsAudioButton = new Belnotro.UIComponents.View.CustomControls.FBImageButton();
            this._backgroundAudioTextBox = new Belnotro.UIComponents.View.CustomControls.FBTextBox();
            this.fbLabel1 = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this._backgroundAudioLoopCheckBox = new System.Windows.Forms.CheckBox();
            this.chaptersTextBox = new Belnotro.UIComponents.View.CustomControls.FBTextBox();
            this.chaptersLabel = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this.pagesLabel = new Belnotro.UIComponents.View.CustomControls.FBLabel();
            this.pagesTextBox = new Belnotro.UIComponents.View.CustomControls.FBTextBox();
            this._dynamicDataGroupBox.SuspendLayout();
            this._autoAdvanceGroupBox.SuspendLayout();
            this._contentPanel.SuspendLayout();
            this._soundtrackGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._backgroundAudioVolumeTrackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(218, 527);
            this.panel1.TabIndex = 0;
            // 
            // categoryAndKeywordsControl
            // 
            this.categoryAndKeywordsControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.categoryAndKeywordsControl.Description = "";
            this.categoryAndKeywordsControl.Location = new System.Drawing.Point(3, 38);
            this.categoryAndKeywordsControl.Name = "categoryAndKeywordsControl";
            this.categoryAndKeywordsControl.ReadOnly = false;
            this.categoryAndKeywordsControl.Size = new System.Drawing.Size(337, 155);
            this.categoryAndKeywordsControl.TabIndex = 2;
            this.categoryAndKeywordsControl.KeywordsChanged += new System.EventHandler(this.categoryAndKeywordsControl_KeywordsChanged);
            this.categoryAndKeywordsControl.DescriptionChanged += new System.EventHandler(this.categoryAndKeywordsControl_DescriptionChanged);
            this.categoryAndKeywordsControl.CategoryChanged += new System.EventHandler(this.categoryAndKeywordsControl_CategoryChanged);
            // 
            // _dynamicDataGroupBox
            // 
            this._dynamicDataGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._dynamicDataGroupBox.Controls.Add(this._webTrackerCheckBox);
            this._dynamicDataGroupBox.Controls.Add(this._webServicesCheckBox);
            this._dynamicDataGroupBox.Location = new System.Drawing.Point(10, 423);
            this._dynamicDataGroupBox.Name = "_dynamicDataGroupBox";
            this._dynamicDataGroupBox.Size = new System.Drawing.Size(323, 47);
            this._dynamicDataGroupBox.TabIndex = 7;
            this._dynamicDataGroupBox.TabStop = false;
            this._dynamicDataGroupBox.Text = "Dynamic Data Settings";
            // 
            // _webTrackerCheckBox
            // 
            this._webTrackerCheckBox.AutoSize = true;
            this._webTrackerCheckBox.Location = new System.Drawing.Point(120, 21);
            this._webTrackerCheckBox.Name = "_webTrackerCheckBox";
            this._webTrackerCheckBox.Size = new System.Drawing.Size(71, 17);
            this._webTrackerCheckBox.TabIndex = 1;
            this._webTrackerCheckBox.Text = "Analytics";
            this._webTrackerCheckBox.UseVisualStyleBackColor = true;
            this._webTrackerCheckBox.CheckedChanged += new System.EventHandler(this._webTrackerCheckBox_CheckedChanged);
            // 
            // _webServicesCheckBox
            // 
            this._webServicesCheckBox.AutoSize = true;
            this._webServicesCheckBox.Enabled = false;
            this._webServicesCheckBox.Location = new System.Drawing.Point(9, 21);
            this._webServicesCheckBox.Name = "_webServicesCheckBox";
            this._webServicesCheckBox.Size = new System.Drawing.Size(93, 17);
            this._webServicesCheckBox.TabIndex = 0;
            this._webServicesCheckBox.Text = "Web Services";
            this._webServicesCheckBox.UseVisualStyleBackColor = true;
            this._webServicesCheckBox.CheckedChanged += new System.EventHandler(this._webServicesCheckBox_CheckedChanged);
            // 
            // _autoAdvanceGroupBox
            // 
            this._autoAdvanceGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._autoAdvanceGroupBox.Controls.Add(this._loopCheckBox);
            this._autoAdvanceGroupBox.Location = new System.Drawing.Point(10, 222);
            this._autoAdvanceGroupBox.Name = "_autoAdvanceGroupBox";
            this._autoAdvanceGroupBox.Size = new System.Drawing.Size(323, 47);
            this._autoAdvanceGroupBox.TabIndex = 5;
            this._autoAdvanceGroupBox.TabStop = false;
            this._autoAdvanceGroupBox.Text = "Navigation Settings";
            // 
            // _loopCheckBox
            // 
            this._loopCheckBox.AutoSize = true;
            this._loopCheckBox.Location = new System.Drawing.Point(9, 21);
            this._loopCheckBox.Name = "_loopCheckBox";
            this._loopCheckBox.Size = new System.Drawing.Size(81, 17);
            this._loopCheckBox.TabIndex = 0;
            this._loopCheckBox.Text = "Loop Story";
            this._loopCheckBox.UseVisualStyleBackColor = true;
            this._loopCheckBox.CheckedChanged += new System.EventHandler(this._loopCheckBox_CheckedChanged);
            // 
            // m_fileNameLabel
            // 
            this.m_fileNameLabel.AutoSize = true;
            this.m_fileNameLabel.Border = false;
            this.m_fileNameLabel.BorderColor = System.Drawing.Color.Black;
            this.m_fileNameLabel.BorderSize = 1;
            this.m_fileNameLabel.ClearCorners = false;
            this.m_fileNameLabel.Location = new System.Drawing.Point(7, 15);
            this.m_fileNameLabel.Name = "m_fileNameLabel";
            this.m_fileNameLabel.Radius = 8;
            this.m_fileNameLabel.RoundedBorder = false;
            this.m_fileNameLabel.Size = new System.Drawing.Size(28, 13);
            this.m_fileNameLabel.TabIndex = 14;
            this.m_fileNameLabel.Text = "File:";
            // 
            // m_fileNameTextBox
            // 
            this.m_fileNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_fileNameTextBox.AutoSpellCheck = false;
            this.m_fileNameTextBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this.m_fileNameTextBox.ContextMenuDefault = null;
            this.m_fileNameTextBox.CueText = "";
            this.m_fileNameTextBox.CueTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.m_fileNameTextBox.CueTextForeColor = System.Drawing.SystemColors.GrayText;
            this.m_fileNameTextBox.FocusSelect = true;
            this.m_fileNameTextBox.ForeColor = System.Drawing.SystemColors.GrayText;
            this.m_fileNameTextBox.GetFocusOnContextMenu = false;
            this.m_fileNameTextBox.Location = new System.Drawing.Point(52, 12);
            this.m_fileNameTextBox.MinimumSize = new System.Drawing.Size(10, 10);
            this.m_fileNameTextBox.Name = "m_fileNameTextBox";
            this.m_fileNameTextBox.ReadOnly = true;
            this.m_fileNameTextBox.ShowCutCopyPasteContextMenu = false;
            this.m_fileNameTextBox.ShowCutCopyPasteContextMenuStrip = true;
            this.m_fileNameTextBox.Size = new System.Drawing.Size(281, 22);
            this.m_fileNameTextBox.TabIndex = 0;
            this.m_fileNameTextBox.Text = "Disable";
            this.m_fileNameTextBox.UnderlineYOffset = 0;
            // 
            // _contentPanel
            // 
            this._contentPanel.BackColor = System.Drawing.SystemColors.Control;
            this._contentPanel.Controls.Add(this._soundtrackGroupBox);
            this._contentPanel.Controls.Add(this.m_fileNameLabel);
            this._contentPanel.Controls.Add(this.m_fileNameTextBox);
            this._contentPanel.Controls.Add(this.categoryAndKeywordsControl);
            this._contentPanel.Controls.Add(this._dynamicDataGroupBox);
            this._contentPanel.Controls.Add(this._autoAdvanceGroupBox);
            this._contentPanel.Controls.Add(this.chaptersTextBox);
            this._contentPanel.Controls.Add(this.chaptersLabel);
            this._contentPanel.Controls.Add(this.pagesLabel);
            this._contentPanel.Controls.Add(this.pagesTextBox);
            this._contentPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._contentPanel.Location = new System.Drawing.Point(0, 0);
            this._contentPanel.Name = "_contentPanel";
            this._contentPanel.Size = new System.Drawing.Size(343, 479);
            this._contentPanel.TabIndex = 0;
            // 
            // _soundtrackGroupBox
            // 
            this._soundtrackGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._soundtrackGroupBox.Controls.Add(this.fbLabel4);
            this._soundtrackGroupBox.Controls.Add(this.fbLabel3);
            this._soundtrackGroupBox.Controls.Add(this.fbLabel2);
            this._soundtrackGroupBox.Controls.Add(this._backgroundAudioVolumeTrackBar);
            this._soundtrackGroupBox.Controls.Add(this._clearAudioButton);
            this._soundtrackGroupBox.Controls.Add(this._browsAudioButton);
            this._soundtrackGroupBox.Controls.Add(this._backgroundAudioTextBox);
            this._soundtrackGroupBox.Controls.Add(this.fbLabel1);
            this._soundtrackGroupBox.Controls.Add(this._backgroundAudioLoopCheckBox);
            this._soundtrackGroupBox.Location = new System.Drawing.Point(10, 275);
            this._soundtrackGroupBox.Name = "_soundtrackGroupBox";
            this._soundtrackGroupBox.Size = new System.Drawing.Size(323, 142);
            this._soundtrackGroupBox.TabIndex = 6;
            this._soundtrackGroupBox.TabStop = false;
            this._soundtrackGroupBox.Text = "Soundtrack";
            // 
            // fbLabel4
            // 
            this.fbLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fbLabel4.AutoSize = true;
            this.fbLabel4.Border = false;
            this.fbLabel4.BorderColor = System.Drawing.Color.Black;
            this.fbLabel4.BorderSize = 1;
            this.fbLabel4.ClearCorners = false;
            this.fbLabel4.Location = new System.Drawing.Point(298, 121);
            this.fbLabel4.Name = "fbLabel4";
            this.fbLabel4.Radius = 8;
            this.fbLabel4.RoundedBorder = false;
            this.fbLabel4.Size = new System.Drawing.Size(19, 13);
            this.fbLabel4.TabIndex = 22;
            this.fbLabel4.Text = "10";
            // 
            // fbLabel3
            // 
            this.fbLabel3.AutoSize = true;
            this.fbLabel3.Border = false;
            this.fbLabel3.BorderColor = System.Drawing.Color.Black;
            this.fbLabel3.BorderSize = 1;
            this.fbLabel3.ClearCorners = false;
            this.fbLabel3.Location = new System.Drawing.Point(12, 121);
            this.fbLabel3.Name = "fbLabel3";
            this.fbLabel3.Radius = 8;
            this.fbLabel3.RoundedBorder = false;
            this.fbLabel3.Size = new System.Drawing.Size(13, 13);
            this.fbLabel3.TabIndex = 21;
            this.fbLabel3.Text = "0";
            // 
            // fbLabel2
            // 
            this.fbLabel2.AutoSize = true;
            this.fbLabel2.Border = false;
            this.fbLabel2.BorderColor = System.Drawing.Color.Black;
            this.fbLabel2.BorderSize = 1;
            this.fbLabel2.ClearCorners = false;
            this.fbLabel2.Location = new System.Drawing.Point(6, 70);
            this.fbLabel2.Name = "fbLabel2";
            this.fbLabel2.Radius = 8;
            this.fbLabel2.RoundedBorder = false;
            this.fbLabel2.Size = new System.Drawing.Size(49, 13);
            this.fbLabel2.TabIndex = 20;
            this.fbLabel2.Text = "Volume:";
            // 
            // _backgroundAudioVolumeTrackBar
            // 
            this._backgroundAudioVolumeTrackBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._backgroundAudioVolumeTrackBar.LargeChange = 1;
            this._backgroundAudioVolumeTrackBar.Location = new System.Drawing.Point(6, 86);
            this._backgroundAudioVolumeTrackBar.Name = "_backgroundAudioVolumeTrackBar";
            this._backgroundAudioVolumeTrackBar.Size = new System.Drawing.Size(314, 45);
            this._backgroundAudioVolumeTrackBar.TabIndex = 4;
            this._backgroundAudioVolumeTrackBar.Value = 5;
            this._backgroundAudioVolumeTrackBar.ValueChanged += new System.EventHandler(this._backgroundAudioVolumeTrackBar_ValueChanged);
            // 
            // _clearAudioButton
            // 
            this._clearAudioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._clearAudioButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._clearAudioButton.Image = global::Belnotro.Properties.Resources.delete;
            this._clearAudioButton.ImageActive = null;
            this._clearAudioButton.ImageActiveKey = null;
            this._clearAudioButton.ImageDown = null;
            this._clearAudioButton.ImageDownKey = null;
            this._clearAudioButton.ImageInactive = null;
            this._clearAudioButton.ImageInactiveKey = null;
            this._clearAudioButton.ImageOver = null;
            this._clearAudioButton.ImageOverKey = null;
            this._clearAudioButton.Location = new System.Drawing.Point(293, 18);
            this._clearAudioButton.Name = "_clearAudioButton";
            this._clearAudioButton.ScaleImageActive = null;
            this._clearAudioButton.ScaleImageDown = null;
            this._clearAudioButton.ScaleImageInactive = null;
            this._clearAudioButton.ScaleImageOver = null;
            this._clearAudioButton.Size = new System.Drawing.Size(27, 22);
            this._clearAudioButton.TabIndex = 2;
            this._clearAudioButton.UseVisualStyleBackColor = true;
            this._clearAudioButton.Click += new System.EventHandler(this._clearAudioButton_Click);
            // 
            // _browsAudioButton
            // 
            this._browsAudioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._browsAudioButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._browsAudioButton.Image = global::Belnotro.Properties.Resources.browse_openFile;
            this._browsAudioButton.ImageActive = null;
            this._browsAudioButton.ImageActiveKey = null;
            this._browsAudioButton.ImageDown = null;
            this._browsAudioButton.ImageDownKey = null;
            this._browsAudioButton.ImageInactive = null;
            this._browsAudioButton.ImageInactiveKey = null;
            this._browsAudioButton.ImageOver = null;
            this._browsAudioButton.ImageOverKey = null;
            this._browsAudioButton.Location = new System.Drawing.Point(260, 18);
            this._browsAudioButton.Name = "_browsAudioButton";
            this._browsAudioButton.ScaleImageActive = null;
            this._browsAudioButton.ScaleImageDown = null;
            this._browsAudioButton.ScaleImageInactive = null;
            this._browsAudioButton.ScaleImageOver = null;
            this._browsAudioButton.Size = new System.Drawing.Size(27, 22);
            this._browsAudioButton.TabIndex = 1;
            this._browsAudioButton.UseVisualStyleBackColor = true;
            this._browsAudioButton.Click += new System.EventHandler(this._browsAudioButton_Click);
            // 
            // _backgroundAudioTextBox
            // 
            this._backgroundAudioTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._backgroundAudioTextBox.AutoSpellCheck = false;
            this._backgroundAudioTextBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this._backgroundAudioTextBox.ContextMenuDefault = null;
            this._backgroundAudioTextBox.CueText = "";
            this._backgroundAudioTextBox.CueTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._backgroundAudioTextBox.CueTextForeColor = System.Drawing.SystemColors.GrayText;
            this._backgroundAudioTextBox.FocusSelect = true;
            this._backgroundAudioTextBox.ForeColor = System.Drawing.SystemColors.GrayText;
            this._backgroundAudioTextBox.GetFocusOnContextMenu = false;
            this._backgroundAudioTextBox.Location = new System.Drawing.Point(42, 18);
            this._backgroundAudioTextBox.MinimumSize = new System.Drawing.Size(10, 10);
            this._backgroundAudioTextBox.Name = "_backgroundAudioTextBox";
            this._backgroundAudioTextBox.ReadOnly = true;
            this._backgroundAudioTextBox.ShowCutCopyPasteContextMenu = false;
            this._backgroundAudioTextBox.ShowCutCopyPasteContextMenuStrip = true;
            this._backgroundAudioTextBox.Size = new System.Drawing.Size(212, 22);
            this._backgroundAudioTextBox.TabIndex = 0;
            this._backgroundAudioTextBox.UnderlineYOffset = 0;
            // 
            // fbLabel1
            // 
            this.fbLabel1.AutoSize = true;
            this.fbLabel1.Border = false;
            this.fbLabel1.BorderColor = System.Drawing.Color.Black;
            this.fbLabel1.BorderSize = 1;
            this.fbLabel1.ClearCorners = false;
            this.fbLabel1.Location = new System.Drawing.Point(6, 21);
            this.fbLabel1.Name = "fbLabel1";
            this.fbLabel1.Radius = 8;
            this.fbLabel1.RoundedBorder = false;
            this.fbLabel1.Size = new System.Drawing.Size(28, 13);
            this.fbLabel1.TabIndex = 15;
            this.fbLabel1.Text = "File:";
            // 
            // _backgroundAudioLoopCheckBox
            // 
            this._backgroundAudioLoopCheckBox.AutoSize = true;
            this._backgroundAudioLoopCheckBox.Location = new System.Drawing.Point(9, 46);
            this._backgroundAudioLoopCheckBox.Name = "_backgroundAudioLoopCheckBox";
            this._backgroundAudioLoopCheckBox.Size = new System.Drawing.Size(114, 17);
            this._backgroundAudioLoopCheckBox.TabIndex = 3;
            this._backgroundAudioLoopCheckBox.Text = "Loop Soundtrack";
            this._backgroundAudioLoopCheckBox.UseVisualStyleBackColor = true;
            this._backgroundAudioLoopCheckBox.CheckedChanged += new System.EventHandler(this._backgroundAudioLoopCheckBox_CheckedChanged);
            // 
            // chaptersTextBox
            // 
            this.chaptersTextBox.AutoSpellCheck = false;
            this.chaptersTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.chaptersTextBox.ContextMenuDefault = null;
            this.chaptersTextBox.CueText = "";
            this.chaptersTextBox.CueTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.chaptersTextBox.CueTextForeColor = System.Drawing.SystemColors.GrayText;
            this.chaptersTextBox.FocusSelect = true;
            this.chaptersTextBox.GetFocusOnContextMenu = false;
            this.chaptersTextBox.Location = new System.Drawing.Point(165, 194);
            this.chaptersTextBox.MinimumSize = new System.Drawing.Size(10, 10);
            this.chaptersTextBox.Name = "chaptersTextBox";
            this.chaptersTextBox.ReadOnly = true;
            this.chaptersTextBox.ShowCutCopyPasteContextMenu = false;
            this.chaptersTextBox.ShowCutCopyPasteContextMenuStrip = true;
            this.chaptersTextBox.Size = new System.Drawing.Size(36, 22);
            this.chaptersTextBox.TabIndex = 4;
            this.chaptersTextBox.UnderlineYOffset = 0;
            // 
            // chaptersLabel
            // 
            this.chaptersLabel.AutoSize = true;
            this.chaptersLabel.Border = false;
            this.chaptersLabel.BorderColor = System.Drawing.Color.Black;
            this.chaptersLabel.BorderSize = 1;
            this.chaptersLabel.ClearCorners = false;
            this.chaptersLabel.Location = new System.Drawing.Point(103, 199);
            this.chaptersLabel.Name = "chaptersLabel";
            this.chaptersLabel.Radius = 8;
            this.chaptersLabel.RoundedBorder = false;
            this.chaptersLabel.Size = new System.Drawing.Size(56, 13);
            this.chaptersLabel.TabIndex = 7;
            this.chaptersLabel.Text = "Chapters:";
            // 
            // pagesLabel
            // 
            this.pagesLabel.AutoSize = true;
            this.pagesLabel.Border = false;
            this.pagesLabel.BorderColor = System.Drawing.Color.Black;
            this.pagesLabel.BorderSize = 1;
            this.pagesLabel.ClearCorners = false;
            this.pagesLabel.Location = new System.Drawing.Point(7, 199);
            this.pagesLabel.Name = "pagesLabel";
            this.pagesLabel.Radius = 8;
            this.pagesLabel.RoundedBorder = false;
            this.pagesLabel.Size = new System.Drawing.Size(40, 13);
            this.pagesLabel.TabIndex = 3;
            this.pagesLabel.Text = "Pages:";
            // 
            // pagesTextBox
            // 
            this.pagesTextBox.AutoSpellCheck = false;
            this.pagesTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.pagesTextBox.ContextMenuDefault = null;
            this.pagesTextBox.CueText = "";
            this.pagesTextBox.CueTextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.pagesTextBox.CueTextForeColor = System.Drawing.SystemColors.GrayText;
            this.pagesTextBox.FocusSelect = true;
            this.pagesTextBox.GetFocusOnContextMenu = false;
            this.pagesTextBox.Location = new System.Drawing.Point(54, 194);
            this.pagesTextBox.MinimumSize = new System.Drawing.Size(10, 10);
            this.pagesTextBox.Name = "pagesTextBox";
            this.pagesTextBox.ReadOnly = true;
            this.pagesTextBox.ShowCutCopyPasteContextMenu = false;
            this.pagesTextBox.ShowCutCopyPasteContextMenuStrip = true;
            this.pagesTextBox.Size = new System.Drawing.Size(36, 22);
            this.pagesTextBox.TabIndex = 3;
            this.pagesTextBox.UnderlineYOffset = 0;
            // 
            // StoryPropertiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = global::Belnotro.Properties.Settings.Default.ApplicationBackground;
            this.Controls.Add(this._contentPanel);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Font", global::Belnotro.Properties.Settings.Default, "SystemFont", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.Font = global::Belnotro.Properties.Settings.Default.SystemFont;
            this.Name = "StoryPropertiesControl";
            this.Size = new System.Drawing.Size(343, 597);
            this._dynamicDataGroupBox.ResumeLayout(false);
            this._dynamicDataGroupBox.PerformLayout();
            this._autoAdvanceGroupBox.ResumeLayout(false);
            this._autoAdvanceGroupBox.PerformLayout();
            this._contentPanel.ResumeLayout(false);
            this._contentPanel.PerformLayout();
            this._soundtrackGroupBox.ResumeLayout(false);
            this._soundtrackGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._backgroundAudioVolumeTrackBar)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Properties

        /// <summary>
        /// Creates the control on first access and returns that same object on every later call.
        /// </summary>
        internal static StoryPropertiesControl Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new StoryPropertiesControl();
                }
                return _instance;
            }
        }

        #endregion

        #region Attribute Settings

        /// <summary>
        /// Clearing the id makes Save fail, and nulling _webServices, _webTracker and _loop makes
        /// their checkbox handlers skip writing until SetStoryProperties rebuilds them.
        /// </summary>
        internal void Reset()
        {
            _storyId = Guid.Empty;

            _webServices = null;
            _webTracker = null;
            _loop = null;
        }

        /// <summary>
        /// Fills every control from the current story. It must run before the attribute handlers
        /// can write, because they do nothing while their facade is null.
        /// </summary>
        internal void SetStoryProperties()
        {
            if (StoryFileManager.IsStoryLoaded)
            {
                // UpdateProperties raises and lowers _isSelfUpdating itself, so the flag is raised
                // again just below for the rest of the loading.
                this.UpdateProperties();
                _storyId = StoryFileManager.CurrentStory.StoryId;

                _isSelfUpdating = true;

                if (StoryFileManager.CurrentStory != null)
                {
                    // The counts are shown as plain numbers in read-only boxes, e.g. a story with
                    // 12 pages and 3 chapters shows "12" and "3".
                    this.pagesTextBox.Text = StoryFileManager.CurrentStory.Pages.Count.ToString();
                    this.chaptersTextBox.Text = StoryFileManager.CurrentStory.Chapters.Count.ToString();
                }
                else
                {
                    this.pagesTextBox.Text = "0";
                    this.chaptersTextBox.Text = "0";
                }

                var attribute = AttributeManager.GetAttribute(Properties.AttributeAssociation.STORY, "WebServices");
                // Reuses an existing link for the attribute if one is found. Otherwise a new
                // facade is built from the attribute, with the current story as its owner.
                var attributeObjectLink = AttributeObjectLinkManager.GetAttributeObjectLink(1, attribute);
                if (attributeObjectLink != null)
                {
                    _webServices = new AttributeObjectLinkFacade(StoryFileManager.CurrentStory, attributeObjectLink);
                }
                else
                {
                    _webServices = new AttributeObjectLinkFacade(StoryFileManager.CurrentStory,
                        attribute, StoryFileManager.CurrentStory);
                }
                // Attribute.Values[0] is treated as the checked state throughout this control. A
                // box is ticked only when the stored value equals that first entry, and every
                // handler writes Values[0] for checked and Values[1] for unchecked.
                _webServicesCheckBox.Checked = _webServices.Value.Equals(_webServices.Attribute.Values[0]);

                attribute = AttributeManager.GetAttribute(Properties.AttributeAssociation.STORY, "WebTracker");
                attributeObjectLink = AttributeObjectLinkManager.GetAttributeObjectLink(1, attribute);
                if (attributeObjectLink != null)
                {
                    _webTracker = new AttributeObjectLinkFacade(StoryFileManager.CurrentStory, attributeObjectLink);
                }
                else
                {
                    _webTracker = new AttributeObjectLinkFacade(StoryFileManager.CurrentStory,
                        attribute, StoryFileManager.CurrentStory);
                }
                // Ticking analytics here also ticks web services through
                // _webTrackerCheckBox_CheckedChanged. That handler does not persist anything now
                // because _isSelfUpdating is true.
                _webTrackerCheckBox.Checked = _webTracker.Value.Equals(_webTracker.Attribute.Values[0]);

                attribute = AttributeManager.GetAttribute(Properties.AttributeAssociation.STORY, "Loop");
                attributeObjectLink = AttributeObjectLinkManager.GetAttributeObjectLink(1, attribute);
                if (attributeObjectLink != null)
                {
                    _loop = new AttributeObjectLinkFacade(StoryFileManager.CurrentStory, attributeObjectLink);
                }
                else
                {
                    _loop = new AttributeObjectLinkFacade(StoryFileManager.CurrentStory,
                        attribute, StoryFileManager.CurrentStory);
                }
                _loopCheckBox.Checked = _loop.Value.Equals(_loop.Attribute.Values[0]);

                // Background Audio
                attribute = AttributeManager.GetAttribute(Properties.AttributeAssociation.STORY, "BackgroundAudio");
                attributeObjectLink = AttributeObjectLinkManager.GetAttributeObjectLink(1, attribute);
                if (attributeObjectLink != null)
                {
                    _backgroundAudio = new AttributeObjectLinkFacade(StoryFileManager.CurrentStory, attributeObjectLink);
                }
                else
                {
                    _backgroundAudio = new AttributeObjectLinkFacade(StoryFileManager.CurrentStory, attribute, StoryFileManager.CurrentStory);
                }
                this._backgroundAudioTextBox.Text = _backgroundAudio.Value;
                // The clear button is only usable when a soundtrack file name is stored.
                this._clearAudioButton.Enabled = !string.IsNullOrEmpty(_backgroundAudio.Value);

                // Background Audio Loop
                attribute = AttributeManager.GetAttribute(Properties.AttributeAssociation.STORY, "BackgroundAudioLoop");
                attributeObjectLink = AttributeObjectLinkManager.GetAttributeObjectLink(1, attribute);
                if (attributeObjectLink != null)
                {
                    _backgroundAudioLoop = new AttributeObjectLinkFacade(StoryFileManager.CurrentStory, attributeObjectLink);
                }
                else
                {
                    _backgroundAudioLoop = new AttributeObjectLinkFacade(StoryFileManager.CurrentStory, attribute, StoryFileManager.CurrentStory);
                }
                this._backgroundAudioLoopCheckBox.Checked = this._backgroundAudioLoop.Value.Equals(this._backgroundAudioLoop.Attribute.Values[0]);

                // Background Audio Volume
                attribute = AttributeManager.GetAttribute(Properties.AttributeAssociation.STORY, "BackgroundAudioVolume");
                attributeObjectLink = AttributeObjectLinkManager.GetAttributeObjectLink(1, attribute);
                if (attributeObjectLink != null)
                {
                    _backgroundAudioVolume = new AttributeObjectLinkFacade(StoryFileManager.CurrentStory, attributeObjectLink);
                }
                else
                {
                    _backgroundAudioVolume = new AttributeObjectLinkFacade(StoryFileManager.CurrentStory, attribute, StoryFileManager.CurrentStory);
                }
                // The stored volume is a decimal string that uses a US number format, scaled by
                // ten for the slider. For example, "0.5" becomes 5 and "1.0" becomes 10. The
                // scaled value must fall within the slider's range, which the "0" and "10" labels
                // mark.
                this._backgroundAudioVolumeTrackBar.Value = Convert.ToInt32(decimal.Parse(_backgroundAudioVolume.Value, StringUtils.USNumberFormatInfo) * 10);
                
                var sourcePath = StoryFileManager.CurrentStory.SourcePath;
                if (!string.IsNullOrEmpty(sourcePath))
                {
                    // Shows where the story was loaded from or saved to; a story with no path yet
                    // gets a fixed placeholder text.
                    m_fileNameTextBox.Text = sourcePath;
                }
                else
                {
                    m_fileNameTextBox.Text = "(Unsaved Story)";
                }

                _isSelfUpdating = false;
            }
        }

        /// <summary>
        /// Loads description, category list, selected category and keywords into the shared
        /// category control under _isSelfUpdating. This keeps its change events from writing the
        /// same values back to the story.
        /// </summary>
        internal void UpdateProperties()
        {
            if (StoryFileManager.IsStoryLoaded)
            {
                _isSelfUpdating = true;

                //// Story Name
                var name = StoryFileManager.CurrentStory.StoryName;

                // Story Description
                var description = StoryFileManager.CurrentStory.Description;
                // A null description is shown as an empty string.
                categoryAndKeywordsControl.Description = string.IsNullOrEmpty(description) ? string.Empty : description;
                categoryAndKeywordsControl.ReadOnly = false;
                // The control receives its own copy of the category list rather than
                // StoryDataService's list.
                categoryAndKeywordsControl.StoryCategories = new List<Category>(StoryDataService.StoryCategories);
                categoryAndKeywordsControl.StoryCategoryId = StoryFileManager.CurrentStory.CategoryId;
                categoryAndKeywordsControl.Keywords = StoryFileManager.CurrentStory.Keywords.ToString();

                _isSelfUpdating = false;
            }
        }

        /// <summary>
        /// Always hands out the placeholder, never this control.
        /// </summary>
        internal Control ContentControl
        {
            get
            {
                if (_placeHolder == null)
                {
                    _placeHolder = new PlaceHolderControl();
                }
                return _placeHolder;
            }
        }

        /// <summary>
        /// Returns this control when a story is loaded and the shared placeholder otherwise.
        /// </summary>
        internal Control FormatControl
        {
            get
            {
                if (StoryFileManager.IsStoryLoaded)
                {
                    return this;
                }
                else
                {
                    if (_formatPlaceHolder == null)
                    {
                        _formatPlaceHolder = new PlaceHolderControl();
                    }
                    return _formatPlaceHolder;
                }
            }
        }

        internal Control NavigationControl
        {
            get { return null; }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Sets the loop checkbox enabled unconditionally, and runs again whenever SecurityService
        /// reports a version state change.
        /// </summary>
        private void UpdateProFeatures()
        {
            this._loopCheckBox.Enabled = true;
        }

        private void SecurityService_VersionStateChanged(object sender, System.EventArgs e)
        {
            this.UpdateProFeatures();
        }

        #endregion

        #region Save

        /// <summary>
        /// Copies description and keywords from the category control back onto the story. It
        /// returns false without changing anything if no story is loaded or the loaded story's id
        /// differs from the one captured at load.
        /// </summary>
        internal bool Save()
        {
            if (StoryFileManager.IsStoryLoaded &&
                _storyId.Equals(StoryFileManager.CurrentStory.StoryId))
            {
                // Story Description
                StoryFileManager.CurrentStory.Description = this.categoryAndKeywordsControl.Description;
                StoryFileManager.CurrentStory.Keywords = this.categoryAndKeywordsControl.Keywords;

                return true;
            }
            return false;
        }

        private AttributeObjectLinkFacade _webServices;
        private AttributeObjectLinkFacade _webTracker;

        #endregion

        #region Attribute Handling Logic

        /// <summary>
        /// Analytics depends on web services: ticking this box ticks web services too, and that
        /// handler then persists its own attribute.
        /// </summary>
        private void _webTrackerCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Handle Auto-forcing of dependencies
            if (_webTrackerCheckBox.Checked)
            {
                _webServicesCheckBox.Checked = true;
            }

            // Writes only for user edits on a loaded story after SetStoryProperties has built the
            // facade; the dependency forcing above still happens during loading.
            if (!_isSelfUpdating && this._webTracker != null && StoryFileManager.IsStoryLoaded)
            {
                _webTracker.Value = (_webTrackerCheckBox.Checked ? _webTracker.Attribute.Values[0] : _webTracker.Attribute.Values[1]);
                AttributeService.UpdateAttributeObjectLinkRows(StoryFileManager.CurrentStory, _webTracker);
            }
        }

        /// <summary>
        /// The reverse dependency: unticking web services unticks analytics, whose handler then
        /// stores its unchecked value.
        /// </summary>
        private void _webServicesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Handle Auto-forcing of dependencies
            if (!_webServicesCheckBox.Checked)
            {
                _webTrackerCheckBox.Checked = false;
            }

            if (!_isSelfUpdating && this._webServices != null && StoryFileManager.IsStoryLoaded)
            {
                _webServices.Value = (_webServicesCheckBox.Checked ? _webServices.Attribute.Values[0] : _webServices.Attribute.Values[1]);
                AttributeService.UpdateAttributeObjectLinkRows(StoryFileManager.CurrentStory, _webServices);
            }
        }

        private AttributeObjectLinkFacade _loop;

        /// <summary>
        /// Stores Values[0] or Values[1] for the story loop attribute and pushes the change through
        /// AttributeService.
        /// </summary>
        private void _loopCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!_isSelfUpdating && this._loop != null && StoryFileManager.IsStoryLoaded)
            {
                _loop.Value = (_loopCheckBox.Checked ? _loop.Attribute.Values[0] : _loop.Attribute.Values[1]);
                AttributeService.UpdateAttributeObjectLinkRows(StoryFileManager.CurrentStory, _loop);
            }
        }

        #endregion

        #region Category and Keywords Handling

        /// <summary>
        /// True while controls are being filled from the story. Every handler in this control
        /// except _browsAudioButton_Click checks it before writing.
        /// </summary>
        private bool _isSelfUpdating = false;

        /// <summary>
        /// A null selection is ignored; a category without a client guid stores Guid.Empty as the
        /// story's category id.
        /// </summary>
        private void categoryAndKeywordsControl_CategoryChanged(object sender, EventArgs e)
        {
            if (!_isSelfUpdating && StoryFileManager.IsStoryLoaded)
            {
                Category storyCategory = this.categoryAndKeywordsControl.StoryCategory;
                if (storyCategory != null)
                {
                    StoryFileManager.CurrentStory.CategoryId = storyCategory.ClientGuid.GetValueOrDefault(Guid.Empty);
                }
            }
        }

        /// <summary>
        /// Writes the description straight onto the story on every change, so Save's copy of the
        /// description repeats an update that has already happened.
        /// </summary>
        private void categoryAndKeywordsControl_DescriptionChanged(object sender, EventArgs e)
        {
            if (!_isSelfUpdating && StoryFileManager.IsStoryLoaded)
            {
                StoryFileManager.CurrentStory.Description = this.categoryAndKeywordsControl.Description;
            }
        }

        /// <summary>
        /// Keywords are written back as the category control's value, while UpdateProperties loads
        /// them from the story's Keywords via ToString.
        /// </summary>
        private void categoryAndKeywordsControl_KeywordsChanged(object sender, EventArgs e)
        {
            if (!_isSelfUpdating && StoryFileManager.IsStoryLoaded)
            {
                StoryFileManager.CurrentStory.Keywords = this.categoryAndKeywordsControl.Keywords;
            }
        }

        #endregion

        #region Soundtrack

        // Background Audio
        private AttributeObjectLinkFacade _backgroundAudio;

        /// <summary>
        /// Lets the user pick a soundtrack; only files ending in .mp3, compared without regard to
        /// case, are accepted, and any other pick or a cancel changes nothing.
        /// </summary>
        private void _browsAudioButton_Click(object sender, System.EventArgs e)
        {
            if (this._backgroundAudio != null && StoryFileManager.IsStoryLoaded)
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = FileFilters.Values(FileFilter.SoundTrackMedia);
                openFileDialog.InitialDirectory = DomainConstants.DefaultAudioLocation;
                if (openFileDialog.ShowDialog() != DialogResult.Cancel &&
                    openFileDialog.FileName.EndsWith(".mp3", StringComparison.CurrentCultureIgnoreCase))
                {
                    // The chosen file's name is made compliant and then checked against
                    // MemoryStorage under the resources folder, so that a different file does not
                    // take an existing name.
                    var filename = StringUtils.ConvertToCompliancy(Path.GetFileName(openFileDialog.FileName));
                    var value = new BinaryReference(openFileDialog.FileName);
                    var count = 1;
                    // Appends a counter until the slot is empty or holds a match for the new
                    // reference. For example, if "song.mp3" is taken, the next try is
                    // "song_1.mp3". If that is taken too, the counter is added to the previous
                    // name, giving "song_1_2.mp3".
                    while (true)
                    {
                        var other = Domain.Management.MemoryStorage.Current[Path.Combine("resources", filename)];
                        if (other == null || other == value)
                        {
                            break;
                        }
                        filename = string.Format("{0}_{1}.mp3", Path.GetFileNameWithoutExtension(filename), count++);
                    }

                    // The story keeps a single audio track, so any previous one is removed before
                    // the new file is added.
                    StoryFileManager.CurrentStory.AudioTracks.Clear();
                    StoryFileManager.CurrentStory.AudioTracks.Add(new Domain.Model.StoryAudio(filename, value));

                    // The soundtrack attribute holds only the resource file name, not the original
                    // path on disk.
                    this._backgroundAudio.Value = filename;
                    AttributeService.UpdateAttributeObjectLinkRows(StoryFileManager.CurrentStory, _backgroundAudio);

                    this._backgroundAudioTextBox.Text = _backgroundAudio.Value;
                    this._clearAudioButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Removes every audio track and empties both the attribute value and the text box, then
        /// disables itself until a new file is chosen.
        /// </summary>
        private void _clearAudioButton_Click(object sender, System.EventArgs e)
        {
            if (!_isSelfUpdating && this._backgroundAudio != null && StoryFileManager.IsStoryLoaded)
            {
                StoryFileManager.CurrentStory.AudioTracks.Clear();
                this._backgroundAudioTextBox.Text = this._backgroundAudio.Value = string.Empty;
                AttributeService.UpdateAttributeObjectLinkRows(StoryFileManager.CurrentStory, _backgroundAudio);

                this._clearAudioButton.Enabled = false;
            }
        }

        // Background Audio Loop
        private AttributeObjectLinkFacade _backgroundAudioLoop;

        /// <summary>
        /// Stores Values[0] when looping is ticked, otherwise Values[1].
        /// </summary>
        private void _backgroundAudioLoopCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!_isSelfUpdating && this._backgroundAudioLoop != null && StoryFileManager.IsStoryLoaded)
            {
                _backgroundAudioLoop.Value = (_backgroundAudioLoopCheckBox.Checked ? _backgroundAudioLoop.Attribute.Values[0] : _backgroundAudioLoop.Attribute.Values[1]);
                AttributeService.UpdateAttributeObjectLinkRows(StoryFileManager.CurrentStory, _backgroundAudioLoop);
            }
        }

        // Background Audio Volume
        private AttributeObjectLinkFacade _backgroundAudioVolume;

        /// <summary>
        /// The inverse of the loading conversion: slider 7 gives 7 × 0.1 = 0.7, stored as "0.7".
        /// Slider 10 gives "1.0" under the US format, so a dot is always the decimal separator.
        /// </summary>
        private void _backgroundAudioVolumeTrackBar_ValueChanged(object sender, EventArgs e)
        {
            if (!_isSelfUpdating && this._backgroundAudioVolume != null && StoryFileManager.IsStoryLoaded)
            {
                _backgroundAudioVolume.Value = ((decimal)_backgroundAudioVolumeTrackBar.Value * new decimal(0.1)).ToString(StringUtils.USNumberFormatInfo);
                AttributeService.UpdateAttributeObjectLinkRows(StoryFileManager.CurrentStory, _backgroundAudioVolume);
            }
        }

        #endregion
    }
}
