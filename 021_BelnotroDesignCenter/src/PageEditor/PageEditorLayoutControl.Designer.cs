namespace Belnotro.DesignCenter.PageEditor
{
    using Belnotro.UIComponents.View.CustomControls;

    partial class PageEditorLayoutControl
    {
        /// <summary>Required designer variable.</summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>Clean up any resources being used.</summary>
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

        /// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
            this.basePanel = new System.Windows.Forms.TableLayoutPanel();
            this.zoomControl = new Belnotro.UIComponents.View.CustomControls.ZoomControl();
            this.scrollPanel = new System.Windows.Forms.Panel();
            this.timeLineControl = new SWFControl();
            this.pageEditorControl = new PageEditorControl(this.timeLineControl);
            this.pictureBoxFaux = new System.Windows.Forms.PictureBox();
            this.vScrollBar = new Belnotro.UIComponents.View.CustomControls.FBVScrollBar();
            this.hScrollBar = new Belnotro.UIComponents.View.CustomControls.FBHScrollBar();
            this.timelinePanel = new System.Windows.Forms.Panel();
            this.basePanel.SuspendLayout();
            this.scrollPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFaux)).BeginInit();
            this.timelinePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // basePanel
            // 
            this.basePanel.ColumnCount = 3;
            this.basePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.basePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.basePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.basePanel.Controls.Add(this.zoomControl, 0, 1);
            this.basePanel.Controls.Add(this.scrollPanel, 0, 0);
            this.basePanel.Controls.Add(this.vScrollBar, 2, 0);
            this.basePanel.Controls.Add(this.hScrollBar, 1, 1);
            this.basePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.basePanel.Location = new System.Drawing.Point(0, 60);
            this.basePanel.Margin = new System.Windows.Forms.Padding(0);
            this.basePanel.Name = "basePanel";
            this.basePanel.RowCount = 2;
            this.basePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.basePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.basePanel.Size = new System.Drawing.Size(607, 327);
            this.basePanel.TabIndex = 0;
            this.basePanel.TabStop = true;
            this.basePanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.basePanel_MouseDown);
            // 
            // zoomControl
            // 
            this.zoomControl.Font = new System.Drawing.Font(Belnotro.FontLibrary.Fonts.SEGOE_UI, 8.25F);
            this.zoomControl.Location = new System.Drawing.Point(0, 302);
            this.zoomControl.Margin = new System.Windows.Forms.Padding(0);
            this.zoomControl.Name = "zoomControl";
            this.zoomControl.Size = new System.Drawing.Size(118, 22);
            this.zoomControl.TabIndex = 8;
            this.zoomControl.ZoomPercentageChanged += new System.EventHandler(this.zoomControl_ZoomPercentageChanged);
            // 
            // scrollPanel
            // 
            this.basePanel.SetColumnSpan(this.scrollPanel, 2);
            this.scrollPanel.Controls.Add(this.pageEditorControl);
            this.scrollPanel.Controls.Add(this.pictureBoxFaux);
            this.scrollPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scrollPanel.Location = new System.Drawing.Point(0, 0);
            this.scrollPanel.Margin = new System.Windows.Forms.Padding(0);
            this.scrollPanel.Name = "scrollPanel";
            this.scrollPanel.Size = new System.Drawing.Size(586, 306);
            this.scrollPanel.TabIndex = 3;
            this.scrollPanel.TabStop = true;
            this.scrollPanel.AllowDrop = true;
            this.scrollPanel.DragEnter += new System.Windows.Forms.DragEventHandler(this.scrollPanel_DragEnter);
            this.scrollPanel.DragDrop += new System.Windows.Forms.DragEventHandler(this.scrollPanel_DragDrop);
            this.scrollPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scrollPanel_MouseDown);
            // 
            // timeLineControl
            // 
            this.timeLineControl.Location = new System.Drawing.Point(0, 0);
            this.timeLineControl.Margin = new System.Windows.Forms.Padding(0);
            this.timeLineControl.MaximumSize = new System.Drawing.Size(2400, 60);
            this.timeLineControl.MinimumSize = new System.Drawing.Size(0, 60);
            this.timeLineControl.Name = "timeLineControl";
            this.timeLineControl.Size = new System.Drawing.Size(810, 60);
            this.timeLineControl.TabIndex = 0;
            // 
            // pageEditorControl
            // 
            this.pageEditorControl.AllowDrop = true;
            this.pageEditorControl.AutoSize = true;
            this.pageEditorControl.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(178)))), ((int)(((byte)(176)))), ((int)(((byte)(172)))));
            this.pageEditorControl.GridSpacing = 100;
            this.pageEditorControl.Location = new System.Drawing.Point(0, 0);
            this.pageEditorControl.Name = "pageEditorControl";
            this.pageEditorControl.ShowGrid = false;
            this.pageEditorControl.Size = new System.Drawing.Size(810, 610);
            this.pageEditorControl.TabIndex = 0;
            // 
            // pictureBoxFaux
            // 
            this.pictureBoxFaux.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxFaux.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxFaux.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxFaux.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxFaux.Name = "pictureBoxFaux";
            this.pictureBoxFaux.Size = new System.Drawing.Size(586, 306);
            this.pictureBoxFaux.TabIndex = 1;
            this.pictureBoxFaux.TabStop = false;
            this.pictureBoxFaux.Visible = false;
            // 
            // vScrollBar
            // 
            this.vScrollBar.ChannelColor = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(143)))), ((int)(((byte)(137)))));
            this.vScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBar.Location = new System.Drawing.Point(589, 0);
            this.vScrollBar.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.vScrollBar.MinimumSize = new System.Drawing.Size(15, 44);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(15, 306);
            this.vScrollBar.TabIndex = 9;
            this.vScrollBar.ValueChanged += new System.EventHandler(this.handleScrollValueChanged);
            // 
            // hScrollBar
            // 
            this.hScrollBar.ChannelColor = System.Drawing.Color.FromArgb(((int)(((byte)(146)))), ((int)(((byte)(143)))), ((int)(((byte)(137)))));
            this.hScrollBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hScrollBar.Location = new System.Drawing.Point(120, 309);
            this.hScrollBar.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.hScrollBar.MinimumSize = new System.Drawing.Size(44, 15);
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Size = new System.Drawing.Size(466, 15);
            this.hScrollBar.TabIndex = 10;
            this.hScrollBar.ValueChanged += new System.EventHandler(this.handleScrollValueChanged);
            // 
            // timelinePanel
            // 
            this.timelinePanel.Controls.Add(this.timeLineControl);
            this.timelinePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.timelinePanel.Location = new System.Drawing.Point(0, 0);
            this.timelinePanel.MaximumSize = new System.Drawing.Size(2400, 60);
            this.timelinePanel.MinimumSize = new System.Drawing.Size(0, 60);
            this.timelinePanel.Name = "timelinePanel";
            this.timelinePanel.Size = new System.Drawing.Size(607, 60);
            this.timelinePanel.TabIndex = 1;
            // 
            // PageEditorLayoutControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.basePanel);
            this.Controls.Add(this.timelinePanel);
            this.Name = "PageEditorLayoutControl";
            this.Size = new System.Drawing.Size(607, 387);
            this.Resize += new System.EventHandler(this.PageEditorLayoutControl_Resize);
            this.basePanel.ResumeLayout(false);
            this.scrollPanel.ResumeLayout(false);
            this.scrollPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFaux)).EndInit();
            this.timelinePanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel basePanel;
        private System.Windows.Forms.Panel scrollPanel;
        private System.Windows.Forms.PictureBox pictureBoxFaux;
        private Belnotro.UIComponents.View.CustomControls.ZoomControl zoomControl;
        private Belnotro.UIComponents.View.CustomControls.FBHScrollBar hScrollBar;
        private Belnotro.UIComponents.View.CustomControls.FBVScrollBar vScrollBar;
        private PageEditorControl pageEditorControl;
        private System.Windows.Forms.Panel timelinePanel;
        private SWFControl timeLineControl;
    }
}
