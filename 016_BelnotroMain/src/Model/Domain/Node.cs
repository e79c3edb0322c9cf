/*
 * Represents a story node that is both a persisted record and a shape drawn on the story map. The
 * data half wraps a NodeRow taken from StoryDataService and guards row access with CheckDisposed.
 * It works out parent, sibling and edge relations by scanning the owning IStory's Nodes and
 * Connections. The drawing half needs Setup to compute the page, inner, outer, text and hot-spot
 * rectangles first; Draw then turns those rectangles into GraphicsPath objects, paints the node,
 * and the paths feed GetSelectionType hit testing. DeleteNode reroutes edges, removes the row and
 * then disposes the node, after which the guarded members throw ObjectDisposedException.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Belnotro.Database;
using Belnotro.Domain.Management;
using Belnotro.Main.Service.Domain;
using Belnotro.Domain.Facade;
using Belnotro.Domain.Interfaces;
using Belnotro.Main.Management.Draw;
using System.Text;
using Belnotro.Utils;
using Belnotro.Main.Management.Domain;
using Belnotro.UIComponents.View.CustomControls.Draw;
using System.Drawing.Text;
using Belnotro.Main.Management.Edit;

namespace Belnotro.Main.Model.Domain
{
    /// <summary>
    /// Abstract base for node kinds. The code here branches on IMeasure, ISequence and Measure to
    /// decide how to paint, so subclasses supply Name, Description, dates and Delete while
    /// inheriting persistence and rendering.
    /// </summary>
    [Serializable]
    public abstract class Node : INode, ITimeStamp, IDrawableNode, IDrawable, IObject2D, IComparable<INode>, IDisposable, INotifyPropertyChanged
    {
        #region FIELDS
        /// <summary>
        /// Backing database row. The id, type, parent, display order and dates live here rather
        /// than in fields. ReleaseManagedResources sets it to null.
        /// </summary>
        [NonSerialized]
        private Belnotro.Database.StoryDataSet.NodeRow m_nodeRow;
        [NonSerialized]
        private IStory m_story;
        /// <summary>
        /// Map position kept only in memory; nothing here writes it to m_nodeRow.
        /// </summary>
        private Point m_location;
        /// <summary>
        /// Backing delegate for PropertyChanged; it is read and written only under
        /// m_propertyChangedLock.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler m_propertyChanged;
        /// <summary>
        /// Private monitor object for the event accessors and OnPropertyChanged, so event locking
        /// does not contend with the lock(this) used by the dispose checks.
        /// </summary>
        private readonly object m_propertyChangedLock = new object[0];
        private bool m_isDisposed;
        #endregion
        #region CONSTRUCTOR
        private Node() { }
        /// <summary>
        /// Constructor
        /// Constructor designed to handle creation of node from database based on facade
        /// </summary>
        /// <param name="facade">Facade to pull data from</param>
        /// <exception cref="ArgumentNullException">If the facade is empty</exception>
        protected Node(IStory story, Belnotro.Domain.Facade.NodeFacade facade)
        {
            // Loads or creates the row described by the facade, then applies the facade's values
            // through the validating properties.
            if (facade == null)
                throw new ArgumentNullException("facade", "Node Facade cannot be null");
            m_story = story;
            StoryDataSet.NodeRow nodeRow = null;
            // A positive id means the facade refers to an existing node; zero or a negative id
            // always gets a fresh row.
            if (facade.NodeId > 0)
                nodeRow = StoryDataService.FindNodeRow(facade.NodeId);
            // When an id is given but no row exists, a new row is created and forced to that id,
            // so the node keeps the facade's identity.
            if (nodeRow == null)
            {
                nodeRow = StoryDataService.GetNewNodeRow();
                if (facade.NodeId > 0)
                    nodeRow.id = facade.NodeId;
            }
            m_nodeRow = nodeRow;
            // These go through the properties so their checks run: NodeTypeId rejects zero,
            // ParentId throws NotValidParentException unless the id names a Sequence row, and
            // DisplayOrder raises values below 1 and throws above 255.
            NodeTypeId = (int)facade.NodeType;
            ParentId = facade.ParentId;
            this.Location = facade.Location;
            DisplayOrder = facade.DisplayOrder;
            //DB
            StoryDataService.AddNodeRow(nodeRow);
        }
        /// <summary>
        /// Constructor
        /// Creates an empty node using the StoryDataService
        /// </summary>
        /// <param name="nodeType">This parameter tells the constructor which type we are constructing</param>
        protected Node(IStory story, NodeType nodeType)
        {
            // NodeType.None is refused. Any other type gets a blank row with only node_type_id
            // set, so parent, order and dates keep the row's defaults.
            if (nodeType == NodeType.None)
                throw new ArgumentOutOfRangeException("nodeType", nodeType, "Node Type cannot be none.");
            m_story = story;
            StoryDataSet.NodeRow nodeRow = StoryDataService.GetNewNodeRow();
            nodeRow.node_type_id = (int)nodeType;
            //DB
            StoryDataService.AddNodeRow(nodeRow);
            m_nodeRow = nodeRow;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="story">The storyData...</param>
        /// <param name="nodeRow">Row to represent type</param>
        /// <param name="nodeType">This parameter gives the constructor the type it is working on</param>
        /// <exception cref="ArgumentNullException">Firt Parameter Row is Null</exception>
        /// <exception cref="ArgumentOutOfRangeException">If node type is none</exception>
        protected Node(IStory story, StoryDataSet.NodeRow nodeRow, NodeType nodeType)
        {
            // Wraps a row that already exists. Unlike the other constructors it does not call
            // AddNodeRow, and it overwrites node_type_id only when the row disagrees with
            // nodeType.
            if (nodeRow == null) throw new ArgumentNullException("nodeRow");
            if (nodeType == NodeType.None)
                throw new ArgumentOutOfRangeException("nodeType", nodeType, "Node Type cannot be none.");
            m_story = story;
            m_nodeRow = nodeRow;
            if (m_nodeRow.node_type_id != (int)nodeType)
                m_nodeRow.node_type_id = (int)nodeType;
        }
        #endregion

        #region PROPERTIES

        /// <summary>
        /// This will grant access to reference the node's record set for internal use only
        /// </summary>
        protected Belnotro.Database.StoryDataSet.NodeRow NodeRow
        {
            get
            {
                CheckDisposed();
                return m_nodeRow;
            }
        }

        #endregion
        #region EVENTS

        /// <summary>
        /// The interface event forwards to the protected event, so outside subscribers also go
        /// through the locked accessors.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                PropertyChanged += value;
            }
            remove
            {
                PropertyChanged -= value;
            }
        }

        /// <summary>
        /// Subscribing and unsubscribing take m_propertyChangedLock, the same lock
        /// OnPropertyChanged uses to read the delegate.
        /// </summary>
        protected event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                lock (m_propertyChangedLock)
                {
                    m_propertyChanged += value;
                }
            }
            remove
            {
                lock (m_propertyChangedLock)
                {
                    m_propertyChanged -= value;
                }
            }
        }

        /* Of the two implementations for the event propertyChanged, the one without lock statements is the one 
        * Visual Studio generates. The duplication of implementation is necessary to remove the race condition 
        * and should not be removed. */
        private event PropertyChangedEventHandler propertyChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_propertyChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_propertyChanged -= value;
            }
        }
        /// <summary>
        /// Copies the delegate under the lock and invokes the copy outside it. A handler that
        /// subscribes or unsubscribes during the callback therefore cannot block on the lock. A
        /// concurrent removal also cannot clear the delegate between the null check and the call.
        /// </summary>
        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler handler;
            lock (m_propertyChangedLock)
            {
                handler = m_propertyChanged;
            }
            if (handler != null)
            {
                // A null argument becomes an empty property name, which by the
                // INotifyPropertyChanged convention tells listeners that every property may have
                // changed; ReDraw relies on this.
                if (e == null) e = new PropertyChangedEventArgs(string.Empty);
                handler(this, e);
            }
        }
        #endregion

        #region PUBLIC PROPERTIES

        public int NodeId
        {
            get
            {
                CheckDisposed();
                return m_nodeRow.id;
            }
        }

        public int NodeTypeId
        {
            get
            {
                CheckDisposed();
                return m_nodeRow.node_type_id;
            }
            protected set
            {
                CheckDisposed();
                // Zero is refused as a type id, and the row is written only when the value
                // actually differs.
                if (value == 0)
                    throw new ArgumentOutOfRangeException("value", value, "NodeTypeId cannot be Zero.");
                if (m_nodeRow.node_type_id != value)
                    m_nodeRow.node_type_id = value;
            }
        }

        public int ParentId
        {
            get
            {
                CheckDisposed();
                // A null parent_id column is reported as 0, so 0 means "no parent" throughout this
                // class.
                if (m_nodeRow.Isparent_idNull()) return 0;
                return m_nodeRow.parent_id;
            }
            set
            {
                CheckDisposed();
                // Setting 0 clears the column to null rather than storing zero.
                if (value == 0)
                {
                    m_nodeRow.Setparent_idNull();
                    return;
                }
                // The lookup runs only when the parent actually changes. For example, assigning 12
                // looks up row 12 and accepts it only if its node_type_id is Sequence; otherwise
                // NotValidParentException is thrown and parent_id is left unchanged.
                if (m_nodeRow.Isparent_idNull() || m_nodeRow.parent_id != value)
                {
                    /* Code for testing passes random integers to this method and throws exceptions where they are not handled
                     * Create a facade and use it in those cases to avoid this.
                     * throw exception if value doesn't exist in parentRow*/
                    StoryDataSet.NodeRow dr = StoryDataService.FindNodeRow(value);
                    if (dr == null || dr.node_type_id != (int)NodeType.Sequence) throw new NotValidParentException();
                    m_nodeRow.parent_id = value;
                }
            }
        }

        public bool IsRoot
        {
            get
            {
                CheckDisposed();
                // Root status comes from the edge graph in Story.Connections, not from ParentId. A
                // node inside a parent sequence with no incoming edge still counts as root.
                return (EdgeTo == null);
            }
        }

        public Point Location
        {
            get
            {
                CheckDisposed();
                return m_location;
            }
            set
            {
                CheckDisposed();
                if (m_location.X != value.X)
                { m_location.X = value.X; }
                if (m_location.Y != value.Y)
                { m_location.Y = value.Y; }
            }
        }
        
        public int DisplayOrder
        {
            get
            {
                CheckDisposed();
                return m_nodeRow.display_order;
            }
            set
            {
                CheckDisposed();
                // Values below 1 become 1 and values above 255 throw, because the column holds a
                // Byte. For example, 0 or -5 stores 1, and 256 throws ArgumentOutOfRangeException.
                if (value < 1) value = 1;
                else if (value > Byte.MaxValue)
                    throw new ArgumentOutOfRangeException("Display Order cannot exceed 255");
                if (m_nodeRow.display_order != value)
                    m_nodeRow.display_order = (Byte)value;
            }
        }
        /// <summary>
        /// Get the Parent Node
        /// </summary>
        public ISequence Parent
        {
            get
            {
                // Resolves ParentId through Story.Nodes on every read. It returns null when there
                // is no parent or the node found is not an ISequence.
                if (ParentId > 0)
                {
                    ISequence parent = Story.Nodes.FindById(ParentId) as ISequence;
                    if (parent != null) return parent;
                }
                return null;
            }
        }
        
        public ReadOnlyCollection<IEdge> EdgesFrom
        {
            get
            {
                CheckDisposed();
                // Builds a new list on every call by scanning all connections. Callers get a
                // snapshot that does not change when edges are re-pointed or deleted while they
                // iterate it.
                return (new List<IEdge>(Story.Connections.Where(v => v.NodeIdFrom == this.NodeId))).AsReadOnly();
            }
        }

        public IEdge EdgeTo
        {
            get
            {
                CheckDisposed();
                // Returns the first incoming edge found, and the code here treats it as the only
                // one; null marks a root.
                return Story.Connections.FirstOrDefault(v => v.NodeIdTo == this.NodeId);
            }
        }

        /// <summary>
        /// This method gets the attributes linked to this Node
        /// </summary>
        public ReadOnlyCollection<IAttributeObjectLink> AttributeObjectLinks
        {
            get
            {
                CheckDisposed();
                // Copies the manager's result into a fresh list, so the read-only view does not
                // follow later changes.
                List<IAttributeObjectLink> o = new List<IAttributeObjectLink>();
                o.AddRange(Belnotro.Domain.Management.AttributeObjectLinkManager.GetAttributeObjectLinksByDomainObject(this));
                return o.AsReadOnly();
            }
        }

        #endregion
        #region PUBLIC METHODS

        public abstract string Name { get; set; }
        public abstract string Description { get; set; }
        public abstract bool Delete();
        public abstract DateTime CreateDate { get; protected set; }
        public abstract DateTime ModifyDate { get; protected set; }
        protected abstract void AddDefaultAttributes();
        /// <summary>
        /// This method is the base implementation for deleting a all types of nodes.
        /// This method is inhermently flawed and has to be called last by derived objects.
        /// Inherited objects should call this after removing all disenginuous edges and attributes from the overall object graph.
        /// 
        /// Node specific data, must be called before this call.
        /// </summary>
        protected bool DeleteNode()
        {
            // Edges are rerouted or removed first, then the row is deleted, and the node is
            // disposed only after both succeed. Any false result stops the chain and leaves the
            // node undisposed.
            CheckDisposed();
            try
            {
                bool isTrue = true;
                isTrue = reconfigureEdgesForDeletion();
                if (isTrue)
                    isTrue = StoryDataService.DeleteNodeRow(m_nodeRow);
                if (isTrue)
                    Dispose();
                return isTrue;
            }
            catch (InvalidConstraintException ex)
            {
                // A constraint violation from the data set is printed and reported as false
                // instead of propagating.
                StringUtils.PrintStackTrace(ex);
                return false;
            }
        }
        /// <summary>
        /// A node without an incoming edge is no one's sibling: HasCommonParentNode is false for
        /// it.
        /// </summary>
        protected bool IsSibling(INode node)
        {
            // Two nodes are siblings only when ParentId matches, the ids differ and both incoming
            // edges start at the same node. For example, nodes 5 and 6 in parent 2, both reached
            // from node 4, are siblings, while node 5 compared with itself is not.
            if (node == null)
                throw new ArgumentNullException("node");
            bool d2 = this.ParentId == node.ParentId;
            bool d3 = this.NodeId != node.NodeId;
            bool d4 = this.HasCommonParentNode(node);
            if (d2 && d3)
                return d4;
            return false;
        }

        bool INode.IsSibling(INode node)
        {
            return IsSibling(node);
        }
        
        protected ReadOnlyCollection<INode> Siblings
        {
            get
            {
                // For each node that has an edge into this one, collects the distinct targets of
                // that node's outgoing edges, leaving out this node itself.
                List<INode> list = new List<INode>();
                foreach (var p in GetParent(this))
                {
                    ReadOnlyCollection<IEdge> c2 = p.EdgesFrom;
                    List<INode> nodes = new List<INode>(c2.Count);
                    foreach (var item in c2)
                    {
                        INode node2 = item.NodeTo;
                        // Contains uses Node.Equals, so duplicates are removed by NodeId within
                        // one parent's edges. A node reached from two parents is added once for
                        // each.
                        if (nodes.Contains(node2) == false)
                            nodes.Add(node2);
                    }
                    // n is typed INode, so != here compares references rather than calling Node's
                    // id-based operator.
                    foreach (INode n in nodes)
                        if (n != this)
                            list.Add(n);
                }
                return list.AsReadOnly();
            }
        }
        
        ReadOnlyCollection<INode> INode.Siblings
        {
            get { return this.Siblings; }
        }
        
        protected bool HasSiblings
        {
            // Builds the full sibling list just to count it.
            get { return (this.Siblings.Count > 0); }
        }
        
        bool INode.HasSiblings
        {
            get { return this.HasSiblings; }
        }
        
        /// <summary>
        /// The NodeFrom values are compared as INode, so == is reference equality here, not Node's
        /// id-based operator. A node without an incoming edge has no parent node to share.
        /// </summary>
        protected bool HasCommonParentNode(INode node)
        {
            if (node == null)
                throw new System.ArgumentNullException("node");
            if (this.EdgeTo == null || node.EdgeTo == null)
                return false;
            return (this.EdgeTo.NodeFrom == node.EdgeTo.NodeFrom);
        }
        
        bool INode.HasCommonParentNode(INode node)
        {
            return HasCommonParentNode(node);
        }
        
        protected IStory Story
        {
            get { return m_story; }
        }
        
        IStory INode.Story
        {
            get { return Story; }
        }

        /// <summary>
        /// The date on which the current node was created.
        /// </summary>
        protected DateTime NodeCreateDate
        {
            get
            {
                CheckDisposed();
                return m_nodeRow.create_date;
            }
            set
            {
                CheckDisposed();
                if (m_nodeRow.create_date != value)
                    m_nodeRow.create_date = value;
            }
        }

        /// <summary>
        /// The date and time on with the current node was modified.
        /// </summary>
        protected DateTime NodeModifyDate
        {
            get
            {
                CheckDisposed();
                return m_nodeRow.modify_date;
            }
            set
            {
                CheckDisposed();
                if (m_nodeRow.modify_date != value)
                    m_nodeRow.modify_date = value;
            }
        }

        // Overrides/Overloads

        public override bool Equals(object obj)
        {
            // Equality is by NodeId against any INode, not only Node. After disposal, Equals and
            // GetHashCode throw ObjectDisposedException, so a disposed node cannot be looked up in
            // a hashed collection.
            CheckDisposed();
            INode node = obj as INode;
            if (node != null)
            {
                if (ReferenceEquals(this, node)) return true;
                return ((node.NodeId == this.NodeId));
            }
            return false;
        }
        public override int GetHashCode()
        {
            CheckDisposed();
            return NodeId.GetHashCode();
        }
        public override string ToString()
        {
            CheckDisposed();
            // Returns Name, which derived classes supply, and throws once disposed.
            return this.Name;
        }
        public static bool operator ==(Node a, Node b)
        {
            // The reference check handles both-null and same-instance; a single null is unequal;
            // otherwise Equals compares NodeId.
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }
            return a.Equals(b);
        }
        public static bool operator !=(Node a, Node b)
        {
            return !(a == b);
        }

        // IComparable Method
        public int CompareTo(INode other)
        {
            CheckDisposed();
            // A null other sorts before this node; otherwise the order follows NodeId, so node 3
            // compared with node 7 gives a negative result.
            if (other == null)
            {
                return 1;
            }
            return this.NodeId.CompareTo(other.NodeId);
        }

        // IDisposable Methods
        /// <summary>
        /// Checks if the API is disposed and throws exception if it is so all public methods can check it.
        /// </summary>
        protected void CheckDisposed()
        {
            // lock(this) matches the lock in Dispose(bool), so the check cannot interleave with a
            // disposal that is half done.
            lock (this)
            {
                if (Disposed)
                    throw new ObjectDisposedException("Node", "Object is already disposed");
            }
        }
        /// <summary>
        /// This method performs a synchronized/safe boolean comparison against whether the node is disposed or not.
        /// </summary>
        protected bool Disposed
        {
            get
            {
                bool isTrue;
                lock (this)
                {
                    isTrue = m_isDisposed;
                }
                return isTrue;
            }
        }
        /// <summary>
        /// This method performs a synchronized/safe disposal against the node.
        /// This process removes any allocated resources and any associated .Net events.
        /// </summary>
        /// <param name="disposing">Tells the behavior whether a call to GC.SuppressFinalize is needed or if its already called by garbage collection</param>
        protected void Dispose(bool disposing)
        {
            lock (this)
            {
                // The flag makes disposal run once; a second Dispose, or the finalizer after
                // Dispose, does nothing.
                if (!m_isDisposed)
                {
                    ReleaseUnmanagedResources();
                    // Managed resources are released only on an explicit Dispose. From the
                    // finalizer (disposing false), only ReleaseUnmanagedResources runs.
                    if (disposing)
                    {
                        ReleaseManagedResources();
                        GC.SuppressFinalize(this);
                    }
                    m_isDisposed = true;
                }
            }
        }
        /// <summary>
        /// This method performs a synchronized/safe disposal against the node.
        /// This process removes any allocated resources and any associated .Net events.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// This method should handle wiping out any unmanaged resources, such as a System.IntPtr.
        /// This will be called before ReleaseManagedResources in the dispose method.
        /// </summary>
        protected virtual void ReleaseUnmanagedResources()
        {
        }
        /// <summary>
        /// This method should handle wiping out any managed resources, such as a System.IOFileStream.
        /// This is a hint to the object that a call for disposal is NOT being handled by the system.
        /// This will be called after ReleaseUnmanagedResources in the dispose method.
        /// </summary>
        protected virtual void ReleaseManagedResources()
        {
            // Clearing the row drops the node's link to the data set; CheckDisposed stops later
            // row access before it reaches the null field.
            m_nodeRow = null;
            _drawFlags = null;
            // Each GDI+ object created by Draw, the chapter painters, View or setText is disposed
            // if it exists.
            if (_graphicsPathChapterTarget != null)
                _graphicsPathChapterTarget.Dispose();
            if (_graphicsPathHotSpotAdd != null)
                _graphicsPathHotSpotAdd.Dispose();
            if (_graphicsPathHotSpotBranchDown != null)
                _graphicsPathHotSpotBranchDown.Dispose();
            if (_graphicsPathHotSpotBranchUp != null)
                _graphicsPathHotSpotBranchUp.Dispose();
            if (_graphicsPathHotSpotInsert != null)
                _graphicsPathHotSpotInsert.Dispose();
            if (_graphicsPathInner != null)
                _graphicsPathInner.Dispose();
            if (_graphicsPathOuter != null)
                _graphicsPathOuter.Dispose();
            if (_graphicsPathPage != null)
                _graphicsPathPage.Dispose();
            if (_scaledView != null)
                _scaledView.Dispose();
            if (_view != null)
                _view.Dispose();
            if (_stringFormat != null)
                _stringFormat.Dispose();
        }
        /// <summary>
        /// The finalizer passes false, so only unmanaged cleanup runs.
        /// </summary>
        ~Node() { this.Dispose(false); }
        /// <summary>
        /// This method sets the attribute  object links
        /// </summary>
        protected void SetAttributeObjectLinks(NodeFacade facade)
        {
            //set attribute object links        
            bool exists = false;//take care of removing existing attsobjlinks if new facade doesn't have them
            // First pass deletes every current link whose id is absent from the facade. For
            // example, current ids {1, 2} against facade ids {2, 3} deletes link 1.
            foreach (IAttributeObjectLink a in this.AttributeObjectLinks)
            {
                foreach (AttributeObjectLinkFacade f in facade.AttributeObjectLinks)
                {
                    if (a.AttributeObjectLinkId == f.AttributeObjectLinkId)//if ids match it already exists
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)//if ids never match delete it from the  links
                    a.Delete();
                // Reset on each outer iteration, so one match does not carry over to the next
                // existing link.
                exists = false;
            }
            // Second pass points every facade entry at this node and builds an AttributeObjectLink
            // from it, including entries that matched above, then calls Update with the new link.
            foreach (AttributeObjectLinkFacade f in facade.AttributeObjectLinks)
            {
                f.DomainItem = this;
                IAttributeObjectLink link = new AttributeObjectLink(Story, f);
                f.Update(link);
            }
        }

        private static List<INode> GetParent(INode child)
        {
            // Returns an empty list for a null or root child. Otherwise it searches from the path
            // start of the child's parent sequence for every node with an edge into the child.
            if (child == null) return new List<INode>();

            var node = child.Story.Nodes.GetPathStart(child.ParentId);

            if(child.IsRoot) return new List<INode>();

            var parents = new List<INode>();
            var traversed = new List<INode>();
            // The traversed list is shared across the recursion, so a cycle in the edge graph ends
            // the search instead of recursing without end.
            getParent(child.Story.Nodes.GetPathStart(child.ParentId), child, parents, traversed);
            return parents;
        }
        private static void getParent(INode root, INode child, List<INode> parents, List<INode> traversedNodes)
        {
            // Visited nodes are skipped before the null test; List.Contains accepts null, so a
            // null root simply falls through to the next check.
            if (traversedNodes.Contains(root)) return;
            if (root == null) return;
            traversedNodes.Add(root);
            INode to;
            foreach (var item in root.EdgesFrom)
            {
                to = item.NodeTo;
                
                // Equals compares NodeId, so another INode instance with the child's id also
                // counts; each parent is recorded once.
                if (to != null && to.Equals(child))
                    if(!parents.Contains(root))
                        parents.Add(root);
                // Recursion continues through every target, including the child, so parents
                // further along the path are also found.
                getParent(to, child, parents, traversedNodes);
            }
        }
        #endregion

        /// <summary>
        /// If the node has an incoming edge, that edge is deleted. Each outgoing edge is then
        /// re-pointed to start at the former upstream node, and its target is inserted at
        /// consecutive display orders starting from this node's own order. A root instead has all
        /// its outgoing edges deleted.
        /// </summary>
        private bool reconfigureEdgesForDeletion()
        {
            bool isTrue = true;
            int order = this.DisplayOrder;
            int id = 0;
            if (this.EdgeTo != null)
            {
                id = EdgeTo.NodeIdFrom;
                // id keeps the upstream node, so outgoing edges can be reattached after this edge
                // is gone.
                isTrue = EdgeTo.Delete();
            }
            if (isTrue)
            {
                foreach (IEdge edge in this.EdgesFrom)
                {
                    // For example, deleting node 5 (order 3) in the chain 4 -> 5 -> {6, 7} leaves
                    // 4 -> 6 at order 3 and 4 -> 7 at order 4.
                    if (id > 0)
                    {
                        edge.NodeIdFrom = id;
                        NodeEdgeSetManager.InsertAtDisplayOrder(edge.NodeTo, order);
                        order++;
                    }
                    else
                        isTrue = edge.Delete();

                    // The first failed edge deletion stops the loop and is returned, leaving later
                    // edges untouched.
                    if (isTrue == false)
                        break;
                }
            }
            return isTrue;
        }

        #region NEW STUFF
        public float GridX { get; set; }
        public float GridY { get; set; }
        public SizeF GridSize { get; set; }
        public float GridOffset { get; set; }
        private bool _isDragging;
        public bool IsDragging { get { return _isDragging; } set { _isDragging = value; } }
        private bool _isBeingDraggedOver;
        public bool IsBeginDraggedOver { get { return _isBeingDraggedOver; } set { _isBeingDraggedOver = value; } }

        public void ReDraw()
        {
            // Passes null, which OnPropertyChanged turns into an empty name meaning all
            // properties.
            OnPropertyChanged(null);
        }

        [NonSerialized]
        private GraphicsPath _graphicsPathPage;
        private RectangleF _rectanglePage;

        [NonSerialized]
        private GraphicsPath _graphicsPathInner;
        private RectangleF _rectangleInner;

        [NonSerialized]
        private GraphicsPath _graphicsPathOuter;
        private RectangleF _rectangleOuter;

        private RectangleF _rectangleText;

        [NonSerialized]
        private GraphicsPath _graphicsPathChapterTarget;
        [NonSerialized]
        private GraphicsPath _graphicsPathHotSpotInsert;
        [NonSerialized]
        private GraphicsPath _graphicsPathHotSpotAdd;
        [NonSerialized]
        private GraphicsPath _graphicsPathHotSpotBranchUp;
        [NonSerialized]
        private GraphicsPath _graphicsPathHotSpotBranchDown;

        private RectangleF _rectangleHotSpotInsert;
        private RectangleF _rectangleHotSpotAdd;
        private RectangleF _rectangleHotSpotBranchUp;
        private RectangleF _rectangleHotSpotBranchDown;

        private bool _useDefaultSize = false;
        /// <summary>
        /// Each size getter reads the default page metrics when Setup was called with
        /// useDefaultSize, and the current metrics otherwise.
        /// </summary>
        private float nodeIconWidth
        {
            get
            {
                if (_useDefaultSize)
                    return AIGraphDrawAssistant.Page.DefaultPageWidth;

                return AIGraphDrawAssistant.Page.PageWidth;
            }
        }
        private float nodeIconHeight
        {
            get
            {
                if (_useDefaultSize)
                    return AIGraphDrawAssistant.Page.DefaultPageHeight;

                return AIGraphDrawAssistant.Page.PageHeight;
            }
        }
        /// <summary>
        /// Inner size is the page plus a margin on each side; a page 100 wide with margin 10 gives
        /// 120.
        /// </summary>
        private float nodeInnerWidth
        {
            get
            {
                if (_useDefaultSize)
                    return AIGraphDrawAssistant.Page.DefaultPageWidth + (AIGraphDrawAssistant.Page.MarginDefault * 2);

                return AIGraphDrawAssistant.Page.PageWidth + (AIGraphDrawAssistant.Page.Margin * 2);
            }
        }
        private float nodeInnerHeight
        {
            get
            {
                if (_useDefaultSize)
                    return AIGraphDrawAssistant.Page.DefaultPageHeight + (AIGraphDrawAssistant.Page.MarginDefault * 2);

                return AIGraphDrawAssistant.Page.PageHeight + (AIGraphDrawAssistant.Page.Margin * 2);
            }
        }
        /// <summary>
        /// Outer width matches the inner width. Only the outer height differs, adding connection
        /// spacing below the page instead of two margins.
        /// </summary>
        private float nodeOuterWidth
        {
            get
            {
                if (_useDefaultSize)
                    return AIGraphDrawAssistant.Page.DefaultPageWidth + (AIGraphDrawAssistant.Page.MarginDefault * 2);

                return AIGraphDrawAssistant.Page.PageWidth + (AIGraphDrawAssistant.Page.Margin * 2);
            }
        }
        private float nodeOuterHeight
        {
            get
            {
                if (_useDefaultSize)
                    return AIGraphDrawAssistant.Page.DefaultPageHeight + (AIGraphDrawAssistant.Connection.DefaultSpacing);

                return AIGraphDrawAssistant.Page.PageHeight + (AIGraphDrawAssistant.Connection.TotalSpacing);
            }
        }
        private Font nodeFont
        {
            get { return AIGraphDrawAssistant.Font.TextFont; }
        }
        private float nodeMargin
        {
            get
            {
                if (_useDefaultSize)
                    return AIGraphDrawAssistant.Page.MarginDefault;

                return AIGraphDrawAssistant.Page.Margin;
            }
        }
        /// <summary>
        /// Total thickness of the three border rings (non-selected, spacer, editing) drawn around a
        /// page. setText and Setup use it to place the text below the rings.
        /// </summary>
        private float nodeBorderWidth
        {
            get
            {
                var r = 0F;
                if (_useDefaultSize)
                {
                    r = AIGraphDrawAssistant.Page.DefaultNonSelectedPenWidth;
                    r += AIGraphDrawAssistant.Page.SpacerPen.Width;
                    r += AIGraphDrawAssistant.Page.DefaultEditingPenWidth;
                }
                else
                {
                    r = AIGraphDrawAssistant.Page.NonSelectedPenWidth;
                    r += AIGraphDrawAssistant.Page.SpacerPen.Width;
                    r += AIGraphDrawAssistant.Page.EditingPenWidth;
                }        
                return r;
            }
        }

        /// <summary>
        /// Flags from the last Draw call, kept until disposal.
        /// </summary>
        private object[] _drawFlags;
        /// <summary>
        /// Setup must run first, because the paths are built from the rectangles it computes;
        /// before Setup they are empty and hit testing finds nothing. Every call replaces the paths
        /// with new objects.
        /// </summary>
        public void Draw(Graphics g, object[] flags)
        {
            _drawFlags = flags;

            _graphicsPathOuter = new GraphicsPath();
            _graphicsPathInner = new GraphicsPath();
            _graphicsPathPage = new GraphicsPath();
            _graphicsPathOuter.AddRectangle(_rectangleOuter);
            _graphicsPathInner.AddRectangle(_rectangleInner);
            _graphicsPathPage.AddRectangle(_rectanglePage);

            _graphicsPathHotSpotInsert = new GraphicsPath();
            _graphicsPathHotSpotAdd = new GraphicsPath();
            _graphicsPathHotSpotInsert.AddRectangle(_rectangleHotSpotInsert);
            _graphicsPathHotSpotAdd.AddRectangle(_rectangleHotSpotAdd);

            // Branch hot spots exist only when the node has outgoing edges. Otherwise any earlier
            // branch paths are disposed and cleared, so GetSelectionType skips them.
            if (this.EdgesFrom.Count > 0)
            {
                _graphicsPathHotSpotBranchUp = new GraphicsPath();
                _graphicsPathHotSpotBranchDown = new GraphicsPath();
                _graphicsPathHotSpotBranchUp.AddRectangle(_rectangleHotSpotBranchUp);
                _graphicsPathHotSpotBranchDown.AddRectangle(_rectangleHotSpotBranchDown);
            }
            else
            {
                if (_graphicsPathHotSpotBranchUp != null)
                    _graphicsPathHotSpotBranchUp.Dispose();
                if (_graphicsPathHotSpotBranchDown != null)
                    _graphicsPathHotSpotBranchDown.Dispose();
                _graphicsPathHotSpotBranchUp = null;
                _graphicsPathHotSpotBranchDown = null;
            }

            bool isEditing = false, isSelected = false;
            FocusedArea focusedArea = FocusedArea.Other;
            // flags[0] is selected, flags[1] is editing and flags[2] is a FocusedArea. Missing or
            // null entries keep false, false and Other.
            if (_drawFlags != null)
            {
                if (_drawFlags.Length >= 1 && _drawFlags[0] != null)
                    isSelected = (bool)_drawFlags[0];
                if (_drawFlags.Length >= 2 && _drawFlags[1] != null)
                    isEditing = (bool)_drawFlags[1];
                if (_drawFlags.Length >= 3 && _drawFlags[2] != null)
                    focusedArea = (FocusedArea)_drawFlags[2];
            }
            Pen borderPen = AIGraphDrawAssistant.Page.DefaultNodePen;

            ImageAttributes imageAttr = AIGraphDrawAssistant.Edit.DefaultImageAttributes;

            // Everything except an expanded sequence fills its outer area. A nested node uses the
            // parent sequence's OuterFillColor, so it matches the expanded chapter behind it.
            if (!(this is ISequence) || !(this as ISequence).IsExpanded)
            {
                SolidBrush brush = new SolidBrush(AIGraphDrawAssistant.Graph.GraphFillColor);
                if (this.Parent != null)
                    brush.Color = ((IDrawableNode)this.Parent).OuterFillColor;
                g.FillRectangle(brush, _rectangleOuter);             
            }

            // The hot spot is painted after the background fill and before the icon, so the icon
            // covers any part of it that overlaps the page.
            drawHotSpot(g);

            if (this is IMeasure)
            {
                // Clipboard state picks the border brush: copied, cut (which also switches to the
                // cut image attributes), or normal.
                if (ClipboardManager.Contains(this.NodeId) && !ClipboardManager.WasSelectionCut)
                    borderPen.Brush = AIGraphDrawAssistant.Edit.Copy;
                else if (ClipboardManager.Contains(this.NodeId) && ClipboardManager.WasSelectionCut)
                {
                    borderPen.Brush = AIGraphDrawAssistant.Edit.Cut;
                    imageAttr = AIGraphDrawAssistant.Edit.CutImageAttributes;
                }
                else
                    borderPen.Brush = AIGraphDrawAssistant.Page.NonSelectedBrush;
                // The icon is skipped while something is dragged over this node's icon hot spot,
                // leaving the hot-spot highlight visible.
                if (!this._isBeingDraggedOver || HotSpot != HotSpot.Icon)
                {
                    try
                    {
                        drawIcon(g, imageAttr);//imageAttr to draw cut state if present
                    }
                    catch (Exception e)
                    {
                        // Icon failures are written to the console, so one bad image does not
                        // abort the rest of the draw.
                        Console.WriteLine(StringUtils.AssembleException(e));
                    }
                }
            }
            else if (this is ISequence)
            {
                Pen chapterBorderPen = AIGraphDrawAssistant.Chapter.CollapsedBorderPen;
                Pen paperClipPen = AIGraphDrawAssistant.Chapter.PaperClipPen;
                Brush interiorFill = AIGraphDrawAssistant.Chapter.CollapsedInteriorBrush;

                // Sequences show clipboard state the same way, swapping to the cut interior brush
                // when the selection was cut.
                if (ClipboardManager.Contains(this.NodeId) && !ClipboardManager.WasSelectionCut)
                    borderPen.Brush = AIGraphDrawAssistant.Edit.Copy;
                else if (ClipboardManager.Contains(this.NodeId) && ClipboardManager.WasSelectionCut)
                {
                    borderPen.Brush = AIGraphDrawAssistant.Edit.Cut;
                    interiorFill = AIGraphDrawAssistant.Chapter.CollapsedInteriorCutBrush;
                }

                if ((this as ISequence).IsExpanded)
                {
                    drawChapterExpanded(g, chapterBorderPen, interiorFill, isEditing, isSelected, focusedArea);
                }
                else
                {
                    drawChapterCollapsed(g, chapterBorderPen, paperClipPen, interiorFill);
                }
            }

            _graphicsPathOuter.CloseAllFigures();

            // Rings stack outward from the page edge. After the non-selected ring is drawn, r
            // grows by half of each pen's width before and after drawing the next ring. For
            // example, with widths 2, 4 and 2, r grows by 1, then 2, the spacer is drawn, then 2,
            // then 1 before the editing ring.
            if (this is IMeasure)
            {
                Pen p;
                RectangleF r = new RectangleF(_rectanglePage.Location, _rectanglePage.Size);
                float deflate = 0;
                p = AIGraphDrawAssistant.Page.NonSelectedPen;
                drawBorder(g, r, p);

                deflate = p.Width / 2;
                r.Inflate(deflate, deflate);

                // The spacer ring appears only when selected or editing. For the outermost ring,
                // editing takes priority over selection, and its pen depends on whether the story
                // area has focus.
                if (isSelected || isEditing)
                {
                    p = AIGraphDrawAssistant.Page.SpacerPen;
                    deflate = p.Width / 2;
                    r.Inflate(deflate, deflate);
                    drawBorder(g, r, p);
                    deflate = p.Width / 2;
                    r.Inflate(deflate, deflate);
                }
                if (isEditing)
                {
                    if (focusedArea == FocusedArea.Story)
                        p = AIGraphDrawAssistant.Page.EditingPenFocused;
                    else
                        p = AIGraphDrawAssistant.Page.EditingPenUnFocused;
                    deflate = p.Width / 2;
                    r.Inflate(deflate, deflate);
                    drawBorder(g, r, p);
                }
                else if (isSelected)
                {
                    p = AIGraphDrawAssistant.Page.SelectedPen;
                    deflate = p.Width / 2;
                    r.Inflate(deflate, deflate);
                    drawBorder(g, r, p);
                }
            }
            else if (this is ISequence)
            {
                Pen p;
                // Expanded sequences draw their own border in drawChapterExpanded; collapsed ones
                // get a ring on the page rectangle only when editing or selected.
                if (!(this as ISequence).IsExpanded)
                {
                    if (isEditing)
                    {
                        if (focusedArea == FocusedArea.Story)
                            p = AIGraphDrawAssistant.Page.EditingPenFocused;
                        else
                            p = AIGraphDrawAssistant.Page.EditingPenUnFocused;
                        drawBorder(g, _rectanglePage, p);
                    }
                    else if (isSelected)
                    {
                        p = AIGraphDrawAssistant.Page.SelectedPen;
                        drawBorder(g, _rectanglePage, p);
                    }
                }
            }

            // Text is drawn last, so it sits above every border.
            drawText(g);
        }

        /// <summary>
        /// Starts as the graph fill and is updated by drawChapterExpanded; child nodes read it
        /// through Parent to paint their background.
        /// </summary>
        private Color _outerFillColor = AIGraphDrawAssistant.Graph.GraphFillColor;
        public Color OuterFillColor { get { return this._outerFillColor; } }

        private void drawChapterExpanded(Graphics g, Pen chapterBorderPen, Brush interiorFill, bool isEditing, bool isSelected, FocusedArea focusedArea)
        {
            Rectangle rect = Rectangle.Round(_rectanglePage);

            int linksToChapter = 0;
            int transfersToChapter = 0;

            // Only the single incoming edge is inspected, so each counter ends at 0 or 1. A link
            // wins over a transfer, and with neither the link colours are kept.
            if (EdgeTypeManager.IsLink(EdgeTo))
                linksToChapter++;
            else if (EdgeTypeManager.IsTransfer(EdgeTo))
                transfersToChapter++;

            //set border color based on number of links to pg level or chapter level
            Pen p = AIGraphDrawAssistant.Chapter.ExpandedLinksToBorderPen;
            SolidBrush brush = AIGraphDrawAssistant.Chapter.ExpandedLinksToInteriorBrush;
            if (linksToChapter > 0)
            {
                p = AIGraphDrawAssistant.Chapter.ExpandedLinksToBorderPen;
                brush = AIGraphDrawAssistant.Chapter.ExpandedLinksToInteriorBrush;
            }
            else if (transfersToChapter > 0)
            {
                p = AIGraphDrawAssistant.Chapter.ExpandedTransfersToBorderPen;
                brush = AIGraphDrawAssistant.Chapter.ExpandedTransfersToInteriorBrush;
            }
            // Saved before filling, so nested nodes drawn afterwards match this chapter's
            // interior.
            _outerFillColor = brush.Color;
            g.FillRectangle(brush, _rectanglePage);

            // Editing and selection replace the border pen chosen from the edge type.
            if (isEditing)
            {
                if (focusedArea == FocusedArea.Story)
                    p = AIGraphDrawAssistant.Chapter.EditingPenFocused;
                else
                    p = AIGraphDrawAssistant.Chapter.EditingPenUnFocused;
            }
            else if (isSelected)
            {
                p = AIGraphDrawAssistant.Chapter.SelectedPen;
            }
            drawBorder(g, rect, p);

            //draw target
            SmoothingMode mode = g.SmoothingMode;
            // Anti-aliasing is switched on only for the round target and restored afterwards,
            // leaving the caller's smoothing mode as it was.
            if (g.SmoothingMode != SmoothingMode.AntiAlias)
                g.SmoothingMode = SmoothingMode.AntiAlias;

            float targetSize = AIGraphDrawAssistant.Chapter.TargeSize;
            float targetOffset = AIGraphDrawAssistant.Chapter.TargetOffset;
            // The target is centred on the page's bottom-right corner: X = left + width - size/2
            // and Y = top + height - size/2. For example, page (10,10,100,60) with size 16 gives
            // (102,62,16,16).
            RectangleF t = new RectangleF(
                rect.X + (_rectanglePage.Width - targetSize / 2),
                _rectanglePage.Y - (targetSize / 2) + _rectanglePage.Height,
                targetSize, targetSize);
            g.DrawEllipse(AIGraphDrawAssistant.Chapter.TargetBorderPen, t);
            g.FillEllipse(AIGraphDrawAssistant.Chapter.TargetInteriorBrush, t);
            // An expanded chapter shows only a horizontal bar, while the collapsed one adds a
            // vertical bar to make a plus.
            g.DrawLine(AIGraphDrawAssistant.Chapter.TargetPlusMinusPen, new PointF(t.X + targetOffset, t.Y + t.Height / 2), new PointF(t.Right - targetOffset, t.Y + t.Height / 2));

            if (g.SmoothingMode != mode)
                g.SmoothingMode = mode;
            //set local target graphic path
            GraphicsPath path = new GraphicsPath();
            path.AddEllipse(t);
            // Stored for GetSelectionType, which reports Target when a point falls inside this
            // ellipse.
            _graphicsPathChapterTarget = path;
        }

        private void drawChapterCollapsed(Graphics g, Pen chapterBorderPen, Pen paperClipPen, Brush interiorFill)
        {
            Rectangle rect = Rectangle.Round(_rectanglePage);
            SmoothingMode mode = g.SmoothingMode;
            if (g.SmoothingMode != SmoothingMode.AntiAlias)
                g.SmoothingMode = SmoothingMode.AntiAlias;
            //draw stacked chapters
            int stackRotation = 7;
            // Three copies are drawn, rotated about a point inside the page by net +7, 0 and -7
            // degrees, so the -7 copy ends on top. The final +14 returns the matrix to its start,
            // and Restore resets the Graphics state in any case.
            System.Drawing.Drawing2D.GraphicsState t = g.Save();
            System.Drawing.Drawing2D.Matrix m = g.Transform;
            PointF r = new PointF(rect.X + nodeIconWidth / 2, rect.Y + nodeInnerHeight / 2);
            m.RotateAt(stackRotation, r);
            g.Transform = m;
            g.DrawRectangle(chapterBorderPen, rect);
            g.FillRectangle(interiorFill, rect);
            m.RotateAt(-stackRotation, r);
            g.Transform = m;
            g.DrawRectangle(chapterBorderPen, rect);
            g.FillRectangle(interiorFill, rect);
            m.RotateAt(-stackRotation, r);
            g.Transform = m;
            g.DrawRectangle(chapterBorderPen, rect);
            g.FillRectangle(interiorFill, rect);
            m.RotateAt(stackRotation * 2, r);
            g.Transform = m;
            g.Restore(t);

            //draw paper clip icon
            int paperClipOffsetHeight = (int)(60 * AIGraphDrawAssistant.ZoomControl.ZoomPercentage);
            int paperClipOffsetWidth = (int)(10 * AIGraphDrawAssistant.ZoomControl.ZoomPercentage);
            int paperClipHeight = (int)(64 * AIGraphDrawAssistant.ZoomControl.ZoomPercentage);
            int paperClipWidth = (int)(20 * AIGraphDrawAssistant.ZoomControl.ZoomPercentage);
            int paperClipThickness = (int)(20 * AIGraphDrawAssistant.ZoomControl.ZoomPercentage);
            RectangleF paperClipTop = new RectangleF(
                new PointF(rect.X + paperClipOffsetHeight, rect.Y - paperClipOffsetWidth),
                new Size(paperClipWidth, paperClipThickness));
            RectangleF paperClipBottom = new RectangleF(
                new PointF(rect.X + paperClipOffsetHeight, rect.Y + paperClipHeight),
                new Size(paperClipWidth, paperClipThickness));
            // The top arc sweeps from 180 degrees (upper half) and the bottom arc from 360 (lower
            // half); the two lines join them into the clip outline.
            g.DrawArc(paperClipPen, paperClipTop, 180, 180);
            g.DrawArc(paperClipPen, paperClipBottom, 360, 180);
            g.DrawLine(paperClipPen, new PointF(paperClipTop.Right, paperClipTop.Top + paperClipTop.Height / 2), new PointF(paperClipBottom.Right, paperClipBottom.Top + (paperClipBottom.Height / 2)));
            g.DrawLine(paperClipPen, new PointF(paperClipTop.Left, paperClipTop.Top + paperClipTop.Height * 2), new PointF(paperClipBottom.Left, paperClipBottom.Top + (paperClipBottom.Height / 2)));

            //draw  target
            float targetSize = AIGraphDrawAssistant.Chapter.TargeSize;
            float targetOffset = AIGraphDrawAssistant.Chapter.TargetOffset;
            // The collapsed target sits at 70% of the icon width and 70% of the page height,
            // raised by half its size, and shows a plus sign.
            RectangleF t2 = new RectangleF(
                rect.X + (int)(nodeIconWidth * 0.7), rect.Y - (int)(targetSize / 2) + (int)(rect.Height * 0.7),
                targetSize, targetSize);
            g.DrawEllipse(AIGraphDrawAssistant.Chapter.TargetBorderPen, t2);
            g.FillEllipse(AIGraphDrawAssistant.Chapter.TargetInteriorBrush, t2);
            g.DrawLine(AIGraphDrawAssistant.Chapter.TargetPlusMinusPen, new PointF(t2.X + targetOffset, t2.Y + t2.Height / 2), new PointF(t2.Right - targetOffset, t2.Y + t2.Height / 2));
            g.DrawLine(AIGraphDrawAssistant.Chapter.TargetPlusMinusPen, new PointF(t2.X + t2.Width / 2, t2.Y + targetOffset), new PointF(t2.X + t2.Width / 2, t2.Bottom - targetOffset));

            if (g.SmoothingMode != mode)
                g.SmoothingMode = mode;
            //set  target graphic path locally
            GraphicsPath path2 = new GraphicsPath();
            path2.AddEllipse(t2);
            _graphicsPathChapterTarget = path2;
        }

        public HotSpot HotSpot
        {
            get { return _hotSpot; }
            set { _hotSpot = value; }
        }
        /// <summary>
        /// Hot-spot strips are margin - 2 wide around the page. For example, page (20,20,100,60)
        /// with margin 10 gives drawSize 8: Insert (12,20,8,60) on the left, Add (120,20,8,60) on
        /// the right, BranchUp (70,12,58,38) and BranchDown (70,50,58,38).
        /// </summary>
        private void setHotSpots()
        {
            float drawSize = AIGraphDrawAssistant.Page.Margin - 2F;
            if (_useDefaultSize)
                drawSize = AIGraphDrawAssistant.Page.MarginDefault - 2F;
            _rectangleHotSpotInsert = new RectangleF(_rectanglePage.X - drawSize, _rectanglePage.Y, drawSize, _rectanglePage.Height);
            _rectangleHotSpotAdd = new RectangleF(_rectanglePage.Right, _rectanglePage.Y, drawSize, _rectanglePage.Height);
            RectangleF tl = new RectangleF(_rectanglePage.Right - _rectanglePage.Width / 2, _rectanglePage.Y - drawSize, _rectanglePage.Width / 2 + drawSize, drawSize);
            RectangleF tr = new RectangleF(_rectanglePage.Right, _rectanglePage.Y - drawSize, drawSize, _rectanglePage.Height / 2 + drawSize);
            // Union returns the bounding box of the two strips, so the branch areas also cover
            // part of the page and of the Add strip. GetSelectionType tests the page and Add
            // first, so those win.
            _rectangleHotSpotBranchUp = RectangleF.Union(tl, tr);
            RectangleF bl = new RectangleF(_rectanglePage.Right - _rectanglePage.Width / 2, _rectanglePage.Bottom, _rectanglePage.Width / 2 + drawSize, drawSize);
            RectangleF br = new RectangleF(_rectanglePage.Right, _rectanglePage.Bottom - _rectanglePage.Height / 2, drawSize, _rectanglePage.Height / 2 + drawSize);
            _rectangleHotSpotBranchDown = RectangleF.Union(bl, br);
        }
        private HotSpot _hotSpot = HotSpot.None;
        public void drawHotSpot(System.Drawing.Graphics g)
        {
            // Casting to Node selects the overloaded ==, so the match is by NodeId.
            bool isActiveHotSpotNode = (Node)(object)HotSpotManager.HotSpotNodeEdgeSet == this;
            bool isActiveNode = isActiveHotSpotNode;

            // The icon hot spot is highlighted only during a drag-over; otherwise the node stays
            // active but is painted as inactive.
            if (isActiveNode && HotSpot == HotSpot.Icon && !_isBeingDraggedOver)
                isActiveHotSpotNode = false;

            RectangleF r;
            switch (HotSpot)
            {
                // Sequences have no icon hot-spot area, so an empty rectangle is drawn.
                case HotSpot.Icon:
                    if (this is ISequence)
                        r = new RectangleF();
                    else
                        r = _rectanglePage;
                    break;
                case HotSpot.Insert:
                    r = _rectangleHotSpotInsert;
                    break;
                case HotSpot.Add:
                    r = _rectangleHotSpotAdd;
                    break;
                case HotSpot.BranchUp:
                    r = _rectangleHotSpotBranchUp;
                    break;
                case HotSpot.BranchDown:
                    r = _rectangleHotSpotBranchDown;
                    break;
                default:
                    r = new RectangleF();
                    break;
            }
            // Painting is clipped to the outer rectangle, and except for the icon case the page is
            // excluded, so the highlight never covers the page; the clip is restored afterwards.
            Region originalClip = g.Clip;
            g.Clip = new Region(_rectangleOuter);
            if (HotSpot != HotSpot.Icon)
                g.ExcludeClip(new Region(_rectanglePage));
            // Inactive nodes repaint the area with the graph fill colour, erasing a highlight left
            // by an earlier draw.
            Pen p = isActiveHotSpotNode ? AIGraphDrawAssistant.Edit.HotSpotBorderPen : new Pen(AIGraphDrawAssistant.Graph.GraphFillColor);
            g.DrawRectangle(p, Rectangle.Round(r));
            Brush b = isActiveHotSpotNode ? AIGraphDrawAssistant.Edit.HotSpotInteriorBrush : new SolidBrush(AIGraphDrawAssistant.Graph.GraphFillColor);
            g.FillRectangle(b, Rectangle.Round(r));
            g.Clip = originalClip;

            // A node that is no longer the manager's hot-spot node drops its HotSpot, so the next
            // draw paints nothing active.
            if (!isActiveNode && HotSpot != HotSpot.None)
                HotSpot = HotSpot.None;
        }

        /// <summary>
        /// Reproduces the selected rings from Draw without drawing the first ring. r is grown past
        /// half of the non-selected ring's width, the spacer is drawn, then the selected ring
        /// outside it.
        /// </summary>
        public void DrawSelectedBorder(Graphics g)
        {
            RectangleF r = new RectangleF(_rectanglePage.Location, _rectanglePage.Size);

            //draw
            Pen p = AIGraphDrawAssistant.Page.NonSelectedPen;
            float deflate = p.Width / 2;
            r.Inflate(deflate, deflate);

            p = AIGraphDrawAssistant.Page.SpacerPen;
            deflate = p.Width / 2;
            r.Inflate(deflate, deflate);
            drawBorder(g, r, p);

            deflate = p.Width / 2;
            r.Inflate(deflate, deflate);
            p = AIGraphDrawAssistant.Page.SelectedPen;
            deflate = p.Width / 2;
            r.Inflate(deflate, deflate);
            drawBorder(g, r, p);
        }
        private void drawBorder(Graphics g, RectangleF r, Pen borderPen)
        {
            // Sets Outset on the pen passed in, so the pen keeps that alignment for any later use
            // too.
            borderPen.Alignment = PenAlignment.Outset;
            g.DrawRectangle(borderPen, r.X, r.Y, r.Width, r.Height);
        }

        /// <summary>
        /// Quicker icon path used only for the concrete Measure type, with no scaled cache and no
        /// cut attributes. Bicubic sampling is used only when StoryMapRenderQuality exceeds 3.
        /// </summary>
        public void fastDrawIcon(Graphics g)
        {
            if (this is Measure)
            {

                RectangleF r = _rectanglePage;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                if (UserPreferencesManager.DisplaySettings.ShowThemes)
                {
                    g.DrawImage(ThemeManager.ThemeBackground, r);
                }
                else
                {
                    g.FillRectangle(Brushes.White, r);
                }

                if (UserPreferencesManager.StoryMapRenderQuality > 3)
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                }
                g.DrawImage(this.View, r);
                g.InterpolationMode = InterpolationMode.Default;
            }
        }

        /// <summary>
        /// Copy of View resized to the page's pixel size. drawIcon rebuilds it when the page size
        /// changes, and the View setter drops it.
        /// </summary>
        [NonSerialized]
        private Image _scaledView;

        private Image _view;
        public System.Drawing.Image View
        {
            get
            {
                // Falls back to the measure's Image, then to a new blank 400 by 300 premultiplied
                // bitmap. Neither fallback is stored in _view, so each read without a set view
                // falls back again.
                if (_view != null)
                    return _view;
                IMeasure measure = this as IMeasure;
                Image image = null;
                if (measure != null)
                    image = measure.Image;
                if (image == null)
                    image = new Bitmap(400, 300, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
                return image;
            }
            set
            {
                // Replacing the view disposes the old one and the scaled cache, so drawIcon
                // rebuilds from the new image.
                if (_view != null)
                    _view.Dispose();
                if (_scaledView != null)
                    _scaledView.Dispose();
                _scaledView = null;
                _view = value;
            }
        }
        public void drawIcon(Graphics g, ImageAttributes imageAttributes)
        {
            Rectangle r = Rectangle.Round(_rectanglePage);

            // A cached bitmap of the wrong size is discarded. For example, after the page grows
            // from 100x75 to 150x112 pixels, the cache is rebuilt.
            if (_scaledView != null)
            {
                if (_scaledView.Width != r.Width || _scaledView.Height != r.Height)
                {
                    _scaledView.Dispose();
                    _scaledView = null;
                }
            }

            // Zero-size pages draw nothing, since the scaled bitmap below cannot be created at
            // that size.
            if (r.Height == 0 || r.Width == 0)
                return;

            Image i = View;
            if (i != null)
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;

                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.CompositingMode = CompositingMode.SourceOver;
                g.CompositingQuality = CompositingQuality.HighQuality;

                if (UserPreferencesManager.DisplaySettings.ShowThemes)
                {
                    Image background = ThemeManager.GetScaledBackground(r.Width, r.Height);
                    g.DrawImage(background,
                        new Rectangle(r.X, r.Y, r.Width, r.Height)
                        , 0, 0, r.Width, r.Height, GraphicsUnit.Pixel, new ImageAttributes());
                }
                else
                    g.FillRectangle(Brushes.White, r);

                // The costly scaling is done once into _scaledView; later draws at the same size
                // only copy the cached bitmap.
                if (_scaledView == null)
                {
                    _scaledView = new Bitmap(r.Width, r.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
                    Graphics oldg = g;
                    g = Graphics.FromImage(_scaledView);

                    // At 35% zoom or less, the cache is rendered with fast settings and the passed
                    // image attributes are replaced by default ones, so the cut appearance is not
                    // applied at that zoom.
                    if (AIGraphDrawAssistant.ZoomControl.ZoomPercentage * 100 <= 35)
                    {
                        g.InterpolationMode = InterpolationMode.NearestNeighbor;
                        g.SmoothingMode = SmoothingMode.HighSpeed;
                        g.CompositingMode = CompositingMode.SourceOver;
                        g.CompositingQuality = CompositingQuality.HighSpeed;
                        imageAttributes = new ImageAttributes();
                    }
                    else
                    {
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.CompositingMode = CompositingMode.SourceOver;
                        g.CompositingQuality = CompositingQuality.HighQuality;
                    }
                    // Translating by -r.X, -r.Y maps the destination rectangle at r to the
                    // bitmap's origin, so the image fills the bitmap from (0,0).
                    g.TranslateTransform(-r.X, -r.Y);
                    g.DrawImage(i,
                        new Rectangle(r.X, r.Y, r.Width, r.Height)
                        , 0, 0, i.Width, i.Height, GraphicsUnit.Pixel, new ImageAttributes());
                    g.Dispose();
                    g = oldg;
                }
                if (_scaledView != null)
                    g.DrawImage(_scaledView
                        , new Rectangle(r.X, r.Y, r.Width, r.Height)
                        , 0, 0, r.Width, r.Height, GraphicsUnit.Pixel, imageAttributes);

                g.InterpolationMode = InterpolationMode.Default;
                // A View image that is not the stored _view is disposed after use.
                if (i != _view)
                {
                    i.Dispose();
                }
                g.SmoothingMode = SmoothingMode.Default;
            }
            else
            {
                g.FillRectangle(Brushes.White,
                    _rectanglePage.X, _rectanglePage.Y, _rectanglePage.Width, _rectanglePage.Height);
                g.DrawRectangle(Pens.Red,
                    _rectanglePage.X, _rectanglePage.Y, _rectanglePage.Width, _rectanglePage.Height);
                g.DrawLine(Pens.Red,
                    _rectanglePage.X, _rectanglePage.Y, _rectanglePage.Right, _rectanglePage.Bottom);
                g.DrawLine(Pens.Red,
                    _rectanglePage.X, _rectanglePage.Bottom, _rectanglePage.Right, _rectanglePage.Y);
            }
        }
        /// <summary>
        /// This draws the favorites icon
        /// </summary>
        private void drawFavoritesIcon(Graphics g, RectangleF r)
        {
            // Draws the favourite badge so its bottom-right corner meets the bottom-right corner
            // of r.
            var measure = (IMeasure)this;
            Image img = Images.MEASURE_TYPE_FAVORITE_ICON;
            PointF _p = new PointF(r.Right - img.Width, r.Bottom - img.Height);
            g.DrawImage(img, _p);
        }
        /// <summary>
        /// Text is built and drawn only above 20% zoom.
        /// </summary>
        private bool processText
        {
            get { if (AIGraphDrawAssistant.ZoomControl.ZoomPercentage > 0.20M) return true; return false; }
        }
        /// <summary>
        /// Recomputes the text and its rectangle, then raises PropertyChanged for "DrawingText" so
        /// listeners can redraw.
        /// </summary>
        public void UpdateDrawingText()
        {
            setText();
            PropertyChangedEventArgs args = new PropertyChangedEventArgs("DrawingText");
            OnPropertyChanged(args);
        }
        private void setText()
        {
            // Needs Setup to have placed the page. The text box starts just below the border rings
            // and takes the rest of the margin as height; margin 10 with ring thickness 4 gives a
            // box 6 high starting 4 below the page.
            if (_rectanglePage.IsEmpty) return;

            float y = _rectanglePage.Bottom + nodeBorderWidth;
            float h = nodeMargin - nodeBorderWidth;

            _rectangleText = new RectangleF(_rectanglePage.Left, y, _rectanglePage.Width, h);
            if (processText)
            {
                StringBuilder sb = new StringBuilder();
                // After disposal m_nodeRow is null, so nothing is appended and _text becomes
                // empty.
                if (m_nodeRow != null)
                {
                    if (this is IMeasure)
                    {
                        var measure = this as IMeasure;
                        if (UserPreferencesManager.DisplaySettings.DisplayPageName)
                        {
                            sb.AppendFormat("{0}", split(measure.Name));
                            sb.AppendLine();
                        }
                        if (UserPreferencesManager.DisplaySettings.DisplayPageId)
                        {
                            sb.AppendFormat("Id: {0}", this.NodeId);
                            sb.AppendLine();
                        }
                        if (UserPreferencesManager.DisplaySettings.DisplayEstimatedTime)
                        {
                            sb.AppendFormat("Duration: {0:F2}", measure.Duration);
                            sb.AppendLine();
                        }
                    }
                    else if (this is ISequence)
                    {
                        var edgeNodeSet = this as ISequence;
                        if (UserPreferencesManager.DisplaySettings.DisplayPageName)
                        {
                            sb.AppendFormat("{0}", split(edgeNodeSet.Name));
                            sb.AppendLine();
                        }
                        if (UserPreferencesManager.DisplaySettings.DisplayPageId)
                        {
                            sb.AppendFormat("ID: {0}", this.NodeId);
                            sb.AppendLine();
                        }
                    }
                }
                // A new StringFormat replaces the field on each call: near alignment, no wrapping
                // and ellipsis trimming.
                _text = sb.ToString();
                _stringFormat = new StringFormat();
                _stringFormat.Alignment = StringAlignment.Near;
                _stringFormat.FormatFlags = StringFormatFlags.NoWrap;
                _stringFormat.Trimming = StringTrimming.EllipsisCharacter;
                Bitmap bitmap = null;
                Graphics graphics = null;
                try
                {
                    // A scratch bitmap of the outer size supplies a Graphics for measuring, and
                    // the box grows when the text measures taller. An ArgumentException, such as
                    // one from a zero-sized bitmap, is ignored and leaves the default height; both
                    // scratch objects are disposed either way.
                    bitmap = new Bitmap(_rectangleOuter.Size.ToSize().Width, _rectangleOuter.Size.ToSize().Height);
                    graphics = Graphics.FromImage(bitmap);
                    graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                    SizeF size = graphics.MeasureString(_text, nodeFont, _rectangleText.Size.ToSize().Width, _stringFormat);
                    if (size.ToSize().Height > _rectangleText.Height)
                        _rectangleText.Height = size.Height;
                }
                catch (ArgumentException)
                { }
                finally
                {
                    if (bitmap != null)
                        bitmap.Dispose();
                    if (graphics != null)
                        graphics.Dispose();
                }
            }
        }
        /// <summary>
        /// Inserts a space before an uppercase letter whose previous character is neither a
        /// separator nor uppercase. "MyPageName" becomes "My Page Name", while "ABC" and "My Page"
        /// stay unchanged. The extra increment steps over the inserted space, so the same letter is
        /// not tested twice.
        /// </summary>
        private string split(string text)
        {
            int i = 0;
            for (i = 0; i < text.Length; i++)
            {
                if ((Char.IsUpper(text, i)) && (i != 0) && !Char.IsSeparator(text, i - 1) && !Char.IsUpper(text, i - 1))
                {
                    // Add a space in front...
                    text = text.Insert(i, " ");
                    i++; // ...and increase position to jump the inserted character...
                }
            }
            return text;
        }
        [NonSerialized]
        private StringFormat _stringFormat = new StringFormat();
        private string _text;
        private void drawText(System.Drawing.Graphics g)
        {
            if (!processText)
                return;
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            g.DrawString(_text, nodeFont, AIGraphDrawAssistant.Font.TextBrush, _rectangleText, _stringFormat);
        }

        public GraphicsPath InnerPath { get { return _graphicsPathInner; } }
        public GraphicsPath GetGraphicsPath()
        {
            return GetGraphicsPath(NodeSelectionType.Icon);
        }

        /// <summary>
        /// Chapter maps to the inner path, Graph to the outer and Icon to the page. These are null
        /// until Draw has run, and any other selection type gets a new empty path.
        /// </summary>
        public GraphicsPath GetGraphicsPath(NodeSelectionType selectionType)
        {
            switch (selectionType)
            {
                case NodeSelectionType.Chapter:
                    return _graphicsPathInner;
                case NodeSelectionType.Graph:
                    return _graphicsPathOuter;
                case NodeSelectionType.Icon:
                    return _graphicsPathPage;
                default:
                    return new GraphicsPath();
            }
        }

        /// <summary>
        /// Moves all rectangles so the outer top-left lands on point, then stores the rounded point
        /// in Location; nothing happens before Setup. For example, moving an outer rectangle at
        /// (10,10) to (30,25) shifts everything by (20,15).
        /// </summary>
        public void SetLocation(PointF point)
        {
            if (_rectangleOuter.IsEmpty)
                return;
            if (_rectangleOuter.Location != point)
            {
                PointF offset = new PointF(
                    point.X - _rectangleOuter.X,
                    point.Y - _rectangleOuter.Y);
                innerOffset(offset);
            }
            if ((PointF)Location != point)
                this.Location = Point.Round(point);
        }
        /// <summary>
        /// Shifts by a delta rather than to a position, then syncs Location to the new outer
        /// corner.
        /// </summary>
        public void Offset(PointF point)
        {
            if (_rectangleOuter.IsEmpty)
                return;
            innerOffset(point);
            if ((PointF)Location != _rectangleOuter.Location)
                this.Location = Point.Round(_rectangleOuter.Location);
        }
        private void innerOffset(PointF offset)
        {
            _rectangleOuter.Offset(offset);
            _rectangleInner.Offset(offset);
            _rectanglePage.Offset(offset);
            _rectangleText.Offset(offset);
            // Hot-spot rectangles are recomputed from the moved page, but the GraphicsPath objects
            // used by GetSelectionType only follow on the next Draw.
            setHotSpots();

            // An expanded sequence moves the node sets nested at its level by the same delta, so
            // its children stay inside it.
            if ((this is ISequence) && (this as ISequence).IsExpanded)
                StoryLayoutManager.OffsetNodeEdgeSetsAtZLevel(this.NodeId, offset);
        }

        /// <summary>
        /// Only the single-point overloads are supported; this one always throws.
        /// </summary>
        public void Setup(PointF[] p)
        {
            throw new NotSupportedException("Setup(PointF[] p) not supported for NodeEdgeSet use Setup(PointF p).");
        }
        /// <summary>
        /// These overloads default to no vertical centring and an empty size, which collapsed nodes
        /// ignore.
        /// </summary>
        public void Setup(PointF p, bool useDefaultSize)
        {
            Setup(p, useDefaultSize, false);
        }
        public void Setup(PointF p, bool useDefaultSize, bool centerLeftPageOnPointY)
        {
            Setup(p, useDefaultSize, centerLeftPageOnPointY, Size.Empty);
        }
        /// <summary>
        /// Computes every rectangle from point p, with useDefaultSize picking the default page
        /// metrics. Collapsed nodes get outer, inner and page rectangles from the size getters,
        /// with the page inset by one margin.
        /// </summary>
        public void Setup(PointF p, bool useDefaultSize, bool centerLeftPageOnPointY, SizeF size)
        {
            _useDefaultSize = useDefaultSize;
            _rectangleOuter = new RectangleF(p.X, p.Y, nodeOuterWidth, nodeOuterHeight);
            _rectangleInner = new RectangleF(p.X, p.Y, nodeInnerWidth, nodeInnerHeight);
            _rectanglePage = new RectangleF(p.X + nodeMargin, p.Y + nodeMargin, nodeIconWidth, nodeIconHeight);
            // An expanded sequence takes the given size instead. The inner rectangle is inset by
            // half the margin and the page by a further sixth of it; size 200x100 with margin 20
            // gives inner 180x80 and a page of about 173x73.
            if (this is ISequence && (this as ISequence).IsExpanded)
            {
                RectangleF r = new RectangleF(p, size);
                float margin = AIGraphDrawAssistant.Page.Margin;
                if (useDefaultSize)
                    margin = AIGraphDrawAssistant.Page.MarginDefault;
                _rectangleOuter = r;
                margin = margin / 2;
                r.Inflate(-margin, -margin);
                _rectangleInner = r;
                margin = margin / 3;
                r.Inflate(-margin, -margin);
                _rectanglePage = r;
            }

            // Shifts all three rectangles vertically so the page's centre lies on p.Y. For
            // example, p.Y 100 with page top 110 and height 60 gives an offset of 100 - 140 = -40.
            if (centerLeftPageOnPointY && _rectanglePage.Y != p.Y)
            {
                float offset = _rectangleOuter.Top - (_rectanglePage.Top + (_rectanglePage.Height / 2));
                _rectangleOuter.Offset(0, offset);
                _rectangleInner.Offset(0, offset);
                _rectanglePage.Offset(0, offset);
            }
            // Hot spots and text depend on the final page position, so they are computed after any
            // centring.
            setHotSpots();
            setText();
            // The outer rectangle grows to hold text that measured taller than its slot. For
            // example, margin 10, page 60, rings 4 and text 30 need 104, so an outer height of 80
            // becomes 104.
            float textBottom = nodeMargin + _rectanglePage.Height + nodeBorderWidth;
            if (textBottom + _rectangleText.Height > _rectangleOuter.Height)
                _rectangleOuter.Height = textBottom + _rectangleText.Height;
        }

        public RectangleF BoundingRectangle { get { return _rectangleOuter; } }
        /// <summary>
        /// Creates a new Region from the outer path on each call, owned by the caller.
        /// </summary>
        public Region BoundingRegion { get { return new Region(_graphicsPathOuter); } }

        public RectangleF PageRectangle { get { return _rectanglePage; } }
        public Point PageCenter
        {
            get
            {
                // An unset page reports (0,0).
                if (_rectanglePage.IsEmpty)
                    return new Point();
                return Point.Round(new PointF(
                    _rectanglePage.X + _rectanglePage.Width / 2,
                    _rectanglePage.Y + _rectanglePage.Height / 2));
            }
        }

        /// <summary>
        /// An expanded sequence claims a point inside its inner rectangle only when no child claims
        /// it, so clicks reach nested nodes first. Other nodes accept the page and the hot-spot
        /// strips, and the branch strips only when outgoing edges exist.
        /// </summary>
        public bool IsVisible(PointF p)
        {
            if (this is ISequence && (this as ISequence).IsExpanded)
            {
                bool outerVisible = _rectangleInner.Contains(p);
                if (outerVisible)
                {
                    bool childVisible = false;
                    foreach (var child in (this as ISequence).Children)
                    {
                        childVisible = ((IObject2D)child).IsVisible(p);
                        if (childVisible == true)
                            return false;
                    }
                }
                return outerVisible;
            }
            else
            {
                if (_rectanglePage.Contains(p)
                    || _rectangleHotSpotInsert.Contains(p)
                    || _rectangleHotSpotAdd.Contains(p)
                    || (EdgesFrom.Count > 0 && _rectangleHotSpotBranchDown.Contains(p))
                    || (EdgesFrom.Count > 0 && _rectangleHotSpotBranchUp.Contains(p)))
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Tests the paths from the last Draw from the outermost inward: outer gives Graph and
        /// inner gives Chapter. Within inner, the target, page, insert, add and branch areas are
        /// checked in that order, and the first hit wins.
        /// </summary>
        public NodeSelectionType GetSelectionType(PointF p)
        {
            NodeSelectionType type = NodeSelectionType.None;

            HotSpot hotSpot = this.HotSpot;
            HotSpot newHotSpot = HotSpot.None;

            if (_graphicsPathOuter != null && _graphicsPathOuter.IsVisible(p))
            {
                type = NodeSelectionType.Graph;
                if (_graphicsPathInner != null && _graphicsPathInner.IsVisible(p))
                {
                    type = NodeSelectionType.Chapter;
                    if (_graphicsPathChapterTarget != null && _graphicsPathChapterTarget.IsVisible(p))
                    {
                        type = NodeSelectionType.Target;
                    }
                    else if (_graphicsPathPage != null && _graphicsPathPage.IsVisible(p))
                    {
                        type = NodeSelectionType.Icon;
                        newHotSpot = HotSpot.Icon;
                    }
                    else if (_graphicsPathHotSpotInsert != null && _graphicsPathHotSpotInsert.IsVisible(p))
                    {
                        type = NodeSelectionType.HotSpotInsert;
                        newHotSpot = HotSpot.Insert;
                    }
                    else if (_graphicsPathHotSpotAdd != null && _graphicsPathHotSpotAdd.IsVisible(p))
                    {
                        type = NodeSelectionType.HotSpotAdd;
                        newHotSpot = HotSpot.Add;
                    }
                    else if (this.EdgesFrom.Count > 0)
                    {
                        if (_graphicsPathHotSpotBranchUp != null && _graphicsPathHotSpotBranchUp.IsVisible(p))
                        {
                            type = NodeSelectionType.HotSpotBranchUp;
                            newHotSpot = HotSpot.BranchUp;
                        }
                        else if (_graphicsPathHotSpotBranchDown != null && _graphicsPathHotSpotBranchDown.IsVisible(p))
                        {
                            type = NodeSelectionType.HotSpotBranchDown;
                            newHotSpot = HotSpot.BranchDown;
                        }
                    }
                }
            }
            // Hot-spot changes go to HotSpotManager. The node clears the shared hot spot when it
            // owned it and the point left every area, and claims it when another node owned it and
            // a hot spot was hit. Moving between hot spots on the node that already owns it
            // triggers neither branch.
            if (hotSpot != newHotSpot)
            {
                //clear out old hotspot node
                if ((Node)(object)HotSpotManager.HotSpotNodeEdgeSet == this && newHotSpot == HotSpot.None)
                {
                    HotSpotManager.ClearHotSpot();
                }
                else if ((Node)(object)HotSpotManager.HotSpotNodeEdgeSet != this && newHotSpot != HotSpot.None)//this is a new hotspot set, assign it
                    HotSpotManager.SetHotSpotNodeEdgeSet(NodeId, newHotSpot);
            }

            return type;
        }

        public IObject2D GetObject2D()
        {
            return this;
        }
        #endregion
    }
}
