namespace Belnotro.Main.View.Flybrary
{
    partial class PagedCollectionPanel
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
            this.components = new System.ComponentModel.Container();
            this.pagingPanel = new System.Windows.Forms.Panel();
            this.numberItemsLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.totalItemsLabel = new System.Windows.Forms.Label();
            this.pagingLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.previousPageLinkLabel = new System.Windows.Forms.LinkLabel();
            this.nextPageLinkLabel = new System.Windows.Forms.LinkLabel();
            this.pageNumberLabel = new System.Windows.Forms.Label();
            this.copyrightPanel = new System.Windows.Forms.Panel();
            this.copyrightLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.copyrightLinkLabel = new System.Windows.Forms.LinkLabel();
            this.breakPanel3 = new System.Windows.Forms.Panel();
            this.breakPanel2 = new System.Windows.Forms.Panel();
            this.breakPanel1 = new System.Windows.Forms.Panel();
            this.itemsPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.toolTipProvider = new System.Windows.Forms.ToolTip(this.components);
            this.pagingPanel.SuspendLayout();
            this.numberItemsLayoutPanel.SuspendLayout();
            this.pagingLayoutPanel.SuspendLayout();
            this.copyrightPanel.SuspendLayout();
            this.copyrightLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // pagingPanel
            // 
            this.pagingPanel.BackColor = System.Drawing.Color.Transparent;
            this.pagingPanel.Controls.Add(this.numberItemsLayoutPanel);
            this.pagingPanel.Controls.Add(this.pagingLayoutPanel);
            this.pagingPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pagingPanel.Location = new System.Drawing.Point(0, 526);
            this.pagingPanel.Name = "pagingPanel";
            this.pagingPanel.Size = new System.Drawing.Size(353, 46);
            this.pagingPanel.TabIndex = 0;
            // 
            // numberItemsLayoutPanel
            // 
            this.numberItemsLayoutPanel.ColumnCount = 3;
            this.numberItemsLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.numberItemsLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 240F));
            this.numberItemsLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.numberItemsLayoutPanel.Controls.Add(this.totalItemsLabel, 1, 0);
            this.numberItemsLayoutPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.numberItemsLayoutPanel.Location = new System.Drawing.Point(0, -2);
            this.numberItemsLayoutPanel.Name = "numberItemsLayoutPanel";
            this.numberItemsLayoutPanel.RowCount = 1;
            this.numberItemsLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.numberItemsLayoutPanel.Size = new System.Drawing.Size(353, 24);
            this.numberItemsLayoutPanel.TabIndex = 4;
            // 
            // totalItemsLabel
            // 
            this.totalItemsLabel.AutoSize = true;
            this.totalItemsLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.totalItemsLabel.Location = new System.Drawing.Point(59, 5);
            this.totalItemsLabel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.totalItemsLabel.Name = "totalItemsLabel";
            this.totalItemsLabel.Size = new System.Drawing.Size(234, 16);
            this.totalItemsLabel.TabIndex = 3;
            this.totalItemsLabel.Text = "# Items";
            this.totalItemsLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pagingLayoutPanel
            // 
            this.pagingLayoutPanel.ColumnCount = 3;
            this.pagingLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55.55556F));
            this.pagingLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 185F));
            this.pagingLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 44.44444F));
            this.pagingLayoutPanel.Controls.Add(this.previousPageLinkLabel, 0, 0);
            this.pagingLayoutPanel.Controls.Add(this.nextPageLinkLabel, 2, 0);
            this.pagingLayoutPanel.Controls.Add(this.pageNumberLabel, 1, 0);
            this.pagingLayoutPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pagingLayoutPanel.Location = new System.Drawing.Point(0, 22);
            this.pagingLayoutPanel.Name = "pagingLayoutPanel";
            this.pagingLayoutPanel.RowCount = 1;
            this.pagingLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.pagingLayoutPanel.Size = new System.Drawing.Size(353, 24);
            this.pagingLayoutPanel.TabIndex = 0;
            // 
            // previousPageLinkLabel
            // 
            this.previousPageLinkLabel.AutoSize = true;
            this.previousPageLinkLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previousPageLinkLabel.Location = new System.Drawing.Point(3, 3);
            this.previousPageLinkLabel.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.previousPageLinkLabel.Name = "previousPageLinkLabel";
            this.previousPageLinkLabel.Size = new System.Drawing.Size(90, 18);
            this.previousPageLinkLabel.TabIndex = 0;
            this.previousPageLinkLabel.TabStop = true;
            this.previousPageLinkLabel.Text = "< Previous";
            this.previousPageLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.previousPageLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.previousPageLinkLabel_LinkClicked);
            // 
            // nextPageLinkLabel
            // 
            this.nextPageLinkLabel.AutoSize = true;
            this.nextPageLinkLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nextPageLinkLabel.Location = new System.Drawing.Point(278, 3);
            this.nextPageLinkLabel.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.nextPageLinkLabel.Name = "nextPageLinkLabel";
            this.nextPageLinkLabel.Size = new System.Drawing.Size(72, 18);
            this.nextPageLinkLabel.TabIndex = 1;
            this.nextPageLinkLabel.TabStop = true;
            this.nextPageLinkLabel.Text = "Next >";
            this.nextPageLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.nextPageLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.nextPageLinkLabel_LinkClicked);
            // 
            // pageNumberLabel
            // 
            this.pageNumberLabel.AutoSize = true;
            this.pageNumberLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageNumberLabel.Location = new System.Drawing.Point(96, 3);
            this.pageNumberLabel.Margin = new System.Windows.Forms.Padding(3);
            this.pageNumberLabel.Name = "pageNumberLabel";
            this.pageNumberLabel.Size = new System.Drawing.Size(179, 18);
            this.pageNumberLabel.TabIndex = 2;
            this.pageNumberLabel.Text = "Page #";
            this.pageNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // copyrightPanel
            // 
            this.copyrightPanel.BackColor = System.Drawing.Color.Transparent;
            this.copyrightPanel.Controls.Add(this.copyrightLayoutPanel);
            this.copyrightPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.copyrightPanel.Location = new System.Drawing.Point(0, 572);
            this.copyrightPanel.Name = "copyrightPanel";
            this.copyrightPanel.Size = new System.Drawing.Size(353, 25);
            this.copyrightPanel.TabIndex = 1;
            // 
            // copyrightLayoutPanel
            // 
            this.copyrightLayoutPanel.ColumnCount = 3;
            this.copyrightLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.copyrightLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.copyrightLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.copyrightLayoutPanel.Controls.Add(this.copyrightLinkLabel, 1, 1);
            this.copyrightLayoutPanel.Controls.Add(this.breakPanel3, 2, 0);
            this.copyrightLayoutPanel.Controls.Add(this.breakPanel2, 1, 0);
            this.copyrightLayoutPanel.Controls.Add(this.breakPanel1, 0, 0);
            this.copyrightLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.copyrightLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.copyrightLayoutPanel.Name = "copyrightLayoutPanel";
            this.copyrightLayoutPanel.RowCount = 2;
            this.copyrightLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.copyrightLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.copyrightLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.copyrightLayoutPanel.Size = new System.Drawing.Size(353, 25);
            this.copyrightLayoutPanel.TabIndex = 0;
            // 
            // copyrightLinkLabel
            // 
            this.copyrightLinkLabel.AutoSize = true;
            this.copyrightLinkLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.copyrightLinkLabel.Location = new System.Drawing.Point(119, 5);
            this.copyrightLinkLabel.Margin = new System.Windows.Forms.Padding(3);
            this.copyrightLinkLabel.Name = "copyrightLinkLabel";
            this.copyrightLinkLabel.Size = new System.Drawing.Size(114, 17);
            this.copyrightLinkLabel.TabIndex = 0;
            this.copyrightLinkLabel.TabStop = true;
            this.copyrightLinkLabel.Text = "Copyright Info";
            this.copyrightLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.copyrightLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.copyrightLinkLabel_LinkClicked);
            // 
            // breakPanel3
            // 
            this.breakPanel3.BackColor = System.Drawing.Color.LightGray;
            this.breakPanel3.Location = new System.Drawing.Point(239, 3);
            this.breakPanel3.Name = "breakPanel3";
            this.breakPanel3.Size = new System.Drawing.Size(111, 1);
            this.breakPanel3.TabIndex = 1;
            // 
            // breakPanel2
            // 
            this.breakPanel2.BackColor = System.Drawing.Color.LightGray;
            this.breakPanel2.Location = new System.Drawing.Point(119, 3);
            this.breakPanel2.Name = "breakPanel2";
            this.breakPanel2.Size = new System.Drawing.Size(114, 1);
            this.breakPanel2.TabIndex = 2;
            // 
            // breakPanel1
            // 
            this.breakPanel1.BackColor = System.Drawing.Color.LightGray;
            this.breakPanel1.Location = new System.Drawing.Point(3, 3);
            this.breakPanel1.Name = "breakPanel1";
            this.breakPanel1.Size = new System.Drawing.Size(110, 1);
            this.breakPanel1.TabIndex = 3;
            // 
            // itemsPanel
            // 
            this.itemsPanel.AutoScroll = true;
            this.itemsPanel.BackColor = System.Drawing.Color.Transparent;
            this.itemsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itemsPanel.Location = new System.Drawing.Point(0, 0);
            this.itemsPanel.Name = "itemsPanel";
            this.itemsPanel.Padding = new System.Windows.Forms.Padding(2);
            this.itemsPanel.Size = new System.Drawing.Size(353, 526);
            this.itemsPanel.TabIndex = 0;
            this.itemsPanel.TabStop = true;
            this.itemsPanel.Click += new System.EventHandler(this.itemsPanel_Click);
            this.itemsPanel.Scroll += new System.Windows.Forms.ScrollEventHandler(this.itemsPanel_Scroll);
            this.itemsPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.itemsPanel_MouseDown);
            // 
            // toolTipProvider
            // 
            this.toolTipProvider.AutomaticDelay = 1000;
            this.toolTipProvider.AutoPopDelay = 10000;
            this.toolTipProvider.InitialDelay = 1000;
            this.toolTipProvider.ReshowDelay = 1000;
            // 
            // PagedCollectionPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.itemsPanel);
            this.Controls.Add(this.pagingPanel);
            this.Controls.Add(this.copyrightPanel);
            this.Name = "PagedCollectionPanel";
            this.Size = new System.Drawing.Size(353, 597);
            this.pagingPanel.ResumeLayout(false);
            this.numberItemsLayoutPanel.ResumeLayout(false);
            this.numberItemsLayoutPanel.PerformLayout();
            this.pagingLayoutPanel.ResumeLayout(false);
            this.pagingLayoutPanel.PerformLayout();
            this.copyrightPanel.ResumeLayout(false);
            this.copyrightLayoutPanel.ResumeLayout(false);
            this.copyrightLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel pagingPanel;
        private System.Windows.Forms.Panel copyrightPanel;
        private System.Windows.Forms.FlowLayoutPanel itemsPanel;
        private System.Windows.Forms.LinkLabel copyrightLinkLabel;
        private System.Windows.Forms.TableLayoutPanel copyrightLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel pagingLayoutPanel;
        private System.Windows.Forms.LinkLabel previousPageLinkLabel;
        private System.Windows.Forms.LinkLabel nextPageLinkLabel;
        private System.Windows.Forms.Label pageNumberLabel;
        private System.Windows.Forms.Label totalItemsLabel;
        private System.Windows.Forms.Panel breakPanel3;
        private System.Windows.Forms.Panel breakPanel2;
        private System.Windows.Forms.Panel breakPanel1;
        protected System.Windows.Forms.ToolTip toolTipProvider;
        private System.Windows.Forms.TableLayoutPanel numberItemsLayoutPanel;
    }
}
