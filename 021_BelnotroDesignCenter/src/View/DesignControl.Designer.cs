using System.ComponentModel;
namespace Belnotro.DesignCenter.View
{
    partial class DesignControl 
    {

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._pasteContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dummyPanel = new System.Windows.Forms.Panel();
            this.dummyTextBox = new System.Windows.Forms.TextBox();
            this._topPanel = new System.Windows.Forms.Panel();
            this._contentPanel = new Belnotro.DesignCenter.View.BufferedContentPanel();
            this._sortComboBox = new Belnotro.UIComponents.View.CustomControls.FBComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this._collapseAllCheckBox = new System.Windows.Forms.CheckBox();
            this._lockCheckBox = new System.Windows.Forms.CheckBox();
            this._visibleCheckBox = new System.Windows.Forms.CheckBox();
            this._labelControl = new System.Windows.Forms.Label();
            this._contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._previewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._previewSeparator = new System.Windows.Forms.ToolStripSeparator();
            this._savePageAsModelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._saveAsSeparator = new System.Windows.Forms.ToolStripSeparator();
            this._cutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._pasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._deleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._depthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._bringToFrontContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._bringToFrontMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._bringForwardMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._sendBackwardMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._sendToBackMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._centerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._alignMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._alignContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._leftAlignMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._centerAlignMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._rightAlignMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._topAlignMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._middleAlignMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._bottomAlignMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._distributeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._distributeContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._distributeHorizontallyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._distributeVerticallyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this._renameMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._sendToBackContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._scrollablePanel = new System.Windows.Forms.Panel();
            this._groupingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._groupingContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._groupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ungroupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._convertToGraphicMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._pasteContextMenuStrip.SuspendLayout();
            this.dummyPanel.SuspendLayout();
            this._topPanel.SuspendLayout();
            this._contextMenu.SuspendLayout();
            this._bringToFrontContextMenuStrip.SuspendLayout();
            this._alignContextMenuStrip.SuspendLayout();
            this._distributeContextMenuStrip.SuspendLayout();
            this._scrollablePanel.SuspendLayout();
            this._groupingContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _pasteContextMenuStrip
            // 
            this._pasteContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._pasteToolStripMenuItem});
            this._pasteContextMenuStrip.Name = "deleteContextMenuStrip";
            this._pasteContextMenuStrip.ShowImageMargin = false;
            this._pasteContextMenuStrip.Size = new System.Drawing.Size(78, 26);
            this._pasteContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this._pasteContextMenuStrip_Opening);
            // 
            // _pasteToolStripMenuItem
            // 
            this._pasteToolStripMenuItem.Name = "_pasteToolStripMenuItem";
            this._pasteToolStripMenuItem.Size = new System.Drawing.Size(77, 22);
            this._pasteToolStripMenuItem.Text = "Paste";
            this._pasteToolStripMenuItem.Click += new System.EventHandler(this._pasteToolStripMenuItem_Click);
            // 
            // dummyPanel
            // 
            this.dummyPanel.Controls.Add(this.dummyTextBox);
            this.dummyPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dummyPanel.Location = new System.Drawing.Point(0, 307);
            this.dummyPanel.Name = "dummyPanel";
            this.dummyPanel.Size = new System.Drawing.Size(328, 0);
            this.dummyPanel.TabIndex = 2;
            this.dummyPanel.TabStop = true;
            // 
            // dummyTextBox
            // 
            this.dummyTextBox.Location = new System.Drawing.Point(0, 0);
            this.dummyTextBox.Name = "dummyTextBox";
            this.dummyTextBox.Size = new System.Drawing.Size(0, 22);
            this.dummyTextBox.TabIndex = 0;
            this.dummyTextBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.dummyTextBox_PreviewKeyDown);
            this.dummyTextBox.Enter += new System.EventHandler(this.dummyTextBox_Enter);
            // 
            // _topPanel
            // 
            this._topPanel.BackColor = Belnotro.DesignCenter.Properties.Settings.Default.ApplicationForeground;
            this._topPanel.Controls.Add(this._sortComboBox);
            this._topPanel.Controls.Add(this.label1);
            this._topPanel.Controls.Add(this._collapseAllCheckBox);
            this._topPanel.Controls.Add(this._lockCheckBox);
            this._topPanel.Controls.Add(this._visibleCheckBox);
            this._topPanel.Controls.Add(this._labelControl);
            this._topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._topPanel.Location = new System.Drawing.Point(0, 0);
            this._topPanel.Name = "_topPanel";
            this._topPanel.Size = new System.Drawing.Size(328, 27);
            this._topPanel.TabIndex = 0;
            // 
            // _contentPanel
            // 
            this._contentPanel.ContextMenuStrip = this._pasteContextMenuStrip;
            this._contentPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._contentPanel.Location = new System.Drawing.Point(0, 0);
            this._contentPanel.Name = "_contentPanel";
            this._contentPanel.Size = new System.Drawing.Size(328, 0);
            this._contentPanel.TabIndex = 1002;
            this._contentPanel.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.Control_PreviewKeyDown);
            this._contentPanel.Click += new System.EventHandler(this._contentPanel_Click);
            // 
            // _sortComboBox
            // 
            this._sortComboBox.Border = true;
            this._sortComboBox.BorderColor = Belnotro.DesignCenter.Properties.Settings.Default.ControlBorderColor;
            this._sortComboBox.BorderSize = 1;
            this._sortComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._sortComboBox.FormattingEnabled = true;
            this._sortComboBox.Location = new System.Drawing.Point(80, 3);
            this._sortComboBox.Name = "_sortComboBox";
            this._sortComboBox.Size = new System.Drawing.Size(121, 21);
            this._sortComboBox.TabIndex = 0;
            this._sortComboBox.SelectedIndexChanged += new System.EventHandler(this._sortComboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(241, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(24, 15);
            this.label1.TabIndex = 5;
            this.label1.Text = "All:";
            // 
            // _collapseAllCheckBox
            // 
            this._collapseAllCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._collapseAllCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this._collapseAllCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._collapseAllCheckBox.FlatAppearance.BorderSize = 0;
            this._collapseAllCheckBox.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.Control;
            this._collapseAllCheckBox.Image = global::Belnotro.DesignCenter.Properties.Resources.collapse_all;
            this._collapseAllCheckBox.Location = new System.Drawing.Point(309, 6);
            this._collapseAllCheckBox.Name = "_collapseAllCheckBox";
            this._collapseAllCheckBox.Size = new System.Drawing.Size(15, 14);
            this._collapseAllCheckBox.TabIndex = 4;
            this._collapseAllCheckBox.TabStop = false;
            this._collapseAllCheckBox.CheckedChanged += new System.EventHandler(this._collapseAllCheckBox_CheckedChanged);
            // 
            // _lockCheckBox
            // 
            this._lockCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._lockCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this._lockCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._lockCheckBox.FlatAppearance.BorderSize = 0;
            this._lockCheckBox.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.Control;
            this._lockCheckBox.Image = global::Belnotro.DesignCenter.Properties.Resources.unlocked;
            this._lockCheckBox.Location = new System.Drawing.Point(271, 6);
            this._lockCheckBox.Name = "_lockCheckBox";
            this._lockCheckBox.Size = new System.Drawing.Size(14, 14);
            this._lockCheckBox.TabIndex = 3;
            this._lockCheckBox.TabStop = false;
            this._lockCheckBox.CheckedChanged += new System.EventHandler(this._lockCheckBox_CheckedChanged);
            // 
            // _visibleCheckBox
            // 
            this._visibleCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._visibleCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this._visibleCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._visibleCheckBox.FlatAppearance.BorderSize = 0;
            this._visibleCheckBox.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.Control;
            this._visibleCheckBox.Image = global::Belnotro.DesignCenter.Properties.Resources.visible;
            this._visibleCheckBox.Location = new System.Drawing.Point(290, 6);
            this._visibleCheckBox.Name = "_visibleCheckBox";
            this._visibleCheckBox.Size = new System.Drawing.Size(14, 14);
            this._visibleCheckBox.TabIndex = 2;
            this._visibleCheckBox.TabStop = false;
            this._visibleCheckBox.CheckedChanged += new System.EventHandler(this._visibleCheckBox_CheckedChanged);
            // 
            // _labelControl
            // 
            this._labelControl.AutoSize = true;
            this._labelControl.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelControl.Location = new System.Drawing.Point(3, 5);
            this._labelControl.Name = "_labelControl";
            this._labelControl.Size = new System.Drawing.Size(71, 15);
            this._labelControl.TabIndex = 1;
            this._labelControl.Text = "Arrange by:";
            // 
            // _contextMenu
            // 
            this._contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._previewMenuItem,
            this._previewSeparator,
            this._savePageAsModelMenuItem,
            this._saveAsSeparator,
            this._cutMenuItem,
            this._copyMenuItem,
            this._pasteMenuItem,
            this._deleteMenuItem,
            this._toolStripSeparator1,
            this._depthToolStripMenuItem,
            this._toolStripSeparator2,
            this._centerMenuItem,
            this._alignMenuItem,
            this._distributeMenuItem,
            this._groupingMenuItem,
            this._toolStripSeparator3,
            this._renameMenuItem});
            this._contextMenu.Name = "contextMenu";
            this._contextMenu.ShowImageMargin = false;
            this._contextMenu.Size = new System.Drawing.Size(174, 320);
            this._contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this._contextMenu_Opening);
            // 
            // _previewMenuItem
            // 
            this._previewMenuItem.Name = "_previewMenuItem";
            this._previewMenuItem.Size = new System.Drawing.Size(173, 22);
            this._previewMenuItem.Text = "Preview";
            this._previewMenuItem.Click += new System.EventHandler(this._previewMenuItem_Click);
            // 
            // _previewSeparator
            // 
            this._previewSeparator.Name = "_previewSeparator";
            this._previewSeparator.Size = new System.Drawing.Size(170, 6);
            // 
            // _savePageAsModelMenuItem
            // 
            this._savePageAsModelMenuItem.Name = "_savePageAsModelMenuItem";
            this._savePageAsModelMenuItem.Size = new System.Drawing.Size(173, 22);
            this._savePageAsModelMenuItem.Text = "Save Page To Flybrary...";
            this._savePageAsModelMenuItem.Click += new System.EventHandler(this._savePageAsModelMenuItem_Click);
            // 
            // _saveAsSeparator
            // 
            this._saveAsSeparator.Name = "_saveAsSeparator";
            this._saveAsSeparator.Size = new System.Drawing.Size(170, 6);
            // 
            // _cutMenuItem
            // 
            this._cutMenuItem.Name = "_cutMenuItem";
            this._cutMenuItem.Size = new System.Drawing.Size(173, 22);
            this._cutMenuItem.Text = "Cut";
            this._cutMenuItem.Click += new System.EventHandler(this.cutMenuItem_Click);
            // 
            // _copyMenuItem
            // 
            this._copyMenuItem.Name = "_copyMenuItem";
            this._copyMenuItem.Size = new System.Drawing.Size(173, 22);
            this._copyMenuItem.Text = "Copy";
            this._copyMenuItem.Click += new System.EventHandler(this.copyMenuItem_Click);
            // 
            // _pasteMenuItem
            // 
            this._pasteMenuItem.Name = "_pasteMenuItem";
            this._pasteMenuItem.Size = new System.Drawing.Size(173, 22);
            this._pasteMenuItem.Text = "Paste";
            this._pasteMenuItem.Click += new System.EventHandler(this.pasteMenuItem_Click);
            // 
            // _deleteMenuItem
            // 
            this._deleteMenuItem.Name = "_deleteMenuItem";
            this._deleteMenuItem.Size = new System.Drawing.Size(173, 22);
            this._deleteMenuItem.Text = "Delete";
            this._deleteMenuItem.Click += new System.EventHandler(this.deleteMenuItem_Click);
            // 
            // _toolStripSeparator1
            // 
            this._toolStripSeparator1.Name = "_toolStripSeparator1";
            this._toolStripSeparator1.Size = new System.Drawing.Size(170, 6);
            // 
            // _depthToolStripMenuItem
            // 
            this._depthToolStripMenuItem.DropDown = this._bringToFrontContextMenuStrip;
            this._depthToolStripMenuItem.Name = "_depthToolStripMenuItem";
            this._depthToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this._depthToolStripMenuItem.Text = "Depth";
            // 
            // _bringToFrontContextMenuStrip
            // 
            this._bringToFrontContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._bringToFrontMenuItem,
            this._bringForwardMenuItem,
            this._sendBackwardMenuItem,
            this._sendToBackMenuItem});
            this._bringToFrontContextMenuStrip.Name = "_bringToFrontContextMenuStrip";
            this._bringToFrontContextMenuStrip.ShowImageMargin = false;
            this._bringToFrontContextMenuStrip.Size = new System.Drawing.Size(130, 92);
            // 
            // _bringToFrontMenuItem
            // 
            this._bringToFrontMenuItem.Name = "_bringToFrontMenuItem";
            this._bringToFrontMenuItem.Size = new System.Drawing.Size(129, 22);
            this._bringToFrontMenuItem.Text = "Bring to Front";
            this._bringToFrontMenuItem.Click += new System.EventHandler(this.OrderMenuItem_Clicked);
            // 
            // _bringForwardMenuItem
            // 
            this._bringForwardMenuItem.Name = "_bringForwardMenuItem";
            this._bringForwardMenuItem.Size = new System.Drawing.Size(129, 22);
            this._bringForwardMenuItem.Text = "Bring Forward";
            this._bringForwardMenuItem.Click += new System.EventHandler(this.OrderMenuItem_Clicked);
            // 
            // _sendBackwardMenuItem
            // 
            this._sendBackwardMenuItem.Name = "_sendBackwardMenuItem";
            this._sendBackwardMenuItem.Size = new System.Drawing.Size(129, 22);
            this._sendBackwardMenuItem.Text = "Send Backward";
            this._sendBackwardMenuItem.Click += new System.EventHandler(this.OrderMenuItem_Clicked);
            // 
            // _sendToBackMenuItem
            // 
            this._sendToBackMenuItem.Name = "_sendToBackMenuItem";
            this._sendToBackMenuItem.Size = new System.Drawing.Size(129, 22);
            this._sendToBackMenuItem.Text = "Send to Back";
            this._sendToBackMenuItem.Click += new System.EventHandler(this.OrderMenuItem_Clicked);
            // 
            // _toolStripSeparator2
            // 
            this._toolStripSeparator2.Name = "_toolStripSeparator2";
            this._toolStripSeparator2.Size = new System.Drawing.Size(170, 6);
            // 
            // _centerMenuItem
            // 
            this._centerMenuItem.Name = "_centerMenuItem";
            this._centerMenuItem.Size = new System.Drawing.Size(173, 22);
            this._centerMenuItem.Text = "Center";
            this._centerMenuItem.Visible = false;
            this._centerMenuItem.Click += new System.EventHandler(this._centerMenuItem_Click);
            // 
            // _alignMenuItem
            // 
            this._alignMenuItem.DropDown = this._alignContextMenuStrip;
            this._alignMenuItem.Name = "_alignMenuItem";
            this._alignMenuItem.Size = new System.Drawing.Size(173, 22);
            this._alignMenuItem.Text = "Align";
            // 
            // _alignContextMenuStrip
            // 
            this._alignContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._leftAlignMenuItem,
            this._centerAlignMenuItem,
            this._rightAlignMenuItem,
            this.toolStripSeparator2,
            this._topAlignMenuItem,
            this._middleAlignMenuItem,
            this._bottomAlignMenuItem});
            this._alignContextMenuStrip.Name = "_bringToFrontContextMenuStrip";
            this._alignContextMenuStrip.ShowImageMargin = false;
            this._alignContextMenuStrip.Size = new System.Drawing.Size(90, 142);
            // 
            // _leftAlignMenuItem
            // 
            this._leftAlignMenuItem.Name = "_leftAlignMenuItem";
            this._leftAlignMenuItem.Size = new System.Drawing.Size(89, 22);
            this._leftAlignMenuItem.Text = "Left";
            this._leftAlignMenuItem.Click += new System.EventHandler(this.align_Click);
            // 
            // _centerAlignMenuItem
            // 
            this._centerAlignMenuItem.Name = "_centerAlignMenuItem";
            this._centerAlignMenuItem.Size = new System.Drawing.Size(89, 22);
            this._centerAlignMenuItem.Text = "Center";
            this._centerAlignMenuItem.Click += new System.EventHandler(this.align_Click);
            // 
            // _rightAlignMenuItem
            // 
            this._rightAlignMenuItem.Name = "_rightAlignMenuItem";
            this._rightAlignMenuItem.Size = new System.Drawing.Size(89, 22);
            this._rightAlignMenuItem.Text = "Right";
            this._rightAlignMenuItem.Click += new System.EventHandler(this.align_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(86, 6);
            // 
            // _topAlignMenuItem
            // 
            this._topAlignMenuItem.Name = "_topAlignMenuItem";
            this._topAlignMenuItem.Size = new System.Drawing.Size(89, 22);
            this._topAlignMenuItem.Text = "Top";
            this._topAlignMenuItem.Click += new System.EventHandler(this.align_Click);
            // 
            // _middleAlignMenuItem
            // 
            this._middleAlignMenuItem.Name = "_middleAlignMenuItem";
            this._middleAlignMenuItem.Size = new System.Drawing.Size(89, 22);
            this._middleAlignMenuItem.Text = "Middle";
            this._middleAlignMenuItem.Click += new System.EventHandler(this.align_Click);
            // 
            // _bottomAlignMenuItem
            // 
            this._bottomAlignMenuItem.Name = "_bottomAlignMenuItem";
            this._bottomAlignMenuItem.Size = new System.Drawing.Size(89, 22);
            this._bottomAlignMenuItem.Text = "Bottom";
            this._bottomAlignMenuItem.Click += new System.EventHandler(this.align_Click);
            // 
            // _distributeMenuItem
            // 
            this._distributeMenuItem.DropDown = this._distributeContextMenuStrip;
            this._distributeMenuItem.Name = "_distributeMenuItem";
            this._distributeMenuItem.Size = new System.Drawing.Size(173, 22);
            this._distributeMenuItem.Text = "Distribute";
            // 
            // _distributeContextMenuStrip
            // 
            this._distributeContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._distributeHorizontallyMenuItem,
            this._distributeVerticallyMenuItem});
            this._distributeContextMenuStrip.Name = "_bringToFrontContextMenuStrip";
            this._distributeContextMenuStrip.ShowImageMargin = false;
            this._distributeContextMenuStrip.Size = new System.Drawing.Size(114, 48);
            // 
            // _distributeHorizontallyMenuItem
            // 
            this._distributeHorizontallyMenuItem.Name = "_distributeHorizontallyMenuItem";
            this._distributeHorizontallyMenuItem.Size = new System.Drawing.Size(113, 22);
            this._distributeHorizontallyMenuItem.Text = "Horizontally";
            this._distributeHorizontallyMenuItem.Click += new System.EventHandler(this.Distribute_Click);
            // 
            // _distributeVerticallyMenuItem
            // 
            this._distributeVerticallyMenuItem.Name = "_distributeVerticallyMenuItem";
            this._distributeVerticallyMenuItem.Size = new System.Drawing.Size(113, 22);
            this._distributeVerticallyMenuItem.Text = "Vertically";
            this._distributeVerticallyMenuItem.Click += new System.EventHandler(this.Distribute_Click);
            // 
            // _toolStripSeparator3
            // 
            this._toolStripSeparator3.Name = "_toolStripSeparator3";
            this._toolStripSeparator3.Size = new System.Drawing.Size(170, 6);
            // 
            // _renameMenuItem
            // 
            this._renameMenuItem.Name = "_renameMenuItem";
            this._renameMenuItem.Size = new System.Drawing.Size(173, 22);
            this._renameMenuItem.Text = "Rename";
            this._renameMenuItem.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
            // 
            // _sendToBackContextMenuStrip
            // 
            this._sendToBackContextMenuStrip.Name = "_bringToFrontContextMenuStrip";
            this._sendToBackContextMenuStrip.ShowImageMargin = false;
            this._sendToBackContextMenuStrip.Size = new System.Drawing.Size(36, 4);
            // 
            // _scrollablePanel
            // 
            this._scrollablePanel.AutoScroll = true;
            this._scrollablePanel.Controls.Add(this._contentPanel);
            this._scrollablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._scrollablePanel.Location = new System.Drawing.Point(0, 27);
            this._scrollablePanel.Name = "_scrollablePanel";
            this._scrollablePanel.Size = new System.Drawing.Size(328, 280);
            this._scrollablePanel.TabIndex = 1;
            // 
            // _groupingMenuItem
            // 
            this._groupingMenuItem.DropDown = this._groupingContextMenuStrip;
            this._groupingMenuItem.Name = "_groupingMenuItem";
            this._groupingMenuItem.Size = new System.Drawing.Size(173, 22);
            this._groupingMenuItem.Text = "Grouping";
            // 
            // _groupingContextMenuStrip
            // 
            this._groupingContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._groupMenuItem,
            this._ungroupMenuItem,
            this._convertToGraphicMenuItem});
            this._groupingContextMenuStrip.Name = "_bringToFrontContextMenuStrip";
            this._groupingContextMenuStrip.OwnerItem = this._groupingMenuItem;
            this._groupingContextMenuStrip.ShowImageMargin = false;
            this._groupingContextMenuStrip.Size = new System.Drawing.Size(128, 70);
            // 
            // _groupMenuItem
            // 
            this._groupMenuItem.Name = "_groupMenuItem";
            this._groupMenuItem.Size = new System.Drawing.Size(127, 22);
            this._groupMenuItem.Text = "Group";
            this._groupMenuItem.Click += new System.EventHandler(this._groupMenuItem_Click);
            // 
            // _ungroupMenuItem
            // 
            this._ungroupMenuItem.Name = "_ungroupMenuItem";
            this._ungroupMenuItem.Size = new System.Drawing.Size(127, 22);
            this._ungroupMenuItem.Text = "Ungroup";
            this._ungroupMenuItem.Click += new System.EventHandler(this._ungroupMenuItem_Click);
            // 
            // _convertToGraphicMenuItem
            // 
            this._convertToGraphicMenuItem.Name = "_convertToGraphicMenuItem";
            this._convertToGraphicMenuItem.Size = new System.Drawing.Size(127, 22);
            this._convertToGraphicMenuItem.Text = "Convert to Graphic";
            this._convertToGraphicMenuItem.Click += new System.EventHandler(this._convertToGraphicMenuItem_Click);
            // 
            // DesignControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.Controls.Add(this._scrollablePanel);
            this.Controls.Add(this.dummyPanel);
            this.Controls.Add(this._topPanel);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.ForeColor = Belnotro.DesignCenter.Properties.Settings.Default.LabelTextColor;
            this.Name = "DesignControl";
            this.Size = new System.Drawing.Size(328, 307);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Control_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Control_DragEnter);
            this._pasteContextMenuStrip.ResumeLayout(false);
            this.dummyPanel.ResumeLayout(false);
            this.dummyPanel.PerformLayout();
            this._topPanel.ResumeLayout(false);
            this._topPanel.PerformLayout();
            this._contextMenu.ResumeLayout(false);
            this._bringToFrontContextMenuStrip.ResumeLayout(false);
            this._alignContextMenuStrip.ResumeLayout(false);
            this._distributeContextMenuStrip.ResumeLayout(false);
            this._scrollablePanel.ResumeLayout(false);
            this._groupingContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
