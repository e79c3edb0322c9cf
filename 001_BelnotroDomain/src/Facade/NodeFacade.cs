#region using
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Security.Permissions;
using Belnotro.Domain.Interfaces;
#endregion

namespace Belnotro.Domain.Facade
{
    /// <summary>
    /// .NET Facade NodeFacade Object to EB Node Entity Object.
    /// </summary>
    [Serializable]
    public abstract class NodeFacade : IComparable<NodeFacade>, IDisposable
    {
        private readonly object m_disposeLock = new object();

        private int m_nodeId;
        private NodeType m_nodeType;
        private int m_parentId;
        private int m_displayOrder = 1;
        private Point m_location = new Point();
        private DateTime m_createDate;
        private DateTime m_modifyDate;
        private List<EdgeFacade> m_edgesFrom = new List<EdgeFacade>();
        private EdgeFacade m_edgeTo;
        private List<AttributeObjectLinkFacade> m_attributeObjectLinkFacades =
            new List<AttributeObjectLinkFacade>();

        private bool m_isDisposed;
        
        /// <summary>
        /// Name of the Node.
        /// </summary>
        public abstract string Name { get; set; }

        /// <summary>
        /// Description of the Node.
        /// </summary>
        public abstract string Description { get; set; }

        /// <summary>
        /// Create Date of the Node.
        /// </summary>
        public abstract DateTime CreateDate { get; set; }

        /// <summary>
        /// Modify Date of the Node.
        /// </summary>
        public abstract DateTime ModifyDate { get; set; }

        /// <summary>
        /// Create a Copy of the Node. Copy will be a New Node.
        /// </summary>
        /// <returns></returns>
        public abstract NodeFacade Clone();

        /// <summary>
        /// Equals for Nodes.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public abstract override bool Equals(object obj);

        /// <summary>
        /// To String for Nodes
        /// </summary>
        /// <returns></returns>
        public abstract override string ToString();

        /// <summary>
        /// Creates a new Node of the given Node Type.
        /// </summary>
        /// <param name="nodeType">Node Type of the Node.</param>
        protected NodeFacade(NodeType nodeType)
        {
            // None is rejected so every node has a real type. NodeId stays 0, which marks the node
            // as unsaved.
            if (nodeType == NodeType.None)
            {
                throw new ArgumentOutOfRangeException("nodeType", nodeType, "Node Type cannot be none.");
            }
            NodeType = nodeType;

            // One reading of the local clock keeps the create and modify dates identical for a new
            // node.
            DateTime now = DateTime.Now;
            NodeCreateDate = now;
            NodeModifyDate = now;
        }

        /// <summary>
        /// Node Extended Constructor
        /// </summary>
        /// <param name="node"></param>
        protected NodeFacade(INode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }
            SetValues(node);
        }

