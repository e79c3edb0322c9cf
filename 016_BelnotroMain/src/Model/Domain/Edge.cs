/*
 * Wraps one edge row of the story dataset, which joins a source node to a target node, and exposes
 * its columns as validated properties. It also draws the edge as a connector path between the two
 * nodes. Constructors find an existing row or create and add a new one. They then register the
 * edge in the story's Connections collection, except the constructor that takes a row directly.
 * Setup(PointF[]) must run before Draw, because it builds the GraphicsPath that Draw strokes;
 * Offset later moves that path, the bounding rectangle and the draw points together. Delete
 * removes the attribute links, then the row, then disposes the edge, after which the data members
 * throw ObjectDisposedException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.ObjectModel;
using System.Data;

using Belnotro.Database;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.Domain.Model;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.Management.Draw;
using Belnotro.Main.Service.Domain;

namespace Belnotro.Main.Model.Domain {
    /// <summary>
    /// The row and the graphics path are marked NonSerialized, so serialization carries neither of
    /// them.
    /// </summary>
    [Serializable]
	public sealed class Edge : IDrawableEdge, IDrawable, IObject2D, IEdge, ITimeStamp, IComparable<IEdge>, IDisposable
	{
        // don't serialize
        [NonSerialized] private GraphicsPath _graphicsPath;
        //don't serialize
        [NonSerialized] private Belnotro.Database.StoryDataSet.EdgeRow _edgeRow;
        /// <summary>
        /// These are the endpoints handed to Setup: index 0 is the start and index 1 the end, which
        /// Draw also reads for the transfer marker. Cleanup sets this to null, which is why Offset
        /// checks it.
        /// </summary>
        private PointF[] _drawPoints = new PointF[0];
        /// <summary>
        /// SetLocation throws while this rectangle is empty, and Offset moves it only when it is
        /// not empty.
        /// </summary>
        private RectangleF _boundingRectangle = new RectangleF();

        #region Extended Methods For Drawing
        /// <summary>
        /// The count includes this edge. Setup treats a count of 1 as a sole outgoing connection,
        /// which is the only case where a straight line is allowed.
        /// </summary>
        private int GetNumberOfSiblingEdgesOut() {
            INode node_from = GetNodeNodeEdgeSet();
            return node_from.EdgesFrom.Count;
        }
        private INode GetNodeNodeEdgeSet() {
            INode node_from = this.NodeFrom;
            return node_from;
        }

        private INode GetConnectNodeEdgeSet() {
            INode connect = this.NodeTo;
            return connect;
        }
        internal PointF[] DrawPoints {
            get { return _drawPoints; }
        }
        /// <summary>
        /// Draws nothing without a Graphics or before Setup has built a path. The pen depends on
        /// the edge type and on whether the source node is in StorySelectionManager, and edge types
        /// that are neither link nor transfer are skipped.
        /// </summary>
        public void Draw(Graphics g, object[] flags) {
            if (g == null || _graphicsPath == null)
                return;

            INode node_from = GetNodeNodeEdgeSet();
            INode node_to = GetConnectNodeEdgeSet();
            bool edited = StorySelectionManager.IsEdited(node_from);
            bool selected = StorySelectionManager.Contains(node_from);

            if (node_from.EdgesFrom.Count > 1) {
                ReadOnlyCollection<IEdge> coll = node_from.EdgesFrom;
                List<INode> edges = new List<INode>(coll.Count);
                INode node_to_;
                foreach (IEdge edge_from in coll) {
                    node_to_ = edge_from.NodeTo;
                    if (!(edges.Contains(node_to_))) {
                        edges.Add(node_to_);
                    }
                }

                edges.Sort(NodeComparer.CompareByDisplayOrder);
                INode first = edges[0];
            }

            if (g != null && _graphicsPath != null) {
                Pen pen = null;
                if (EdgeTypeManager.IsLink(this)) {
                    pen = (selected) ? AIGraphDrawAssistant.Connection.LinkPenSelected
                            : AIGraphDrawAssistant.Connection.LinkPenNotSelected;
                } else if (EdgeTypeManager.IsTransfer(this)) {
                    pen = (selected) ? AIGraphDrawAssistant.Connection.TransferPenSelected
                            : AIGraphDrawAssistant.Connection.TransferPenNotSelected;
                }
                if (pen == null)
                    return;

                float width = AIGraphDrawAssistant.Connection.ArrowHeadWidth;
                float height = AIGraphDrawAssistant.Connection.ArrowHeadHeight;

                // The arrow cap is filled and goes on the end of the path, so the arrowhead points
                // at the target node. It is set on the shared pen object before every stroke.
                AdjustableArrowCap anch = new AdjustableArrowCap(width, height, true);
                pen.CustomEndCap = anch;

                g.DrawPath(pen, _graphicsPath);

                // A transfer edge also gets a filled triangle pointing at the end point. With
                // arrow width w and height h its corners are (x-3w, y-h/2), (x-2w, y) and (x-3w,
                // y+h/2); for w=4, h=8 and an end of (100,50) that gives (88,46), (92,50) and
                // (88,54).
                if (EdgeTypeManager.IsTransfer(this)) {
                    PointF[] pfs = new PointF[] {
						new PointF( _drawPoints[1].X - (width * 3), _drawPoints[1].Y - (height / 2)),
						new PointF(_drawPoints[1].X - (width * 2), _drawPoints[1].Y),
						new PointF( _drawPoints[1].X - (width * 3), _drawPoints[1].Y + (height / 2))
					};

                    g.DrawPolygon(pen, pfs);
                    g.FillPolygon(pen.Brush, pfs);
                }
            }
        }
        public void SetGraphicsPath(GraphicsPath gp) {
            _graphicsPath = gp;
        }
        public GraphicsPath GetGraphicsPath() {
            return _graphicsPath;
        }
        /// <summary>
        /// An edge has only a connector shape, so every other selection type gets null.
        /// </summary>
        public GraphicsPath GetGraphicsPath(NodeSelectionType selectionType) {
            return (selectionType == NodeSelectionType.Connector) ? _graphicsPath : null;
        }
        /// <summary>
        /// Moves only the bounding rectangle so that its top-left corner lands on the point; the
        /// path and draw points stay where they are. For a rectangle at (10,10) and point (15,20),
        /// the offset applied is (5,10).
        /// </summary>
        public void SetLocation(PointF point) {
            if (_boundingRectangle.IsEmpty) {
                string msg = "Cannot set Location on Empty Edge BoundingRectangle call SetupBoundingRectangle(bool useDefaultSize)";
                ArgumentException ae = new ArgumentException(msg);
                throw ae;
            }

            float diffX;
            float diffY;
            diffX = point.X - _boundingRectangle.X;
            diffY = point.Y - _boundingRectangle.Y;

            if (_boundingRectangle.Location != point) {
                _boundingRectangle.Offset(diffX, diffY);
            }
        }
        /// <summary>
        /// Moves the path, the rectangle and the draw points by the same vector, so hit testing and
        /// later drawing still line up.
        /// </summary>
        public void Offset(PointF point) {
            Matrix m = new Matrix();
            m.Translate(point.X, point.Y);

            if (_graphicsPath != null) {
                _graphicsPath.Transform(m);
            }
            if (!_boundingRectangle.IsEmpty) {
                _boundingRectangle.Offset(point);
            }

            if (_drawPoints != null) {
                for (int i = 0; i < _drawPoints.Length; i++) {
                    _drawPoints[i].X += point.X;
                    _drawPoints[i].Y += point.Y;
                }
            }
        }
        /// <summary>
        /// Keeps the caller's array itself, so the straight-line case below also changes the
        /// caller's p[1].Y. Any earlier path is disposed before it is replaced.
        /// </summary>
        public void Setup(PointF[] p) {
            _drawPoints = p;
            INode node_from = GetNodeNodeEdgeSet();
            bool edited = StorySelectionManager.IsEdited(node_from);
            bool selected = StorySelectionManager.Contains(node_from);
            float width = AIGraphDrawAssistant.Connection.ArrowHeadWidth;
            float height = AIGraphDrawAssistant.Connection.ArrowHeadHeight;

            if (_graphicsPath != null)
                _graphicsPath.Dispose();
            _graphicsPath = new GraphicsPath();

            int siblings_out = GetNumberOfSiblingEdgesOut();
            //check for a single connection
            if (siblings_out == 1 && p[0].X < p[1].X && GetNodeNodeEdgeSet() != null && GetConnectNodeEdgeSet() != null) {
                RectangleF from_rec = ((IDrawableNode)GetNodeNodeEdgeSet()).PageRectangle;
                if (from_rec.Y == ((IDrawableNode)GetConnectNodeEdgeSet()).PageRectangle.Y) {
                    p[1].Y = p[0].Y;

                    _graphicsPath.AddLine(p[0], p[1]);

                    return;
                }
            }

            // Otherwise the route is orthogonal, starting with a horizontal leader of
            // LeaderLength. GraphicsPath joins each new AddLine to the last point of the open
            // figure, so only corner points need to be added. Forward example with L=20, p0=(0,0)
            // and p1=(100,40): the path runs (0,0) to (20,0) to (20,40) to (100,40).
            PointF middle1 = new PointF(p[0].X + AIGraphDrawAssistant.Connection.LeaderLength, p[0].Y);
            _graphicsPath.AddLine(p[0], middle1);

            PointF middle2 = new PointF(middle1.X, p[1].Y);
            // When the target is to the left, the route drops below the target and comes up into
            // it. With L=20, p0=(100,0) and p1=(20,40), the path runs (100,0) to (120,0) to
            // (120,60) to (20,60) to (20,40).
            if (p[1].X < p[0].X) {
                middle2.X = p[1].X;
                middle2.Y = p[1].Y + AIGraphDrawAssistant.Connection.LeaderLength;
                PointF middle3 = new PointF(middle1.X, middle2.Y);
                _graphicsPath.AddLine(middle3, middle2);
                _graphicsPath.AddLine(middle2, p[1]);
            } else {
                _graphicsPath.AddLine(middle2, p[1]);
            }
        }
        /// <summary>
        /// Point-based setup belongs to nodes; an edge is defined only by its two endpoints, so
        /// these overloads always throw.
        /// </summary>
        public void Setup(PointF p, bool useDefaultSize) {
            throw new NotSupportedException("Setup(PointF p, bool useDefaultSize) not supported for Edges use Setup(PointF[] p).");
        }
        public void Setup(PointF p, bool useDefaultSize, bool centerLeftPageOnPointY) {
            throw new NotSupportedException("Setup(PointF p, bool useDefaultSize, bool centerLeftPageOnPointY) not supported for Edges use Setup(PointF[] p).");
        }
        public void Setup(PointF p, bool useDefaultSize, bool centerLeftPageOnPointY, SizeF size) {
            throw new NotSupportedException("Setup(PointF p, bool useDefaultSize, bool centerLeftPageOnPointY, SizeF size) not supported for Edges use Setup(PointF[] p).");
        }
        #endregion

        #region Poperty IDrawableEdge Members

        public RectangleF BoundingRectangle {
            get { return _boundingRectangle; }
        }

        /// <summary>
        /// Returns a new Region on every call. With no path yet, the result is a parameterless
        /// Region, which GDI+ defines as infinite.
        /// </summary>
        public Region BoundingRegion {
            get {
                if (_graphicsPath != null)
                    return new System.Drawing.Region(_graphicsPath);
                else
                    return new Region();
            }
        }

        /// <summary>
        /// Any exception counts as a miss and is only printed, including the one thrown when no
        /// path has been built yet.
        /// </summary>
        public bool IsVisible(PointF p) {
            bool result = false;
            try {
                result = GetGraphicsPath().IsVisible(p);
            }
            catch (Exception e) {
                Belnotro.Utils.StringUtils.PrintStackTrace(e);
            }
            return result;
        }
        public NodeSelectionType GetSelectionType(PointF p) {
            if (!IsVisible(p))
                return NodeSelectionType.None;
            return NodeSelectionType.Connector;
        }
        #endregion

        #region IDrawableEdge Members

        public IObject2D GetObject2D() {
            return this;
        }

        #endregion

        #region Poperties Structural
        /// <summary>
        /// Reuses an existing row for the same node pair as it is, without rewriting its fields. A
        /// new row is filled through the property setters, which check that the nodes exist and
        /// regenerate Name. _edgeRow must be assigned first because those setters write into it.
        /// EdgeTypeId comes after NodeIdTo because its setter clears the type while there is no
        /// target.
        /// </summary>
        internal Edge(IStory story, int nodeIdFrom, int nodeIdTo, EdgeType edgeType) {

            _story = story;

            StoryDataSet.EdgeRow rm = StoryDataService.FindEdgeRow(nodeIdFrom, nodeIdTo);
            if (rm == null) {
                rm = StoryDataService.GetNewEdgeRow();

                _edgeRow = rm;
                this.NodeIdFrom = nodeIdFrom;
                this.NodeIdTo = nodeIdTo;
                this.EdgeTypeId = (int)edgeType;

                this.CreateDate = DateTime.Now;
                this.ModifyDate = DateTime.Now;

                StoryDataService.AddEdgeRow(rm);
            } else {
                _edgeRow = rm;
            }

            story.Connections.Add(this);
        }

        /// <summary>
        /// The row is looked up by the facade's id when that id is positive, then by node pair;
        /// failing both, a new row is made and takes the facade id. The facade's Name is written
        /// first, but the NodeIdFrom and NodeIdTo setters replace it with a From/To label whenever
        /// they change an id. So a custom name survives only on a row that already had those node
        /// ids.
        /// </summary>
        public Edge(IStory story, Belnotro.Domain.Facade.EdgeFacade facade) {
            if (facade == null) {
                throw new ArgumentNullException("facade", "Edge Facade cannot be null");
            }

            _story = story;

            StoryDataSet.EdgeRow rm = null;

            if (facade.EdgeId > 0) {
                rm = StoryDataService.FindEdgeRow(facade.EdgeId);
            }

            if (rm == null) {
                rm = StoryDataService.FindEdgeRow(facade.NodeIdFrom, facade.NodeIdTo);
            }

            if (rm == null) {
                rm = StoryDataService.GetNewEdgeRow();
                if (facade.EdgeId > 0) {
                    rm.id = facade.EdgeId;
                }
            }

            _edgeRow = rm;

            this.Name = facade.Name;
            this.NodeIdFrom = facade.NodeIdFrom;
            this.NodeIdTo = facade.NodeIdTo;
            this.EdgeTypeId = (int)facade.EdgeType;

            this.CreateDate = facade.CreateDate;
            this.ModifyDate = facade.ModifyDate;

            StoryDataService.AddEdgeRow(rm);
            story.Connections.Add(this);

            //add attributes
            foreach (Belnotro.Domain.Facade.AttributeObjectLinkFacade alf in facade.AttributeObjectLinks) {
                //force the link to reference the edge
                alf.DomainItem = this;

                //update taking the record information and storing it in the domain AttributeObjectLink
                //- created as a result
                alf.Update(new AttributeObjectLink(Story, alf));
            }
        }

        /// <summary>
        /// Wraps an existing row as is: no lookup, no validation, and no registration in
        /// Connections.
        /// </summary>
        public Edge(IStory story, StoryDataSet.EdgeRow edgeRow) {
            _story = story;
            _edgeRow = edgeRow;
        }
        #endregion

        #region Propeties Data
        public int EdgeId {
            get {
                CheckDisposed();
                return _edgeRow.id;
            }
        }

        /// <summary>
        /// Both read and write trim the alias. Because the comparison ignores case, renaming "Foo"
        /// to "foo" leaves the stored text unchanged.
        /// </summary>
        public string Name {
            get {
                CheckDisposed();
                return _edgeRow.alias.Trim(); ;
            }
            private set {
                CheckDisposed();
                if (value == null) throw new ArgumentNullException("Name", "Name cannot be null");

                if (!(value.Trim().Equals(_edgeRow.alias, StringComparison.CurrentCultureIgnoreCase))) {
                    _edgeRow.alias = value.Trim();
                }
            }
        }

        /// <summary>
        /// The id must be positive and match an existing node row, or the setter throws. A change
        /// also resets Name; for example, moving from 3 to 7 with target 9 gives "From: 7 To: 9".
        /// </summary>
        public int NodeIdFrom {
            get {
                CheckDisposed();
                return _edgeRow.node_id;
            }
            set {
                CheckDisposed();
                if (value <= 0) throw new ArgumentOutOfRangeException("NodeIdFrom", "NodeId must point to an Existing Node.");

                if (_edgeRow.node_id != value) {
                    StoryDataSet.NodeRow rm = StoryDataService.FindNodeRow(value);
                    if (rm == null) {
                        throw new NodeNotFoundException();
                    }
                    _edgeRow.node_id = value;

                    this.Name = String.Format("From: {0} To: {1}", value, this.NodeIdTo);
                }
            }
        }

        /// <summary>
        /// A null target column reads as 0. Setting 0 or less clears both the target and the edge
        /// type. A positive id with no node row throws only when the dataset enforces constraints;
        /// otherwise it is stored anyway.
        /// </summary>
        public int NodeIdTo {
            get {
                CheckDisposed();
                if (_edgeRow.Isconnect_idNull()) {
                    return 0;
                } else {
                    return _edgeRow.connect_id;
                }
            }
            set {
                CheckDisposed();
                if (value <= 0 && !(_edgeRow.Isconnect_idNull())) {
                    _edgeRow.Setconnect_idNull();
                    _edgeRow.Setedge_type_idNull();
                }
                if (value > 0 && (_edgeRow.Isconnect_idNull() || _edgeRow.connect_id != value)) {
                    StoryDataSet.NodeRow rm = null;
                    rm = StoryDataService.FindNodeRow(value);
                    if ((rm == null) && (StoryDataService.CurrentStoryDataSet.EnforceConstraints == true))
                        throw new NodeNotFoundException();
                    _edgeRow.connect_id = value;

                    this.Name = String.Format("From: {0} To: {1}", this.NodeIdFrom, value);
                }
            }
        }

        /// <summary>
        /// A null type column reads as 0. The setter first clears the type when there is no target,
        /// then clears it for values of 0 or less. After that it writes only ids defined in
        /// EdgeType, so an undefined positive id leaves the column as it is.
        /// </summary>
        public int EdgeTypeId {
            get {
                CheckDisposed();
                if (!(_edgeRow.Isedge_type_idNull()))
                    return this._edgeRow.edge_type_id;
                return 0;
            }
            set {
                CheckDisposed();
                if (this.NodeIdTo <= 0) {
                    _edgeRow.Setedge_type_idNull();
                }

                if (value <= 0 && !(_edgeRow.Isedge_type_idNull())) {
                    _edgeRow.Setedge_type_idNull();
                }

                if (IsValidEdgeTypeId(value) && (_edgeRow.Isedge_type_idNull() || value != _edgeRow.edge_type_id)) {
                    _edgeRow.edge_type_id = value;
                }
            }
        }
        /// <summary>
        /// Resolves the node through the story's node collection on every call, returning null for
        /// a non-positive id or one not found.
        /// </summary>
        public INode NodeFrom {
            get {
                CheckDisposed();
                if (this.NodeIdFrom > 0) {
                    INode rm = Story.Nodes.FindById(this.NodeIdFrom);
                    if (rm != null) {
                        return rm;
                    }
                }
                return null;
            }
        }

        public INode NodeTo {
            get {
                CheckDisposed();
                if (this.NodeIdTo > 0) {
                    INode rm = Story.Nodes.FindById(this.NodeIdTo);
                    if (rm != null) {
                        return rm;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// A new list is built on every call, so callers such as Delete can remove links while
        /// iterating this snapshot.
        /// </summary>
        public ReadOnlyCollection<IAttributeObjectLink> AttributeObjectLinks {
            get {
                CheckDisposed();
                List<IAttributeObjectLink> _attributeObjectLinks = new List<IAttributeObjectLink>();
                _attributeObjectLinks.AddRange(AttributeObjectLinkManager.GetAttributeObjectLinksByDomainObject(this));
                return _attributeObjectLinks.AsReadOnly();
            }
        }

        private IStory Story {
            get {
                return _story;
            }
        }
        IStory IEdge.Story {
            get { return this.Story; }
        }
        #endregion

        #region Operations
        /// <summary>
        /// Links are deleted in order and the loop stops at the first failure. The edge is removed
        /// from Connections and its row deleted only when every link succeeded, and the edge is
        /// disposed only when the row deletion also succeeded. A constraint violation is printed
        /// and reported as false.
        /// </summary>
        public bool Delete() {
            CheckDisposed();

            try {
                bool works = true;

                foreach (IAttributeObjectLink alink in AttributeObjectLinks) {
                    works = alink.Delete();
                    if (!(works)) {
                        break;
                    }
                }

                if (works) {
                    Story.Connections.Remove(this);
                    works = StoryDataService.DeleteEdgeRow(_edgeRow);
                }

                if (works) { this.Dispose(); };

                return works;
            }
            catch (InvalidConstraintException e) {
                Belnotro.Utils.StringUtils.PrintStackTrace(e);
                return false;
            }
        }
        #endregion

        #region Basic Self Maintence Info
        /// <summary>
        /// The private setters write the column only when the value actually differs.
        /// </summary>
        public DateTime CreateDate {
            get {
                CheckDisposed();
                return _edgeRow.create_date;
            }
            private set { if (_edgeRow.create_date != value) _edgeRow.create_date = value; }
        }

        public DateTime ModifyDate {
            get {
                CheckDisposed();
                return _edgeRow.modify_date;
            }
            private set { if (_edgeRow.modify_date != value) _edgeRow.modify_date = value; }
        }
        #endregion

        #region Standard Object Overrides
        /// <summary>
        /// Shows the target node's text, or "(None)" when there is no target.
        /// </summary>
        public override string ToString() {
            CheckDisposed();

            if (NodeTo != null) {
                return NodeTo.ToString();
            } else {
                return "(None)";
            }
        }

        /// <summary>
        /// Two edges are equal when their ids match and their names match case-sensitively. An
        /// object with id 0 and a null name never matches. Hashing by id alone stays consistent,
        /// because equal edges share an id.
        /// </summary>
        public override bool Equals(object obj) {
            CheckDisposed();

            IEdge edg = obj as IEdge;
            if (edg != null) {
                if (edg.EdgeId == 0 && edg.Name == null) {
                    return false;
                }
                return (edg.EdgeId == this.EdgeId && edg.Name.Equals(this.Name));
            }
            return false;
        }

        public override int GetHashCode() {
            CheckDisposed();
            return EdgeId.GetHashCode();
        }
        #endregion

        #region Standard Operator Overrides
        public static bool operator ==(Edge a, Edge b) {
            if (Object.ReferenceEquals(a, b))
                return true;
            if ((object)a == null || (object)b == null)
                return false;
            return a.Equals(b);
        }
        public static bool operator !=(Edge a, Edge b) {
            return !(a == b);
        }
        #endregion

        #region IComparable Members
        /// <summary>
        /// Orders by the text "E name-id", so name decides first and ties are broken by the id
        /// compared as text: "E a-10" sorts before "E a-9". A null other counts as smaller, so
        /// nulls sort first.
        /// </summary>
        public int CompareTo(IEdge other) {
            CheckDisposed();

            if (other == null) {
                //fixed encountered bug with sorting of lists null values messed up sort
                return 1;
            }

            string mthis = String.Format("E {0}-{1}", this.Name, this.EdgeId);
            string mother = String.Format("E {0}-{1}", other.Name, other.EdgeId);

            return mthis.CompareTo(mother);
        }
        #endregion

        #region Right IDisposable
        // check for dispose
        private bool Disposed {
            get { lock (this) { return m_isDisposed; } }
        }
        // check for dispose
        private void CheckDisposed() {
            // lock is re-entrant, so reading Disposed inside this lock takes the same monitor
            // again without blocking.
            lock (this) {
                if (this.Disposed) {
                    throw new ObjectDisposedException("Edge", "Object is already disposed");
                }
            }
        }
        // right dispose pattern
        public void Dispose() {
            lock (this) {
                if (!m_isDisposed) {
                    Cleanup();

                    m_isDisposed = true;
                    GC.SuppressFinalize(this);
                }
            }
        }
        /// <summary>
        /// Runs once from Dispose, or from the finalizer when Dispose never ran. It drops the row
        /// and draw points and frees the GDI+ path.
        /// </summary>
        private void Cleanup() {
            _edgeRow = null;
            _drawPoints = null;
            if (_graphicsPath != null)
                _graphicsPath.Dispose();
        }
        // finalizer called by GC
        ~Edge() {
            Cleanup();
        }
        #endregion


        #region Selectors
        /// <summary>
        /// Accepts only positive values that appear among the EdgeType enum values, read as ints.
        /// </summary>
        private static bool IsValidEdgeTypeId(int edgeTypeId) {
            if (edgeTypeId > 0) {
                foreach (int eut in Enum.GetValues(typeof(EdgeType))) {
                    if (eut == edgeTypeId) {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion
        
        #region Intrinsic
        /// <summary>
        /// Every constructor sets this story; node lookups and the Connections collection go
        /// through it.
        /// </summary>
        private IStory _story;
        private bool m_isDisposed = false;
        #endregion
	}
}
