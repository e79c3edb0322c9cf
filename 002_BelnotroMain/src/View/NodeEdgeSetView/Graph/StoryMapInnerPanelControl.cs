using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Belnotro.Domain.Management;
using Belnotro.Main.Management;
using Belnotro.Main.Model.Domain;
using Belnotro.ModelComponentDB.Data;
using Belnotro.Utils.UI;
using Belnotro.Domain.Interfaces;
using Belnotro.Main.Service.Application;
using Belnotro.Main.Event;
using static Belnotro.Main.View.PathManagerApplication;
using Belnotro.Main.Management.Edit;
using Belnotro.Main.Management.Draw;
using Belnotro.Main.Model.Domain.DTO;
using Belnotro.Main.Management.Domain;
using Belnotro.Search.Model;

namespace Belnotro.Main.View.NodeEdgeSetView.Graph
{
    /// <summary>
    /// StoryMapInnerPanelControl is the inner panel of the StoryMap that is used for draw
    /// NodeEdgeSets and Edges.
    /// </summary>
    public class StoryMapInnerPanelControl : Panel
    {
        #region Members

        private const int _inflateAmount = 2;

        // Required designer variable.
        private System.ComponentModel.IContainer components;

        private ContextMenuStrip contextMenuStrip;
        private Bitmap _image;
        // Used to fix the thread timing issue.
        private Bitmap _clonedImage;
        private Rectangle _imageArea;

        private bool _isDragging;
        private Point _dragLastPoint;
        private INode _dragNodeEdgeSet;

        // Drag Selection
        private bool _isDragSelecting;
        private PointF _dragSelectionOriginPoint;
        private PointF _dragSelectionLastPoint;
        private RectangleF _dragSelectionRectangle;

        // Keeps track of the ParentID when the selection rectable was first drawn.
        // Should only select those items if their parent ids are the same.
        private int _parentId;

        private StoryMapDraggedImageParam _param;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip();
            this.SuspendLayout();
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(61, 4);
            this.ResumeLayout(false);

        }
        #endregion

        // Node need to be redraw when it is not dragging after the dragging end
        // See invalidateNode().
        List<INode> _redrawList = new List<INode>();

        /// <summary>
        /// Constructor for StoryMapInnerPanelControl.
        /// </summary>
        public StoryMapInnerPanelControl()
        {
            InitializeComponent();

            SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            DesignCenter.PageEditor.ModelImage.ImageUpdated += new EventHandler(ModelImage_ImageUpdated);

            StoryFileManager.StoryChanging += new EventHandler(StoryFileManager_StoryChanging);
            StoryFileManager.StoryChanged += new EventHandler(StoryFileManager_StoryChanged);

            Reset();
        }

        /// <summary>
        /// Event on the story changed event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void StoryFileManager_StoryChanged(object sender, EventArgs e)
        {
            // Handlers are attached on StoryChanged and detached on StoryChanging, so each story
            // gets one subscription; detaching with a new delegate works because delegates to the
            // same method on the same instance compare equal.
            HotSpotManager.HotSpotChanged += new EventHandler<HotSpotManagerEventArgs>(HotSpotManager_HotSpotChanged);
            if (StoryFileManager.CurrentStory != null)
            {
                StoryFileManager.CurrentStory.Nodes.PropertyChanged += new PropertyChangedEventHandler(Nodes_PropertyChanged);
            }
        }

        /// <summary>
        /// Event on the story changing event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void StoryFileManager_StoryChanging(object sender, EventArgs e)
        {
            HotSpotManager.HotSpotChanged -= new EventHandler<HotSpotManagerEventArgs>(HotSpotManager_HotSpotChanged);
            if (StoryFileManager.CurrentStory != null)
            {
                StoryFileManager.CurrentStory.Nodes.PropertyChanged -= new PropertyChangedEventHandler(Nodes_PropertyChanged);
            }
        }

