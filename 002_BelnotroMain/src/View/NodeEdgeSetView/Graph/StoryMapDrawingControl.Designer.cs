using Belnotro.UIComponents.View.CustomControls;
using Belnotro.Main.View.NodeEdgeSetView.Graph;
using Belnotro.Properties;
using System.ComponentModel;
namespace Belnotro.Main.View.NodeEdgeSetView.Graph
{
    public partial class StoryMapDrawingControl
    {
        private System.ComponentModel.IContainer components;
        private Belnotro.UIComponents.View.CustomControls.ZoomControl zoomControl;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.TableLayoutPanel zoomTableLayoutPanel;
        private Belnotro.UIComponents.View.CustomControls.FBPanelDoubleBuffered scrollPanel;
        private System.Windows.Forms.Label storyNameLabel;
        private Belnotro.UIComponents.View.CustomControls.FBHScrollBar hScrollBar;
        private Belnotro.UIComponents.View.CustomControls.FBVScrollBar vScrollBar;
        private StoryMapInnerPanelControl innerPanel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.zoomTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.zoomControl = new Belnotro.UIComponents.View.CustomControls.ZoomControl();
            this.scrollPanel = new Belnotro.UIComponents.View.CustomControls.FBPanelDoubleBuffered();
            this.innerPanel = new StoryMapInnerPanelControl();
            this.vScrollBar = new Belnotro.UIComponents.View.CustomControls.FBVScrollBar();
            this.hScrollBar = new Belnotro.UIComponents.View.CustomControls.FBHScrollBar();
            this.storyNameLabel = new System.Windows.Forms.Label();
            this.zoomTableLayoutPanel.SuspendLayout();
            this.scrollPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // contextMenu
            //
            this.contextMenu.Font = Belnotro.Properties.Settings.Default.SystemFont;
            this.contextMenu.ForeColor = System.Drawing.Color.Black;
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.ShowImageMargin = false;
            this.contextMenu.Size = new System.Drawing.Size(36, 4);
            //
            // zoomTableLayoutPanel
            //
            this.zoomTableLayoutPanel.ColumnCount = 3;
            this.zoomTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.zoomTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.zoomTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.zoomTableLayoutPanel.Controls.Add(this.zoomControl, 0, 1);
            this.zoomTableLayoutPanel.Controls.Add(this.scrollPanel, 0, 0);
            this.zoomTableLayoutPanel.Controls.Add(this.vScrollBar, 2, 0);
            this.zoomTableLayoutPanel.Controls.Add(this.hScrollBar, 1, 1);
            this.zoomTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zoomTableLayoutPanel.Location = new System.Drawing.Point(0, 19);
            this.zoomTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.zoomTableLayoutPanel.Name = "zoomTableLayoutPanel";
            this.zoomTableLayoutPanel.RowCount = 2;
            this.zoomTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.zoomTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.zoomTableLayoutPanel.Size = new System.Drawing.Size(600, 281);
            this.zoomTableLayoutPanel.TabIndex = 5;
            this.zoomTableLayoutPanel.TabStop = true;
            this.zoomTableLayoutPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.zoomTableLayoutPanel_MouseDown);
            //
            // zoomControl
            //
            this.zoomControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zoomControl.Font = Belnotro.Properties.Settings.Default.SystemFont;
            this.zoomControl.Location = new System.Drawing.Point(0, 259);
            this.zoomControl.Margin = new System.Windows.Forms.Padding(0);
            this.zoomControl.Name = "zoomControl";
            this.zoomControl.Size = new System.Drawing.Size(120, 22);
            this.zoomControl.TabIndex = 0;
            this.zoomControl.ZoomPercentageChanged += new System.EventHandler(this.zoomControl_ZoomPercentageChanged);
            //
            // scrollPanel
            //
            this.scrollPanel.Border = false;
            this.scrollPanel.BorderColor = Belnotro.Properties.Settings.Default.ApplicationBackground;
            this.scrollPanel.BorderPadding = new System.Windows.Forms.Padding(0);
            this.scrollPanel.BorderSize = 1;
            this.scrollPanel.ClearCorners = false;
            this.zoomTableLayoutPanel.SetColumnSpan(this.scrollPanel, 2);
            this.scrollPanel.Controls.Add(this.innerPanel);
            this.scrollPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scrollPanel.Location = new System.Drawing.Point(3, 3);
            this.scrollPanel.Name = "scrollPanel";
            this.scrollPanel.Radius = 8;
            this.scrollPanel.RoundedBorder = false;
            this.scrollPanel.Size = new System.Drawing.Size(573, 253);
            this.scrollPanel.TabIndex = 3;
            //
            // innerPanel
            //
            this.innerPanel.AllowDrop = true;
            this.innerPanel.Location = new System.Drawing.Point(0, 0);
            this.innerPanel.Name = "innerPanel";
            this.innerPanel.Size = new System.Drawing.Size(800, 600);
            this.innerPanel.TabIndex = 0;
            this.innerPanel.DragOver += new System.Windows.Forms.DragEventHandler(this.innerPanel_DragOver);
            this.innerPanel.DragDrop += new System.Windows.Forms.DragEventHandler(this.innerPanel_DragDrop);
            this.innerPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.innerPanel_MouseDown);
            this.innerPanel.DragLeave += new System.EventHandler(this.innerPanel_DragLeave);
            this.innerPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.innerPanel_MouseUp);
            //
            // vScrollBar
            //
            this.vScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBar.Location = new System.Drawing.Point(582, 0);
            this.vScrollBar.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.vScrollBar.MinimumSize = new System.Drawing.Size(15, 44);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(15, 259);
            this.vScrollBar.TabIndex = 5;
            this.vScrollBar.ValueChanged += new System.EventHandler(this.handleScrollValueChanged);
            this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.handleScroll);
            //
            // hScrollBar
            //
            this.hScrollBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hScrollBar.Location = new System.Drawing.Point(120, 263);
            this.hScrollBar.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.hScrollBar.MinimumSize = new System.Drawing.Size(44, 15);
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Size = new System.Drawing.Size(459, 15);
            this.hScrollBar.TabIndex = 4;
            this.hScrollBar.ValueChanged += new System.EventHandler(this.handleScrollValueChanged);
            this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.handleScroll);
            //
            // storyNameLabel
            //
            this.storyNameLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.storyNameLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.storyNameLabel.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.storyNameLabel.Location = new System.Drawing.Point(0, 0);
            this.storyNameLabel.Name = "storyNameLabel";
            this.storyNameLabel.Size = new System.Drawing.Size(600, 19);
            this.storyNameLabel.TabIndex = 6;
            this.storyNameLabel.Text = "Story Map";
            this.storyNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.storyNameLabel.Paint += new System.Windows.Forms.PaintEventHandler(this.storyNameLabel_Paint);
            this.storyNameLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.storyNameLabel_MouseDown);
            //
            // StoryMapDrawingControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.zoomTableLayoutPanel);
            this.Controls.Add(this.storyNameLabel);
            this.Font = Belnotro.Properties.Settings.Default.SystemFont;
            this.Name = "StoryMapDrawingControl";
            this.Size = new System.Drawing.Size(600, 300);
            this.Load += new System.EventHandler(this.StoryMapDrawingControl_Load);
            this.Resize += new System.EventHandler(this.StoryMapDrawingControl_Resize);
            this.Enter += new System.EventHandler(this.StoryMapDrawingControl_Enter);
            this.zoomTableLayoutPanel.ResumeLayout(false);
            this.scrollPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
