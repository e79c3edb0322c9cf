using System;
using System.Windows.Forms;

using Belnotro.Main.View.NodeEdgeSetView.ControlPanel;
using Belnotro.Main.View.NodeEdgeSetView.Graph;
using Belnotro.UIComponents.View.CustomControls;

namespace Belnotro.Main.View
{
    public partial class PathManagerApplication
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PathManagerApplication));
            this.splitContainerGraphicAndControlPanel = new FBSplitContainer();
            this.graphCanvasControl = new GraphCanvasControl();
            this.ControlPanelControl = new ControlPanelControl();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuStripSubItemFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemEditSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemToolsELearning = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonBarPanel = new System.Windows.Forms.TableLayoutPanel();
            this.buttonBarRightPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonBarSave = new FBSplitButton();
            this.buttonBarPreviewPages = new FBSplitButton();
            this.buttonBarPreviewStory = new FBSplitButton();
            this.buttonBarShare = new FBSplitButton();
            this.buttonBarShareContextMenuStrip = new FBContextMenuStrip();
            this.toolBarSeparator1 = new FBSeparator();
            this.buttonBarCenterPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonBarText = new FBSplitButton();
            this.buttonBarShape = new FBSplitButton();
            this.buttonBarDrawingContextMenuStrip = new FBContextMenuStrip();
            this.buttonBarButton = new FBSplitButton();
            this.buttonBarButtonContextMenuStrip = new FBContextMenuStrip();
            this.buttonBarAudio = new FBSplitButton();
            this.toolBarSeparator2 = new FBSeparator();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonBarChart = new FBSplitButton();
            this.buttonBarDashboard = new FBSplitButton();
            this.buttonBarGetPro = new FBSplitButton();
            this.buttonBarLeftPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonBarCommunity = new FBSplitButton();
            this.buttonBarCommunityContextMenuStrip = new FBContextMenuStrip();
            this.buttonBarPreviewContextMenuStrip = new FBContextMenuStrip();
            this.buttonBarPublishContextMenuStrip = new FBContextMenuStrip();
            this.buttonBarPrintContextMenuStrip = new FBContextMenuStrip();
            this.buttonBarThemeContextMenuStrip = new FBContextMenuStrip();
            this.currentThemeToolStripMenuItem = new System.Windows.Forms.ToolStripButton();
            this.clearThemeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.buttonBarChapterContextMenuStrip = new FBContextMenuStrip();
            this._toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.imageListToolStripIcons = new System.Windows.Forms.ImageList(this.components);
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.menuStripItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemFileNew = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemFileClose = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemFileShare = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemShareWeb = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemShareVideo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemShareEmail = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemFilePreview = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemPreviewPage = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemPreviewStory = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemFileFlybrary = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemFilePowerPoint = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.menuStripItemEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemEditUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemEditRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemEditCut = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemEditCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemEditPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemEditDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemEditGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemEditUngroup = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemEditSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuStripSubItemEditFind = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemEditReplace = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripItemView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemViewNotes = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuStripSubItemViewFlybrary = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemFlybraryTemplates = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuStripSubItemFlybraryImages = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemFlybraryVideo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemFlybraryAudio = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemFlybraryFlash = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemFlybraryComponents = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuStripSubItemFlybraryThemes = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemFlybraryStories = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuStripSubItemViewPageProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemViewStoryProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripItemInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemInsertPage = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemInsertChapter = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemInsertTextBox = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemInsertShape = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemShapeOval = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemShapeRectangle = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemShapeRoundedRectangle = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemShapeTriangle = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemShapeBlockArrow = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemShapeLine = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemShapeArrow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.menuStripSubItemShapeCaptionBubble = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemInsertButton = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemButtonBasic = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemButtonText = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemButtonGraphic = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemButtonInvisible = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuStripSubItemInsertTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemInsertImage = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemInsertVideo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemInsertAudio = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemInsertAnimation = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemInsertComponent = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemInsertTheme = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripItemTools = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemToolsSpellCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemToolsAudio = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemToolsVideo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemToolsFormInformation = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemToolsOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemHelpHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemHelpUserGuide = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemHelpTutorials = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemHelpWelcomeScreen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuStripSubItemHelpProduct = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemHelpAccount = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemHelpUpgrade = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemHelpDisablePro = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemHelpRemoveAllUsers = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemHelpViewPatchNotes = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemHelpUpdates = new System.Windows.Forms.ToolStripMenuItem();
            this.showDebugWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripSubItemHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripItemLogout = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripItemLogin = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStripItemLoggedInUser = new System.Windows.Forms.ToolStripTextBox();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.FocusedObjectLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.focusedObjectText = new System.Windows.Forms.ToolStripStatusLabel();
            this._undoTimer = new System.Windows.Forms.Timer(this.components);
            this.mainPanel = new System.Windows.Forms.Panel();
            this.workPanel = new System.Windows.Forms.Panel();
            this.buttonPreviewDone = new Belnotro.UIComponents.View.CustomControls.FBButton();
            this.m_createDefaultPageTimer = new System.Windows.Forms.Timer(this.components);
            this.fadeInTimer = new System.Windows.Forms.Timer(this.components);
            this.popupHintTourTimer = new System.Windows.Forms.Timer(this.components);
            this.menuStripSubItemHelpHints = new System.Windows.Forms.ToolStripMenuItem();
            var toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            var toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            var toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            var toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            var toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
            var toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            var toolStripSeparator21a1 = new System.Windows.Forms.ToolStripSeparator();
            var toolStripSeparator21a2 = new System.Windows.Forms.ToolStripSeparator();
            var toolStripMenuItem21a2 = new System.Windows.Forms.ToolStripSeparator();
            this.splitContainerGraphicAndControlPanel.Panel1.SuspendLayout();
            this.splitContainerGraphicAndControlPanel.Panel2.SuspendLayout();
            this.splitContainerGraphicAndControlPanel.SuspendLayout();
            this.buttonBarPanel.SuspendLayout();
            this.buttonBarRightPanel.SuspendLayout();
            this.buttonBarCenterPanel.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.buttonBarLeftPanel.SuspendLayout();
            this.buttonBarThemeContextMenuStrip.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.mainPanel.SuspendLayout();
            this.workPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStripSubItemFileSeparator1
            // 
            toolStripSeparator4.Name = "menuStripSubItemFileSeparator1";
            resources.ApplyResources(toolStripSeparator4, "menuStripSubItemFileSeparator1");
            // 
            // splitContainerGraphicAndControlPanel
            // 
            this.splitContainerGraphicAndControlPanel.Border = false;
            this.splitContainerGraphicAndControlPanel.BorderColor = Belnotro.Properties.Settings.Default.ControlBorderColor;
            this.splitContainerGraphicAndControlPanel.BorderSize = 0;
            resources.ApplyResources(this.splitContainerGraphicAndControlPanel, "splitContainerGraphicAndControlPanel");
            this.splitContainerGraphicAndControlPanel.Name = "splitContainerGraphicAndControlPanel";
            // 
            // splitContainerGraphicAndControlPanel.Panel1
            // 
            this.splitContainerGraphicAndControlPanel.Panel1.BackColor = Belnotro.Properties.Settings.Default.ApplicationForeground;
            this.splitContainerGraphicAndControlPanel.Panel1.Controls.Add(this.graphCanvasControl);
            // 
            // splitContainerGraphicAndControlPanel.Panel2
            // 
            this.splitContainerGraphicAndControlPanel.Panel2.BackColor = Belnotro.Properties.Settings.Default.ApplicationBackground;
            resources.ApplyResources(this.splitContainerGraphicAndControlPanel.Panel2, "splitContainerGraphicAndControlPanel.Panel2");
            this.splitContainerGraphicAndControlPanel.Panel2.Controls.Add(this.ControlPanelControl);
            this.splitContainerGraphicAndControlPanel.Radius = 3F;
            this.splitContainerGraphicAndControlPanel.RoundedBorder = true;
            this.splitContainerGraphicAndControlPanel.Shadow = true;
            // 
            // graphCanvasControl
            // 
            resources.ApplyResources(this.graphCanvasControl, "graphCanvasControl");
            this.graphCanvasControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(219)))), ((int)(((byte)(245)))));
            this.graphCanvasControl.Name = "graphCanvasControl";
            // 
            // ControlPanelControl
            // 
            this.ControlPanelControl.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.ControlPanelControl, "ControlPanelControl");
            this.ControlPanelControl.Name = "ControlPanelControl";
            // 
            // menuStripSubItemFileSeparator2
            // 
            var toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator2.Name = "menuStripSubItemFileSeparator2";
            resources.ApplyResources(toolStripSeparator2, "menuStripSubItemFileSeparator2");
            // 
            // menuStripSubItemEditSeparator1
            // 
            toolStripSeparator7.Name = "menuStripSubItemEditSeparator1";
            resources.ApplyResources(toolStripSeparator7, "menuStripSubItemEditSeparator1");
            // 
            // menuStripSubItemEditSeparator2
            // 
            var toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            toolStripSeparator14.Name = "menuStripSubItemEditSeparator2";
            resources.ApplyResources(toolStripSeparator14, "menuStripSubItemEditSeparator2");
            // 
            // menuStripSubItemInsertSeparator1
            // 
            toolStripSeparator10.Name = "menuStripSubItemInsertSeparator1";
            resources.ApplyResources(toolStripSeparator10, "menuStripSubItemInsertSeparator1");
            // 
            // menuStripSubItemToolsSeparator1
            // 
            toolStripSeparator17.Name = "menuStripSubItemToolsSeparator1";
            resources.ApplyResources(toolStripSeparator17, "menuStripSubItemToolsSeparator1");
            // 
            // menuStripSubItemToolsSeparator2
            // 
            toolStripSeparator20.Name = "menuStripSubItemToolsSeparator2";
            resources.ApplyResources(toolStripSeparator20, "menuStripSubItemToolsSeparator2");
            // 
            // menuStripSubItemToolsSeparator3
            // 
            toolStripSeparator21.Name = "menuStripSubItemToolsSeparator3";
            resources.ApplyResources(toolStripSeparator21, "menuStripSubItemToolsSeparator3");
            // 
            // buttonBarDisplayContextMenuSeparator1
            // 
            resources.ApplyResources(toolStripSeparator21a1, "buttonBarDisplayContextMenuSeparator1");
            toolStripSeparator21a1.Name = "buttonBarDisplayContextMenuSeparator1";
            // 
            // buttonBarDisplayContextMenuSeparator2
            // 
            toolStripSeparator21a2.Name = "buttonBarDisplayContextMenuSeparator2";
            resources.ApplyResources(toolStripSeparator21a2, "buttonBarDisplayContextMenuSeparator2");
            // 
            // toolStripSeparator1
            // 
            toolStripMenuItem21a2.Name = "toolStripSeparator1";
            resources.ApplyResources(toolStripMenuItem21a2, "toolStripSeparator1");
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // menuStripSubItemFileExit
            // 
            this.menuStripSubItemFileExit.Name = "menuStripSubItemFileExit";
            resources.ApplyResources(this.menuStripSubItemFileExit, "menuStripSubItemFileExit");
            this.menuStripSubItemFileExit.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemEditSelectAll
            // 
            this.menuStripSubItemEditSelectAll.Name = "menuStripSubItemEditSelectAll";
            resources.ApplyResources(this.menuStripSubItemEditSelectAll, "menuStripSubItemEditSelectAll");
            this.menuStripSubItemEditSelectAll.Click += new System.EventHandler(this.editMenuItem_Click);
            // 
            // menuStripSubItemToolsELearning
            // 
            this.menuStripSubItemToolsELearning.Name = "menuStripSubItemToolsELearning";
            resources.ApplyResources(this.menuStripSubItemToolsELearning, "menuStripSubItemToolsELearning");
            this.menuStripSubItemToolsELearning.Click += new System.EventHandler(this.menuItemObjectives_Click);
            // 
            // buttonBarPanel
            // 
            resources.ApplyResources(this.buttonBarPanel, "buttonBarPanel");
            this.buttonBarPanel.BackColor = System.Drawing.Color.Transparent;
            this.buttonBarPanel.Controls.Add(this.buttonBarRightPanel, 0, 0);
            this.buttonBarPanel.Controls.Add(this.buttonBarCenterPanel, 1, 0);
            this.buttonBarPanel.Controls.Add(this.flowLayoutPanel1, 2, 0);
            this.buttonBarPanel.Controls.Add(this.buttonBarLeftPanel, 3, 0);
            this.buttonBarPanel.Name = "buttonBarPanel";
            // 
            // buttonBarRightPanel
            // 
            resources.ApplyResources(this.buttonBarRightPanel, "buttonBarRightPanel");
            this.buttonBarRightPanel.BackColor = System.Drawing.Color.Transparent;
            this.buttonBarRightPanel.Controls.Add(this.buttonBarSave);
            this.buttonBarRightPanel.Controls.Add(this.buttonBarPreviewPages);
            this.buttonBarRightPanel.Controls.Add(this.buttonBarPreviewStory);
            this.buttonBarRightPanel.Controls.Add(this.buttonBarShare);
            this.buttonBarRightPanel.Controls.Add(this.toolBarSeparator1);
            this.buttonBarRightPanel.Name = "buttonBarRightPanel";
            // 
            // buttonBarSave
            // 
            this.buttonBarSave.BorderColor = Belnotro.Properties.Settings.Default.AppButtonBarBorderColor;
            this.buttonBarSave.BorderSize = 0;
            this.buttonBarSave.DownColor = Belnotro.Properties.Settings.Default.AppButtonBarDropDownBackColor;
            this.buttonBarSave.FillSplitHeight = false;
            this.buttonBarSave.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.buttonBarSave, "buttonBarSave");
            this.buttonBarSave.Font = Belnotro.Properties.Settings.Default.SystemFont;
            this.buttonBarSave.HoverColor = System.Drawing.SystemColors.Control;
            this.buttonBarSave.HoverGradient = System.Drawing.Color.FromArgb(255, 208, 145);
            this.buttonBarSave.Image = Belnotro.Properties.Resources.toolbar_save;
            this.buttonBarSave.ImageActive = null;
            this.buttonBarSave.ImageActiveKey = null;
            this.buttonBarSave.ImageDown = null;
            this.buttonBarSave.ImageDownKey = null;
            this.buttonBarSave.ImageInactive = null;
            this.buttonBarSave.ImageInactiveKey = null;
            this.buttonBarSave.ImageOver = null;
            this.buttonBarSave.ImageOverKey = null;
            this.buttonBarSave.MenuStripXOffset = -10;
            this.buttonBarSave.MenuStripYOffset = -5;
            this.buttonBarSave.Name = "buttonBarSave";
            this.buttonBarSave.Radius = 3;
            this.buttonBarSave.ShapeSize = 6;
            this.buttonBarSave.ShowSplit = false;
            this.buttonBarSave.SplitWidth = 13;
            this.buttonBarSave.TextLeftPadding = 0;
            this._toolTip.SetToolTip(this.buttonBarSave, resources.GetString("buttonBarSave.ToolTip"));
            this.buttonBarSave.UseVisualStyleBackColor = false;
            this.buttonBarSave.VerticalAlign = Belnotro.UIComponents.View.CustomControls.FBSplitButton.AlignStyles.Middle;
            this.buttonBarSave.Click += new System.EventHandler(this.buttonBar_Click);
            // 
            // buttonBarPreviewPages
            // 
            this.buttonBarPreviewPages.BorderColor = Belnotro.Properties.Settings.Default.AppButtonBarBorderColor;
            this.buttonBarPreviewPages.BorderSize = 0;
            this.buttonBarPreviewPages.DownColor = Belnotro.Properties.Settings.Default.AppButtonBarDropDownBackColor;
            this.buttonBarPreviewPages.FillSplitHeight = false;
            this.buttonBarPreviewPages.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.buttonBarPreviewPages, "buttonBarPreviewPages");
            this.buttonBarPreviewPages.Font = Belnotro.Properties.Settings.Default.SystemFont;
            this.buttonBarPreviewPages.HoverColor = System.Drawing.SystemColors.Control;
            this.buttonBarPreviewPages.HoverGradient = System.Drawing.Color.FromArgb(255, 208, 145);
            this.buttonBarPreviewPages.Image = Belnotro.Properties.Resources.toolbar_preview;
            this.buttonBarPreviewPages.ImageActive = null;
            this.buttonBarPreviewPages.ImageActiveKey = null;
            this.buttonBarPreviewPages.ImageDown = null;
            this.buttonBarPreviewPages.ImageDownKey = null;
            this.buttonBarPreviewPages.ImageInactive = null;
            this.buttonBarPreviewPages.ImageInactiveKey = null;
            this.buttonBarPreviewPages.ImageOver = null;
            this.buttonBarPreviewPages.ImageOverKey = null;
            this.buttonBarPreviewPages.MenuStripXOffset = -20;
            this.buttonBarPreviewPages.MenuStripYOffset = 0;
            this.buttonBarPreviewPages.Name = "buttonBarPreviewPages";
            this.buttonBarPreviewPages.Radius = 3;
            this.buttonBarPreviewPages.ShapeSize = 6;
            this.buttonBarPreviewPages.ShowSplit = false;
            this.buttonBarPreviewPages.SplitWidth = 13;
            this.buttonBarPreviewPages.TextLeftPadding = -3;
            this._toolTip.SetToolTip(this.buttonBarPreviewPages, resources.GetString("buttonBarPreviewPages.ToolTip"));
            this.buttonBarPreviewPages.UseVisualStyleBackColor = false;
            this.buttonBarPreviewPages.VerticalAlign = Belnotro.UIComponents.View.CustomControls.FBSplitButton.AlignStyles.Middle;
            this.buttonBarPreviewPages.Click += new System.EventHandler(this.buttonBar_Click);
            // 
            // buttonBarPreviewStory
            // 
            this.buttonBarPreviewStory.BorderColor = Belnotro.Properties.Settings.Default.AppButtonBarBorderColor;
            this.buttonBarPreviewStory.BorderSize = 0;
            this.buttonBarPreviewStory.DownColor = Belnotro.Properties.Settings.Default.AppButtonBarDropDownBackColor;
            this.buttonBarPreviewStory.FillSplitHeight = false;
            this.buttonBarPreviewStory.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.buttonBarPreviewStory, "buttonBarPreviewStory");
            this.buttonBarPreviewStory.Font = Belnotro.Properties.Settings.Default.SystemFont;
            this.buttonBarPreviewStory.HoverColor = System.Drawing.SystemColors.Control;
            this.buttonBarPreviewStory.HoverGradient = System.Drawing.Color.FromArgb(255, 208, 145);
            this.buttonBarPreviewStory.Image = Belnotro.Properties.Resources.toolbar_previewStory;
            this.buttonBarPreviewStory.ImageActive = null;
            this.buttonBarPreviewStory.ImageActiveKey = null;
            this.buttonBarPreviewStory.ImageDown = null;
            this.buttonBarPreviewStory.ImageDownKey = null;
            this.buttonBarPreviewStory.ImageInactive = null;
            this.buttonBarPreviewStory.ImageInactiveKey = null;
            this.buttonBarPreviewStory.ImageOver = null;
            this.buttonBarPreviewStory.ImageOverKey = null;
            this.buttonBarPreviewStory.MenuStripXOffset = -20;
            this.buttonBarPreviewStory.MenuStripYOffset = 0;
            this.buttonBarPreviewStory.Name = "buttonBarPreviewStory";
            this.buttonBarPreviewStory.Radius = 3;
            this.buttonBarPreviewStory.ShapeSize = 6;
            this.buttonBarPreviewStory.ShowSplit = false;
            this.buttonBarPreviewStory.SplitWidth = 13;
            this.buttonBarPreviewStory.TextLeftPadding = -3;
            this._toolTip.SetToolTip(this.buttonBarPreviewStory, resources.GetString("buttonBarPreviewStory.ToolTip"));
            this.buttonBarPreviewStory.UseVisualStyleBackColor = false;
            this.buttonBarPreviewStory.VerticalAlign = Belnotro.UIComponents.View.CustomControls.FBSplitButton.AlignStyles.Middle;
            this.buttonBarPreviewStory.Click += new System.EventHandler(this.buttonBar_Click);
            // 
            // buttonBarShare
            // 
            this.buttonBarShare.AlwaysDropDown = true;
            this.buttonBarShare.BorderColor = Belnotro.Properties.Settings.Default.AppButtonBarBorderColor;
            this.buttonBarShare.BorderSize = 0;
            this.buttonBarShare.ContextMenuStrip = this.buttonBarShareContextMenuStrip;
            this.buttonBarShare.DownColor = Belnotro.Properties.Settings.Default.AppButtonBarDropDownBackColor;
            this.buttonBarShare.FillSplitHeight = false;
            this.buttonBarShare.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.buttonBarShare, "buttonBarShare");
            this.buttonBarShare.Font = Belnotro.Properties.Settings.Default.SystemFont;
            this.buttonBarShare.HoverColor = System.Drawing.SystemColors.Control;
            this.buttonBarShare.HoverGradient = System.Drawing.Color.FromArgb(255, 208, 145);
            this.buttonBarShare.Image = Belnotro.Properties.Resources.toolbar_share;
            this.buttonBarShare.ImageActive = null;
            this.buttonBarShare.ImageActiveKey = null;
            this.buttonBarShare.ImageDown = null;
            this.buttonBarShare.ImageDownKey = null;
            this.buttonBarShare.ImageInactive = null;
            this.buttonBarShare.ImageInactiveKey = null;
            this.buttonBarShare.ImageOver = null;
            this.buttonBarShare.ImageOverKey = null;
            this.buttonBarShare.MenuStripXOffset = -10;
            this.buttonBarShare.MenuStripYOffset = 0;
            this.buttonBarShare.Name = "buttonBarShare";
            this.buttonBarShare.Radius = 3;
            this.buttonBarShare.ShapeSize = 6;
            this.buttonBarShare.SplitWidth = 13;
            this.buttonBarShare.TextLeftPadding = -5;
            this._toolTip.SetToolTip(this.buttonBarShare, resources.GetString("buttonBarShare.ToolTip"));
            this.buttonBarShare.UseVisualStyleBackColor = false;
            this.buttonBarShare.VerticalAlign = Belnotro.UIComponents.View.CustomControls.FBSplitButton.AlignStyles.Middle;
            this.buttonBarShare.Click += new System.EventHandler(this.buttonBar_Click);
            // 
            // buttonBarShareContextMenuStrip
            // 
            this.buttonBarShareContextMenuStrip.BackColor = Belnotro.Properties.Settings.Default.AppButtonBarDropDownBackColor;
            this.buttonBarShareContextMenuStrip.BorderColor = Belnotro.Properties.Settings.Default.AppButtonBarBorderColor;
            this.buttonBarShareContextMenuStrip.DropShadowEnabled = false;
            this.buttonBarShareContextMenuStrip.Font = Belnotro.Properties.Settings.Default.SystemFont;
            this.buttonBarShareContextMenuStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.buttonBarShareContextMenuStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.buttonBarShareContextMenuStrip.Name = "buttonBarPublishContextMenuStrip";
            this.buttonBarShareContextMenuStrip.Radius = 3;
            this.buttonBarShareContextMenuStrip.ShowImageMargin = false;
            resources.ApplyResources(this.buttonBarShareContextMenuStrip, "buttonBarShareContextMenuStrip");
            this.buttonBarShareContextMenuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.buttonBarContextMenuItem_Clicked);
            // 
            // toolBarSeparator1
            // 
            this.toolBarSeparator1.Color = System.Drawing.SystemColors.InactiveCaption;
            resources.ApplyResources(this.toolBarSeparator1, "toolBarSeparator1");
            this.toolBarSeparator1.MinimumSize = new System.Drawing.Size(2, 2);
            this.toolBarSeparator1.Name = "toolBarSeparator1";
            this.toolBarSeparator1.Offset = 2;
            this.toolBarSeparator1.Orientation = System.Windows.Forms.Orientation.Vertical;
            // 
            // buttonBarCenterPanel
            // 
            resources.ApplyResources(this.buttonBarCenterPanel, "buttonBarCenterPanel");
            this.buttonBarCenterPanel.BackColor = System.Drawing.Color.Transparent;
            this.buttonBarCenterPanel.Controls.Add(this.buttonBarText);
            this.buttonBarCenterPanel.Controls.Add(this.buttonBarShape);
            this.buttonBarCenterPanel.Controls.Add(this.buttonBarButton);
            this.buttonBarCenterPanel.Controls.Add(this.buttonBarAudio);
            this.buttonBarCenterPanel.Controls.Add(this.toolBarSeparator2);
            this.buttonBarCenterPanel.Name = "buttonBarCenterPanel";
            // 
            // buttonBarText
            // 
            this.buttonBarText.BorderColor = Belnotro.Properties.Settings.Default.AppButtonBarBorderColor;
            this.buttonBarText.BorderSize = 0;
            this.buttonBarText.DownColor = Belnotro.Properties.Settings.Default.AppButtonBarDropDownBackColor;
            this.buttonBarText.FillSplitHeight = false;
            this.buttonBarText.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.buttonBarText, "buttonBarText");
            this.buttonBarText.Font = Belnotro.Properties.Settings.Default.SystemFont;
            this.buttonBarText.HoverColor = System.Drawing.SystemColors.Control;
            this.buttonBarText.HoverGradient = System.Drawing.Color.FromArgb(255, 208, 145);
            this.buttonBarText.Image = Belnotro.Properties.Resources.toolbar_text;
            this.buttonBarText.ImageActive = null;
            this.buttonBarText.ImageActiveKey = null;
            this.buttonBarText.ImageDown = null;
            this.buttonBarText.ImageDownKey = null;
            this.buttonBarText.ImageInactive = null;
            this.buttonBarText.ImageInactiveKey = null;
            this.buttonBarText.ImageOver = null;
            this.buttonBarText.ImageOverKey = null;
            this.buttonBarText.MenuStripXOffset = -10;
            this.buttonBarText.MenuStripYOffset = 0;
            this.buttonBarText.Name = "buttonBarText";
            this.buttonBarText.Radius = 3;
            this.buttonBarText.ShapeSize = 6;
            this.buttonBarText.ShowSplit = false;
            this.buttonBarText.SplitWidth = 13;
            this.buttonBarText.TextLeftPadding = 0;
            this._toolTip.SetToolTip(this.buttonBarText, resources.GetString("buttonBarText.ToolTip"));
            this.buttonBarText.UseVisualStyleBackColor = false;
            this.buttonBarText.VerticalAlign = Belnotro.UIComponents.View.CustomControls.FBSplitButton.AlignStyles.Middle;
            this.buttonBarText.Click += new System.EventHandler(this.buttonBar_Click);
            // 
            // buttonBarShape
            // 
            this.buttonBarShape.BorderColor = Belnotro.Properties.Settings.Default.AppButtonBarBorderColor;
            this.buttonBarShape.BorderSize = 0;
            this.buttonBarShape.ContextMenuStrip = this.buttonBarDrawingContextMenuStrip;
            this.buttonBarShape.DownColor = Belnotro.Properties.Settings.Default.AppButtonBarDropDownBackColor;
            this.buttonBarShape.FillSplitHeight = false;
            this.buttonBarShape.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.buttonBarShape, "buttonBarShape");
            this.buttonBarShape.Font = Belnotro.Properties.Settings.Default.SystemFont;
            this.buttonBarShape.HoverColor = System.Drawing.SystemColors.Control;
            this.buttonBarShape.HoverGradient = System.Drawing.Color.FromArgb(255, 208, 145);
            this.buttonBarShape.Image = Belnotro.Properties.Resources.toolbar_shape;
            this.buttonBarShape.ImageActive = null;
            this.buttonBarShape.ImageActiveKey = null;
            this.buttonBarShape.ImageDown = null;
            this.buttonBarShape.ImageDownKey = null;
            this.buttonBarShape.ImageInactive = null;
            this.buttonBarShape.ImageInactiveKey = null;
            this.buttonBarShape.ImageOver = null;
            this.buttonBarShape.ImageOverKey = null;
            this.buttonBarShape.MenuStripXOffset = -10;
            this.buttonBarShape.MenuStripYOffset = 0;
            this.buttonBarShape.Name = "buttonBarShape";
            this.buttonBarShape.Radius = 3;
            this.buttonBarShape.ShapeSize = 6;
            this.buttonBarShape.SplitWidth = 13;
            this.buttonBarShape.TextLeftPadding = -5;
            this._toolTip.SetToolTip(this.buttonBarShape, resources.GetString("buttonBarShape.ToolTip"));
            this.buttonBarShape.UseVisualStyleBackColor = false;
            this.buttonBarShape.VerticalAlign = Belnotro.UIComponents.View.CustomControls.FBSplitButton.AlignStyles.Middle;
            this.buttonBarShape.Click += new System.EventHandler(this.buttonBar_Click);
            // 
            // buttonBarDrawingContextMenuStrip
            // 
            this.buttonBarDrawingContextMenuStrip.BackColor = Belnotro.Properties.Settings.Default.AppButtonBarDropDownBackColor;
            this.buttonBarDrawingContextMenuStrip.BorderColor = Belnotro.Properties.Settings.Default.AppButtonBarBorderColor;
            this.buttonBarDrawingContextMenuStrip.DropShadowEnabled = false;
            this.buttonBarDrawingContextMenuStrip.Font = Belnotro.Properties.Settings.Default.SystemFont;
            this.buttonBarDrawingContextMenuStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.buttonBarDrawingContextMenuStrip.MaximumSize = new System.Drawing.Size(200, 800);
            this.buttonBarDrawingContextMenuStrip.Name = "buttonBarPublishContextMenuStrip";
            this.buttonBarDrawingContextMenuStrip.Radius = 3;
            this.buttonBarDrawingContextMenuStrip.ShowImageMargin = false;
            resources.ApplyResources(this.buttonBarDrawingContextMenuStrip, "buttonBarDrawingContextMenuStrip");
            // 
            // buttonBarButton
            // 
            this.buttonBarButton.BorderColor = Belnotro.Properties.Settings.Default.AppButtonBarBorderColor;
            this.buttonBarButton.BorderSize = 0;
            this.buttonBarButton.ContextMenuStrip = this.buttonBarButtonContextMenuStrip;
            this.buttonBarButton.DownColor = Belnotro.Properties.Settings.Default.AppButtonBarDropDownBackColor;
            this.buttonBarButton.FillSplitHeight = false;
            this.buttonBarButton.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.buttonBarButton, "buttonBarButton");
            this.buttonBarButton.Font = Belnotro.Properties.Settings.Default.SystemFont;
            this.buttonBarButton.HoverColor = System.Drawing.SystemColors.Control;
            this.buttonBarButton.HoverGradient = System.Drawing.Color.FromArgb(255, 208, 145);
            this.buttonBarButton.Image = Belnotro.Properties.Resources.toolbar_button;
            this.buttonBarButton.ImageActive = null;
            this.buttonBarButton.ImageActiveKey = null;
            this.buttonBarButton.ImageDown = null;
            this.buttonBarButton.ImageDownKey = null;
            this.buttonBarButton.ImageInactive = null;
            this.buttonBarButton.ImageInactiveKey = null;
            this.buttonBarButton.ImageOver = null;
            this.buttonBarButton.ImageOverKey = null;
            this.buttonBarButton.MenuStripXOffset = -10;
            this.buttonBarButton.MenuStripYOffset = 0;
            this.buttonBarButton.Name = "buttonBarButton";
            this.buttonBarButton.Radius = 3;
            this.buttonBarButton.ShapeSize = 6;
            this.buttonBarButton.SplitWidth = 13;
            this.buttonBarButton.TextLeftPadding = -4;
            this._toolTip.SetToolTip(this.buttonBarButton, resources.GetString("buttonBarButton.ToolTip"));
            this.buttonBarButton.UseVisualStyleBackColor = false;
            this.buttonBarButton.VerticalAlign = Belnotro.UIComponents.View.CustomControls.FBSplitButton.AlignStyles.Middle;
            this.buttonBarButton.Click += new System.EventHandler(this.buttonBar_Click);
            // 
            // buttonBarButtonContextMenuStrip
            // 
            this.buttonBarButtonContextMenuStrip.BackColor = Belnotro.Properties.Settings.Default.AppButtonBarDropDownBackColor;
            this.buttonBarButtonContextMenuStrip.BorderColor = Belnotro.Properties.Settings.Default.AppButtonBarBorderColor;
            this.buttonBarButtonContextMenuStrip.DropShadowEnabled = false;
            this.buttonBarButtonContextMenuStrip.Font = Belnotro.Properties.Settings.Default.SystemFont;
            this.buttonBarButtonContextMenuStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.buttonBarButtonContextMenuStrip.Name = "buttonBarPublishContextMenuStrip";
            this.buttonBarButtonContextMenuStrip.Radius = 3;
            this.buttonBarButtonContextMenuStrip.ShowImageMargin = false;
            resources.ApplyResources(this.buttonBarButtonContextMenuStrip, "buttonBarButtonContextMenuStrip");
            // 
            // buttonBarAudio
            // 
            this.buttonBarAudio.BorderColor = Belnotro.Properties.Settings.Default.AppButtonBarBorderColor;
            this.buttonBarAudio.BorderSize = 0;
            this.buttonBarAudio.DownColor = Belnotro.Properties.Settings.Default.AppButtonBarDropDownBackColor;
            this.buttonBarAudio.FillSplitHeight = false;
            this.buttonBarAudio.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.buttonBarAudio, "buttonBarAudio");
            this.buttonBarAudio.Font = Belnotro.Properties.Settings.Default.SystemFont;
            this.buttonBarAudio.HoverColor = System.Drawing.SystemColors.Control;
            this.buttonBarAudio.HoverGradient = System.Drawing.Color.FromArgb(255, 208, 145);
            this.buttonBarAudio.Image = Belnotro.Properties.Resources.toolbar_record;
            this.buttonBarAudio.ImageActive = null;
            this.buttonBarAudio.ImageActiveKey = null;
            this.buttonBarAudio.ImageDown = null;
            this.buttonBarAudio.ImageDownKey = null;
            this.buttonBarAudio.ImageInactive = null;
            this.buttonBarAudio.ImageInactiveKey = null;
            this.buttonBarAudio.ImageOver = null;
            this.buttonBarAudio.ImageOverKey = null;
            this.buttonBarAudio.MenuStripXOffset = -10;
            this.buttonBarAudio.MenuStripYOffset = 0;
            this.buttonBarAudio.Name = "buttonBarAudio";
            this.buttonBarAudio.Radius = 3;
            this.buttonBarAudio.ShapeSize = 6;
            this.buttonBarAudio.ShowSplit = false;
            this.buttonBarAudio.SplitWidth = 13;
            this.buttonBarAudio.TextLeftPadding = 0;
            this._toolTip.SetToolTip(this.buttonBarAudio, resources.GetString("buttonBarAudio.ToolTip"));
            this.buttonBarAudio.UseVisualStyleBackColor = false;
            this.buttonBarAudio.VerticalAlign = Belnotro.UIComponents.View.CustomControls.FBSplitButton.AlignStyles.Middle;
            this.buttonBarAudio.Click += new System.EventHandler(this.buttonBar_Click);
            // 
            // toolBarSeparator2
            // 
            this.toolBarSeparator2.Color = System.Drawing.SystemColors.InactiveCaption;
            resources.ApplyResources(this.toolBarSeparator2, "toolBarSeparator2");
            this.toolBarSeparator2.MinimumSize = new System.Drawing.Size(2, 2);
            this.toolBarSeparator2.Name = "toolBarSeparator2";
            this.toolBarSeparator2.Offset = 2;
            this.toolBarSeparator2.Orientation = System.Windows.Forms.Orientation.Vertical;
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.buttonBarChart);
            this.flowLayoutPanel1.Controls.Add(this.buttonBarDashboard);
            this.flowLayoutPanel1.Controls.Add(this.buttonBarGetPro);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // buttonBarChart
            // 
            this.buttonBarChart.BorderColor = Belnotro.Properties.Settings.Default.AppButtonBarBorderColor;
            this.buttonBarChart.BorderSize = 0;
            this.buttonBarChart.DownColor = Belnotro.Properties.Settings.Default.AppButtonBarDropDownBackColor;
            this.buttonBarChart.FillSplitHeight = false;
            this.buttonBarChart.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.buttonBarChart, "buttonBarChart");
            this.buttonBarChart.Font = Belnotro.Properties.Settings.Default.SystemFont;
            this.buttonBarChart.HoverColor = System.Drawing.SystemColors.Control;
            this.buttonBarChart.HoverGradient = System.Drawing.Color.FromArgb(255, 208, 145);
            this.buttonBarChart.Image = Belnotro.Properties.Resources.chart_32x32;
            this.buttonBarChart.ImageActive = null;
            this.buttonBarChart.ImageActiveKey = null;
            this.buttonBarChart.ImageDown = null;
            this.buttonBarChart.ImageDownKey = null;
            this.buttonBarChart.ImageInactive = null;
            this.buttonBarChart.ImageInactiveKey = null;
            this.buttonBarChart.ImageOver = null;
            this.buttonBarChart.ImageOverKey = null;
            this.buttonBarChart.MenuStripXOffset = -10;
            this.buttonBarChart.MenuStripYOffset = -5;
            this.buttonBarChart.Name = "buttonBarChart";
            this.buttonBarChart.Radius = 3;
            this.buttonBarChart.ShapeSize = 6;
            this.buttonBarChart.ShowSplit = false;
            this.buttonBarChart.TextLeftPadding = 0;
            this._toolTip.SetToolTip(this.buttonBarChart, resources.GetString("buttonBarChart.ToolTip"));
            this.buttonBarChart.UseVisualStyleBackColor = false;
            this.buttonBarChart.VerticalAlign = Belnotro.UIComponents.View.CustomControls.FBSplitButton.AlignStyles.Middle;
            this.buttonBarChart.Click += new System.EventHandler(this.buttonBar_Click);
            // 
            // buttonBarDashboard
            // 
            this.buttonBarDashboard.BorderColor = Belnotro.Properties.Settings.Default.AppButtonBarBorderColor;
            this.buttonBarDashboard.BorderSize = 0;
            this.buttonBarDashboard.DownColor = Belnotro.Properties.Settings.Default.AppButtonBarDropDownBackColor;
            this.buttonBarDashboard.FillSplitHeight = false;
            this.buttonBarDashboard.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.buttonBarDashboard, "buttonBarDashboard");
            this.buttonBarDashboard.Font = Belnotro.Properties.Settings.Default.SystemFont;
            this.buttonBarDashboard.HoverColor = System.Drawing.SystemColors.Control;
            this.buttonBarDashboard.HoverGradient = System.Drawing.Color.FromArgb(255, 208, 145);
            this.buttonBarDashboard.Image = Belnotro.Properties.Resources.dashboard_32x32;
            this.buttonBarDashboard.ImageActive = null;
            this.buttonBarDashboard.ImageActiveKey = null;
            this.buttonBarDashboard.ImageDown = null;
            this.buttonBarDashboard.ImageDownKey = null;
            this.buttonBarDashboard.ImageInactive = null;
            this.buttonBarDashboard.ImageInactiveKey = null;
            this.buttonBarDashboard.ImageOver = null;
            this.buttonBarDashboard.ImageOverKey = null;
            this.buttonBarDashboard.MenuStripXOffset = -10;
            this.buttonBarDashboard.MenuStripYOffset = -5;
            this.buttonBarDashboard.Name = "buttonBarDashboard";
            this.buttonBarDashboard.Radius = 3;
            this.buttonBarDashboard.ShapeSize = 6;
            this.buttonBarDashboard.ShowSplit = false;
            this.buttonBarDashboard.TextLeftPadding = 0;
            this._toolTip.SetToolTip(this.buttonBarDashboard, resources.GetString("buttonBarDashboard.ToolTip"));
            this.buttonBarDashboard.UseVisualStyleBackColor = false;
            this.buttonBarDashboard.VerticalAlign = Belnotro.UIComponents.View.CustomControls.FBSplitButton.AlignStyles.Middle;
            this.buttonBarDashboard.Click += new System.EventHandler(this.buttonBar_Click);
            // 
            // buttonBarGetPro
            // 
            this.buttonBarGetPro.BorderColor = Belnotro.Properties.Settings.Default.AppButtonBarBorderColor;
            this.buttonBarGetPro.BorderSize = 0;
            this.buttonBarGetPro.DownColor = Belnotro.Properties.Settings.Default.AppButtonBarDropDownBackColor;
            this.buttonBarGetPro.FillSplitHeight = false;
            this.buttonBarGetPro.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.buttonBarGetPro, "buttonBarGetPro");
            this.buttonBarGetPro.Font = Belnotro.Properties.Settings.Default.SystemFont;
            this.buttonBarGetPro.HoverColor = System.Drawing.SystemColors.Control;
            this.buttonBarGetPro.HoverGradient = System.Drawing.Color.FromArgb(255, 208, 145);
            this.buttonBarGetPro.Image = Belnotro.Properties.Resources.getpro_32x32;
            this.buttonBarGetPro.ImageActive = null;
            this.buttonBarGetPro.ImageActiveKey = null;
            this.buttonBarGetPro.ImageDown = null;
            this.buttonBarGetPro.ImageDownKey = null;
            this.buttonBarGetPro.ImageInactive = null;
            this.buttonBarGetPro.ImageInactiveKey = null;
            this.buttonBarGetPro.ImageOver = null;
            this.buttonBarGetPro.ImageOverKey = null;
            this.buttonBarGetPro.MenuStripXOffset = -10;
            this.buttonBarGetPro.MenuStripYOffset = -5;
            this.buttonBarGetPro.Name = "buttonBarGetPro";
            this.buttonBarGetPro.Radius = 3;
            this.buttonBarGetPro.ShapeSize = 6;
            this.buttonBarGetPro.ShowSplit = false;
            this.buttonBarGetPro.TextLeftPadding = 0;
            this._toolTip.SetToolTip(this.buttonBarGetPro, resources.GetString("buttonBarGetPro.ToolTip"));
            this.buttonBarGetPro.UseVisualStyleBackColor = false;
            this.buttonBarGetPro.VerticalAlign = Belnotro.UIComponents.View.CustomControls.FBSplitButton.AlignStyles.Middle;
            this.buttonBarGetPro.Click += new System.EventHandler(this.buttonBar_Click);
            // 
            // buttonBarLeftPanel
            // 
            resources.ApplyResources(this.buttonBarLeftPanel, "buttonBarLeftPanel");
            this.buttonBarLeftPanel.BackColor = System.Drawing.Color.Transparent;
            this.buttonBarLeftPanel.Controls.Add(this.buttonBarCommunity);
            this.buttonBarLeftPanel.ForeColor = System.Drawing.Color.Transparent;
            this.buttonBarLeftPanel.Name = "buttonBarLeftPanel";
            // 
            // buttonBarCommunity
            // 
            this.buttonBarCommunity.AlwaysDropDown = true;
            this.buttonBarCommunity.BorderColor = Belnotro.Properties.Settings.Default.AppButtonBarBorderColor;
            this.buttonBarCommunity.BorderSize = 0;
            this.buttonBarCommunity.ContextMenuStrip = this.buttonBarCommunityContextMenuStrip;
            this.buttonBarCommunity.DownColor = Belnotro.Properties.Settings.Default.AppButtonBarDropDownBackColor;
            this.buttonBarCommunity.FillSplitHeight = false;
            this.buttonBarCommunity.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.buttonBarCommunity, "buttonBarCommunity");
            this.buttonBarCommunity.Font = Belnotro.Properties.Settings.Default.SystemFont;
            this.buttonBarCommunity.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonBarCommunity.HoverColor = System.Drawing.SystemColors.Control;
            this.buttonBarCommunity.HoverGradient = System.Drawing.Color.FromArgb(255, 208, 145);
            this.buttonBarCommunity.Image = Belnotro.Properties.Resources.toolbar_account;
            this.buttonBarCommunity.ImageActive = null;
            this.buttonBarCommunity.ImageActiveKey = null;
            this.buttonBarCommunity.ImageDown = null;
            this.buttonBarCommunity.ImageDownKey = null;
            this.buttonBarCommunity.ImageInactive = null;
            this.buttonBarCommunity.ImageInactiveKey = null;
            this.buttonBarCommunity.ImageOver = null;
            this.buttonBarCommunity.ImageOverKey = null;
            this.buttonBarCommunity.MenuStripXOffset = -10;
            this.buttonBarCommunity.MenuStripYOffset = 0;
            this.buttonBarCommunity.Name = "buttonBarCommunity";
            this.buttonBarCommunity.Radius = 3;
            this.buttonBarCommunity.ShapeSize = 6;
            this.buttonBarCommunity.SplitWidth = 13;
            this.buttonBarCommunity.TextLeftPadding = -4;
            this.buttonBarCommunity.UseVisualStyleBackColor = false;
            this.buttonBarCommunity.VerticalAlign = Belnotro.UIComponents.View.CustomControls.FBSplitButton.AlignStyles.Middle;
            // 
            // buttonBarCommunityContextMenuStrip
            // 
            this.buttonBarCommunityContextMenuStrip.BackColor = Belnotro.Properties.Settings.Default.AppButtonBarDropDownBackColor;
            this.buttonBarCommunityContextMenuStrip.BorderColor = Belnotro.Properties.Settings.Default.AppButtonBarBorderColor;
            this.buttonBarCommunityContextMenuStrip.DropShadowEnabled = false;
            this.buttonBarCommunityContextMenuStrip.Font = Belnotro.Properties.Settings.Default.SystemFont;
            this.buttonBarCommunityContextMenuStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.buttonBarCommunityContextMenuStrip.Name = "buttonBarPublishContextMenuStrip";
            this.buttonBarCommunityContextMenuStrip.Radius = 3;
            this.buttonBarCommunityContextMenuStrip.ShowImageMargin = false;
            resources.ApplyResources(this.buttonBarCommunityContextMenuStrip, "buttonBarCommunityContextMenuStrip");
            this.buttonBarCommunityContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.buttonBarCommunityContextMenuStrip_Opening);
            // 
            // buttonBarPreviewContextMenuStrip
            // 
            this.buttonBarPreviewContextMenuStrip.BackColor = Belnotro.Properties.Settings.Default.AppButtonBarDropDownBackColor;
            this.buttonBarPreviewContextMenuStrip.BorderColor = Belnotro.Properties.Settings.Default.AppButtonBarBorderColor;
            this.buttonBarPreviewContextMenuStrip.DropShadowEnabled = false;
            this.buttonBarPreviewContextMenuStrip.Font = Belnotro.Properties.Settings.Default.SystemFont;
            this.buttonBarPreviewContextMenuStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.buttonBarPreviewContextMenuStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.buttonBarPreviewContextMenuStrip.MinimumSize = new System.Drawing.Size(150, 0);
            this.buttonBarPreviewContextMenuStrip.Name = "buttonBarPublishContextMenuStrip";
            this.buttonBarPreviewContextMenuStrip.Radius = 3;
            this.buttonBarPreviewContextMenuStrip.ShowCheckMargin = true;
            this.buttonBarPreviewContextMenuStrip.ShowImageMargin = false;
            resources.ApplyResources(this.buttonBarPreviewContextMenuStrip, "buttonBarPreviewContextMenuStrip");
            this.buttonBarPreviewContextMenuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.buttonBarContextMenuItem_Clicked);
            // 
            // buttonBarPublishContextMenuStrip
            // 
            this.buttonBarPublishContextMenuStrip.BackColor = Belnotro.Properties.Settings.Default.AppButtonBarDropDownBackColor;
            this.buttonBarPublishContextMenuStrip.BorderColor = Belnotro.Properties.Settings.Default.AppButtonBarBorderColor;
            this.buttonBarPublishContextMenuStrip.DropShadowEnabled = false;
            this.buttonBarPublishContextMenuStrip.Font = Belnotro.Properties.Settings.Default.SystemFont;
            this.buttonBarPublishContextMenuStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.buttonBarPublishContextMenuStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.buttonBarPublishContextMenuStrip.Name = "buttonBarPublishContextMenuStrip";
            this.buttonBarPublishContextMenuStrip.Radius = 3;
            this.buttonBarPublishContextMenuStrip.ShowImageMargin = false;
            resources.ApplyResources(this.buttonBarPublishContextMenuStrip, "buttonBarPublishContextMenuStrip");
            this.buttonBarPublishContextMenuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.buttonBarContextMenuItem_Clicked);
            // 
            // buttonBarPrintContextMenuStrip
            // 
            this.buttonBarPrintContextMenuStrip.BackColor = Belnotro.Properties.Settings.Default.AppButtonBarDropDownBackColor;
            this.buttonBarPrintContextMenuStrip.BorderColor = Belnotro.Properties.Settings.Default.AppButtonBarBorderColor;
            this.buttonBarPrintContextMenuStrip.DropShadowEnabled = false;
            this.buttonBarPrintContextMenuStrip.Font = Belnotro.Properties.Settings.Default.SystemFont;
            this.buttonBarPrintContextMenuStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.buttonBarPrintContextMenuStrip.Name = "buttonBarPublishContextMenuStrip";
            this.buttonBarPrintContextMenuStrip.Radius = 3;
            this.buttonBarPrintContextMenuStrip.ShowImageMargin = false;
            resources.ApplyResources(this.buttonBarPrintContextMenuStrip, "buttonBarPrintContextMenuStrip");
            this.buttonBarPrintContextMenuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.buttonBarContextMenuItem_Clicked);
            // 
            // buttonBarThemeContextMenuStrip
            // 
            this.buttonBarThemeContextMenuStrip.BackColor = Belnotro.Properties.Settings.Default.AppButtonBarDropDownBackColor;
            this.buttonBarThemeContextMenuStrip.BorderColor = Belnotro.Properties.Settings.Default.AppButtonBarBorderColor;
            this.buttonBarThemeContextMenuStrip.DropShadowEnabled = false;
            this.buttonBarThemeContextMenuStrip.Font = Belnotro.Properties.Settings.Default.SystemFont;
            this.buttonBarThemeContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.currentThemeToolStripMenuItem, this.clearThemeToolStripMenuItem, this.toolStripSeparator5 });
            this.buttonBarThemeContextMenuStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.buttonBarThemeContextMenuStrip.Name = "buttonBarPublishContextMenuStrip";
            this.buttonBarThemeContextMenuStrip.Radius = 3;
            this.buttonBarThemeContextMenuStrip.ShowImageMargin = false;
            resources.ApplyResources(this.buttonBarThemeContextMenuStrip, "buttonBarThemeContextMenuStrip");
            // 
            // currentThemeToolStripMenuItem
            // 
            this.currentThemeToolStripMenuItem.Name = "currentThemeToolStripMenuItem";
            this.currentThemeToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            resources.ApplyResources(this.currentThemeToolStripMenuItem, "currentThemeToolStripMenuItem");
            // 
            // clearThemeToolStripMenuItem
            // 
            this.clearThemeToolStripMenuItem.Name = "clearThemeToolStripMenuItem";
            this.clearThemeToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
            resources.ApplyResources(this.clearThemeToolStripMenuItem, "clearThemeToolStripMenuItem");
            this.clearThemeToolStripMenuItem.Click += new System.EventHandler(this.clearThemeToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // buttonBarChapterContextMenuStrip
            // 
            this.buttonBarChapterContextMenuStrip.BackColor = Belnotro.Properties.Settings.Default.AppButtonBarDropDownBackColor;
            this.buttonBarChapterContextMenuStrip.BorderColor = Belnotro.Properties.Settings.Default.AppButtonBarBorderColor;
            this.buttonBarChapterContextMenuStrip.DropShadowEnabled = false;
            this.buttonBarChapterContextMenuStrip.Font = Belnotro.Properties.Settings.Default.SystemFont;
            this.buttonBarChapterContextMenuStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.buttonBarChapterContextMenuStrip.Name = "buttonBarPublishContextMenuStrip";
            this.buttonBarChapterContextMenuStrip.Radius = 3;
            this.buttonBarChapterContextMenuStrip.ShowImageMargin = false;
            resources.ApplyResources(this.buttonBarChapterContextMenuStrip, "buttonBarChapterContextMenuStrip");
            // 
            // _toolTip
            // 
            this._toolTip.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            // 
            // imageListToolStripIcons
            // 
            this.imageListToolStripIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListToolStripIcons.ImageStream")));
            this.imageListToolStripIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListToolStripIcons.Images.SetKeyName(0, "copy_active.gif");
            this.imageListToolStripIcons.Images.SetKeyName(1, "copy_alt.gif");
            this.imageListToolStripIcons.Images.SetKeyName(2, "copy_down.gif");
            this.imageListToolStripIcons.Images.SetKeyName(3, "copy_inactive.gif");
            this.imageListToolStripIcons.Images.SetKeyName(4, "copy_over.gif");
            this.imageListToolStripIcons.Images.SetKeyName(5, "cut_active.gif");
            this.imageListToolStripIcons.Images.SetKeyName(6, "cut_alt.gif");
            this.imageListToolStripIcons.Images.SetKeyName(7, "cut_down.gif");
            this.imageListToolStripIcons.Images.SetKeyName(8, "cut_inactive.gif");
            this.imageListToolStripIcons.Images.SetKeyName(9, "cut_over.gif");
            this.imageListToolStripIcons.Images.SetKeyName(10, "delete_active.gif");
            this.imageListToolStripIcons.Images.SetKeyName(11, "delete_alt.gif");
            this.imageListToolStripIcons.Images.SetKeyName(12, "delete_down.gif");
            this.imageListToolStripIcons.Images.SetKeyName(13, "delete_inactive.gif");
            this.imageListToolStripIcons.Images.SetKeyName(14, "delete_over.gif");
            this.imageListToolStripIcons.Images.SetKeyName(15, "help_active.gif");
            this.imageListToolStripIcons.Images.SetKeyName(16, "help_alt.gif");
            this.imageListToolStripIcons.Images.SetKeyName(17, "help_down.gif");
            this.imageListToolStripIcons.Images.SetKeyName(18, "help_inactive.gif");
            this.imageListToolStripIcons.Images.SetKeyName(19, "help_over.gif");
            this.imageListToolStripIcons.Images.SetKeyName(20, "leitmotifs_active.gif");
            this.imageListToolStripIcons.Images.SetKeyName(21, "leitmotifs_alt.gif");
            this.imageListToolStripIcons.Images.SetKeyName(22, "leitmotifs_down.gif");
            this.imageListToolStripIcons.Images.SetKeyName(23, "leitmotifs_inactive.gif");
            this.imageListToolStripIcons.Images.SetKeyName(24, "leitmotifs_over.gif");
            this.imageListToolStripIcons.Images.SetKeyName(25, "newProject_active.gif");
            this.imageListToolStripIcons.Images.SetKeyName(26, "newProject_alt.gif");
            this.imageListToolStripIcons.Images.SetKeyName(27, "newProject_down.gif");
            this.imageListToolStripIcons.Images.SetKeyName(28, "newProject_inactive.gif");
            this.imageListToolStripIcons.Images.SetKeyName(29, "newProject_over.gif");
            this.imageListToolStripIcons.Images.SetKeyName(30, "objectives_active.gif");
            this.imageListToolStripIcons.Images.SetKeyName(31, "objectives_alt.gif");
            this.imageListToolStripIcons.Images.SetKeyName(32, "objectives_down.gif");
            this.imageListToolStripIcons.Images.SetKeyName(33, "objectives_inactive.gif");
            this.imageListToolStripIcons.Images.SetKeyName(34, "objectives_over.gif");
            this.imageListToolStripIcons.Images.SetKeyName(35, "openProject_active.gif");
            this.imageListToolStripIcons.Images.SetKeyName(36, "openProject_alt.gif");
            this.imageListToolStripIcons.Images.SetKeyName(37, "openProject_down.gif");
            this.imageListToolStripIcons.Images.SetKeyName(38, "openProject_inactive.gif");
            this.imageListToolStripIcons.Images.SetKeyName(39, "openProject_over.gif");
            this.imageListToolStripIcons.Images.SetKeyName(40, "paste_active.gif");
            this.imageListToolStripIcons.Images.SetKeyName(41, "paste_alt.gif");
            this.imageListToolStripIcons.Images.SetKeyName(42, "paste_down.gif");
            this.imageListToolStripIcons.Images.SetKeyName(43, "paste_inactive.gif");
            this.imageListToolStripIcons.Images.SetKeyName(44, "paste_over.gif");
            this.imageListToolStripIcons.Images.SetKeyName(45, "previewCollection_active.gif");
            this.imageListToolStripIcons.Images.SetKeyName(46, "previewCollection_alt.gif");
            this.imageListToolStripIcons.Images.SetKeyName(47, "previewCollection_down.gif");
            this.imageListToolStripIcons.Images.SetKeyName(48, "previewCollection_inactive.gif");
            this.imageListToolStripIcons.Images.SetKeyName(49, "previewCollection_over.gif");
            this.imageListToolStripIcons.Images.SetKeyName(50, "previewCourse_active.gif");
            this.imageListToolStripIcons.Images.SetKeyName(51, "previewCourse_alt.gif");
            this.imageListToolStripIcons.Images.SetKeyName(52, "previewCourse_down.gif");
            this.imageListToolStripIcons.Images.SetKeyName(53, "previewCourse_inactive.gif");
            this.imageListToolStripIcons.Images.SetKeyName(54, "previewCourse_over.gif");
            this.imageListToolStripIcons.Images.SetKeyName(55, "previewMeasure_active.gif");
            this.imageListToolStripIcons.Images.SetKeyName(56, "previewMeasure_alt.gif");
            this.imageListToolStripIcons.Images.SetKeyName(57, "previewMeasure_down.gif");
            this.imageListToolStripIcons.Images.SetKeyName(58, "previewMeasure_inactive.gif");
            this.imageListToolStripIcons.Images.SetKeyName(59, "previewMeasure_over.gif");
            this.imageListToolStripIcons.Images.SetKeyName(60, "publish_active.gif");
            this.imageListToolStripIcons.Images.SetKeyName(61, "publish_alt.gif");
            this.imageListToolStripIcons.Images.SetKeyName(62, "publish_down.gif");
            this.imageListToolStripIcons.Images.SetKeyName(63, "publish_inactive.gif");
            this.imageListToolStripIcons.Images.SetKeyName(64, "publish_over.gif");
            this.imageListToolStripIcons.Images.SetKeyName(65, "saveProject_active.gif");
            this.imageListToolStripIcons.Images.SetKeyName(66, "saveProject_alt.gif");
            this.imageListToolStripIcons.Images.SetKeyName(67, "saveProject_down.gif");
            this.imageListToolStripIcons.Images.SetKeyName(68, "saveProject_inactive.gif");
            this.imageListToolStripIcons.Images.SetKeyName(69, "saveProject_over.gif");
            this.imageListToolStripIcons.Images.SetKeyName(70, "scoreRep_active.gif");
            this.imageListToolStripIcons.Images.SetKeyName(71, "scoreRep_alt.gif");
            this.imageListToolStripIcons.Images.SetKeyName(72, "scoreRep_down.gif");
            this.imageListToolStripIcons.Images.SetKeyName(73, "scoreRep_inactive.gif");
            this.imageListToolStripIcons.Images.SetKeyName(74, "scoreRep_over.gif");
            this.imageListToolStripIcons.Images.SetKeyName(75, "scriptRep_active.gif");
            this.imageListToolStripIcons.Images.SetKeyName(76, "scriptRep_alt.gif");
            this.imageListToolStripIcons.Images.SetKeyName(77, "scriptRep_down.gif");
            this.imageListToolStripIcons.Images.SetKeyName(78, "scriptRep_inactive.gif");
            this.imageListToolStripIcons.Images.SetKeyName(79, "scriptRep_over.gif");
            this.imageListToolStripIcons.Images.SetKeyName(80, "search_active.gif");
            this.imageListToolStripIcons.Images.SetKeyName(81, "search_alt.gif");
            this.imageListToolStripIcons.Images.SetKeyName(82, "search_down.gif");
            this.imageListToolStripIcons.Images.SetKeyName(83, "search_inactive.gif");
            this.imageListToolStripIcons.Images.SetKeyName(84, "search_over.gif");
            this.imageListToolStripIcons.Images.SetKeyName(85, "spelling_active.gif");
            this.imageListToolStripIcons.Images.SetKeyName(86, "spelling_alt.gif");
            this.imageListToolStripIcons.Images.SetKeyName(87, "spelling_down.gif");
            this.imageListToolStripIcons.Images.SetKeyName(88, "spelling_inactive.gif");
            this.imageListToolStripIcons.Images.SetKeyName(89, "spelling_over.gif");
            // 
            // menuStrip
            // 
            this.menuStrip.BackColor = System.Drawing.SystemColors.MenuBar;
            this.menuStrip.Font = Belnotro.Properties.Settings.Default.SystemFont;
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.menuStripItemFile, this.menuStripItemEdit, this.menuStripItemView, this.menuStripItemInsert, this.menuStripItemTools, this.menuStripItemHelp, this.menuStripItemLogout, this.menuStripItemLogin, this.menuStripItemLoggedInUser });
            resources.ApplyResources(this.menuStrip, "menuStrip");
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.menuStrip.Paint += new System.Windows.Forms.PaintEventHandler(this.menuStrip_Paint);
            // 
            // menuStripItemFile
            // 
            this.menuStripItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.menuStripSubItemFileNew, this.menuStripSubItemFileOpen, this.menuStripSubItemFileClose, toolStripSeparator4, this.menuStripSubItemFileSave, this.menuStripSubItemFileSaveAs, this.menuStripSubItemFileShare, this.menuStripSubItemFilePreview, toolStripSeparator2, this.menuStripSubItemFileFlybrary, this.menuStripSubItemFilePowerPoint, this.toolStripMenuItem6, this.menuStripSubItemFileExit });
            this.menuStripItemFile.Name = "menuStripItemFile";
            this.menuStripItemFile.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            resources.ApplyResources(this.menuStripItemFile, "menuStripItemFile");
            // 
            // menuStripSubItemFileNew
            // 
            resources.ApplyResources(this.menuStripSubItemFileNew, "menuStripSubItemFileNew");
            this.menuStripSubItemFileNew.Name = "menuStripSubItemFileNew";
            this.menuStripSubItemFileNew.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemFileOpen
            // 
            this.menuStripSubItemFileOpen.Name = "menuStripSubItemFileOpen";
            resources.ApplyResources(this.menuStripSubItemFileOpen, "menuStripSubItemFileOpen");
            this.menuStripSubItemFileOpen.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemFileClose
            // 
            resources.ApplyResources(this.menuStripSubItemFileClose, "menuStripSubItemFileClose");
            this.menuStripSubItemFileClose.Name = "menuStripSubItemFileClose";
            this.menuStripSubItemFileClose.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemFileSave
            // 
            this.menuStripSubItemFileSave.Name = "menuStripSubItemFileSave";
            resources.ApplyResources(this.menuStripSubItemFileSave, "menuStripSubItemFileSave");
            this.menuStripSubItemFileSave.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemFileSaveAs
            // 
            this.menuStripSubItemFileSaveAs.Name = "menuStripSubItemFileSaveAs";
            resources.ApplyResources(this.menuStripSubItemFileSaveAs, "menuStripSubItemFileSaveAs");
            this.menuStripSubItemFileSaveAs.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemFileShare
            // 
            this.menuStripSubItemFileShare.DropDownItems.AddRange(new[] { this.menuStripSubItemShareWeb, this.menuStripSubItemShareVideo, this.menuStripSubItemShareEmail });
            this.menuStripSubItemFileShare.Name = "menuStripSubItemFileShare";
            resources.ApplyResources(this.menuStripSubItemFileShare, "menuStripSubItemFileShare");
            this.menuStripSubItemFileShare.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemShareWeb
            // 
            this.menuStripSubItemShareWeb.Name = "menuStripSubItemShareWeb";
            resources.ApplyResources(this.menuStripSubItemShareWeb, "menuStripSubItemShareWeb");
            this.menuStripSubItemShareWeb.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemShareVideo
            // 
            this.menuStripSubItemShareVideo.Name = "menuStripSubItemShareVideo";
            resources.ApplyResources(this.menuStripSubItemShareVideo, "menuStripSubItemShareVideo");
            this.menuStripSubItemShareVideo.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemShareEmail
            // 
            this.menuStripSubItemShareEmail.Name = "menuStripSubItemShareEmail";
            resources.ApplyResources(this.menuStripSubItemShareEmail, "menuStripSubItemShareEmail");
            this.menuStripSubItemShareEmail.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemFilePreview
            // 
            this.menuStripSubItemFilePreview.DropDownItems.AddRange(new[] { this.menuStripSubItemPreviewPage, this.menuStripSubItemPreviewStory });
            this.menuStripSubItemFilePreview.Name = "menuStripSubItemFilePreview";
            this.menuStripSubItemFilePreview.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            resources.ApplyResources(this.menuStripSubItemFilePreview, "menuStripSubItemFilePreview");
            // 
            // menuStripSubItemPreviewPage
            // 
            this.menuStripSubItemPreviewPage.Name = "menuStripSubItemPreviewPage";
            resources.ApplyResources(this.menuStripSubItemPreviewPage, "menuStripSubItemPreviewPage");
            this.menuStripSubItemPreviewPage.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemPreviewStory
            // 
            this.menuStripSubItemPreviewStory.Name = "menuStripSubItemPreviewStory";
            resources.ApplyResources(this.menuStripSubItemPreviewStory, "menuStripSubItemPreviewStory");
            this.menuStripSubItemPreviewStory.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemFileFlybrary
            // 
            this.menuStripSubItemFileFlybrary.Name = "menuStripSubItemFileFlybrary";
            resources.ApplyResources(this.menuStripSubItemFileFlybrary, "menuStripSubItemFileFlybrary");
            this.menuStripSubItemFileFlybrary.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemFilePowerPoint
            // 
            this.menuStripSubItemFilePowerPoint.Name = "menuStripSubItemFilePowerPoint";
            resources.ApplyResources(this.menuStripSubItemFilePowerPoint, "menuStripSubItemFilePowerPoint");
            this.menuStripSubItemFilePowerPoint.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
            // 
            // menuStripItemEdit
            // 
            this.menuStripItemEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.menuStripSubItemEditUndo, this.menuStripSubItemEditRedo, toolStripSeparator7, this.menuStripSubItemEditCut, this.menuStripSubItemEditCopy, this.menuStripSubItemEditPaste, this.menuStripSubItemEditDelete, toolStripSeparator14, this.menuStripSubItemEditSelectAll, this.menuStripSubItemEditGroup, this.menuStripSubItemEditUngroup, this.menuStripSubItemEditSeparator3, this.menuStripSubItemEditFind, this.menuStripSubItemEditReplace });
            this.menuStripItemEdit.Name = "menuStripItemEdit";
            this.menuStripItemEdit.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            resources.ApplyResources(this.menuStripItemEdit, "menuStripItemEdit");
            this.menuStripItemEdit.DropDownOpening += new System.EventHandler(this.menuStripItemEdit_DropDownOpening);
            // 
            // menuStripSubItemEditUndo
            // 
            this.menuStripSubItemEditUndo.Name = "menuStripSubItemEditUndo";
            resources.ApplyResources(this.menuStripSubItemEditUndo, "menuStripSubItemEditUndo");
            this.menuStripSubItemEditUndo.Click += new System.EventHandler(this.editMenuItem_Click);
            // 
            // menuStripSubItemEditRedo
            // 
            this.menuStripSubItemEditRedo.Name = "menuStripSubItemEditRedo";
            resources.ApplyResources(this.menuStripSubItemEditRedo, "menuStripSubItemEditRedo");
            this.menuStripSubItemEditRedo.Click += new System.EventHandler(this.editMenuItem_Click);
            // 
            // menuStripSubItemEditCut
            // 
            this.menuStripSubItemEditCut.Name = "menuStripSubItemEditCut";
            resources.ApplyResources(this.menuStripSubItemEditCut, "menuStripSubItemEditCut");
            this.menuStripSubItemEditCut.Click += new System.EventHandler(this.editMenuItem_Click);
            // 
            // menuStripSubItemEditCopy
            // 
            this.menuStripSubItemEditCopy.Name = "menuStripSubItemEditCopy";
            resources.ApplyResources(this.menuStripSubItemEditCopy, "menuStripSubItemEditCopy");
            this.menuStripSubItemEditCopy.Click += new System.EventHandler(this.editMenuItem_Click);
            // 
            // menuStripSubItemEditPaste
            // 
            this.menuStripSubItemEditPaste.Name = "menuStripSubItemEditPaste";
            resources.ApplyResources(this.menuStripSubItemEditPaste, "menuStripSubItemEditPaste");
            this.menuStripSubItemEditPaste.Click += new System.EventHandler(this.editMenuItem_Click);
            // 
            // menuStripSubItemEditDelete
            // 
            this.menuStripSubItemEditDelete.Name = "menuStripSubItemEditDelete";
            resources.ApplyResources(this.menuStripSubItemEditDelete, "menuStripSubItemEditDelete");
            this.menuStripSubItemEditDelete.Click += new System.EventHandler(this.editMenuItem_Click);
            // 
            // menuStripSubItemEditGroup
            // 
            this.menuStripSubItemEditGroup.Name = "menuStripSubItemEditGroup";
            resources.ApplyResources(this.menuStripSubItemEditGroup, "menuStripSubItemEditGroup");
            this.menuStripSubItemEditGroup.Click += new System.EventHandler(this.editMenuItem_Click);
            // 
            // menuStripSubItemEditUngroup
            // 
            this.menuStripSubItemEditUngroup.Name = "menuStripSubItemEditUngroup";
            resources.ApplyResources(this.menuStripSubItemEditUngroup, "menuStripSubItemEditUngroup");
            this.menuStripSubItemEditUngroup.Click += new System.EventHandler(this.editMenuItem_Click);
            // 
            // menuStripSubItemEditSeparator3
            // 
            this.menuStripSubItemEditSeparator3.Name = "menuStripSubItemEditSeparator3";
            resources.ApplyResources(this.menuStripSubItemEditSeparator3, "menuStripSubItemEditSeparator3");
            // 
            // menuStripSubItemEditFind
            // 
            this.menuStripSubItemEditFind.Name = "menuStripSubItemEditFind";
            resources.ApplyResources(this.menuStripSubItemEditFind, "menuStripSubItemEditFind");
            this.menuStripSubItemEditFind.Click += new System.EventHandler(this.editMenuItem_Click);
            // 
            // menuStripSubItemEditReplace
            // 
            this.menuStripSubItemEditReplace.Name = "menuStripSubItemEditReplace";
            resources.ApplyResources(this.menuStripSubItemEditReplace, "menuStripSubItemEditReplace");
            this.menuStripSubItemEditReplace.Click += new System.EventHandler(this.editMenuItem_Click);
            // 
            // menuStripItemView
            // 
            this.menuStripItemView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.menuStripSubItemViewNotes, this.toolStripMenuItem3, this.menuStripSubItemViewFlybrary, this.toolStripMenuItem4, this.menuStripSubItemViewPageProperties, this.menuStripSubItemViewStoryProperties });
            this.menuStripItemView.Name = "menuStripItemView";
            this.menuStripItemView.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            resources.ApplyResources(this.menuStripItemView, "menuStripItemView");
            this.menuStripItemView.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemViewNotes
            // 
            this.menuStripSubItemViewNotes.Name = "menuStripSubItemViewNotes";
            resources.ApplyResources(this.menuStripSubItemViewNotes, "menuStripSubItemViewNotes");
            this.menuStripSubItemViewNotes.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // menuStripSubItemViewFlybrary
            // 
            this.menuStripSubItemViewFlybrary.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.menuStripSubItemFlybraryTemplates, this.toolStripMenuItem2, this.menuStripSubItemFlybraryImages, this.menuStripSubItemFlybraryVideo, this.menuStripSubItemFlybraryAudio, this.menuStripSubItemFlybraryFlash, this.menuStripSubItemFlybraryComponents, this.toolStripMenuItem1, this.menuStripSubItemFlybraryThemes, this.menuStripSubItemFlybraryStories });
            this.menuStripSubItemViewFlybrary.Name = "menuStripSubItemViewFlybrary";
            resources.ApplyResources(this.menuStripSubItemViewFlybrary, "menuStripSubItemViewFlybrary");
            // 
            // menuStripSubItemFlybraryTemplates
            // 
            this.menuStripSubItemFlybraryTemplates.Name = "menuStripSubItemFlybraryTemplates";
            resources.ApplyResources(this.menuStripSubItemFlybraryTemplates, "menuStripSubItemFlybraryTemplates");
            this.menuStripSubItemFlybraryTemplates.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // menuStripSubItemFlybraryImages
            // 
            this.menuStripSubItemFlybraryImages.Name = "menuStripSubItemFlybraryImages";
            resources.ApplyResources(this.menuStripSubItemFlybraryImages, "menuStripSubItemFlybraryImages");
            this.menuStripSubItemFlybraryImages.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemFlybraryVideo
            // 
            this.menuStripSubItemFlybraryVideo.Name = "menuStripSubItemFlybraryVideo";
            resources.ApplyResources(this.menuStripSubItemFlybraryVideo, "menuStripSubItemFlybraryVideo");
            this.menuStripSubItemFlybraryVideo.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemFlybraryAudio
            // 
            this.menuStripSubItemFlybraryAudio.Name = "menuStripSubItemFlybraryAudio";
            resources.ApplyResources(this.menuStripSubItemFlybraryAudio, "menuStripSubItemFlybraryAudio");
            this.menuStripSubItemFlybraryAudio.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemFlybraryFlash
            // 
            this.menuStripSubItemFlybraryFlash.Name = "menuStripSubItemFlybraryFlash";
            resources.ApplyResources(this.menuStripSubItemFlybraryFlash, "menuStripSubItemFlybraryFlash");
            this.menuStripSubItemFlybraryFlash.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemFlybraryComponents
            // 
            this.menuStripSubItemFlybraryComponents.Name = "menuStripSubItemFlybraryComponents";
            resources.ApplyResources(this.menuStripSubItemFlybraryComponents, "menuStripSubItemFlybraryComponents");
            this.menuStripSubItemFlybraryComponents.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // menuStripSubItemFlybraryThemes
            // 
            this.menuStripSubItemFlybraryThemes.Name = "menuStripSubItemFlybraryThemes";
            resources.ApplyResources(this.menuStripSubItemFlybraryThemes, "menuStripSubItemFlybraryThemes");
            this.menuStripSubItemFlybraryThemes.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemFlybraryStories
            // 
            this.menuStripSubItemFlybraryStories.Name = "menuStripSubItemFlybraryStories";
            resources.ApplyResources(this.menuStripSubItemFlybraryStories, "menuStripSubItemFlybraryStories");
            this.menuStripSubItemFlybraryStories.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            // 
            // menuStripSubItemViewPageProperties
            // 
            this.menuStripSubItemViewPageProperties.Name = "menuStripSubItemViewPageProperties";
            resources.ApplyResources(this.menuStripSubItemViewPageProperties, "menuStripSubItemViewPageProperties");
            this.menuStripSubItemViewPageProperties.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemViewStoryProperties
            // 
            this.menuStripSubItemViewStoryProperties.Name = "menuStripSubItemViewStoryProperties";
            resources.ApplyResources(this.menuStripSubItemViewStoryProperties, "menuStripSubItemViewStoryProperties");
            this.menuStripSubItemViewStoryProperties.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripItemInsert
            // 
            this.menuStripItemInsert.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.menuStripSubItemInsertPage, this.menuStripSubItemInsertChapter, toolStripSeparator10, this.menuStripSubItemInsertTextBox, this.menuStripSubItemInsertShape, this.menuStripSubItemInsertButton, this.toolStripSeparator2, this.menuStripSubItemInsertTemplate, this.menuStripSubItemInsertImage, this.menuStripSubItemInsertVideo, this.menuStripSubItemInsertAudio, this.menuStripSubItemInsertAnimation, this.menuStripSubItemInsertComponent, this.menuStripSubItemInsertTheme });
            this.menuStripItemInsert.Name = "menuStripItemInsert";
            this.menuStripItemInsert.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            resources.ApplyResources(this.menuStripItemInsert, "menuStripItemInsert");
            // 
            // menuStripSubItemInsertPage
            // 
            this.menuStripSubItemInsertPage.Name = "menuStripSubItemInsertPage";
            resources.ApplyResources(this.menuStripSubItemInsertPage, "menuStripSubItemInsertPage");
            this.menuStripSubItemInsertPage.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemInsertChapter
            // 
            this.menuStripSubItemInsertChapter.Name = "menuStripSubItemInsertChapter";
            resources.ApplyResources(this.menuStripSubItemInsertChapter, "menuStripSubItemInsertChapter");
            this.menuStripSubItemInsertChapter.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemInsertTextBox
            // 
            this.menuStripSubItemInsertTextBox.Name = "menuStripSubItemInsertTextBox";
            resources.ApplyResources(this.menuStripSubItemInsertTextBox, "menuStripSubItemInsertTextBox");
            this.menuStripSubItemInsertTextBox.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemInsertShape
            // 
            this.menuStripSubItemInsertShape.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.menuStripSubItemShapeOval, this.menuStripSubItemShapeRectangle, this.menuStripSubItemShapeRoundedRectangle, this.menuStripSubItemShapeTriangle, this.menuStripSubItemShapeBlockArrow, this.menuStripSubItemShapeLine, this.menuStripSubItemShapeArrow, this.toolStripMenuItem5, this.menuStripSubItemShapeCaptionBubble });
            this.menuStripSubItemInsertShape.Name = "menuStripSubItemInsertShape";
            resources.ApplyResources(this.menuStripSubItemInsertShape, "menuStripSubItemInsertShape");
            // 
            // menuStripSubItemShapeOval
            // 
            this.menuStripSubItemShapeOval.Name = "menuStripSubItemShapeOval";
            resources.ApplyResources(this.menuStripSubItemShapeOval, "menuStripSubItemShapeOval");
            this.menuStripSubItemShapeOval.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemShapeRectangle
            // 
            this.menuStripSubItemShapeRectangle.Name = "menuStripSubItemShapeRectangle";
            resources.ApplyResources(this.menuStripSubItemShapeRectangle, "menuStripSubItemShapeRectangle");
            this.menuStripSubItemShapeRectangle.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemShapeRoundedRectangle
            // 
            this.menuStripSubItemShapeRoundedRectangle.Name = "menuStripSubItemShapeRoundedRectangle";
            resources.ApplyResources(this.menuStripSubItemShapeRoundedRectangle, "menuStripSubItemShapeRoundedRectangle");
            this.menuStripSubItemShapeRoundedRectangle.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemShapeTriangle
            // 
            this.menuStripSubItemShapeTriangle.Name = "menuStripSubItemShapeTriangle";
            resources.ApplyResources(this.menuStripSubItemShapeTriangle, "menuStripSubItemShapeTriangle");
            this.menuStripSubItemShapeTriangle.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemShapeBlockArrow
            // 
            this.menuStripSubItemShapeBlockArrow.Name = "menuStripSubItemShapeBlockArrow";
            resources.ApplyResources(this.menuStripSubItemShapeBlockArrow, "menuStripSubItemShapeBlockArrow");
            this.menuStripSubItemShapeBlockArrow.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemShapeLine
            // 
            this.menuStripSubItemShapeLine.Name = "menuStripSubItemShapeLine";
            resources.ApplyResources(this.menuStripSubItemShapeLine, "menuStripSubItemShapeLine");
            this.menuStripSubItemShapeLine.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemShapeArrow
            // 
            this.menuStripSubItemShapeArrow.Name = "menuStripSubItemShapeArrow";
            resources.ApplyResources(this.menuStripSubItemShapeArrow, "menuStripSubItemShapeArrow");
            this.menuStripSubItemShapeArrow.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            // 
            // menuStripSubItemShapeCaptionBubble
            // 
            this.menuStripSubItemShapeCaptionBubble.Name = "menuStripSubItemShapeCaptionBubble";
            resources.ApplyResources(this.menuStripSubItemShapeCaptionBubble, "menuStripSubItemShapeCaptionBubble");
            this.menuStripSubItemShapeCaptionBubble.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemInsertButton
            // 
            this.menuStripSubItemInsertButton.DropDownItems.AddRange(new[] { this.menuStripSubItemButtonBasic, this.menuStripSubItemButtonText, this.menuStripSubItemButtonGraphic, this.menuStripSubItemButtonInvisible });
            this.menuStripSubItemInsertButton.Name = "menuStripSubItemInsertButton";
            resources.ApplyResources(this.menuStripSubItemInsertButton, "menuStripSubItemInsertButton");
            // 
            // menuStripSubItemButtonBasic
            // 
            this.menuStripSubItemButtonBasic.Name = "menuStripSubItemButtonBasic";
            resources.ApplyResources(this.menuStripSubItemButtonBasic, "menuStripSubItemButtonBasic");
            this.menuStripSubItemButtonBasic.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemButtonText
            // 
            this.menuStripSubItemButtonText.Name = "menuStripSubItemButtonText";
            resources.ApplyResources(this.menuStripSubItemButtonText, "menuStripSubItemButtonText");
            this.menuStripSubItemButtonText.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemButtonGraphic
            // 
            this.menuStripSubItemButtonGraphic.Name = "menuStripSubItemButtonGraphic";
            resources.ApplyResources(this.menuStripSubItemButtonGraphic, "menuStripSubItemButtonGraphic");
            this.menuStripSubItemButtonGraphic.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemButtonInvisible
            // 
            this.menuStripSubItemButtonInvisible.Name = "menuStripSubItemButtonInvisible";
            resources.ApplyResources(this.menuStripSubItemButtonInvisible, "menuStripSubItemButtonInvisible");
            this.menuStripSubItemButtonInvisible.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // menuStripSubItemInsertTemplate
            // 
            this.menuStripSubItemInsertTemplate.Name = "menuStripSubItemInsertTemplate";
            resources.ApplyResources(this.menuStripSubItemInsertTemplate, "menuStripSubItemInsertTemplate");
            this.menuStripSubItemInsertTemplate.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemInsertImage
            // 
            this.menuStripSubItemInsertImage.Name = "menuStripSubItemInsertImage";
            resources.ApplyResources(this.menuStripSubItemInsertImage, "menuStripSubItemInsertImage");
            this.menuStripSubItemInsertImage.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemInsertVideo
            // 
            this.menuStripSubItemInsertVideo.Name = "menuStripSubItemInsertVideo";
            resources.ApplyResources(this.menuStripSubItemInsertVideo, "menuStripSubItemInsertVideo");
            this.menuStripSubItemInsertVideo.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemInsertAudio
            // 
            this.menuStripSubItemInsertAudio.Name = "menuStripSubItemInsertAudio";
            resources.ApplyResources(this.menuStripSubItemInsertAudio, "menuStripSubItemInsertAudio");
            this.menuStripSubItemInsertAudio.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemInsertAnimation
            // 
            this.menuStripSubItemInsertAnimation.Name = "menuStripSubItemInsertAnimation";
            resources.ApplyResources(this.menuStripSubItemInsertAnimation, "menuStripSubItemInsertAnimation");
            this.menuStripSubItemInsertAnimation.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemInsertComponent
            // 
            this.menuStripSubItemInsertComponent.Name = "menuStripSubItemInsertComponent";
            resources.ApplyResources(this.menuStripSubItemInsertComponent, "menuStripSubItemInsertComponent");
            this.menuStripSubItemInsertComponent.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemInsertTheme
            // 
            this.menuStripSubItemInsertTheme.Name = "menuStripSubItemInsertTheme";
            resources.ApplyResources(this.menuStripSubItemInsertTheme, "menuStripSubItemInsertTheme");
            this.menuStripSubItemInsertTheme.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripItemTools
            // 
            this.menuStripItemTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.menuStripSubItemToolsSpellCheck, toolStripSeparator17, this.menuStripSubItemToolsAudio, this.menuStripSubItemToolsVideo, toolStripSeparator20, this.menuStripSubItemToolsFormInformation, this.menuStripSubItemToolsELearning, toolStripSeparator21, this.menuStripSubItemToolsOptions });
            this.menuStripItemTools.Name = "menuStripItemTools";
            this.menuStripItemTools.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            resources.ApplyResources(this.menuStripItemTools, "menuStripItemTools");
            this.menuStripItemTools.DropDownOpening += new System.EventHandler(this.menuStripItemTools_DropDownOpening);
            // 
            // menuStripSubItemToolsSpellCheck
            // 
            this.menuStripSubItemToolsSpellCheck.Name = "menuStripSubItemToolsSpellCheck";
            resources.ApplyResources(this.menuStripSubItemToolsSpellCheck, "menuStripSubItemToolsSpellCheck");
            this.menuStripSubItemToolsSpellCheck.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemToolsAudio
            // 
            this.menuStripSubItemToolsAudio.Name = "menuStripSubItemToolsAudio";
            resources.ApplyResources(this.menuStripSubItemToolsAudio, "menuStripSubItemToolsAudio");
            this.menuStripSubItemToolsAudio.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemToolsVideo
            // 
            this.menuStripSubItemToolsVideo.Name = "menuStripSubItemToolsVideo";
            resources.ApplyResources(this.menuStripSubItemToolsVideo, "menuStripSubItemToolsVideo");
            this.menuStripSubItemToolsVideo.Click += new System.EventHandler(this.menuStripSubItemToolsVideo_Click);
            // 
            // menuStripSubItemToolsFormInformation
            // 
            this.menuStripSubItemToolsFormInformation.Name = "menuStripSubItemToolsFormInformation";
            resources.ApplyResources(this.menuStripSubItemToolsFormInformation, "menuStripSubItemToolsFormInformation");
            this.menuStripSubItemToolsFormInformation.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemToolsOptions
            // 
            this.menuStripSubItemToolsOptions.Name = "menuStripSubItemToolsOptions";
            resources.ApplyResources(this.menuStripSubItemToolsOptions, "menuStripSubItemToolsOptions");
            this.menuStripSubItemToolsOptions.Click += new System.EventHandler(this.menuItemUserPreferences_Click);
            // 
            // menuStripItemHelp
            // 
            this.menuStripItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.menuStripSubItemHelpHelp, this.menuStripSubItemHelpUserGuide, this.menuStripSubItemHelpTutorials, this.menuStripSubItemHelpHints, this.menuStripSubItemHelpWelcomeScreen, this.toolStripSeparator3, this.menuStripSubItemHelpProduct, this.menuStripSubItemHelpAccount, toolStripMenuItem21a2, this.menuStripSubItemHelpUpgrade, this.menuStripSubItemHelpDisablePro, this.menuStripSubItemHelpRemoveAllUsers, this.menuStripSubItemHelpViewPatchNotes, this.menuStripSubItemHelpUpdates, this.showDebugWindowToolStripMenuItem, this.toolStripSeparator4, this.menuStripSubItemHelpAbout });
            this.menuStripItemHelp.Name = "menuStripItemHelp";
            this.menuStripItemHelp.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            resources.ApplyResources(this.menuStripItemHelp, "menuStripItemHelp");
            // 
            // menuStripSubItemHelpHelp
            // 
            this.menuStripSubItemHelpHelp.Name = "menuStripSubItemHelpHelp";
            resources.ApplyResources(this.menuStripSubItemHelpHelp, "menuStripSubItemHelpHelp");
            this.menuStripSubItemHelpHelp.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemHelpUserGuide
            // 
            this.menuStripSubItemHelpUserGuide.Name = "menuStripSubItemHelpUserGuide";
            resources.ApplyResources(this.menuStripSubItemHelpUserGuide, "menuStripSubItemHelpUserGuide");
            this.menuStripSubItemHelpUserGuide.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemHelpTutorials
            // 
            this.menuStripSubItemHelpTutorials.Name = "menuStripSubItemHelpTutorials";
            resources.ApplyResources(this.menuStripSubItemHelpTutorials, "menuStripSubItemHelpTutorials");
            this.menuStripSubItemHelpTutorials.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemHelpWelcomeScreen
            // 
            this.menuStripSubItemHelpWelcomeScreen.Name = "menuStripSubItemHelpWelcomeScreen";
            resources.ApplyResources(this.menuStripSubItemHelpWelcomeScreen, "menuStripSubItemHelpWelcomeScreen");
            this.menuStripSubItemHelpWelcomeScreen.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // menuStripSubItemHelpProduct
            // 
            this.menuStripSubItemHelpProduct.Name = "menuStripSubItemHelpProduct";
            resources.ApplyResources(this.menuStripSubItemHelpProduct, "menuStripSubItemHelpProduct");
            this.menuStripSubItemHelpProduct.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemHelpAccount
            // 
            this.menuStripSubItemHelpAccount.Name = "menuStripSubItemHelpAccount";
            resources.ApplyResources(this.menuStripSubItemHelpAccount, "menuStripSubItemHelpAccount");
            this.menuStripSubItemHelpAccount.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemHelpUpgrade
            // 
            this.menuStripSubItemHelpUpgrade.Name = "menuStripSubItemHelpUpgrade";
            resources.ApplyResources(this.menuStripSubItemHelpUpgrade, "menuStripSubItemHelpUpgrade");
            this.menuStripSubItemHelpUpgrade.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemHelpDisablePro
            // 
            this.menuStripSubItemHelpDisablePro.Name = "menuStripSubItemHelpDisablePro";
            resources.ApplyResources(this.menuStripSubItemHelpDisablePro, "menuStripSubItemHelpDisablePro");
            this.menuStripSubItemHelpDisablePro.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemHelpRemoveAllUsers
            // 
            this.menuStripSubItemHelpRemoveAllUsers.Name = "menuStripSubItemHelpRemoveAllUsers";
            resources.ApplyResources(this.menuStripSubItemHelpRemoveAllUsers, "menuStripSubItemHelpRemoveAllUsers");
            this.menuStripSubItemHelpRemoveAllUsers.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripSubItemHelpViewPatchNotes
            // 
            this.menuStripSubItemHelpViewPatchNotes.Name = "menuStripSubItemHelpViewPatchNotes";
            resources.ApplyResources(this.menuStripSubItemHelpViewPatchNotes, "menuStripSubItemHelpViewPatchNotes");
            this.menuStripSubItemHelpViewPatchNotes.Click += new System.EventHandler(this.menuStripSubItemHelpViewPatchNotes_Click);
            // 
            // menuStripSubItemHelpUpdates
            // 
            this.menuStripSubItemHelpUpdates.Name = "menuStripSubItemHelpUpdates";
            resources.ApplyResources(this.menuStripSubItemHelpUpdates, "menuStripSubItemHelpUpdates");
            this.menuStripSubItemHelpUpdates.Click += new System.EventHandler(this.menuStripSubItemHelpUpdates_Click);
            // 
            // showDebugWindowToolStripMenuItem
            // 
            this.showDebugWindowToolStripMenuItem.Name = "showDebugWindowToolStripMenuItem";
            resources.ApplyResources(this.showDebugWindowToolStripMenuItem, "showDebugWindowToolStripMenuItem");
            this.showDebugWindowToolStripMenuItem.Click += new System.EventHandler(this.showDebugWindowToolStripMenuItem_Click);
            // 
            // menuStripSubItemHelpAbout
            // 
            this.menuStripSubItemHelpAbout.Name = "menuStripSubItemHelpAbout";
            resources.ApplyResources(this.menuStripSubItemHelpAbout, "menuStripSubItemHelpAbout");
            this.menuStripSubItemHelpAbout.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // menuStripItemLogout
            // 
            this.menuStripItemLogout.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.menuStripItemLogout.Name = "menuStripItemLogout";
            resources.ApplyResources(this.menuStripItemLogout, "menuStripItemLogout");
            // 
            // menuStripItemLogin
            // 
            this.menuStripItemLogin.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.menuStripItemLogin.Name = "menuStripItemLogin";
            resources.ApplyResources(this.menuStripItemLogin, "menuStripItemLogin");
            // 
            // menuStripItemLoggedInUser
            // 
            this.menuStripItemLoggedInUser.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.menuStripItemLoggedInUser.BackColor = System.Drawing.SystemColors.MenuBar;
            this.menuStripItemLoggedInUser.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.menuStripItemLoggedInUser, "menuStripItemLoggedInUser");
            this.menuStripItemLoggedInUser.Name = "menuStripItemLoggedInUser";
            this.menuStripItemLoggedInUser.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.menuStripItemLoggedInUser.ReadOnly = true;
            this.menuStripItemLoggedInUser.ShortcutsEnabled = false;
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new[] { this.FocusedObjectLabel, this.focusedObjectText });
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Name = "statusStrip";
            // 
            // FocusedObjectLabel
            // 
            this.FocusedObjectLabel.Name = "FocusedObjectLabel";
            resources.ApplyResources(this.FocusedObjectLabel, "FocusedObjectLabel");
            resources.ApplyResources(this.focusedObjectText, "focusedObjectText");
            this.focusedObjectText.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.focusedObjectText.Name = "focusedObjectText";
            // 
            // _undoTimer
            // 
            this._undoTimer.Interval = 10;
            this._undoTimer.Tick += new System.EventHandler(this._undoTimer_Tick);
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.workPanel);
            this.mainPanel.Controls.Add(this.buttonBarPanel);
            resources.ApplyResources(this.mainPanel, "mainPanel");
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.mainPanel_Paint);
            // 
            // workPanel
            // 
            this.workPanel.BackColor = System.Drawing.Color.Transparent;
            this.workPanel.Controls.Add(this.splitContainerGraphicAndControlPanel);
            resources.ApplyResources(this.workPanel, "workPanel");
            this.workPanel.Name = "workPanel";
            // 
            // buttonPreviewDone
            // 
            resources.ApplyResources(this.buttonPreviewDone, "buttonPreviewDone");
            this.buttonPreviewDone.Disabled = null;
            this.buttonPreviewDone.Down = null;
            this.buttonPreviewDone.Name = "buttonPreviewDone";
            this.buttonPreviewDone.Off = null;
            this.buttonPreviewDone.Over = null;
            // 
            // m_createDefaultPageTimer
            // 
            this.m_createDefaultPageTimer.Interval = 10;
            this.m_createDefaultPageTimer.Tick += new System.EventHandler(this.m_createDefaultPageTimer_Tick);
            // 
            // fadeInTimer
            // 
            this.fadeInTimer.Interval = 100;
            this.fadeInTimer.Tick += new System.EventHandler(this.fadeInTimer_Tick);
            // 
            // popupHintTourTimer
            // 
            this.popupHintTourTimer.Tick += new System.EventHandler(this.popupHintTourTimer_Tick);
            // 
            // menuStripSubItemHelpHints
            // 
            this.menuStripSubItemHelpHints.Name = "menuStripSubItemHelpHints";
            resources.ApplyResources(this.menuStripSubItemHelpHints, "menuStripSubItemHelpHints");
            this.menuStripSubItemHelpHints.Click += new System.EventHandler(this.menuItem_Click);
            // 
            // PathManagerApplication
            // 
            resources.ApplyResources(this, "$this");
            this.BackColor = Belnotro.Properties.Settings.Default.ApplicationForeground;
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip);
            this.Font = Belnotro.Properties.Settings.Default.SystemFont;
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "PathManagerApplication";
            this.splitContainerGraphicAndControlPanel.Panel1.ResumeLayout(false);
            this.splitContainerGraphicAndControlPanel.Panel1.PerformLayout();
            this.splitContainerGraphicAndControlPanel.Panel2.ResumeLayout(false);
            this.splitContainerGraphicAndControlPanel.ResumeLayout(false);
            this.buttonBarPanel.ResumeLayout(false);
            this.buttonBarPanel.PerformLayout();
            this.buttonBarRightPanel.ResumeLayout(false);
            this.buttonBarCenterPanel.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.buttonBarLeftPanel.ResumeLayout(false);
            this.buttonBarThemeContextMenuStrip.ResumeLayout(false);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            this.workPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