        /// <summary>
        /// Event on the nodes prop changed event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Nodes_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (ApplicationDelegate.DrawEnabled)
            {
                INode node = sender as INode;
                if (node != null)
                {
                    invalidateNode(node);
                }
                // Update paints the invalidated areas at once instead of waiting for the message
                // queue.
                Update();
            }
        }

        /// <summary>
        /// Event on the hot spot managers hot spot changed event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void HotSpotManager_HotSpotChanged(object sender, HotSpotManagerEventArgs e)
        {
            if (ApplicationDelegate.DrawEnabled)
            {
                if (e.PreviousNodeEdgeSet != null)
                {
                    INode nodeEdgeSet = e.PreviousNodeEdgeSet;
                    invalidateNode(nodeEdgeSet);
                }
                if (e.CurrentNodeEdgeSet != null)
                {
                    INode nodeEdgeSet = e.CurrentNodeEdgeSet;
                    invalidateNode(nodeEdgeSet);
                }
                this.Update();
            }
        }

        /// <summary>
        /// Event on the modelimages image updated event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ModelImage_ImageUpdated(object sender, EventArgs e)
        {
            // Not sure why the image is comming up as null
            if (_image == null) { return; }

            Measure measure = EditManagerBase.Current.EditingNode as Measure;
            if (measure != null)
            {
                // A clone is stored so the measure keeps its own copy of the image.
                measure.View = (Image)DesignCenter.PageEditor.ModelImage.CurrentImage.Clone();
                if (Object2DManager.NodeEdgeSets.Contains(measure))
                {
                    using (Graphics imageGraphics = Graphics.FromImage(_image))
                    {
                        // Shifts into cache coordinates so the icon lands where the node sits in
                        // the cached bitmap.
                        imageGraphics.TranslateTransform(-_imageArea.Left, -_imageArea.Top);
                        measure.fastDrawIcon(imageGraphics);

                        RectangleF nodeRectangle = measure.BoundingRectangle;
                        // The updated icon is drawn into the cache first, so this repaint of the
                        // node area shows it.
                        this.Invalidate(new Region(nodeRectangle));
                        this.Update();
                    }
                }
            }
        }

        /// <summary>
        /// Get the story maps snap shot.
        /// </summary>
        /// <returns></returns>
        internal Bitmap GetSnapshot()
        {
            if (_image != null)
            {
                try
                {
                    // 21052009, thread timing issue		
                    float newWidth = Math.Max((_imageArea.Width / 3), 1);
                    float newHeight = Math.Max((_imageArea.Height / 3), 1);
                    // The earlier snapshot is disposed before a new one is made, so a caller
                    // holding the returned bitmap keeps it only until the next call.
                    if (_clonedImage != null)
                    {
                        // 20090527, handles thread timing issue because it is
                        // possible that a user will switch another theme while
                        // _clonedImage is being used(see Draw() in ThemeBackgroundManager).
                        try
                        {
                            _clonedImage.Dispose();
                        }
                        catch (Win32Exception ex)
                        {
                            FaultTracking.LogException(ex, "Handled Exception");
                        }
                    }
                    _clonedImage = _image.Clone(new RectangleF(newWidth, newHeight, newWidth, newHeight), _image.PixelFormat);
                }
                catch (OutOfMemoryException ex)                                                                                                                                                          
                {
                    FaultTracking.LogException(ex, "Handled Exception - GetSnapShot()");
                    return null;
                }
                // The same bitmap is returned on each call and stays owned by this control.
                return _clonedImage;
            }
            return null;
        }

        /// <summary>
        /// Disposes of resources used, resets image and the image area as well as
        /// the _isdragging and the _dragNodeEdgeSet and the _dragLastPoint.
        /// </summary>
        internal void Reset()
        {
            if (_image != null)
            {
                try
                {
                    _image.Dispose();
                }
                catch (Win32Exception ex)
                {
                    FaultTracking.LogException(ex, "Handled Exception");
                }
            }
            _image = null;
            _imageArea = new Rectangle();

            _isDragging = false;
            _dragNodeEdgeSet = null;
            _dragLastPoint = new Point();

            _redrawList.Clear();
        }

        /// <summary>
        /// Draw the story map.
        /// </summary>
        internal void DrawStoryMap()
        {
            // Dropping the cache and refreshing forces OnPaint to rebuild the whole image.
            if (ApplicationDelegate.DrawEnabled)
            {
                if (_image != null)
                {
                    try
                    {
                        _image.Dispose();
                    }
                    catch (Win32Exception ex)
                    {
                        FaultTracking.LogException(ex, "Handled Exception");
                    }
                }
                _image = null;
                _imageArea = new Rectangle();
                this.Refresh();
            }
        }

        /// <summary>
        /// The on paint method. If the storymap is not active then simply draw the first map because no modifications
        /// have been made. If the map is active and there has been a state change then the map needs to be redrawn.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Rectangle intersectingRectangle = Rectangle.Intersect(_imageArea, e.ClipRectangle);

            // Rebuild the cache when it is missing, empty, or does not fully contain the clip; a
            // partial overlap gives an intersection smaller than the clip and forces a rebuild.
            if (_image == null ||
                _imageArea.IsEmpty ||
                intersectingRectangle.Size != e.ClipRectangle.Size)
            {
                // Using Redraw(true) when scrolling eliminates our need to
                // check the condition that the state has changed.
                // This is here for that condition of true.
                _imageArea = new Rectangle(e.ClipRectangle.Location, e.ClipRectangle.Size);

                // The cached bitmap covers the clip area grown by its own size on every side, so
                // it is three times as wide and high; a 100x50 clip starting at (200,100) caches
                // (100,50)-(400,200), and later paints inside that area reuse it without
                // redrawing.
                _imageArea.Inflate(e.ClipRectangle.Width, e.ClipRectangle.Height);
                if (_image != null)
                {
                    try
                    {
                        _image.Dispose();
                    }
                    catch (Win32Exception ex)
                    {
                        FaultTracking.LogException(ex, "Handled Exception");
                    }
                    _image = null;
                }
                _image = new Bitmap(_imageArea.Width, _imageArea.Height, PixelFormat.Format32bppPArgb);
                Graphics imageGraphics = Graphics.FromImage(_image);
                try
                {

                    imageGraphics.Clear(AIGraphDrawAssistant.Graph.GraphFillColor);
                    // Nodes and edges draw in panel coordinates, so the origin is shifted by the
                    // cache offset to land them at the right pixel inside the bitmap.
                    imageGraphics.TranslateTransform(-_imageArea.Left, -_imageArea.Top);
                    // Nodes are drawn before edges, so edges paint over node bodies; zero is the
                    // top level parent id.
                    drawNodesAtZLevel(0, imageGraphics, _imageArea);
                    drawEdges(imageGraphics, _imageArea);
                } finally
                {
                    if (imageGraphics != null) { imageGraphics.Dispose(); }
                }
            }

            Graphics paintGraphics = e.Graphics;
            lock (paintGraphics)
            {

                // Draw the background image.
                Rectangle sourceRectangle = new Rectangle(e.ClipRectangle.Location, e.ClipRectangle.Size);
                // Converts the clip from panel coordinates to bitmap coordinates; this holds only
                // while the clip lies inside the cache area, which the rebuild test above keeps.
                sourceRectangle.X -= _imageArea.X;
                sourceRectangle.Y -= _imageArea.Y;

                paintGraphics.DrawImage(_image, e.ClipRectangle.Left, e.ClipRectangle.Top, sourceRectangle, GraphicsUnit.Pixel);

                // draw any nodeedgesets on top of background.
                if (_redrawList.Count > 0 && !_isDragging)
                {
                    foreach (INode nodeEdgeSet in _redrawList)
                    {
                        drawNodeEdgeSet(paintGraphics, nodeEdgeSet);
                    }
                    _redrawList.Clear();
                }

                // The drag preview and the selection box are never baked into the cache, so
                // clearing their flags and invalidating is enough to erase them.
                if (_isDragging)
                {
                    // Draw our dragging image if one is in progress.
                    drawDraggedImage(_param.draggedImage, _param.location, paintGraphics,
                        _param.drawConnection, _param.hotSpot, _param.isLiveNodeEdgeSet,
                        _param.nodeEdgeSet);
                }
                else if (_isDragSelecting)
                {
                    // draw selection boundaries around what is selected.
                    foreach (IDrawableNode node in StorySelectionManager.SelectedNodeEdgeSets)
                    {
                        node.DrawSelectedBorder(paintGraphics);
                    }
                    // If we are drag selecting then draw a highlighted box around the
                    // nodeedgeset's
                    paintGraphics.FillRectangle(AIGraphDrawAssistant.Edit.Highlight, _dragSelectionRectangle);
                }
            }
        }


        /// <summary>
        /// Draw the nodes at a specified z level.
        /// </summary>
        /// <param name="parentId"></param>
        /// <param name="g"></param>
        /// <param name="drawArea"></param>
        private void drawNodesAtZLevel(int parentId, Graphics g, Rectangle drawArea)
        {
            foreach (Node node in NodeEdgeSetManager.GetAllNodesAtZLevel(parentId))
            {
                if (Object2DManager.NodeEdgeSets.Contains(node))
                {
                    if (node.BoundingRectangle.IntersectsWith(drawArea))
                    {
                        node.Draw(g,
                            new object[] { 
                                StorySelectionManager.Contains(node),    // selected
                                (Node)EditManagerBase.Current.EditingNode == node,        // editing
                                PathManager.FocusedArea
                            });
                    }
                    // Children of an expanded sequence are drawn after their parent, so they
                    // appear on top of it; collapsed sequences hide their children.
                    if (node is ISequence && (node as ISequence).IsExpanded)
                    {
                        drawNodesAtZLevel(node.NodeId, g, drawArea);
                    }
                }
            }
        }

        /// <summary>
        /// Draw the edges that we want to draw.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="drawArea"></param>
        private void drawEdges(Graphics g, Rectangle drawArea)
        {
            Rectangle bound = new Rectangle();
            foreach(IEdge edge in Object2DManager.Edges)
            {
                // The edge bounds are rounded outward so an edge partly inside the area is still
                // drawn.
                bound = Rectangle.Ceiling((edge as IObject2D).BoundingRegion.GetBounds(g));
                if (drawArea.IntersectsWith(bound))                        
                {                    
                    // An edge is drawn only when its type is shown under the current display
                    // settings.
                    if ((EdgeTypeManager.IsLink(edge) && UserPreferencesManager.DisplaySettings.DisplayLinks) ||
                         EdgeTypeManager.IsTransfer(edge) && UserPreferencesManager.DisplaySettings.DisplayTransfers)
                    {
                        ((IDrawable)edge).Draw(g, null);
                    }
                }
            }
        }

        #region Events For Dragging

        /// <summary>
        /// Gets called after the user has dragged over something.
        /// </summary>
        /// <param name="gfbevent"></param>
        protected override void OnGiveFeedback(GiveFeedbackEventArgs gfbevent)
        {
            if (gfbevent.Effect == DragDropEffects.Move)
            {
                gfbevent.UseDefaultCursors = false;
                this.Cursor = Cursors.Default;
            }
            else
            {
                gfbevent.UseDefaultCursors = true;
            }
            base.OnGiveFeedback(gfbevent);
        }

        /// <summary>
        /// Called when the user is done dragging.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDragLeave(EventArgs e)
        {
            if (_isDragging)
            {
                _isDragging = false;

                // The hotspot node is kept and reset to Over, so any connection hint is cleared
                // when the drag leaves the panel.
                INode nodeEdgeSet = HotSpotManager.HotSpotNodeEdgeSet;
                HotSpotManager.ClearHotSpot();
                if (nodeEdgeSet != null)
                {
                    HotSpotManager.SetHotSpotNodeEdgeSet(nodeEdgeSet.NodeId, HotSpot.Over);
                }
                this.Refresh();
            }
            base.OnDragLeave(e);
        }

        /// <summary>
        /// Splitting this method for refactoring purposes into smaller methods.
        /// </summary>
        /// <param name="drgevent"></param>
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);

            if (drgevent.Data.GetDataPresent(typeof(ResultsItem)) ||
                drgevent.Data.GetDataPresent(DataFormats.FileDrop))
            {
                bool flag = false;

                // Inspect Drop Data for image/pdf files
                string[] files = (string[])drgevent.Data.GetData(DataFormats.FileDrop) ?? new string[0];
                string commaSeparatedFilters = FileFilters.Values(FileFilter.Galleries);
                foreach (string filename in files)
                {
                    // The filter list is searched as one string, so an extension only needs to
                    // appear inside it.
                    if (commaSeparatedFilters.Contains(Path.GetExtension(filename.ToLower())) ||
                        filename.EndsWith(".txt", StringComparison.CurrentCultureIgnoreCase))
                    {
                        flag = true;
                        break;
                    }
                }

                // Check if pasteable Belnotro objects are being dragged.
                if (ApplicationManagerBase.Current.IsPasteAllowed(drgevent.Data))
                {
                    flag = true;
                }

                // Image or File is being dropped
                if (flag)
                {
                    // Convert to point in story map coordinates
                    Point controlPoint = PointToClient(new Point(drgevent.X, drgevent.Y));
                    // Files and pasteable objects are accepted only over an existing node; empty
                    // space refuses them.
                    INode nodeEdgeSet = Object2DManager.GetNodeEdgeSetAtPoint(controlPoint);

                    if (nodeEdgeSet != null)
                    {
                        drgevent.Effect = DragDropEffects.Copy;
                    }
                    else
                    {
                        drgevent.Effect = DragDropEffects.None;
                    }

                    // Needed for drop event to fire
                    _isDragging = true;
                }
                else
                {
                    drgevent.Effect = DragDropEffects.None;
                }
                return;
            }
            else if (drgevent.Data.GetDataPresent("ThemeDropItem"))
            {
                drgevent.Effect = DragDropEffects.Copy;
                return;
            }
            else if (drgevent.Data.GetDataPresent(typeof(ModelLightDTO)) ||
                drgevent.Data.GetDataPresent(typeof(CommunityModelDTO)))
            {
                dragNewPageModel(drgevent);
            }

            // Anything not a model or node is refused, including data already handled above.
            if (!drgevent.Data.GetDataPresent(typeof(ModelLightDTO)) &&
                !drgevent.Data.GetDataPresent(typeof(CommunityModelDTO)) &&
                !drgevent.Data.GetDataPresent(typeof(INode)))
            {
                drgevent.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Splitting this method for refactoring purposes into smaller methods.
        /// </summary>
        /// <param name="drgevent"></param>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            if (drgevent.Data.GetDataPresent("ThemeDropItem"))
            {
                object droppedItem = drgevent.Data.GetData("ThemeDropItem");
                // Concat turns a null item into an empty string instead of throwing.
                ThemeManager.EnableTheme(string.Concat(droppedItem));
                return;
            }

            if (_isDragging)
            {
                _isDragging = false;

                // Imports and file drops are not handled here.
                if (!drgevent.Data.GetDataPresent(typeof(ResultsItem)) &&
                    !drgevent.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    // Show that it is dropping here
                    if(_param.nodeEdgeSet != null)
                    {
                        (_param.nodeEdgeSet as IDrawableNode).IsBeginDraggedOver = true;
                    }

                    // Don't use Draw() here because the memory will get crazy and crash at the end.
                    Rectangle draggedRect = new Rectangle(_dragLastPoint.X, _dragLastPoint.Y,
                                  _param.draggedImage.Width, _param.draggedImage.Height);
                    invalidateRectangle(draggedRect);
                    // Eliminates the time lag for the dropped item to appear.
                    this.Update();

                    if (_param.nodeEdgeSet != null)
                    {
                        (_param.nodeEdgeSet as IDrawableNode).IsBeginDraggedOver = false;
                    }
                }
            }

            base.OnDragDrop(drgevent);
        }

        #endregion

        /// <summary>
        /// OnMouseUp event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (_isDragSelecting)
            {
                _isDragSelecting = false;
                DrawStoryMap();
            }
            if (_isDragging)
            {
                _isDragging = false;
            }

            // 20101202 : hack when text editing is disabled until after mouse up occurs in StoryMap.  
            PathManager.EnableControls();
        }

        /// <summary>
        /// OnMouseDown event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // 20110509: Fix makes tab key cycle properly through node editor textbox's if font
            // combobox or fontsize/color buttons have previously been used. 
            Focus();
            // Saved on every press so a drag selection measures from where the button went down.
            _dragSelectionOriginPoint = new PointF(e.X, e.Y);
            base.OnMouseDown(e);
        }

        /// <summary>
        /// On MouseMove event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            bool buttonDown = (e.Button != MouseButtons.None);
            bool canMultiSelect = KeysUtil.CntrlPressed;
            // Clicks equal to zero means a plain move with the left button held, not a click.
            if (e.Button == MouseButtons.Left && e.Clicks == 0)
            {
                if (buttonDown && !canMultiSelect && !_isDragging)
                {
                    if (!_isDragSelecting)
                    {
                        // The cache is rebuilt at the start so the box and borders are drawn over
                        // a current image.
                        this.DrawStoryMap();
                        _isDragSelecting = true;

                        // The parent id fixes the level for selection: inside an expanded sequence
                        // its children, otherwise the siblings of the node under the press, or the
                        // top level on empty space.
                        INode selectedNodeEdgeSet = Object2DManager.GetNodeEdgeSetAtPoint(_dragSelectionOriginPoint);
                        if (selectedNodeEdgeSet == null)
                        {
                            _parentId = 0;
                        }
                        else
                        {
                            ISequence sequence = selectedNodeEdgeSet as ISequence;
                            if (sequence != null && sequence.IsExpanded)
                            {
                                _parentId = sequence.NodeId;
                            }
                            else
                            {
                                _parentId = selectedNodeEdgeSet.ParentId;
                            }
                        }
                    }

                    //We want to set the current point.
                    _dragSelectionLastPoint = new PointF(e.X, e.Y);
                    _dragSelectionRectangle = new RectangleF();
                    // The box is normalised so the origin can be on any side; dragging from
                    // (50,40) to (10,60) gives x 10, y 40, width 40, height 20.
                    _dragSelectionRectangle.Y = _dragSelectionLastPoint.Y < _dragSelectionOriginPoint.Y ? _dragSelectionLastPoint.Y : _dragSelectionOriginPoint.Y;
                    _dragSelectionRectangle.X = _dragSelectionLastPoint.X < _dragSelectionOriginPoint.X ? _dragSelectionLastPoint.X : _dragSelectionOriginPoint.X;
                    _dragSelectionRectangle.Width = Math.Abs(_dragSelectionOriginPoint.X - _dragSelectionLastPoint.X);
                    _dragSelectionRectangle.Height = Math.Abs(_dragSelectionOriginPoint.Y - _dragSelectionLastPoint.Y);

                    //We then want to invalidate the region around these points.
                    if (_dragSelectionRectangle.Width > 0 || _dragSelectionRectangle.Height > 0)
                    {
                        selectNodeEdgeSetsByRegion(_dragSelectionRectangle);
                        this.Refresh();
                    }
                }
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Select nodeedgeset's by a regional bounds.
        /// </summary>
        /// <param name="selectedRegion"></param>
        /// <returns></returns>
        private bool selectNodeEdgeSetsByRegion(RectangleF selectedRegion)
        {
            bool selectionChanged = false;
            RectangleF drawableRectangle;
            RectangleF drawableNodeRectangle;
            bool intersects;
            
            // Parallel foreach will not work here because each iteration has a side effect.
            foreach (INode node in Object2DManager.NodeEdgeSets)
            {
                drawableRectangle = ((IDrawableNode)node).PageRectangle;
                // Skip them if off page ( left, top, right or bottom)
                if (drawableRectangle.Right <= 0 || drawableRectangle.Bottom <= 0 ||
                    drawableRectangle.Left >= this.Width || drawableRectangle.Top >= this.Height)
                {
                    continue;
                }

                // The node bounds are cut to whole numbers before testing against the box.
                drawableNodeRectangle = new RectangleF((int)drawableRectangle.Location.X, (int)drawableRectangle.Y, (int)drawableRectangle.Width,(int) drawableRectangle.Height);
                intersects = selectedRegion.IntersectsWith(drawableNodeRectangle);

                // Add the node if it is show to be added
                if (intersects && !StorySelectionManager.Contains(node))
                {
                    // #1264 The Editor glitches when you drag-select and throw the edit box around.
                    if (StorySelectionManager.SelectedNodeEdgeSets.Count > 0)
                    {
                        EditManagerBase.Current.DisableEditing();
                    }

                    // Only nodes at the level chosen when the selection began are added.
                    if (node.ParentId == _parentId)
                    {
                        StorySelectionManager.Add(node, false, false);
                        selectionChanged = true;
                    }
                }
                // Remove the node if it is not show to be
                else if (!intersects && StorySelectionManager.Contains(node))
                {
                    StorySelectionManager.Remove(node.NodeId);
                    selectionChanged = true;
                }
                // Clean up the search slections that may have nodes that are at different
                // levels of the story map.
                if (StorySelectionManager.Contains(node) &&
                    node.ParentId != _parentId)
                {
                    StorySelectionManager.Remove(node.NodeId);
                }
            }

            return selectionChanged;
        }

        /// <summary>
        /// Invalidate Rectangle.
        /// </summary>
        /// <param name="r"></param>
        private void invalidateRectangle(Rectangle r)
        {
            // Two pixels are added on each side so borders and antialiased edges drawn just
            // outside the bounds are repainted.
            r.Inflate(_inflateAmount, _inflateAmount);
            this.Invalidate(r);
        }

        /// <summary>
        /// Invalidate Node.
        /// </summary>
        /// <param name="node"></param>
        private void invalidateNode(INode node)
        {
            Rectangle r = new Rectangle();

            if (Object2DManager.NodeEdgeSets.Contains(node))
            {
                r = Rectangle.Ceiling(((IObject2D)node).BoundingRectangle);
                invalidateRectangle(r);

                // Removing then adding keeps the node once in the queue and moves it to the end,
                // so it is drawn last.
                _redrawList.Remove(node);
                _redrawList.Add(node);
            }

            Edge edge;
            // The edges leaving and entering the node are invalidated too, since they are drawn
            // against its position.
            if (node.EdgeTo != null)
            {
                edge = Object2DManager.GetEdge(node.EdgeTo) as Edge;
                if (edge != null)
                {
                    this.Invalidate(edge.BoundingRegion);
                }
            }

            Edge edgesFrom;
            foreach (IEdge e in node.EdgesFrom)
            {
                edgesFrom = Object2DManager.GetEdge(e) as Edge;
                if (edgesFrom != null)
                {
                    this.Invalidate(edgesFrom.BoundingRegion);
                }
            }
        }

        /// <summary>
        /// Draw validated node edge sets to screen.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="nodeEdgeSet"></param>
        private void drawNodeEdgeSet(Graphics g, INode nodeEdgeSet)
        {
            if (Object2DManager.NodeEdgeSets.Contains(nodeEdgeSet))
            {
                ((IDrawable)nodeEdgeSet).Draw(g,
                    new object[] { 
                        StorySelectionManager.Contains(nodeEdgeSet), // selected
                        (object)EditManagerBase.Current.EditingNode == (object)nodeEdgeSet, // Editing
                        PathManager.FocusedArea
                    });

                // Draw the children.
                ISequence sequence = nodeEdgeSet as ISequence;
                if (sequence != null && sequence.IsExpanded)
                {
                    foreach (INode child in sequence.Children)
                    {
                        if (Object2DManager.NodeEdgeSets.Contains(child))
                        {
                            drawNodeEdgeSet(g, child);
                        }
                    }
                }

                // There is a possibly that we should not draw all these edges. We only need to draw them
                // if the nodes are either in the list to have there edges redrawn or if the edge is belonging
                // to nodes that are not getting redrawn. But then I thought we need to draw them all, but We could
                // simply draw them if the other node that the edge belongs to is not in the redraw list.

                // If the edgesTo exists then draw it.
                if (nodeEdgeSet.EdgeTo != null)
                {
                    IEdge edgeTo = Object2DManager.GetEdge(nodeEdgeSet.EdgeTo);
                    if (edgeTo != null)
                    {
                        if ((EdgeTypeManager.IsLink(edgeTo) && UserPreferencesManager.DisplaySettings.DisplayLinks) ||
                             EdgeTypeManager.IsTransfer(edgeTo) && UserPreferencesManager.DisplaySettings.DisplayTransfers)
                        {
                            ((IDrawable)edgeTo).Draw(g, null);
                        }
                    }
                }
                // Draw all the EdgesFrom.
                foreach (IEdge e in nodeEdgeSet.EdgesFrom)
                {
                    IEdge edgeFrom = Object2DManager.GetEdge(e);
                    if (edgeFrom != null)
                    {
                        if ((EdgeTypeManager.IsLink(edgeFrom) && UserPreferencesManager.DisplaySettings.DisplayLinks) ||
                             EdgeTypeManager.IsTransfer(edgeFrom) && UserPreferencesManager.DisplaySettings.DisplayTransfers)
                        {
                            ((IDrawable)edgeFrom).Draw(g, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drag a New Page Model.
        /// </summary>
        /// <param name="e"></param>
        private void dragNewPageModel(DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(typeof(ModelLightDTO)) &&
                !e.Data.GetDataPresent(typeof(CommunityModelDTO)))
            {
                return;
            }
            // Get the square that would be drawn if we are to drop it.
            Point controlPoint = PointToClient(new Point(e.X, e.Y));
            ModelLightDTO modelDTO = e.Data.GetData(typeof(ModelLightDTO)) as ModelLightDTO;
            if (modelDTO == null)
            {
                // A community model is read through the ModelLightDTO type, so a value of another
                // type ends up null here.
                modelDTO = e.Data.GetData(typeof(CommunityModelDTO)) as ModelLightDTO;
            }

            Image dragImage = modelDTO.SmallIcon;
            if (dragImage == null)
            {
                // Without an icon a blank bitmap of the standard icon size stands in, so the
                // preview keeps its size.
                dragImage = new Bitmap((int)AIGraphDrawAssistant.PageModel.IconWidth,
                    (int)AIGraphDrawAssistant.PageModel.IconHeight);
            }

            bool isDrawLine = false;
            e.Effect = DragDropEffects.None;
            HotSpot hotSpot = HotSpot.None;
            INode previousNodeEdgeSet = HotSpotManager.HotSpotNodeEdgeSet;

            //Try drawing inside of one of the nodes
            INode currentNodeEdgeSet = Object2DManager.GetNodeEdgeSetAtPoint(controlPoint);

            e.Effect = DragDropEffects.Copy;
            //We need to find what the regions of the node edge set.
            NodeSelectionType nodHZone;
            if (currentNodeEdgeSet != null)
            {
                //dragging doing to NodeEdgeSet
                nodHZone = ((IObject2D)currentNodeEdgeSet).GetSelectionType(controlPoint);
                switch (nodHZone)
                {
                    case NodeSelectionType.Left:
                        hotSpot = HotSpot.Left;
                        break;
                    case NodeSelectionType.Right:
                        hotSpot = HotSpot.Right;
                        break;
                    // Bottom and Top of the node map to the opposite hotspots; the preview code
                    // treats both alike when drawing the connection.
                    case NodeSelectionType.Bottom:
                        hotSpot = HotSpot.Top;
                        break;
                    case NodeSelectionType.Top:
                        hotSpot = HotSpot.Bottom;
                        break;
                    case NodeSelectionType.Inside:
                        hotSpot = HotSpot.Over;
                        break;
                    default:
                        hotSpot = HotSpot.None;
                        e.Effect = DragDropEffects.None;
                        break;
                }

                if (hotSpot != HotSpot.None)
                {
                    HotSpotManager.SetHotSpotNodeEdgeSet(currentNodeEdgeSet.NodeId, hotSpot);
                }
            }
            else
            {
                //Find the closest object and then connect to that
                //then create the model.
                INode closestNodeEdgeSet = null;
                Point drawablepointLocation = new Point();
                double closestDistance = double.MaxValue;
                double distance = -1;
                // Over empty space the nearest node centre is used, and that node is marked on its
                // right side; the local hotspot stays None, so no connection line is drawn for
                // this case.
                foreach (INode node in Object2DManager.NodeEdgeSets)
                {
                    //Because we are unconnected yet.
                    if (((IDrawableNode)node).PageCenter.IsEmpty)
                    {
                        continue;
                    }
                    drawablepointLocation = ((IDrawableNode)node).PageCenter;
                    distance = Math.Sqrt(Math.Pow(controlPoint.X - drawablepointLocation.X, 2) +
                        Math.Pow(controlPoint.Y - drawablepointLocation.Y, 2));
                    if (distance < closestDistance)
                    {
                        closestDistance = distance;
                        closestNodeEdgeSet = node;
                    }
                }
                if (closestNodeEdgeSet != null)
                {
                    HotSpotManager.SetHotSpotNodeEdgeSet(closestNodeEdgeSet.NodeId, HotSpot.Right);
                }
            }

            if (hotSpot != HotSpot.Over && hotSpot != HotSpot.None)
            {
                isDrawLine = true;
            }

            #region Dragging
            // Work is done only when the pointer has moved, so repeated events at one point cost
            // nothing.
            if (_dragLastPoint != controlPoint)
            {
                //The draw drag image needs to be offset indefinietly from the point.

                //Center the image on the y axis to the point.
                controlPoint.Y -= dragImage.Height / 2;

                // invalidate the node We are dragging from
                if (previousNodeEdgeSet != null)
                {
                    invalidateNode(previousNodeEdgeSet);
                }

                //invalidate the last node placement.
                Rectangle r = new Rectangle(_dragLastPoint.X, _dragLastPoint.Y, dragImage.Width, dragImage.Height);
                invalidateRectangle(r);

                _param = new StoryMapDraggedImageParam();
                Bitmap tempDraggedImage = new Bitmap(dragImage.Width, dragImage.Height);

                // #844 white square appears when you Drag&Drop.
                Graphics draggingGraphics = Graphics.FromImage(tempDraggedImage);              
                // The preview has a white background so transparent icon parts do not show what
                // lies beneath.
                draggingGraphics.FillRectangle(Brushes.White, 0, 0, tempDraggedImage.Width, tempDraggedImage.Height);
                draggingGraphics.DrawImageUnscaled(dragImage, 0, 0);
                
                _param.draggedImage = tempDraggedImage;
                _param.location = controlPoint;
                _param.drawConnection = isDrawLine;
                _param.hotSpot = hotSpot;
                _param.isLiveNodeEdgeSet = false;
                // The hotspot node is read after it was set above, so the preview points at the
                // current target.
                _param.nodeEdgeSet = HotSpotManager.HotSpotNodeEdgeSet;

                _isDragging = true;

                // invalidate the last node placement.
                r = new Rectangle(controlPoint.X, controlPoint.Y, dragImage.Width, dragImage.Height);
                invalidateRectangle(r);

                if (currentNodeEdgeSet != null)
                {
                    // Invalidate the node being dragged over so it is redrawn around the drag image.
                    invalidateNode(currentNodeEdgeSet);
                }
            }

            #endregion

            // We need to keep of track dragged controlPoint. 
            _dragLastPoint = controlPoint;
        }

        /// <summary>
        /// Draw Dragged Image.
        /// </summary>
        /// <param name="draggedImage"></param>
        /// <param name="location"></param>
        /// <param name="g"></param>
        /// <param name="drawConnection"></param>
        /// <param name="hotSpot"></param>
        /// <param name="isLiveNodeEdgeSet"></param>
        /// <param name="nodeEdgeSet"></param>
        private void drawDraggedImage(Image draggedImage, PointF location, Graphics g,
            bool drawConnection, HotSpot hotSpot, bool isLiveNodeEdgeSet, INode nodeEdgeSet)
        {
            if (draggedImage == null)
            {
                return;
            }

            // Draw the hot spot associated with the image.
            Point dragPoint = Point.Truncate(location);

            if (nodeEdgeSet != null)
            {
                (nodeEdgeSet as IDrawableNode).IsBeginDraggedOver = true;
                (nodeEdgeSet as Node).drawHotSpot(g);
                (nodeEdgeSet as IDrawableNode).IsBeginDraggedOver = false;
            }

            // Draw it transparent if we are completing an action
            if (drawConnection)
            {
                // This matrix keeps the colours and halves alpha, so a preview that would make a
                // connection is drawn at half opacity.
                float[][] colorMatrixElements = { 
                    new float[] {1, 0, 0, 0, 0},
                    new float[] {0, 1, 0, 0, 0},
                    new float[] {0, 0, 1, 0, 0},
                    new float[] {0, 0, 0, .5f, 0},
                    new float[] {0, 0, 0, 0, 1}};

                ColorMatrix clrMatrix = new ColorMatrix(colorMatrixElements);
                ImageAttributes attributes = new ImageAttributes();
                attributes.SetColorMatrix(clrMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

                g.DrawImage(draggedImage,
                    new Rectangle(dragPoint.X, dragPoint.Y, draggedImage.Width, draggedImage.Height),
                    0, 0, draggedImage.Width, draggedImage.Height,
                    GraphicsUnit.Pixel, attributes);
            }
            else
            {
                g.DrawImage(draggedImage, dragPoint.X, dragPoint.Y, draggedImage.Width, draggedImage.Height);
            }

            // Draw the connection.
            if (drawConnection)
            {
                // figure out if the direction of the
                bool leftDirection = (hotSpot == HotSpot.Top) || (hotSpot == HotSpot.Bottom);

                // Draw the lines
                // Create pen.
                Pen blackPen = new Pen(Brushes.Red);

                // Create arrow.
                float arrowWidth = AIGraphDrawAssistant.Connection.ArrowHeadWidth;
                AdjustableArrowCap arrow = new AdjustableArrowCap(arrowWidth, 6, true);

                // Set cap.
                blackPen.CustomStartCap = arrow;

                // Set Width
                blackPen.Width = 2;

                // try drawing it vertical by moving it down
                // Draw the connection that snaps onto the page.
                PointF drawablePoint = dragPoint;
                // The line starts at the vertical middle of the preview.
                drawablePoint.Y += (draggedImage.Height / 2);
                PointF drawablePointHeadOut2 = new PointF(drawablePoint.X - AIGraphDrawAssistant.Connection.LineLength, drawablePoint.Y);
                PointF drawablePointHeadInsideCornerIn2 = new PointF(drawablePoint.X, drawablePoint.Y);

                if (leftDirection || hotSpot == HotSpot.Right)
                {
                    switch (hotSpot)
                    {
                        case HotSpot.Top:
                            drawablePointHeadOut2.Y -= AIGraphDrawAssistant.Connection.LineLength / 2;
                            drawablePointHeadInsideCornerIn2.X = drawablePointHeadOut2.X;
                            break;
                        case HotSpot.Bottom:
                            drawablePointHeadOut2.Y += AIGraphDrawAssistant.Connection.LineLength / 2;
                            drawablePointHeadInsideCornerIn2.X = drawablePointHeadOut2.X;
                            break;
                    }
                    g.DrawLine(blackPen, drawablePointHeadOut2, drawablePointHeadInsideCornerIn2);

                    // Draw the line that is pointing to the zoom point.
                    PointF drawablePointHeadInsideCornerIn2_2 = new PointF(drawablePoint.X, drawablePoint.Y);

                    // The arrow cap is removed so only the first segment carries an arrowhead.
                    blackPen.SetLineCap(LineCap.NoAnchor, LineCap.NoAnchor, DashCap.Flat);

                    g.DrawLine(blackPen, drawablePointHeadInsideCornerIn2, drawablePointHeadInsideCornerIn2_2);

                }
                else if (hotSpot == HotSpot.Left)
                {
                    // For Left the line runs from one and a half image widths right of the preview
                    // back to its middle.
                    PointF ptf3 = new PointF(drawablePoint.X + draggedImage.Width + draggedImage.Width / 2, drawablePointHeadInsideCornerIn2.Y);
                    drawablePointHeadInsideCornerIn2.X += draggedImage.Width / 2;

                    g.DrawLine(blackPen, ptf3, drawablePointHeadInsideCornerIn2);
                }
            }
        }
    }
}
