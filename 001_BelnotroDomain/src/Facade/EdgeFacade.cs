using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Collections.ObjectModel;
using System.Linq;
using Belnotro.Domain.Interfaces;

namespace Belnotro.Domain.Facade
{
    /// <summary>
    /// Edge Facade.
    /// </summary>
    [Serializable]
    public sealed class EdgeFacade : IComparable<EdgeFacade>, IDisposable
    {
        #region Fields

        /// <summary>
        /// Every property except AttributeObjectLinks goes through CheckDisposed, so reading or
        /// writing after Dispose throws ObjectDisposedException.
        /// </summary>
        private int m_edgeId;
        private string m_name;
        private int m_nodeFromId;
        private int m_nodeToId;
        private EdgeType m_edgeType;
        private DateTime m_createDate;
        private DateTime m_modifyDate;
        private bool m_isDisposed;
        private readonly object m_disposeLock = new object();
        private List<AttributeObjectLinkFacade> m_attributeObjectLinkFacades = new List<AttributeObjectLinkFacade>();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EdgeFacade"/> class.
        /// </summary>
        public EdgeFacade()
        {
            // A new edge is Normal and stamped with local time; both dates are set to the same
            // moment.
            EdgeType = EdgeType.Normal;
            CreateDate = DateTime.Now;
            ModifyDate = DateTime.Now;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EdgeFacade"/> class.
        /// </summary>
        /// <param name="edge">The edge.</param>
        public EdgeFacade(IEdge edge)
        {
            if (edge == null)
            {
                throw new ArgumentNullException("edge");
            }

            // The link list starts empty here, so every link from the edge is added unless it
            // equals one added earlier.
            Update(edge);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Updates the specified edge.
        /// </summary>
        /// <param name="edge">The edge.</param>
        public void Update(IEdge edge)
        {
            if (edge == null)
            {
                throw new ArgumentNullException("edge");
            }

            EdgeId = edge.EdgeId;
            // Name is assigned before the node ids, and both node id setters rebuild it, so after
            // Update it reads "From: 3 To: 7" for nodes 3 and 7 rather than edge.Name.
            Name = edge.Name;
            NodeIdFrom = edge.NodeIdFrom;
            NodeIdTo = edge.NodeIdTo;
            // Plain cast with no range check: an id outside EdgeType becomes an unnamed enum
            // value.
            EdgeType = (EdgeType) edge.EdgeTypeId;
            CreateDate = edge.CreateDate;
            ModifyDate = edge.ModifyDate;

            AttributeObjectLinkFacade aolf;
            // Existing links are kept, so calling Update again only adds links that List.Contains
            // does not find under AttributeObjectLinkFacade equality.
            foreach (IAttributeObjectLink aol in edge.AttributeObjectLinks)
            {
                aolf = new AttributeObjectLinkFacade(edge.Story, aol);
                if (aolf != null && !m_attributeObjectLinkFacades.Contains(aolf))
                {
                    m_attributeObjectLinkFacades.Add(aolf);
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the edge id.
        /// </summary>
        public int EdgeId
        {
            get
            {
                CheckDisposed();
                return m_edgeId;
            }
            private set
            {
                CheckDisposed();
                m_edgeId = value;
            }
        }

        /// <summary>
        /// Gets the edge name.
        /// </summary>
        public string Name
        {
            get
            {
                CheckDisposed();
                // Callers never see null; an unset name reads as an empty string.
                if (m_name == null)
                {
                    return string.Empty;
                }

                return m_name;
            }
            private set
            {
                CheckDisposed();
                m_name = value;
            }
        }

        /// <summary>
        /// Gets or sets the node id from.
        /// </summary>
        /// <value>The node id from.</value>
        public int NodeIdFrom
        {
            get
            {
                CheckDisposed();
                return m_nodeFromId;
            }
            set
            {
                CheckDisposed();
                m_nodeFromId = value;
                // The name is rebuilt from both ids on every set. Setting From to 3 while To is
                // still 0 gives "From: 3 To: 0", and then setting To to 7 gives "From: 3 To: 7".
                Name = string.Format("From: {0} To: {1}", value, NodeIdTo);
            }
        }

        /// <summary>
        /// Gets or sets the node id to.
        /// </summary>
        /// <value>The node id to.</value>
        public int NodeIdTo
        {
            get
            {
                CheckDisposed();
                return m_nodeToId;
            }
            set
            {
                CheckDisposed();
                m_nodeToId = value;
                Name = string.Format("From: {0} To: {1}", NodeIdFrom, value);
            }
        }

        /// <summary>
        /// Gets or sets the type of the edge.
        /// </summary>
        /// <value>The type of the Edge.</value>
        public EdgeType EdgeType
        {
            get
            {
                CheckDisposed();
                return m_edgeType;
            }
            set
            {
                CheckDisposed();
                m_edgeType = value;
            }
        }

        /// <summary>
        /// Gets the attribute object link facades.
        /// </summary>
        /// <value>The attribute object link facades.</value>
        public ReadOnlyCollection<AttributeObjectLinkFacade> AttributeObjectLinks
        {
            get
            {
                // This getter skips the disposed check, so it still answers after Dispose. The
                // wrapper reflects the live list, so links added by a later Update show through.
                return m_attributeObjectLinkFacades.AsReadOnly();
            }
        }

        /// <summary>
        /// Gets the create date.
        /// </summary>
        public DateTime CreateDate
        {
            get
            {
                CheckDisposed();
                return m_createDate;
            }
            private set
            {
                CheckDisposed();
                m_createDate = value;
            }
        }

        /// <summary>
        /// Gets the modify date.
        /// </summary>
        public DateTime ModifyDate
        {
            get
            {
                CheckDisposed();
                return m_modifyDate;
            }
            private set
            {
                CheckDisposed();
                m_modifyDate = value;
            }
        }

        #endregion

        #region Clone, ToString, Equality, GetHashCode

        /// <summary>
        /// Clones this instance.
        /// </summary>
        public EdgeFacade Clone()
        {
            CheckDisposed();
            // Only the node ids and edge type are copied. The clone keeps EdgeId 0, gets fresh
            // dates and no links, and its name is rebuilt from the node ids.
            var clone = new EdgeFacade();

            clone.NodeIdFrom = NodeIdFrom;
            clone.NodeIdTo = NodeIdTo;
            clone.EdgeType = EdgeType;

            return clone;
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
        /// </returns>
        public override string ToString()
        {
            return Disposed ? string.Format("Edge {0} is Disposed", m_edgeId) : string.Format("Edge: {0} {1}", EdgeId, Name);
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"></see> is equal to the current <see cref="T:System.Object"></see>.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"></see> to compare with the current <see cref="T:System.Object"></see>.</param>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"></see> is equal to the current <see cref="T:System.Object"></see>; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            CheckDisposed();

            var edge = obj as EdgeFacade;
            if (edge != null)
            {
                if (edge.EdgeId == 0 && string.IsNullOrEmpty(edge.Name))
                {
                    return false;
                }

                // A saved edge matches on EdgeId alone, so facades with the same id but different
                // nodes or type compare equal. Unsaved edges (id 0) match on their name, which
                // holds both node ids.
                return edge.EdgeId == EdgeId && (EdgeId != 0 || edge.Name == Name);
            }

            return false;
        }
        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"></see>.
        /// </returns>
        public override int GetHashCode()
        {
            CheckDisposed();
            return EdgeId.GetHashCode();
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="itemA">The item A.</param>
        /// <param name="itemB">The item B.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static bool operator ==(EdgeFacade itemA, EdgeFacade itemB)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(itemA, itemB))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)itemA == null) || ((object)itemB == null))
            {
                return false;
            }

            // Return true if the fields match:
            return itemA.Equals(itemB);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="itemA">The item A.</param>
        /// <param name="itemB">The item B.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static bool operator !=(EdgeFacade itemA, EdgeFacade itemB)
        {
            return !(itemA == itemB);
        }

        #endregion

        #region IComparable<Edge> Members

        /// <summary>
        /// Compares the current instance with another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this instance.</param>
        /// <returns>
        /// A 32-bit signed integer that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This instance is less than <paramref name="other"/>. Zero This instance is equal to <paramref name="other"/>. Greater than zero This instance is greater than <paramref name="other"/>.
        /// </returns>
        public int CompareTo(EdgeFacade other)
        {
            CheckDisposed();
            if (other == null)
            {
                // A null sorts before any instance, following the IComparable convention.
                return 1;
            }

            // Sorting is by EdgeId alone, which matches what Equals compares.
            return EdgeId.CompareTo(other.EdgeId);
        }

        #endregion
        #region IDisposable Members

        private void CheckDisposed()
        {
            // The flag is read under the same lock Dispose takes, so a dispose on another thread
            // is seen.
            lock (m_disposeLock)
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("EdgeFacade", "Object is already disposed");
                }
            }
        }

        private bool Disposed
        {
            get
            {
                bool result;
                lock (m_disposeLock)
                {
                    result = m_isDisposed;
                }
                return result;
            }
        }


        /// <summary>
        /// Standard dispose pattern: disposing is false only on the finalizer path, where managed
        /// objects must not be touched. The flag makes repeated calls do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            lock (m_disposeLock)
            {
                if (!m_isDisposed)
                {
                    ReleaseUnmanagedResources();
                    if (disposing)
                    {
                        ReleaseManagedResources();
                    }
                    m_isDisposed = true;
                }
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Cleanup is already done, so the finalizer does not need to run again.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="EdgeFacade"/> is reclaimed by garbage collection.
        /// </summary>
        ~EdgeFacade()
        {
            // Reached only if Dispose was never called; releases unmanaged resources only.
            Dispose(false);
        }


        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "For future use.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")]
        private void ReleaseUnmanagedResources()
        {
        }

        /// <summary>
        /// Releases managed resources.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "For future use.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")]
        private void ReleaseManagedResources()
        {
        }
        #endregion

    }
}