        /// <summary>
        /// Update Node with information.
        /// </summary>
        /// <param name="node"></param>
        protected void UpdateNode(INode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }
            m_edgesFrom.Clear();
            m_attributeObjectLinkFacades.Clear();
            SetValues(node);
        }

        /// <summary>
        /// Sets values to Node Information
        /// </summary>
        /// <param name="node"></param>
        private void SetValues(INode node)
        {
            NodeId = node.NodeId;
            // The cast is unchecked, so unlike the NodeType constructor this path accepts None or
            // any other id.
            NodeType = (NodeType)node.NodeTypeId;
            ParentId = node.ParentId;
            Location = node.Location;
            // DisplayOrder throws above 255. Because the earlier fields are already assigned by
            // then, a failed SetValues leaves the node partly updated.
            DisplayOrder = node.DisplayOrder;
            NodeCreateDate = node.CreateDate;
            NodeModifyDate = node.ModifyDate;

            // UpdateNode clears the edges and links first, so only the node's own are held. Equal
            // edges are skipped by AddEdgeFrom.
            foreach (IEdge aEdge in node.EdgesFrom)
            {
                AddEdgeFrom(aEdge);
            }

            // EdgeTo is replaced only when the source has one. A null EdgeTo in the source leaves
            // the current value in place.
            if (node.EdgeTo != null)
            {
                EdgeTo = new EdgeFacade(node.EdgeTo);
            }

            AttributeObjectLinkFacade aAttributeObjectLinkFacade;
            foreach (IAttributeObjectLink aAttributeObjectLink in node.AttributeObjectLinks)
            {
                aAttributeObjectLinkFacade = new AttributeObjectLinkFacade(node.Story, aAttributeObjectLink);
                // Links equal to one already held are not added twice.
                if (aAttributeObjectLinkFacade != null && !m_attributeObjectLinkFacades.Contains(aAttributeObjectLinkFacade))
                {
                    m_attributeObjectLinkFacades.Add(aAttributeObjectLinkFacade);
                }
            }
        }

        /// <summary>
        /// Node Id of the Node within the Story.
        /// </summary>
        public int NodeId
        {
            get
            {
                CheckDisposed();
                return m_nodeId;
            }
            protected set
            {
                CheckDisposed();
                m_nodeId = value;
            }
        }

        /// <summary>
        /// Node Type of Node.
        /// </summary>
        public NodeType NodeType
        {
            get
            {
                CheckDisposed();
                return m_nodeType;
            }
            protected set
            {
                CheckDisposed();
                m_nodeType = value;
            }
        }

        /// <summary>
        /// Parent Node Id of the Node within the Story.
        /// </summary>
        public int ParentId
        {
            get
            {
                CheckDisposed();
                return m_parentId;
            }
            set
            {
                CheckDisposed();
                m_parentId = value;
            }
        }

        /// <summary>
        /// Is the Node a Root Node.
        /// </summary>
        public bool IsRoot
        {
            get
            {
                CheckDisposed();
                // If the Node is not saved, the Node Id is Zero.
                if (NodeId == 0)
                {
                    return false;
                }
                if (EdgeTo == null)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The Location of the Node.
        /// </summary>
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
                // Point is a struct, so the node keeps its own X and Y. Changing a Point returned
                // by the getter does not move the node.
                m_location.X = value.X;
                m_location.Y = value.Y;
            }
        }

        /// <summary>
        /// Display Order of Node. Used when sorting Nodes.
        /// </summary>
        public int DisplayOrder
        {
            get
            {
                CheckDisposed();
                return m_displayOrder;
            }
            set
            {
                CheckDisposed();
                // Values below 1 are clamped rather than rejected, so -5 or 0 store 1. Only values
                // above 255 throw.
                if (value < 1)
                {
                    value = 1;
                }
                else if (value > 255)
                {
                    throw new ArgumentOutOfRangeException("value", "Display Order cannot exceed 255");
                }
                m_displayOrder = value;
            }
        }

        /// <summary>
        /// Edges that Come from this Node
        /// </summary>
        public ReadOnlyCollection<EdgeFacade> EdgesFrom
        {
            // The wrapper reflects later changes to the list but cannot change it. This getter and
            // EdgeTo do not check for disposal.
            get { return m_edgesFrom.AsReadOnly(); }
        }

        /// <summary>
        /// Adds an Edge to collection.
        /// </summary>
        /// <param name="edge"></param>
        private void AddEdgeFrom(IEdge edge)
        {
            EdgeFacade aEdgeFacade = new EdgeFacade(edge);
            if (aEdgeFacade != null && !m_edgesFrom.Contains(aEdgeFacade))
            {
                m_edgesFrom.Add(aEdgeFacade);
            }
        }

        /// <summary>
        /// Edge that goes to this Node
        /// </summary>
        public EdgeFacade EdgeTo
        {
            get { return m_edgeTo; }
            set { m_edgeTo = value; }
        }

        /// <summary>
        /// Attribute Object Links
        /// </summary>
        public ReadOnlyCollection<AttributeObjectLinkFacade> AttributeObjectLinks
        {
            get { return m_attributeObjectLinkFacades.AsReadOnly(); }
        }

        /// <summary>
        /// Create Date of the Node.
        /// </summary>
        protected DateTime NodeCreateDate
        {
            get
            {
                CheckDisposed();
                return m_createDate;
            }
            set
            {
                CheckDisposed();
                m_createDate = value;
            }
        }

        /// <summary>
        /// Modify Date of the Node.
        /// </summary>
        protected DateTime NodeModifyDate
        {
            get
            {
                CheckDisposed();
                return m_modifyDate;
            }
            set
            {
                CheckDisposed();
                m_modifyDate = value;
            }
        }

        /// <summary>
        /// Copy/Clone Constructor that Creates a Copy of the Node. Copy will be a NEW Node.
        /// </summary>
        /// <param name="facade"></param>
        protected NodeFacade(NodeFacade facade)
        {
            if (facade == null)
            {
                throw new ArgumentNullException("facade");
            }

            // The copy takes the negated Node Id, so it cannot be mistaken for the saved node: a
            // copy of node 42 gets -42. A copy of an unsaved node keeps 0.
            NodeId = facade.NodeId * (-1);
            NodeType = facade.NodeType;
            ParentId = facade.ParentId;
            Location = facade.Location;
            DisplayOrder = facade.DisplayOrder;
            // Dates are read through the abstract CreateDate and ModifyDate, so the subclass's
            // override decides what the copy receives.
            NodeCreateDate = facade.CreateDate;
            NodeModifyDate = facade.ModifyDate;

            if (facade.EdgeTo != null)
            {
                // The incoming edge is cloned and re-pointed. Its target becomes the copy, and its
                // source is negated to match the parent's copy. An edge from 7 to 42 becomes an
                // edge from -7 to -42.
                EdgeTo = facade.EdgeTo.Clone();
                EdgeTo.NodeIdTo = NodeId;
                EdgeTo.NodeIdFrom = EdgeTo.NodeIdFrom * (-1);
            }

            EdgeFacade aEdge = null;
            foreach (EdgeFacade aEdgeFrom in facade.EdgesFrom)
            {
                // Each outgoing edge starts at the copy and points at the negated child. An edge
                // from 42 to 9 becomes an edge from -42 to -9.
                aEdge = aEdgeFrom.Clone();
                aEdge.NodeIdFrom = NodeId;
                aEdge.NodeIdTo = aEdge.NodeIdTo * (-1);
                // Contains uses EdgeFacade equality, so a clone equal to one already added is
                // dropped.
                if (!m_edgesFrom.Contains(aEdge))
                {
                    m_edgesFrom.Add(aEdge);
                }
            }
        }

        /// <summary>
        /// Hash Code of the Node.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            CheckDisposed();
            return NodeId.GetHashCode();
        }

        /// <summary>
        /// Equality Operator.
        /// </summary>
        /// <param name="itemA"></param>
        /// <param name="itemB"></param>
        /// <returns></returns>
        public static bool operator ==(NodeFacade itemA, NodeFacade itemB)
        {
            // The reference check first makes two nulls equal. The casts to object avoid calling
            // this operator recursively.
            if (Object.ReferenceEquals(itemA, itemB))
            {
                return true;
            }
            if (((object)itemA == null) || ((object)itemB == null))
            {
                return false;
            }
            return itemA.Equals(itemB);
        }

        /// <summary>
        /// Inequality Operator.
        /// </summary>
        /// <param name="itemA"></param>
        /// <param name="itemB"></param>
        /// <returns></returns>
        public static bool operator !=(NodeFacade itemA, NodeFacade itemB)
        {
            return !(itemA == itemB);
        }

        /// <summary>
        /// CompareTo Method.
        /// </summary>
        /// <param name="other"></param>
        /// <returns>-1 Object Less Than, 0 Equal, 1 Greater Than</returns>
        public int CompareTo(NodeFacade other)
        {
            CheckDisposed();
            // A null sorts before any node. Nodes are ordered by Node Id, so negative copy ids
            // come before saved ids.
            if (other == null)
            {
                return 1;
            }
            return NodeId.CompareTo(other.NodeId);
        }

        #region IDisposable Members

        /// <summary>
        /// Test if this object is Disposed and throwObjectDisposedException if so.
        /// </summary>
        protected void CheckDisposed()
        {
            // The same lock is taken again inside Disposed. Monitor locks are re-entrant on one
            // thread, so this does not block.
            lock (m_disposeLock)
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("NodeFacade", "Object is already disposed");
                }
            }
        }

        /// <summary>
        /// Flag if object is disposed.
        /// </summary>
        private bool Disposed
        {
            get
            {
                bool isDisposed;
                lock (m_disposeLock)
                {
                    isDisposed = m_isDisposed;
                }
                return isDisposed;
            }
        }

        /// <summary>
        /// Dispose the object.
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // The lock and flag make disposal run once, even if Dispose and the finalizer race.
            lock (m_disposeLock)
            {
                if (!m_isDisposed)
                {
                    // Free all the unmanaged resources independent context.
                    ReleaseUnmanagedResources();
                    // Free managed resource if directed to do so.
                    if (disposing)
                    {
                        ReleaseManagedResources();
                    }
                    m_isDisposed = true;
                }
            }
        }

        /// <summary>
        /// Dispose the object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the finalizer has nothing left to do, so it is not queued.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases Unmanaged Resources.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "For future use.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")]
        protected virtual void ReleaseUnmanagedResources()
        {
            //Empty implementation.
        }

        /// <summary>
        /// Releases Managed Resources.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "For future use.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")]
        protected virtual void ReleaseManagedResources()
        {
            //Empty implementation.
        }

        /// <summary>
        /// Dispose the object when finalized.
        /// </summary>
        ~NodeFacade()
        {
            Dispose(false);
        }

        /// <summary>
        /// Compares two NodeFacade objects using the Display Order.
        ///  Returns –1 if x.DisplayOrder is less than y.DisplayOrder or x is Null and y is not Null.
        ///  Returns 0 if x.DisplayOrder equals y.DisplayOrder or x and y are both Null.
        ///  Returns 1 if x.DisplayOrder is greater than y.DisplayOrder or x is not Null and y is Null.
        /// Equal Display Orders are compared by Node Id.
        /// </summary>
        /// <param name="itemX"></param>
        /// <param name="itemY"></param>
        /// <returns></returns>
        public static int CompareByDisplayOrder(NodeFacade itemX, NodeFacade itemY)
        {
            // Nulls sort first, and two nulls are equal.
            if (itemX == null)
            {
                if (itemY == null)
                {
                    return 0;
                }
                return -1;
            }
            if (itemY == null)
            {
                return 1;
            }
            // Reading DisplayOrder throws ObjectDisposedException if either node is disposed.
            int xDisplayOrder = itemX.DisplayOrder;
            int yDisplayOrder = itemY.DisplayOrder;
            if (xDisplayOrder > yDisplayOrder)
            {
                return 1;
            }
            if (xDisplayOrder < yDisplayOrder)
            {
                return -1;
            }
            // Equal display orders fall back to Node Id, so the sort is stable across runs. For
            // example, orders 3 and 3 with ids 5 and 8 put id 5 first.
            return itemX.CompareTo(itemY);
        }
        #endregion
    }
}
