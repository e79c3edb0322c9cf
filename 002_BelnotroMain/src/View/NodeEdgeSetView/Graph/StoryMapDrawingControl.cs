/*
 * Hosts the story map view: a scrollable panel that holds the inner drawing panel, custom scroll
 * bars, a zoom control and a gradient title label. Story load events, editing-node changes, zoom
 * changes and mouse actions all end in Draw. Draw hides the inner panel behind a snapshot bitmap,
 * re-lays out the map through StoryLayoutManager when asked, and then has the inner panel paint.
 * Layout sizes the inner panel from the area of the laid-out objects, centers small content and
 * recalculates the scroll ranges so the editing node or selection is centered. Mouse and drag
 * handlers turn hit tests from Object2DManager and HotSpotManager into selection, expand/collapse,
 * reordering, page insertion and resource pastes, and dragging near an edge scrolls the view on a
 * timer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Belnotro.Domain;
using static Belnotro.DesignCenter.View.DesignControl;
using Belnotro.Main.Management;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.Management.Draw;
using Belnotro.Main.Management.Edit;
using Belnotro.Main.Model.Domain.DTO;
using Belnotro.Main.Service.Application;
using Belnotro.Main.Service.Domain;
using static Belnotro.Main.View.PathManagerApplication;

using Belnotro.ModelComponentDB.Data;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.Search.Model;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.Utils.UI;

namespace Belnotro.Main.View.NodeEdgeSetView.Graph
{
    /// <summary>
    /// This is the user control used to draw on and interact with the Story Map and its contents.
    /// </summary>
    public partial class StoryMapDrawingControl : System.Windows.Forms.UserControl
    {
        #region Fields

        /// <summary>
        /// Last editing node seen by the editing-changed handler; it is compared with the new one
        /// so a redraw happens only on a real change, and Reset sets it back to null.
        /// </summary>
        private INode _currentlyEditingNodeEdgeSet;
        /// <summary>
        /// Set for the duration of a Layout pass so that a nested Layout request arriving during
        /// that pass returns at once instead of starting a second layout.
        /// </summary>
        private bool _layoutInProcess = false;
        /// <summary>
        /// Node being dragged; a drop moves it next to the drop target, and mouse-up clears its
        /// IsDragging flag and redraws. Reset sets it back to null.
        /// </summary>
        private INode _dragNodeEdgeSet;
        private Point _lastPointSelected = new Point();
        private Point _lastPointDragged = new Point();
        /// <summary>
        /// Last drag point used by edge scrolling, in scroll panel client coordinates; an empty
        /// point means no drag-scroll is in progress, and the next DragOver only records its
        /// position.
        /// </summary>
        private Point _lastScrollPoint = new Point();
        /// <summary>
        /// Environment.TickCount at the last edge-scroll step, used to repeat the scroll about
        /// every 50 ms while the cursor holds still.
        /// </summary>
        private int _tickCount;
        /// <summary>
        /// Direction of the last automatic scroll on this axis: 1 forward, -1 back, 0 none;
        /// repeatLastScroll replays it.
        /// </summary>
        private int _lastHorizontalScroll;
        private int _lastVerticalScroll;

        #endregion

        #region Constructors

        /// <summary>
        /// InitializeComponent must run first because the zoom control handed to
        /// AIGraphDrawAssistant and the rest of the setup use the designer-created child controls.
        /// </summary>
        public StoryMapDrawingControl()
        {
            InitializeComponent();

            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Refresh();

            AIGraphDrawAssistant.SetZoomControl(this.zoomControl);

            // Story load events bracket the editing-node subscription: StoryChanging detaches it
            // and StoryChanged attaches it again, and both reset the view.
            StoryFileManager.StoryChanged += new EventHandler(StoryFileManager_StoryChanged);
            StoryFileManager.StoryChanging += new EventHandler(StoryFileManager_StoryChanging);
        }


        private void StoryFileManager_StoryChanging(object sender, EventArgs e)
        {
            // Detaching before the story changes means editing-node changes raised while the old
            // story is torn down do not trigger redraws of a map being cleared.
            StorySelectionManager.EditingNodeChanged -=
                new EventHandler(StorySelectionManager_CurrentlyEditingNodeEdgeSetChanged);
            Reset();
        }
		
        private void StoryFileManager_StoryChanged(object sender, EventArgs e)
        {
            // Reattaches the editing-node handler once the new story is in place, so the handler
            // is attached only between a StoryChanged and the next StoryChanging.
            StorySelectionManager.EditingNodeChanged +=
                 new EventHandler(StorySelectionManager_CurrentlyEditingNodeEdgeSetChanged);
            Reset();
        }

        private void StorySelectionManager_CurrentlyEditingNodeEdgeSetChanged(object sender, EventArgs e)
        {
            // Redraws only when the editing node changes identity: null to a node, a node to null,
            // or one node to another that is not Equals. A repeat notification for the same node
            // does nothing.
            INode newEditingNodeEdgeSet = EditManagerBase.Current.EditingNode;
            if (((_currentlyEditingNodeEdgeSet == null) && (newEditingNodeEdgeSet != null)) ||
                ((newEditingNodeEdgeSet == null) && (_currentlyEditingNodeEdgeSet != null)) ||
                ((newEditingNodeEdgeSet != null) && (_currentlyEditingNodeEdgeSet != null) &&
                !_currentlyEditingNodeEdgeSet.Equals(newEditingNodeEdgeSet)))
            {
                _currentlyEditingNodeEdgeSet = newEditingNodeEdgeSet;
                Draw(DrawReason.Other);
            }
        }
		
        private void StoryMapDrawingControl_Load(object sender, System.EventArgs e)
		{
            // Skipped in the designer, where the story managers this depends on are not available.
            if (!UIUtils.DesignMode)
            {
                Reset();
            }
		}
		
        /// <summary>
        /// Resets the inner panel, the scroll bars, the 2D objects and the tracked editing,
        /// drag and scroll state.
        /// </summary>
        internal void Reset()
        {
            // Starts the inner panel at the visible size; setInnerPanelSize then grows it to the
            // laid-out contents if they are larger.
            innerPanel.Width = scrollPanel.Width;
            innerPanel.Height = scrollPanel.Height;
            innerPanel.Reset();

            setInnerPanelSize();
            // The 2D objects are cleared after sizing, so the sizing above still measures the
            // previous layout. The next Layout draw rebuilds the objects.
            Object2DManager.ClearObjects2D();
            
            _currentlyEditingNodeEdgeSet = null;
            _dragNodeEdgeSet = null;
            _lastPointSelected = new Point();
            _lastPointDragged = new Point();
            _lastScrollPoint = new Point();
        }
		
        internal void SetFitToWindow()
        {
            zoomControl.SetFitToWindow();
        }
		
        #endregion

        #region Draw Methods

        /// <summary>
        /// Calls layoutStoryMap to set the 2D object locations and then draws the story map
        /// on the inner panel. Sets and resets the cursor.
        /// </summary>
        internal void Draw(DrawReason drawReason)
        {
            // Draw is a no-op while the application initializes or while drawing is disabled.
            // Callers disable drawing to batch several changes into a single redraw.
            if (ApplicationDelegate.IsInitializing)
            {
                return;
            }

            if (!ApplicationDelegate.DrawEnabled)
            {
                return;
            }

            Bitmap bitmap = null;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Because of the early return above, the flag is always true here. It is turned
                // off during layout so that any Draw call triggered by layout side effects returns
                // immediately, and turned back on before painting.
                bool oldEnabledFlag = ApplicationDelegate.DrawEnabled;
                if (oldEnabledFlag)
                {
                    ApplicationDelegate.DrawEnabled = false;
                }

                //Snapshot the whole pane
                bitmap = innerPanel.GetSnapshot();
                if (bitmap != null)
                {
                    this.scrollPanel.BackgroundImage = bitmap;
                    innerPanel.Visible = false;
                }
                layoutStoryMap(drawReason);

                ApplicationDelegate.DrawEnabled = oldEnabledFlag;

                innerPanel.DrawStoryMap();

                Cursor.Current = Cursors.Default;
            }
            finally
            {
                // The finally block shows the inner panel again and clears the background before
                // the bitmap is disposed, so the panel never keeps a disposed image as its
                // background.
                if (!innerPanel.Visible)
                {
                    innerPanel.Visible = true;
                    this.scrollPanel.BackgroundImage = null;
                }
                if (bitmap != null)
                {
                    bitmap.Dispose();
                }
            }
        }
		
        /// <summary>
        /// When the draw reason is Layout, lays out the top level objects and the edges,
        /// first fitting the zoom to the window if requested.
        /// </summary>
        private void layoutStoryMap(DrawReason drawReason)
        {
            // Only a Layout reason repositions objects; Selected, Dragged and Other draws reuse
            // the existing positions and only repaint.
            if (drawReason == DrawReason.Layout)
            {
                if (_layoutInProcess)
                {
                    return;
                }

                _layoutInProcess = true;

                try
                {
                    Stopwatch st = new Stopwatch();

                    // In fit-to-window mode the map is laid out once to measure its size, and the
                    // zoom is set from that size. The map is then laid out again below at the new
                    // zoom.
                    if (AIGraphDrawAssistant.ZoomControl.FitAll)
                    {
                        Object2DManager.ClearObjects2D();
                        st.Start();
                        StoryLayoutManager.AutoLayoutNodeEdgeSetsAtZLevel(0,
                            PointF.Empty, true);

                        st.Stop();

                        RectangleF rectStory =
                            StoryLayoutManager.CalculateAreaOfChildren(0, true);

                        if (!rectStory.IsEmpty)
                        {
                            // The zoom is the smaller of the width and height ratios, so the whole
                            // map fits. Example: a 573x253 panel and a 1146x253 story give calc1 =
                            // 0.5 and calc2 = 1, so the zoom is 0.5. An axis with zero extent
                            // keeps ratio 1.
                            decimal requestedZoomPercentage = 0;
                            decimal calc1 = 1;
                            decimal calc2 = 1;
                            if (rectStory.Width > 0)
                            {
                                calc1 = (scrollPanel.Width / (decimal)rectStory.Width);
                            }
                            if (rectStory.Height > 0)
                            {
                                calc2 = (scrollPanel.Height / (decimal)rectStory.Height);
                            }
                            if (calc1 < calc2)
                            {
                                requestedZoomPercentage = calc1;
                            }
                            else
                            {
                                requestedZoomPercentage = calc2;
                            }
                            AIGraphDrawAssistant.ZoomControl.
                                SetRequestedZoomPercentage(requestedZoomPercentage);
                        }
                    }
                    // The final layout always starts from an empty object set. It is followed by
                    // panel sizing, which offsets the nodes, and then edge layout, so edges are
                    // routed between the nodes' final positions.
                    Object2DManager.ClearObjects2D();

                    st.Reset();
                    st.Start();
                    StoryLayoutManager.AutoLayoutNodeEdgeSetsAtZLevel(0,
                        PointF.Empty, false);
                    setInnerPanelSize();

                    StoryLayoutManager.AutoLayoutEdges();
                }
                finally
                {
                    _layoutInProcess = false;
                }
            }
        }
        #endregion

        /// <summary>
        /// Sizes the inner panel to the laid-out contents, but never smaller than the visible area.
        /// It then shifts all nodes and edges so the contents start at the panel origin, or are
        /// centered when they are smaller than the view, and finally updates the scroll bars.
        /// </summary>
        private void setInnerPanelSize()
        {
            RectangleF rect =
                StoryLayoutManager.CalculateAreaOfChildren(0, false);

            Rectangle rectPanelContents = Rectangle.Truncate(rect);
            Size newSize = innerPanel.Size;
            if (rectPanelContents.IsEmpty)
            {
                if (innerPanel.Width < scrollPanel.Width)
                {
                    newSize.Width = scrollPanel.Width;
                }
                else if (Object2DManager.Objects2D.Count == 0)
                {
                    newSize.Width = scrollPanel.Width;
                }

                if (innerPanel.Height < scrollPanel.Height)
                {
                    newSize.Height = scrollPanel.Height;
                }
                else if (Object2DManager.Objects2D.Count == 0)
                {
                    newSize.Height = scrollPanel.Height;
                }
            }

            int contentsWidth = rectPanelContents.Size.Width;
            int contentsHeight = rectPanelContents.Size.Height;
            // Height follows the contents when they are at least as tall as the scroll panel,
            // otherwise it is the scroll panel height, so the panel always fills the view
            // vertically.
            if (contentsHeight < scrollPanel.Height)
            {
                newSize.Height = scrollPanel.Height;
            }
            else
            {
                newSize.Height = contentsHeight;
            }

            int showVScrollBar = 0;
            int panelWidth = 0;

            // When the vertical bar is visible, its width and margins are added before comparing.
            // Example: a 573 wide panel with a 15 wide bar and 3+3 margins gives 594, so contents
            // 580 wide still produce a 573 wide inner panel, and contents 600 wide produce 600.
            if (vScrollBar.Visible)
            {
                showVScrollBar = vScrollBar.Width + vScrollBar.Margin.Left +
                    vScrollBar.Margin.Right;

                panelWidth = scrollPanel.Width + showVScrollBar;
            }
            else
            {
                panelWidth = scrollPanel.Width;
            }

            if (contentsWidth < panelWidth)
            {
                newSize.Width = scrollPanel.Width;
            }
            else
            {
                newSize.Width = contentsWidth;
            }

            if (innerPanel.Size != newSize)
            {
                innerPanel.Size = newSize;
            }
            // Scroll bar visibility depends on the new inner panel size, so it is decided before
            // the scroll range is computed.
            displayScrollBars();

            PointF offset = new PointF();

            // Narrow contents are centered using integer halves. Example: panel width 573,
            // contents 200 wide at X = 40 give dx = 286 - 100 = 186 and offset.X = -40 + 186 =
            // 146. Wide contents are only moved so their left edge sits at 0.
            if (rectPanelContents.Size.Width < scrollPanel.Size.Width)
            {
                float dx = scrollPanel.Width / 2 - rectPanelContents.Width / 2;
                if (rectPanelContents.X == 0)
                {
                    offset.X = dx;
                }
                else
                {
                    offset.X = -rectPanelContents.X + dx;
                }
            }
            else
            {
                offset.X = -rectPanelContents.X;
            }

			// Same rule vertically: short contents are centered in the scroll panel height, and
			// tall contents are moved so their top is at 0.
			if (rectPanelContents.Size.Height < scrollPanel.Size.Height)
            {
                float dy = scrollPanel.Height / 2 - rectPanelContents.Height / 2;
                if (rectPanelContents.Y == 0)
                {
                    offset.Y = dy;
                }
                else
                {
                    offset.Y = -rectPanelContents.Y + dy;
                }
            }
            else
            {
                offset.Y = -rectPanelContents.Y;
            }

            // Nodes at z-level 0 and all edges get the same offset, so edges stay attached to
            // their nodes.
            if (!offset.IsEmpty)
            {
                StoryLayoutManager.OffsetNodeEdgeSetsAtZLevel(0, offset);
                StoryLayoutManager.OffestAllEdges(offset);
            }
            // Ranges are recomputed last, after the inner panel has its final size.
            setScrollBarsRangeAndChange();
        }
		
        #region Control Events
        private void zoomControl_ZoomPercentageChanged(object sender, EventArgs e)
        {
            // Any zoom change, including one set by fit-to-window, requests a full layout.
            Draw(DrawReason.Layout);
        }

        private void StoryMapDrawingControl_Resize(object sender, EventArgs e)
		{
			// The zoom control is registered after InitializeComponent, whose auto-scale may resize.
			if (!UIUtils.DesignMode && AIGraphDrawAssistant.ZoomControl != null)
			{
                //If fit to window, redraw with a new layout and do not reset the inner panel.
                if (AIGraphDrawAssistant.ZoomControl.FitAll)
                {
                    // In fit-to-window mode a resize re-lays out the map unless the zoom is 25% or
                    // less and there are 20 or more node edge sets. ZoomPercentage is a fraction
                    // here, so 0.3 reads as 30. A small or sparse map refits, while a dense map
                    // already zoomed out only resizes.
                    if ((zoomControl.ZoomPercentage * 100 > 25) ||
                        (Object2DManager.NodeEdgeSets.Count < 20))
                    {
                        setInnerPanelSize();
                        Draw(DrawReason.Layout);
                        return;
                    }
                }

                // A resize without a new layout keeps positions, re-sizes the inner panel and
                // resets it.
                setInnerPanelSize();
                innerPanel.Reset();
			}
		}
		
        private void innerPanel_DragOver(object sender, DragEventArgs e)
        {
            if (ApplicationDelegate.IsInitializing)
            {
                return;
            }

            // The screen coordinates of the drag event are converted to scroll panel coordinates,
            // because edge scrolling measures distance to the visible area and not to the whole
            // map.
            Point p =
                scrollPanel.PointToClient(new Point(e.X, e.Y));

            scrollGraphIfBeyondThreshold(p, scrollPanel);
        }
		
        private void innerPanel_DragLeave(object sender, EventArgs e)
        {
            if (ApplicationDelegate.IsInitializing)
            {
                return;
            }

            // Leaving the panel ends any drag-scroll, so a later drag starts by recording a fresh
            // point instead of repeating an old direction.
            if (!_lastScrollPoint.IsEmpty)
            {
                _lastScrollPoint = new Point();
                _tickCount = Environment.TickCount;
                _lastHorizontalScroll = 0;
                _lastVerticalScroll = 0;
            }
        }
		
        private void innerPanel_DragDrop(object sender, DragEventArgs e)
        {
            if (ApplicationDelegate.IsInitializing)
            {
                return;
            }

            // Drops are handled only when a project is loaded; otherwise the drop is ignored.
            if (CurrentProject.IsProjectLoaded(true))
            {
                innerPanel.Focus();

                //**Insert Pages**
                if (e.Data.GetDataPresent(typeof(ModelLightDTO)) ||
                    e.Data.GetDataPresent(typeof(CommunityModelDTO)) ||
                    e.Data.GetDataPresent(typeof(INode)))
                {
                    dragDropPageModels(e);
                    return;
                }

                Point p =
                    innerPanel.PointToClient(new Point(e.X, e.Y));

                INode nodeEdgeSetAtPoint =
                    Object2DManager.GetNodeEdgeSetAtPoint(p);

                // Every remaining kind of drop needs a target node. Over empty space the effect is
                // set to None and the panel repainted.
                if (nodeEdgeSetAtPoint == null)
                {
                    e.Effect = DragDropEffects.None;
                    innerPanel.Refresh();
                    return;
                }
                INode dropNodeEdgeSet = nodeEdgeSetAtPoint;

                //***Paste Resources***
                if (e.Data.GetDataPresent(typeof(ResultsItem)))
                {
                    pasteResource(e, p, nodeEdgeSetAtPoint);
                    return;
                }
                else if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    pasteResource(e, p, nodeEdgeSetAtPoint);
                    return;
                }

                //***Move story***
                INode dragNodeEdgeSet = _dragNodeEdgeSet == null ?
                    null : _dragNodeEdgeSet;

                // Reordering is allowed only between siblings; any other drop target leaves the
                // order unchanged.
                if (!dropNodeEdgeSet.IsSibling(dragNodeEdgeSet))
                {
                    innerPanel.Refresh();
                    return;
                }

                // Drawing is suspended while the order changes and the dragged node is selected,
                // so these steps cause one Layout draw afterward instead of intermediate repaints.
                bool oldEnabledFlag = ApplicationDelegate.DrawEnabled;
                if (oldEnabledFlag)
                {
                    ApplicationDelegate.DrawEnabled = false;
                }
                try
                {
                    NodeEdgeSetManager.MoveNodeOrder(dropNodeEdgeSet,
                        dragNodeEdgeSet);

                    StorySelectionManager.Add(_dragNodeEdgeSet, true, true);
                }
                finally
                {
                    ApplicationDelegate.DrawEnabled = oldEnabledFlag;
                }
                Draw(DrawReason.Layout);
            }
        }
		
        /// <summary>
        /// Simulates a left click at the drop point, which selects the target node the way a real
        /// click would. It then pastes the dropped data at a point relative to the node's bounding
        /// rectangle. Example: a drop at (150, 90) on a node whose rectangle starts at (100, 60)
        /// pastes at (50, 30).
        /// </summary>
        private void pasteResource(DragEventArgs e, Point p, INode nes)
        {
            MouseEventArgs left = new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0);
            innerPanel_MouseDown(this, left);
            RectangleF rect = nes.BoundingRectangle;
            Point p1 = new Point((int)(p.X - rect.X), (int)(p.Y - rect.Y));
            Manager.Paste(e.Data, p1);
        }
		
        private void dragDropPageModels(DragEventArgs e)
        {
            Point p =
                innerPanel.PointToClient(new Point(e.X, e.Y));

            if (e.Data.GetDataPresent(typeof(ModelLightDTO)) ||
                e.Data.GetDataPresent(typeof(CommunityModelDTO)))
            {
                // A ModelLightDTO is used directly. Otherwise a CommunityModelDTO is downloaded
                // first and its id used only if the download succeeds. modelId stays Guid.Empty on
                // failure, which skips the insertion below.
                ModelLightDTO model = e.Data.GetData(typeof(ModelLightDTO))
                    as ModelLightDTO;

                Guid modelId = Guid.Empty;

                if (model == null)
                {
                    CommunityModelDTO cModel = e.Data.GetData(
                        typeof(CommunityModelDTO)) as CommunityModelDTO;

                    if (cModel != null)
                    {
                        cModel.Downloaded = ModelService.DownloadModel(cModel.ModelUrl, cModel.Name);
                        if (!cModel.Downloaded)
                        {
                            modelId = Guid.Empty;                            
                            HotSpotManager.ClearHotSpot();
                        }
                        else
                        {
                            modelId = cModel.Id;
                        }
                    }
                }
                else
                {
                    modelId = model.Id;
                }

                if (modelId != Guid.Empty)
                {
                    INode nodeEdgeSetAtPoint =
                        Object2DManager.GetNodeEdgeSetAtPoint(p);

                    // Dropping on a node creates a new measure for that node, and dropping on
                    // empty space inserts a page. Either way focus goes to the page editor.
                    if (nodeEdgeSetAtPoint != null)
                    {
                        StoryEditService.CreateNewMeasure(modelId, nodeEdgeSetAtPoint);
                        Manager.PageEditor.Focus();
                    }
                    else
                    {
                        StoryEditService.InsertPage(modelId);
                        Manager.PageEditor.Focus();
                    }
                }
            }
            // Repaints in every case, including a failed download, to clear any drop feedback
            // drawn during the drag.
            innerPanel.Refresh();
        }

		private void innerPanel_MouseUp(object sender, MouseEventArgs e)
        {
            if (ApplicationDelegate.IsInitializing)
            {
                return;
            }

			// Ending a drag clears the node's dragging flag and redraws with the Dragged reason,
			// which repaints without a new layout.
			if ((_dragNodeEdgeSet != null) && (_dragNodeEdgeSet.IsDragging))
			{
                _dragNodeEdgeSet.IsDragging = false;
                Draw(DrawReason.Dragged);
			}
            // Mouse-up also ends edge scrolling, resetting the same state as DragLeave.
            if (!_lastScrollPoint.IsEmpty)
            {
                _lastScrollPoint = new Point();
                _tickCount = Environment.TickCount;
                _lastHorizontalScroll = 0;
                _lastVerticalScroll = 0;
            }
            PathManager.EnableControls();
        }
		
        /// <summary>
        /// Hit tests the click point, toggles a sequence's expander, updates the selection
        /// according to the button and Ctrl, redraws once, and opens the context menu for a right
        /// click.
        /// </summary>
        private void innerPanel_MouseDown(object sender, MouseEventArgs e)
        {
            if (ApplicationDelegate.IsInitializing)
            {
                return;
            }
            else if (!ApplicationDelegate.DrawEnabled)
            {
                return;
            }

            innerPanel.Focus();

            Point cursorLocation = new Point(e.X, e.Y);

            // Both the selection point and the drag start point are set to the press location.
            _lastPointSelected = cursorLocation;

            _lastPointDragged = new Point(e.X, e.Y);

            bool multipleSelect = KeysUtil.CntrlPressed;

            // Drawing is turned off while the selection changes, so selection and editing
            // notifications that call Draw return early. A single Draw with the chosen reason
            // follows.
            bool oldEnabledFlag = ApplicationDelegate.DrawEnabled;
            if (oldEnabledFlag)
            {
                ApplicationDelegate.DrawEnabled = false;
            }

            INode nodeEdgeSetAtPoint =
                Object2DManager.GetNodeEdgeSetAtPoint(cursorLocation);

            NodeSelectionType nst = NodeSelectionType.None;

            DrawReason dr = DrawReason.Selected;

            if (nodeEdgeSetAtPoint != null)
            {
                nst = NodeSelectionType.Node;
            }

            HotSpot hotSpot =
                HotSpotManager.GetHotSpotForPoint(cursorLocation);

            // The hot spot lookup above runs before this node is read, so it reflects the hot spot
            // found at the cursor location.
            INode hotSpotNodeEdgeSet = HotSpotManager.HotSpotNodeEdgeSet;

            // Only sequences report which part was clicked. A click on the expander clears the hot
            // spot, flips IsExpanded and needs a full Layout, because the sequence's size changes.
            if ((nodeEdgeSetAtPoint != null) &&
                (nodeEdgeSetAtPoint is ISequence))
            {
                ISequence sequence = nodeEdgeSetAtPoint as ISequence;

                // Get the part of the sequence that was clicked
                nst = nodeEdgeSetAtPoint.GetSelectionType(cursorLocation);

                if (nst == NodeSelectionType.Expander)
                {
                    HotSpotManager.ClearHotSpot();
                    sequence.IsExpanded = !sequence.IsExpanded;
                    dr = DrawReason.Layout;
                }
            }

            if (StoryFileManager.IsStoryLoaded)
            {
                // Double clicks change no selection here but still redraw below. Selection
                // priority for a plain left click is the node under the cursor, then the hot
                // spot's node, otherwise the selection is cleared.
                if (e.Clicks == 1)
                {
                    if (!multipleSelect)
                    {
                        if (e.Button == MouseButtons.Left)
                        {
                            if (nodeEdgeSetAtPoint != null)
                            {
                                StorySelectionManager.Add(nodeEdgeSetAtPoint,
                                    true, true);
                            }
                            else if (hotSpot != HotSpot.None)
                            {
                                StorySelectionManager.Add(hotSpotNodeEdgeSet,
                                    true, true);
                            }
                            else
                            {
                                StorySelectionManager.Clear();
                            }
                        }
                        else if ((e.Button == MouseButtons.Right) &&
                            (nodeEdgeSetAtPoint != null))
                        {
                            // A right click on a node that is already selected keeps the current
                            // multiple selection, so the context menu acts on all of it. An
                            // unselected node is selected the same way a left click would select
                            // it.
                            List<INode> selectedNodesForMultipleSelect = new List<INode>();
                            selectedNodesForMultipleSelect.AddRange
                                (StorySelectionManager.SelectedNodeEdgeSets);

                            if (!selectedNodesForMultipleSelect
                                .Contains(nodeEdgeSetAtPoint))
                            {
                                StorySelectionManager.Add(nodeEdgeSetAtPoint,
                                    true, true);
                            }
                        }
                        else if ((e.Button == MouseButtons.Right) &&
                            (hotSpot != HotSpot.None))
                        {
                            List<INode> selectedNodesForMultipleSelect = new List<INode>();
                            selectedNodesForMultipleSelect.AddRange
                                (StorySelectionManager.SelectedNodeEdgeSets);

                            if (!selectedNodesForMultipleSelect
                                .Contains(hotSpotNodeEdgeSet))
                            {
                                StorySelectionManager.Add(hotSpotNodeEdgeSet,
                                    true, true);
                            }
                        }
                    }
                    else //multipleSelect
                    {
                        // With Ctrl held, clicking an unselected node adds it with a different
                        // last argument from the plain-click calls. A left click on a selected
                        // node removes it. A right click on a selected node changes nothing, and
                        // clicks on empty space are ignored.
                        if (nodeEdgeSetAtPoint != null)
                        {
                            List<INode> selectedNodesForMultipleSelect = new List<INode>();
                            selectedNodesForMultipleSelect.AddRange
                                (StorySelectionManager.SelectedNodeEdgeSets);

                            if (!selectedNodesForMultipleSelect
                                        .Contains(nodeEdgeSetAtPoint))
                            {
                                StorySelectionManager.Add(nodeEdgeSetAtPoint,
                                    true, false);
                            }
                            else
                            {
                                if (e.Button == MouseButtons.Left)
                                {
                                    StorySelectionManager.Remove
                                        (nodeEdgeSetAtPoint.NodeId);
                                }
                            }
                        }
                    }
                }

            }

            ApplicationDelegate.DrawEnabled = oldEnabledFlag;
            // The redraw happens before the context menu opens, so the menu appears over the
            // updated selection.
            Draw(dr);

            //Context menu
            if (e.Button == MouseButtons.Right && e.Clicks == 1 && !multipleSelect)
            {
                INode mouseSelection = null;
                if (nodeEdgeSetAtPoint != null)
                {
                    mouseSelection = nodeEdgeSetAtPoint;
                }
                else if (hotSpotNodeEdgeSet != null)
                {
                    mouseSelection = hotSpotNodeEdgeSet;
                }
                buildContextMenu(mouseSelection);
            }
        }

        private void buildContextMenu(INode selectedObject)
        {
            // StoryMapContextMenuService fills the menu's items; an empty result shows nothing.
            // The menu appears at the cursor, converted to this control's coordinates.
            StoryMapContextMenuService.GetInstance().BuildNodeEdgeMenu(this,
                selectedObject, contextMenu.Items);

            if (contextMenu.Items.Count > 0)
            {
                Point me = PointToClient(System.Windows.Forms.Cursor.Position);
                contextMenu.Show(this, me);
            }
        }

        #endregion

        #region Scroll Events

        private void handleScroll(object sender, ScrollEventArgs e)
        {
        }

        /// <summary>
        /// Both bars share this handler; the inner panel is moved to the negated bar values. The
        /// location is compared first, so an unchanged value causes no relocation.
        /// </summary>
        private void handleScrollValueChanged(object sender, System.EventArgs e)
        {
            if (innerPanel.Location != scrollLocation)
            {
                innerPanel.Location = scrollLocation;
            }
        }
        #endregion

        #region Scroll Methods

        private void displayScrollBars()
        {
            // The horizontal bar is shown only when the inner panel is wider than the scroll panel
            // plus the vertical bar's width and margins, matching the width rule in
            // setInnerPanelSize.
            if (scrollPanel.Width > (innerPanel.Width - 
                (vScrollBar.Width + vScrollBar.Margin.Right + vScrollBar.Margin.Left)))
            {
                hScrollBar.Visible = false;
            }
            else
            {
                hScrollBar.Visible = true;
            }


            // When the vertical bar is hidden, the scroll panel spans all three columns and takes
            // over the bar's column. When the bar is shown, the panel goes back to two columns.
            if (scrollPanel.Height >
                 innerPanel.Height - scrollPanel.Margin.Top -
                 scrollPanel.Margin.Bottom)
            {
                vScrollBar.Visible = false;
                this.zoomTableLayoutPanel.SetColumnSpan(this.scrollPanel, 3);
            }
            else
            {
                this.zoomTableLayoutPanel.SetColumnSpan(this.scrollPanel, 2);
                vScrollBar.Visible = true;
            }
        }

        /// <summary>
        /// Sets ranges from the inner panel size and the visible size. Unless the editing node or
        /// the selection is recentered, it keeps the previous relative position. Example: a value
        /// of 100 in a range of 400 is 0.25, and after the range becomes 800 the value is restored
        /// to 200.
        /// </summary>
        private void setScrollBarsRangeAndChange()
        {
            //Calculate current value percentages
            decimal hCurrentP = hScrollRange == 0 ?
                0 : (decimal)hScrollBar.Value / (decimal)hScrollRange;

            decimal vCurrentP = vScrollRange == 0 ?
                0 : (decimal)vScrollBar.Value / (decimal)vScrollRange;

            if (vScrollBar.Minimum != 0)
            {
                vScrollBar.Minimum = 0;
            }

            if (hScrollBar.Minimum != 0)
            {
                hScrollBar.Minimum = 0;
            }

            // Zero sizes become 1 so that Maximum and LargeChange are never zero, which would make
            // the scroll range arithmetic meaningless.
            int viewableWidth =
                scrollPanel.ClientSize.Width == 0 ? 1 :
                scrollPanel.ClientSize.Width;

            int viewableHeight =
                scrollPanel.ClientSize.Height == 0 ? 1 :
                scrollPanel.ClientSize.Height;

            int pnlContentsWidth =
                innerPanel.Width == 0 ? 1 :
                innerPanel.Width;

            int pnlContentsHeight =
                innerPanel.Height == 0 ? 1 :
                innerPanel.Height;

            // Maximum is the full content size and LargeChange the visible size, so the reachable
            // offset range is Maximum - LargeChange, as hScrollRange computes.
            hScrollBar.Maximum = pnlContentsWidth;

            if (hScrollBar.Maximum > 0)
            {
                hScrollBar.LargeChange = viewableWidth;
            }
            else
            {
                hScrollBar.LargeChange = 10;
            }
            hScrollBar.SmallChange = 5;

            vScrollBar.Maximum = pnlContentsHeight;

            if (vScrollBar.Maximum > 0)
            {
                vScrollBar.LargeChange = viewableHeight;
            }
            else
            {
                vScrollBar.LargeChange = 10;
            }
            vScrollBar.SmallChange = 5;

            //If we want to keep the center point in the center after we scroll to
            //the selected icon, don't set scroll bar to current point.
            if (scrollGraphTo())
            {
                setScrollBarsValue(hCurrentP, vCurrentP);
            }
        }

        /// <summary>
        /// Converts fractions of the scroll range back to values with banker's rounding. Example:
        /// 0.25 of a range of 801 is 200.25, which rounds to 200. An overflow while converting to
        /// int falls back to 0.
        /// </summary>
        private void setScrollBarsValue(decimal hPercentage, decimal vPercentage)
        {
            int h = 0;
            int v = 0;

            if (hScrollRange > 0)
            {
                try
                {
                    h = (int)Math.Round(hScrollRange * hPercentage,
                    0, MidpointRounding.ToEven);
                }
                catch (OverflowException)
                {
                    h = 0;
                }
            } 

            if (vScrollRange > 0)
            {
                try
                {
                    v = (int)Math.Round(vScrollRange * vPercentage,
                     0, MidpointRounding.ToEven);
                }
                catch (OverflowException)
                {
                    v = 0;
                }
            }
            
            setScrollBarsValue(h, v);
        }

        /// <summary>
        /// Clamps both values to 0 through the current range before assigning them. The bars then
        /// never scroll past the end of the contents, and the inner panel is moved to match.
        /// </summary>
        private void setScrollBarsValue(int hValue, int vValue)
        {
            int newH = hValue;
            int newV = vValue;
            if (hValue > hScrollRange)
            {
                newH = hScrollRange;
            }
            else if (hValue < 0)
            {
                newH = 0;
            }

            if (vValue > vScrollRange)
            {
                newV = vScrollRange;
            }
            else if (vValue < 0)
            {
                newV = 0;
            }

            hScrollBar.Value = newH;
            vScrollBar.Value = newV;

            if (innerPanel.Location != scrollLocation)
            {
                innerPanel.Location = scrollLocation;
            }
        }

        /// <summary>
        /// The inner panel's location is the negated bar values, clamped to each bar's Minimum and
        /// Maximum. Example: a horizontal value of 120 places the panel at x = -120, so map column
        /// 120 is at the left edge of the view.
        /// </summary>
        private Point scrollLocation
        {
            get
            {
                int h = hScrollBar.Value;
                int v = vScrollBar.Value;

                if (hScrollBar.Value < hScrollBar.Minimum)
                {
                    h = hScrollBar.Minimum;
                }
                else if (hScrollBar.Value > hScrollBar.Maximum)
                {
                    h = hScrollBar.Maximum;
                }

                if (vScrollBar.Value < vScrollBar.Minimum)
                {
                    v = vScrollBar.Minimum;
                }
                else if (vScrollBar.Value > vScrollBar.Maximum)
                {
                    v = vScrollBar.Maximum;
                }

                return new Point(-1 * h, -1 * v);
            }
        }

        /// <summary>
        /// Largest useful horizontal offset, floored at 0. Example: contents 1000 wide in a 573
        /// wide view give a range of 427, and contents narrower than the view give 0.
        /// </summary>
        private int hScrollRange
        {
            get
            {
                int range = (hScrollBar.Maximum - hScrollBar.LargeChange);

                if (range < 0)
                {
                    range = 0;
                }

                return range;
            }
        }

        private int vScrollRange
        {
            get
            {
                int range = (vScrollBar.Maximum - vScrollBar.LargeChange);

                if (range < 0)
                {
                    range = 0;
                }

                return range;
            }
        }

        /// <summary>
        /// Centers the view on the middle of the editing node's page rectangle or else on the
        /// middle of the selection's area. Returns false when either case applies, so the caller
        /// does not restore the old position afterward.
        /// </summary>
        private bool scrollGraphTo()
        {
            bool showLast = true;

            if (EditManagerBase.Current.EditingNode != null)
            {
                if (EditManagerBase.Current.EditingNode != null)
                {
                    INode node = EditManagerBase.Current.EditingNode;

                    RectangleF rectF = node.PageRectangle;

                    float xp = rectF.X + rectF.Width / 2;

                    float yp = rectF.Y + rectF.Height / 2;

                    scrollGraphTo(new PointF(xp, yp));
                }

                showLast = false;
            }
            else if (StorySelectionManager.Count > 0)
            {
                List<INode> nesList = new List<INode>
                    (StorySelectionManager.Count);
                nesList.AddRange(StorySelectionManager.SelectedNodeEdgeSets);

                RectangleF rectF = StoryLayoutManager.CalculateAreaOfSelection
                    (nesList, false);

                float xp = rectF.X + rectF.Width / 2;

                float yp = rectF.Y + rectF.Height / 2;

                scrollGraphTo(new PointF(xp, yp));
                showLast = false;
            }

            return showLast;
        }

        /// <summary>
        /// Clamps the point into the inner panel and adds its distance from the panel center to the
        /// middle of the scroll range. Example: a panel 1000 wide with range 600 and x = 800 gives
        /// 300 + 300 = 600, so the view shows 600 to 1000, centered on 800.
        /// </summary>
        private void scrollGraphTo(PointF pF)
        {
            Point p = Point.Round(pF);
            int x = p.X;
            int y = p.Y;

            if (x < 0)
            {
                x = 0;
            }
            else if (x > innerPanel.Width)
            {
                x = innerPanel.Width;
            }

            if (y < 0)
            {
                y = 0;
            }
            else if (y > innerPanel.Height)
            {
                y = innerPanel.Height;
            }

            float centerX = innerPanel.Width / 2.0f;

            float centerY = innerPanel.Height / 2.0f;

            float dx = -(centerX - x);

            float dy = -(centerY - y);

            float hCenter = hScrollRange / 2.0f;

            float vCenter = vScrollRange / 2.0f;

            int newValueX = (int)Math.Round(hCenter + dx, 0, MidpointRounding.ToEven);

            int newValueY = (int)Math.Round(vCenter + dy, 0, MidpointRounding.ToEven);

            setScrollBarsValue(newValueX, newValueY);
        }

        /// <summary>
        /// Called on each DragOver. The first call only records the point. A moved point inside the
        /// edge threshold scrolls one SmallChange step toward that edge, and a point that stays
        /// still repeats the last step about every 50 ms.
        /// </summary>
        private void scrollGraphIfBeyondThreshold(Point p, Panel panel)
        {
            if (_lastScrollPoint.IsEmpty)
            {
                _lastScrollPoint = p;
                return;
            }

            // The threshold band is one page model width plus 30 horizontally and half a page
            // model height plus 15 vertically, so the band scales with the drawn page size.
            int mouseDragThresholdX =
                (int)AIGraphDrawAssistant.PageModel.PageModelWidth + 30;

            int mouseDragThresholdY =
                (int)(AIGraphDrawAssistant.PageModel.PageModelHeight / 2.0f) + 15;
            
            //first time over point, calculate and do first scroll
            if (_lastScrollPoint != p)
            {
                _tickCount = Environment.TickCount;
                _lastHorizontalScroll = 0;
                _lastVerticalScroll = 0;

                if (hScrollBar.Visible)
                {
                    if (p.X > (panel.Right - mouseDragThresholdX) &&
                        p.X != _lastScrollPoint.X)
                    {
                        scrollHorizontalIncrementValue();
                        _lastHorizontalScroll = 1;
                    }
                    else if (p.X < (panel.Left + mouseDragThresholdX) &&
                        p.X != _lastScrollPoint.X)
                    {
                        scrollHorizontalDecrementValue();
                        _lastHorizontalScroll = -1;
                    }
                    else
                    {
                        _lastHorizontalScroll = 0;
                    }
                }

                if (vScrollBar.Visible)
                {
                    if (p.Y > (panel.Bottom - mouseDragThresholdY) &&
                        p.Y != _lastScrollPoint.Y)
                    {
                        scrollVerticalIncrementValue();
                        _lastVerticalScroll = 1;
                    }
                    else if (p.Y < (panel.Top + mouseDragThresholdY) &&
                        p.Y != _lastScrollPoint.Y)
                    {
                        scrollVerticalDecrementValue();
                        _lastVerticalScroll = -1;
                    }
                    else
                    {
                        _lastVerticalScroll = 0;
                    }
                }
            }
            //if not the first time over this point, scroll only if the scroll is 
            //in the same direction as the last
            else
            {
                int tickDiff = Environment.TickCount;
                // The subtraction works with TickCount values that have wrapped to negative, since
                // both readings wrap the same way.
                if ((tickDiff - _tickCount) > 50)
                {
                    repeatLastScroll();
                    _tickCount = Environment.TickCount;
                }
            }
            _lastScrollPoint = p;
        }

        /// <summary>
        /// Replays the stored directions so that holding the cursor inside the edge band keeps
        /// scrolling. Horizontal and vertical steps can both happen in one call.
        /// </summary>
        private void repeatLastScroll()
        {
            if (_lastHorizontalScroll > 0)
            {
                scrollHorizontalIncrementValue();
            }
            else if (_lastHorizontalScroll < 0)
            {
                scrollHorizontalDecrementValue();
            }

            if (_lastVerticalScroll > 0)
            {
                scrollVerticalIncrementValue();
                return;
            }
            else if (_lastVerticalScroll < 0)
            {
                scrollVerticalDecrementValue();
            }

        }

        private void scrollHorizontalIncrementValue()
        {
            ScrollBar hs = hScrollBar;
            // Forward steps stop at Maximum - LargeChange + 1, the highest value a WinForms scroll
            // bar reaches through its own arrows. Example: Maximum 1000 and LargeChange 573 cap
            // the value at 428.
            if ((hs.Value + hs.SmallChange) > hs.Maximum)
            {
                hs.Value = hs.Maximum - hs.LargeChange + 1;
                return;
            }

            hs.Value = Math.Min(hs.Value + hs.SmallChange,
                hs.Maximum - hs.LargeChange + 1);
        }

        private void scrollHorizontalDecrementValue()
        {
            ScrollBar hs = hScrollBar;
            // Backward steps stop at Minimum, which setScrollBarsRangeAndChange keeps at 0.
            if ((hs.Value - hs.SmallChange) < hs.Minimum)
            {
                hs.Value = (hs.Minimum);
                return;
            }

            hs.Value = Math.Max(hs.Value - hs.SmallChange, 
                hs.Minimum);
        }

        private void scrollVerticalIncrementValue()
        {
            ScrollBar vs = vScrollBar;
            // Same forward cap as the horizontal case, applied to the vertical bar.
            if ((vs.Value + vs.SmallChange) > vs.Maximum)
            {
                vs.Value = vs.Maximum - vs.LargeChange + 1;
                return;
            }

            vs.Value = Math.Min(vs.Value + vs.SmallChange,
                vs.Maximum - vs.LargeChange + 1);
        }

        private void scrollVerticalDecrementValue()
        {
            ScrollBar vs = vScrollBar;
            // Same floor at Minimum as the horizontal case, applied to the vertical bar.
            if ((vs.Value - vs.SmallChange) < vs.Minimum)
            {
                vs.Value = (vs.Minimum);
                return;
            }

            vs.Value = Math.Max(vs.Value - vs.SmallChange, 
                vs.Minimum);
        }

        #endregion

        #region Focus

		private void StoryMapDrawingControl_Enter(object sender, EventArgs e)
		{
			// Entering the control tells PathManager to enable controls for this view; mouse-up
			// calls the overload without an argument.
			PathManager.EnableControls(this);
		}

        private void zoomTableLayoutPanel_MouseDown(object sender, MouseEventArgs e)
        {
            // Clicks on the layout panel's free cells and on the title label move focus to the
            // inner panel, so keyboard input goes to the map.
            innerPanel.Focus();
        }

		#endregion

        private void storyNameLabel_MouseDown(object sender, MouseEventArgs e)
        {
            innerPanel.Focus();
        }

        private void storyNameLabel_Paint(object sender, PaintEventArgs e)
        {
            // Fills the label with a vertical gradient of the system caption colors and draws its
            // text at (1, 0) on top. The brush is created for every paint and disposed at the end.
            LinearGradientBrush brush =
                new LinearGradientBrush(new Point(0, 0),
                new Point(0, this.storyNameLabel.Height),
                SystemColors.InactiveCaption, SystemColors.GradientInactiveCaption);

            e.Graphics.FillRectangle(brush, this.storyNameLabel.Bounds);

            e.Graphics.DrawString(this.storyNameLabel.Text,
                    this.storyNameLabel.Font,
                    SystemBrushes.ControlText,
                    1.0f, 0.0f);

            brush.Dispose();
        }
    }
}
