/*
 * Holds one link between an attribute and a domain item (a node, edge, story or objective), with
 * the link's value, operators and timestamps. An instance is built from an attribute, optionally
 * with a target item that also takes the attribute's default value, or copied from an existing
 * IAttributeObjectLink through Update. The target is kept only as an id in one of four fields, and
 * the attribute and target object are looked up again on each read through AttributeManager and
 * DomainObjectService. Equality and hashing key on the stored link id when one is set, otherwise
 * on attribute id plus value ignoring case. Public property getters other than Story and
 * DomainObjectId check a lock-guarded disposed flag and throw ObjectDisposedException once Dispose
 * has run.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;

namespace Belnotro.Domain.Facade
{
    /// <summary>
    /// AttributeObjectLink Data Upon Which All Logic and Operations are Performed
    /// </summary>
    [Serializable]
    public class AttributeObjectLinkFacade : IDisposable
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AttributeObjectLinkFacade"/> class.
        /// </summary>
        /// <param name="story">The story.</param>
        private AttributeObjectLinkFacade(IStory story)
        {
            m_story = story;

            // DateTime.Now is read once so that a new link starts with CreateDate exactly equal to
            // ModifyDate, in local time.
            DateTime timeStamp = DateTime.Now;
            CreateDate = timeStamp;
            ModifyDate = timeStamp;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AttributeObjectLinkFacade"/> class.
        /// </summary>
        /// <param name="story">The story.</param>
        /// <param name="attribute">The attribute.</param>
        public AttributeObjectLinkFacade(IStory story, IAttribute attribute)
            : this(story)
        {
            // A null attribute fails here with a NullReferenceException; no target is set and
            // Value stays null, which the Value getter reports as an empty string.
            AttributeId = attribute.AttributeId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AttributeObjectLinkFacade"/> class.
        /// </summary>
        /// <param name="story">The story.</param>
        /// <param name="attribute">The attribute.</param>
        /// <param name="domainItem">The domainObject.</param>
        public AttributeObjectLinkFacade(IStory story, IAttribute attribute, Object domainItem)
            : this(story)
        {
            // DomainItem's setter throws ArgumentNullException for a null domainItem, and Value's
            // setter throws if the attribute's DefaultValue is null, so this constructor needs
            // both to be present.
            AttributeId = attribute.AttributeId;
            DomainItem = domainItem;
            Value = attribute.DefaultValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AttributeObjectLinkFacade"/> class.
        /// </summary>
        /// <param name="story">The story.</param>
        /// <param name="attributeObjectLink">The attribute object link.</param>
        public AttributeObjectLinkFacade(IStory story, IAttributeObjectLink attributeObjectLink)
        {
            // This constructor does not chain to the private one, so the dates come from the
            // copied link through Update rather than from the clock.
            if (attributeObjectLink == null)
            {
                throw new ArgumentNullException("attributeObjectLink");
            }

            m_story = story;

            Update(attributeObjectLink);
        }

        #endregion Constructors

        /// <summary>
        /// Update this objects properties to match the supplied attribute objectLink.
        /// </summary>
        /// <param name="attributeObjectLink">The attribute object link.</param>
        public void Update(IAttributeObjectLink attributeObjectLink)
        {
            if (attributeObjectLink == null)
            {
                throw new ArgumentNullException("attributeObjectLink");
            }

            // Fields are copied in order, so if DomainObject or Value is null the setter throws
            // after the earlier fields have already been overwritten. DomainItem goes through its
            // setter, which recomputes the four target ids from the object's type.
            AttributeObjectLinkId = attributeObjectLink.AttributeObjectLinkId;
            AttributeId = attributeObjectLink.AttributeId;
            DomainItem = attributeObjectLink.DomainObject;
            Value = attributeObjectLink.Value;
            ConditionalOperator = attributeObjectLink.ConditionalOperator;
            RelationalOperator = attributeObjectLink.RelationalOperator;
            CreateDate = attributeObjectLink.CreateDate;
            ModifyDate = attributeObjectLink.ModifyDate;
        }

        #region Public Properties

        public int AttributeObjectLinkId
        {
            get
            {
                CheckDisposed();
                return m_attributeObjectLinkId;
            }
            private set 
            { 
                m_attributeObjectLinkId = value;
            }
        }

        public int AttributeId
        {
            get
            {
                CheckDisposed();
                return m_attributeId;
            }
            private set
            {
                CheckDisposed();
                m_attributeId = value;
            }
        }

        /// <summary>
        /// Not cached: each read asks AttributeManager for the attribute by the stored id, so
        /// changes there are seen here.
        /// </summary>
        public IAttribute Attribute
        {
            get
            {
                CheckDisposed();
                return AttributeManager.GetAttribute(m_attributeId);
            }
        }

        /// <summary>
        /// ProjectId, NodeId, EdgeId and ObjectiveId have no setters; they change only through the
        /// DomainItem setter.
        /// </summary>
        public int ProjectId
        {
            get
            {
                CheckDisposed();
                return m_projectId;
            }
        }

        public int NodeId
        {
            get
            {
                CheckDisposed();
                return m_nodeId;
            }
        }

        public int EdgeId
        {
            get
            {
                CheckDisposed();
                return m_edgeId;
            }
        }

        public int ObjectiveId
        {
            get
            {
                CheckDisposed();
                return m_objectiveId;
            }
        }

        public Object DomainItem
        {
            get
            {
                CheckDisposed();
                // Resolution needs both the target id and the attribute's Association, so reading
                // DomainItem also performs an attribute lookup.
                return DomainObjectService.GetDomainObject(m_story, DomainObjectId, Attribute.Association);
            }
            set
            {
                CheckDisposed();
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // All four ids are cleared first, so after a set at most one is non-zero; an
                // object of none of the four types leaves all of them zero and DomainObjectId then
                // returns 0.
                m_nodeId      = 0;
                m_edgeId      = 0;
                m_projectId   = 0;
                m_objectiveId = 0;

                if (value is INode)
                {
                    m_nodeId = ((INode)value).NodeId;
                    return;
                }

                if (value is IEdge)
                {
                    m_edgeId = ((IEdge)value).EdgeId;
                    return;
                }

                if (value is IStory)
                {
                    // A story target always records the fixed id 1 rather than an id read from the
                    // story.
                    m_projectId = 1;
                    return;
                }

                if (value is IObjective)
                {
                    m_objectiveId = ((IObjective)value).ObjectiveId;
                }
            }
        }

        /// <summary>
        /// Checks the ids in the order project, node, edge, objective and returns the first
        /// positive one; this getter does not check the disposed state.
        /// </summary>
        public int DomainObjectId
        {
            get
            {
                if (m_projectId > 0)
                {
                    return m_projectId;
                }

                if (m_nodeId > 0)
                {
                    return m_nodeId;
                }

                if (m_edgeId > 0)
                {
                    return m_edgeId;
                }

                if (m_objectiveId > 0)
                {
                    return m_objectiveId;
                }

                return 0;
            }
        }

        public string Value
        {
            get
            {
                CheckDisposed();
                // Never returns null: an unset value reads as an empty string.
                return (m_value == null) ? String.Empty : m_value.Trim();
            }
            set
            {
                CheckDisposed();
                if (value == null)
                {
                    throw new ArgumentNullException("value", "Value cannot be null.");
                }

                // Stored trimmed, so "  High " is kept as "High".
                m_value = value.Trim();
            }
        }

        public string ConditionalOperator
        {
            get
            {
                CheckDisposed();
                // Unlike RelationalOperator and Value, this is neither trimmed nor null-checked,
                // so it can hold and return null.
                return m_conditionalOperator;
            }
            set
            {
                CheckDisposed();
                m_conditionalOperator = value;
            }
        }

        public string RelationalOperator
        {
            get
            {
                CheckDisposed();
                return (m_relationalOperator == null) ? String.Empty : m_relationalOperator.Trim();
            }
            set
            {
                CheckDisposed();
                if (value == null)
                {
                    throw new ArgumentNullException("value", "RelationalOperator cannot be null.");
                }

                m_relationalOperator = value.Trim();
            }
        }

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

        public IStory Story
        {
            get
            {
                // Reads the field directly with no disposed check, so Story stays readable after
                // Dispose.
                return m_story;
            }
        }

        #endregion Public Properties

        #region Public Methods

        public bool Delete()
        {
            // Deletion goes through the stored link fetched by id; if none is found the result is
            // false and nothing is deleted.
            IAttributeObjectLink item = AttributeObjectLinkManager.GetAttributeObjectLink(AttributeObjectLinkId);
            return (item != null) && item.Delete();
        }

        public override string ToString()
        {
            // The disposed branch reads the field directly because the property getters would
            // throw ObjectDisposedException.
            return Disposed ? String.Format("AttributeObjectLinkFacade {0} is Disposed", m_attributeObjectLinkId) : String.Format("AttributeObjectLink: {0} {1}", AttributeObjectLinkId, Attribute);
        }

        #endregion Public Methods

        #region Public Override Methods

        public override bool Equals(Object obj)
        {
            // Throws if this instance is disposed; a disposed argument throws when its properties
            // are read below.
            CheckDisposed();
            var item = obj as AttributeObjectLinkFacade;
            if (item != null)
            {
                // A stored link (id above zero) matches on id alone. Two unsaved links match on
                // attribute id and trimmed value, ignoring case in the current culture. For
                // example, two unsaved links on attribute 5 with values "High" and "high" are
                // equal.
                return (AttributeObjectLinkId > 0 || item.AttributeObjectLinkId > 0) ? AttributeObjectLinkId == item.AttributeObjectLinkId : ((AttributeId == item.AttributeId) && (Value.Equals(item.Value, StringComparison.CurrentCultureIgnoreCase)));
            }

            return false;
        }

        public override int GetHashCode()
        {
            CheckDisposed();
            // Mirrors Equals: a stored link hashes its id (an int hashes to itself, so id 12 gives
            // 12), and an unsaved one combines attribute id with a case-insensitive hash of Value,
            // so "High" and "high" hash alike.
            return AttributeObjectLinkId > 0 ? AttributeObjectLinkId.GetHashCode() : AttributeId ^ StringComparer.CurrentCultureIgnoreCase.GetHashCode(Value);
        }

        public static bool operator ==(AttributeObjectLinkFacade itemA, AttributeObjectLinkFacade itemB)
        {
            // ReferenceEquals covers the case of both operands being null.
            if (Object.ReferenceEquals(itemA, itemB))
            {
                return true;
            }

            // Casting to object keeps these null checks from calling this operator recursively.
            if (((object)itemA == null) || ((object)itemB == null))
            {
                return false;
            }

            return itemA.Equals(itemB);
        }

        public static bool operator !=(AttributeObjectLinkFacade itemA, AttributeObjectLinkFacade itemB)
        {
            return !(itemA == itemB);
        }

        #endregion Public Override Methods

        #region Public Interface Methods

        public int CompareTo(AttributeObjectLinkFacade other)
        {
            CheckDisposed();
            // Orders by link id only, with a null argument sorting first; unsaved links all have
            // id 0 and compare as equal here even when Equals says they differ.
            return (other == null) ? 1 : AttributeObjectLinkId.CompareTo(other.AttributeObjectLinkId);
        }

        #endregion Public Interface Methods

        #region Private Methods

        /// <summary>
        /// Checks the disposed state of the object.
        /// </summary>
        private void CheckDisposed()
        {
            // The Disposed property takes the same lock again; C# locks are re-entrant on the same
            // thread, so this nesting does not deadlock.
            lock (m_disposeLock)
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("AttributeObjectLinkFacade", "Object is already disposed");
                }
            }
        }

        #endregion Private Methods

        #region Private Variables

        private int      m_attributeObjectLinkId;
        private int      m_attributeId;
        /// <summary>
        /// These four hold the target's id by kind; the DomainItem setter keeps at most one of them
        /// non-zero.
        /// </summary>
        private int      m_projectId;
        private int      m_nodeId;
        private int      m_edgeId;
        private int      m_objectiveId;
        private string   m_conditionalOperator;
        private string   m_relationalOperator;
        private string   m_value;
        private DateTime m_createDate;
        private DateTime m_modifyDate;

        private IStory m_story;
        #endregion

        #region IDisposable

        private bool  m_isDisposed;
        /// <summary>
        /// Guards m_isDisposed so that the check in CheckDisposed and the flag change in Dispose do
        /// not interleave across threads.
        /// </summary>
        private readonly object m_disposeLock = new Object();

        private bool Disposed
        {
            get
            {
                bool disposed;
                lock (m_disposeLock)
                {
                    disposed = m_isDisposed;
                }
                return disposed;
            }
        }

        private void Dispose(bool disposing)
        {
            lock (m_disposeLock)
            {
                // The flag makes disposal happen once; later calls, including from the finalizer,
                // do nothing.
                if (!m_isDisposed)
                {
                    // Get rid of unmanaged resources
                    ReleaseUnmanagedResources();

                    // Now do the rest of the cleanup.
                    if (disposing)
                    {
                        // Managed cleanup runs only on an explicit Dispose call, not from the
                        // finalizer, where other managed objects may already have been finalized.
                        ReleaseManagedResources();
                    }

                    m_isDisposed = true;
                }
            }
        }

        /// <summary>
        /// After this call every property getter that checks the disposed state throws
        /// ObjectDisposedException.
        /// </summary>
        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);

            // Supress Finialization
            GC.SuppressFinalize(this);
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="For future use.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")]
        private void ReleaseUnmanagedResources()
        {
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "For future use.")]
        private void ReleaseManagedResources()
        {
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~AttributeObjectLinkFacade()
        {
            // Passing false limits finalizer cleanup to unmanaged resources; it does not run when
            // Dispose has already suppressed finalization.
            Dispose(false);
        }

        #endregion
    }
}
