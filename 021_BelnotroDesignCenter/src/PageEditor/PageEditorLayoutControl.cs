/*
 * Hosts a zoomable page editor inside a scroll panel, with custom horizontal and vertical scroll
 * bars, a zoom control and a timeline strip above it. Zoom changes and resizes go through
 * scalePageEditor, which works out the zoom and calls setInnerPanelSize. That recomputes the
 * editor's ActualSize and then calls refreshScrollbars, which shows or hides the bars, sets their
 * ranges and recentres the timeline. Scrolling never resizes anything: both bars share one handler
 * that only moves the editor to scrollLocation. Drag and drop onto the scroll panel is handed on
 * to the application manager.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.DesignCenter.View;

namespace Belnotro.DesignCenter.PageEditor
{
    public partial class PageEditorLayoutControl : UserControl
    {
        public PageEditorLayoutControl()
        {
            InitializeComponent();

            // The editor starts at its default size so that Reset and setInnerPanelSize have a
            // real ActualSize to compare against. The static ZoomControl is assigned last, so the
            // most recently built instance is the one it exposes.
            pageEditorControl.ActualSize = pageEditorControl.DefaultSize;
            Reset();
            setInnerPanelSize();

            ZoomControl = zoomControl;
        }

        #region " Properties "

        /// <summary>
        /// Static and shared by all instances: each new layout control overwrites it with its own
        /// zoom control.
        /// </summary>
        public static ZoomControl ZoomControl { get; set; }

        internal PageEditorControl PageEditor
        {
            get { return pageEditorControl; }
        }

        internal SWFControl TimeLine
        {
            get { return timeLineControl; }
        }

        internal bool TimeLineVisible
        {
            get { return timelinePanel.Visible; }
            set
            {
                // Writes only on a real change, so no Visible change is raised for a repeated
                // value.
                if (timelinePanel.Visible != value)
                {
                    timelinePanel.Visible = value;
                }
            }
        }

        internal bool PageEditorVisible
        {
            get { return pageEditorControl.Visible; }
            set
            {
                if (pageEditorControl.Visible != value)
                {
                    pageEditorControl.Visible = value;
                }
            }
        }

        #endregion

        /// <summary>
        /// Puts both bars back to the start, then rebuilds their visibility and ranges and
        /// repositions the timeline.
        /// </summary>
        internal void Reset()
        {
            vScrollBar.Value = 0;
            hScrollBar.Value = 0;
            refreshScrollbars();
            positionTimeline();
        }

        /// <summary>
        /// While the control is no wider than the timeline's maximum, the timeline fills the width
        /// from x = 0. Otherwise it is capped and centred: at width 3000 with a maximum of 2400, x
        /// = 300, and a visible 15-pixel vertical bar pulls it left by 10, to 290.
        /// </summary>
        private void positionTimeline()
        {
            if (this.Width <= timeLineControl.MaximumSize.Width)
            {
                timeLineControl.Width = this.Width; // snap-to-fit
                timeLineControl.Location = new Point(0, timeLineControl.Location.Y);
            }
            else
            {
                timeLineControl.Width = timeLineControl.MaximumSize.Width;

                int x = (this.Width - timeLineControl.Width) / 2;
                if (vScrollBar.Visible)
                {
                    x -= (vScrollBar.Width - 5); // Compensate for a vScrollbar, and the padding we'd add
                }

                timeLineControl.Location = new Point(x, timeLineControl.Location.Y);
            }
        }

        /// <summary>
        /// Turns the bar values into the editor's top-left point. Values are clamped to each bar's
        /// range and negated, so scrolling down or right moves the editor up or left. With the
        /// horizontal bar hidden, the editor is centred instead: a 586-wide panel and a 400-wide
        /// editor give x = 293 - 200 = 93.
        /// </summary>
        private Point scrollLocation
        {
            get
            {
                int x = hScrollBar.Value;
                int y = vScrollBar.Value;

                if (hScrollBar.Value < hScrollBar.Minimum)
                {
                    x = hScrollBar.Minimum;
                }
                else if (hScrollBar.Value > hScrollBar.Maximum)
                {
                    x = hScrollBar.Maximum;
                }

                if (vScrollBar.Value < vScrollBar.Minimum)
                {
                    y = vScrollBar.Minimum;
                }
                else if (vScrollBar.Value > vScrollBar.Maximum)
                {
                    y = vScrollBar.Maximum;
                }

                x *= -1;
                y *= -1;

                if (!hScrollBar.Visible)
                {
                    x = (scrollPanel.Width / 2) - (pageEditorControl.ActualSize.Width / 2);
                }

                return new Point(x, y);
            }
        }

        /// <summary>
        /// While resizing, a snapshot of the visible editor is painted as the panel background and
        /// the editor is hidden. This shows a static image instead of the editor being redrawn
        /// part-way through.
        /// </summary>
        private void scalePageEditor()
        {
            bool visible = pageEditorControl.Visible; // true if the pageEditorControl is currently visible
            Bitmap snapShot = null; // will contain the snapshot of the pageEditorControl if it is supposed to be visible
            decimal zoomPercentage;
            int pageEditorWidth = scrollPanel.Width;
            int pageEditorHeight = scrollPanel.Height;

            

            try
            {
                if (visible == true)
                {
                    snapShot = pageEditorControl.GetSnapshot();

                    if (snapShot != null)
                    {
                        /* We will use this snapshot later to scale/load the img object, 
                         * so let's display that while the user is busy manipulating the control.
                         */
                        scrollPanel.BackgroundImage = snapShot;
                        pageEditorControl.Visible = false;
                    }
                }

                // Fit-all uses the smaller of the two ratios so that the whole page fits. A
                // 400x450 panel and an 800x600 default page give 0.5 and 0.75, so 0.5 is
                // requested.
                if (zoomControl.FitAll)
                {
                    decimal pageWidthZoomPercentage = (decimal)pageEditorWidth / (decimal)PageEditor.DefaultSize.Width;
                    decimal pageHeightZoomPercentage = (decimal)pageEditorHeight / (decimal)PageEditor.DefaultSize.Height;

                    zoomPercentage = pageWidthZoomPercentage < pageHeightZoomPercentage ? pageWidthZoomPercentage : pageHeightZoomPercentage;
                    zoomControl.SetRequestedZoomPercentage(zoomPercentage);
                    vScrollBar.Value = 0; 
                }
                else
                {
                    zoomPercentage = zoomControl.ZoomPercentage;
                }

                setInnerPanelSize();
            }
            finally
            {
                // The finally block restores visibility even when scaling throws. The background
                // is cleared before the snapshot is disposed, so the panel never paints a disposed
                // bitmap.
                if (visible == true)
                {
                    if (pageEditorControl.Visible == false)
                    {
                        pageEditorControl.Visible = true;
                        scrollPanel.BackgroundImage = null;
                    }

                    if (snapShot != null)
                    {
                        snapShot.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// The size is the default page size times the zoom, rounded down: 800 x 0.5 gives 400.
        /// ActualSize is written only when it differs. The bars are refreshed before the location
        /// is read, because scrollLocation depends on the bars' ranges and visibility.
        /// </summary>
        private void setInnerPanelSize()
        {
            Size currentActualSize = PageEditor.ActualSize;
            Size newActualSize = PageEditor.ActualSize;
            decimal pageWidth, pageHeight, zoomPercentage;

            pageWidth = PageEditor.DefaultSize.Width;
            pageHeight = PageEditor.DefaultSize.Height;
            zoomPercentage = zoomControl.ZoomPercentage;

            newActualSize.Width = (int)Math.Floor(pageWidth * zoomPercentage);
            newActualSize.Height = (int)Math.Floor(pageHeight * zoomPercentage);

            if (currentActualSize != newActualSize)
            {
                PageEditor.ActualSize = newActualSize;
            }

            refreshScrollbars();

            pageEditorControl.Location = scrollLocation;
            this.pageEditorControl.Refresh();
        }

        /// <summary>
        /// The order matters: the ranges depend on the visibility, and the timeline offset reads
        /// vScrollBar.Visible.
        /// </summary>
        private void refreshScrollbars()
        {
            displayScrollBars();
            setScrollBarValues();
            positionTimeline();
        }

        /// <summary>
        /// The width test subtracts the vertical bar and its margins (15 + 3 + 3 in the designer)
        /// from the editor width. When a bar is hidden, the row or column spans are widened so that
        /// the neighbouring cells take over its space. Hiding the vertical bar also resets its
        /// value to 0, so the editor is not left scrolled off the top.
        /// </summary>
        private void displayScrollBars()
        {
            int pageEditorWidth;
            int pageEditorHeight;

            int scrollPanelWidth = scrollPanel.Width;
            int scrollPanelHeight = scrollPanel.Height;
            Size pageEditorSize = pageEditorControl.ActualSize;

            pageEditorWidth = pageEditorSize.Width - (vScrollBar.Width + vScrollBar.Margin.Right + vScrollBar.Margin.Left);
            pageEditorHeight = pageEditorControl.ActualSize.Height - 6;

            if (scrollPanelWidth >= pageEditorWidth)
            {
                this.basePanel.SetRowSpan(this.vScrollBar, 2);
                this.hScrollBar.Visible = false;
            }
            else
            {
                this.basePanel.SetRowSpan(this.vScrollBar, 1);
                this.hScrollBar.Visible = true;
            }

            if (scrollPanel.Height >= pageEditorHeight)
            {
                this.basePanel.SetColumnSpan(this.scrollPanel, 3);
                this.basePanel.SetColumnSpan(this.hScrollBar, 2);

                vScrollBar.Value = 0;
                vScrollBar.Visible = false;
            }
            else
            {
                this.basePanel.SetColumnSpan(this.scrollPanel, 2);
                this.basePanel.SetColumnSpan(this.hScrollBar, 1);
                vScrollBar.Visible = true;
            }
        }

        /// <summary>
        /// Zero sizes become 1, so setBarValues always gets a positive content size and a positive
        /// view size for LargeChange.
        /// </summary>
        private void setScrollBarValues()
        {
            int scrollPanelWidth = scrollPanel.ClientSize.Width == 0 ? 1 : scrollPanel.ClientSize.Width;
            int scrollPanelHeight = scrollPanel.ClientSize.Height == 0 ? 1 : scrollPanel.ClientSize.Height;
            int actualPageEditorWidth = 1;
            int actualPageEditorHeight = 1;

            actualPageEditorWidth = pageEditorControl.ActualSize.Width == 0 ? 1 : pageEditorControl.ActualSize.Width;
            actualPageEditorHeight = pageEditorControl.ActualSize.Height == 0 ? 1 : pageEditorControl.ActualSize.Height;

            setBarValues(hScrollBar, actualPageEditorWidth, scrollPanelWidth);
            setBarValues(vScrollBar, actualPageEditorHeight, scrollPanelHeight);
        }

        /// <summary>
        /// Maximum is the content length and LargeChange is the visible length, so the thumb's size
        /// reflects the visible fraction. Each property is written only when it differs from the
        /// wanted value.
        /// </summary>
        private static void setBarValues(ScrollBar scrollBar, int inner, int scroll)
        {
            if (scrollBar.Minimum != 0)
            {
                scrollBar.Minimum = 0;
            }

            if (scrollBar.SmallChange != 5)
            {
                scrollBar.SmallChange = 5;
            }

            if (inner > 0)
            {
                scrollBar.Maximum = inner;
            }
            else
            {
                scrollBar.Maximum = 0;
            }

            if (scrollBar.Maximum > 0)
            {
                scrollBar.LargeChange = scroll;
            }
            else
            {
                // A positive LargeChange is kept even when there is nothing to scroll.
                scrollBar.LargeChange = 10; // Set LargeChange to something greater than zero even when there is no scrolling
            }
        }

        /// <summary>
        /// Both bars use this handler. It only moves the editor, and only when the computed point
        /// differs from its current location.
        /// </summary>
        private void handleScrollValueChanged(object sender, EventArgs e)
        {
            if (pageEditorControl.Location != scrollLocation)
            {
                pageEditorControl.Location = scrollLocation;
            } 
        }

        private void zoomControl_ZoomPercentageChanged(object sender, EventArgs e)
        {
            scalePageEditor();
        }

        /// <summary>
        /// scalePageEditor already positions the timeline through refreshScrollbars. It is then
        /// positioned once more after scaling finishes.
        /// </summary>
        private void PageEditorLayoutControl_Resize(object sender, EventArgs e)
        {
            scalePageEditor();
            positionTimeline();
        }

        /// <summary>
        /// Clicking empty layout space gives focus to this control.
        /// </summary>
        private void basePanel_MouseDown(object sender, MouseEventArgs e)
        {
            this.Focus();
        }

        private void scrollPanel_MouseDown(object sender, MouseEventArgs e)
        {
            this.Focus();
        }

        /// <summary>
        /// The Copy effect is set only for data the application manager accepts for pasting.
        /// Otherwise the effect is left unchanged.
        /// </summary>
        private void scrollPanel_DragEnter(object sender, DragEventArgs e)
        {
            if (DesignControl.Manager.ApplicationManager.IsPasteAllowed(e.Data))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// The dropped data is passed on unchanged as a drag-drop command. The scroll panel does
        /// not handle it itself.
        /// </summary>
        private void scrollPanel_DragDrop(object sender, DragEventArgs e)
        {
            DesignControl.Manager.ApplicationManager.SendCommand(SendCommand.DragDrop, e.Data);
        }
    }
}
