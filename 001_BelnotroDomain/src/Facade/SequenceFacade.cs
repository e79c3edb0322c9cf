using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Belnotro.Domain.Interfaces;

namespace Belnotro.Domain.Facade
{
    /// <summary>
    /// Represents a Sequence/Chart/Folder in the tree display.
    /// </summary>
    [Serializable]
    public sealed class SequenceFacade : NodeFacade, IDisposable
    {
        # region Private Fields
        private int m_sequenceId;
        private string m_name;
        private string m_description;
        private bool m_isExpanded;
        private DateTime m_createDate;
        private DateTime m_modifyDate;
        private List<NodeFacade> m_children = new List<NodeFacade>();
        #endregion Private Fields

        #region Constructors
        /// <summary>
        /// Summary constructor. (NullSequence)
        /// </summary>
        public SequenceFacade()
            : base(NodeType.Sequence)
        {
            // One timestamp is used for both dates, so a new empty node starts with equal create
            // and modify dates.
            DateTime currentDateTime = DateTime.Now;
            this.CreateDate = currentDateTime;
            this.ModifyDate = currentDateTime;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceFacade"/> class from an ISequence.
        /// </summary>
        /// <param name="sequence">The ISequence that will be converted to a Facade.</param>
        public SequenceFacade(ISequence sequence) : base(sequence)
        {
            // The base constructor has already been given the argument by the time this check
            // runs.
            if (sequence == null)
                throw new ArgumentNullException("sequence");
            
            this.SetValues(sequence);
        }
        #endregion Constructors

        #region Public Methods
        /// <summary>
        /// Updates the specified sequence.
        /// </summary>
        /// <param name="sequence">The sequence.</param>
        public void Update(ISequence sequence)
        {
            if (sequence == null)
                throw new ArgumentNullException("sequence");

            // The base node fields are refreshed before this class's own values and children.
            this.UpdateNode(sequence);
            this.ClearChildren();
            this.SetValues(sequence);
        }
        #endregion Public Methods

        #region Private Methods
        private void SetValues(ISequence sequence)
        {
            this.SequenceId = sequence.SequenceId;
            this.Name = sequence.Name;
            this.Description = sequence.Description;
            this.IsExpanded = sequence.IsExpanded;
            this.CreateDate = sequence.CreateDate;
            this.ModifyDate = sequence.ModifyDate;

            // Children are appended to the current list. Update clears it first, and a new child
            // equal to an existing one is skipped.
            foreach (INode node in sequence.Children)
            {
                this.AddChild(node);
            }
        }
        #endregion Private Methods

        #region Public Properties
        /// <summary>
        /// Gets the sequence id.
        /// </summary>
        /// <value>The sequence id.</value>
        public Int32 SequenceId
        {
            get
            {
                this.CheckDisposed();
                return m_sequenceId;
            }
            private set
            {
                this.CheckDisposed();
                m_sequenceId = value;
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public override string Name
        {
            get
            {
                this.CheckDisposed();
                // Null or whitespace is stored as empty, so Name never returns null.
                if (m_name == null || m_name.Trim().Length == 0)
                {
                    m_name = string.Empty;
                }
                return m_name;
            }
            set
            {
                this.CheckDisposed();
                if (value == null || value.Trim().Length == 0)
                {
                    m_name = string.Empty;
                }
                else
                {
                    // Only non-blank values are kept, and they are stored trimmed: "  Sales "
                    // becomes "Sales".
                    m_name = value.Trim();
                }
            }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public override string Description
        {
            get
            {
                this.CheckDisposed();
                if (m_description == null || m_description.Trim().Length == 0)
                {
                    m_description = string.Empty;
                }
                return m_description;
            }
            set
            {
                this.CheckDisposed();
                // Same rule as Name: blank becomes empty, anything else is trimmed.
                if (value == null || value.Trim().Length == 0)
                {
                    m_description = string.Empty;
                }
                else
                {
                    m_description = value.Trim();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is expanded.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is expanded; otherwise, <c>false</c>.
        /// </value>
        public Boolean IsExpanded
        {
            get
            {
                this.CheckDisposed();
                return m_isExpanded;
            }
            set
            {
                this.CheckDisposed();
                m_isExpanded = value;
            }
        }

        /// <summary>
        /// Gets or sets the created date.
        /// </summary>
        /// <value>The created date.</value>
        public override DateTime CreateDate
        {
            get
            {
                this.CheckDisposed();
                // A read pushes this field back into the base when the two differ, so the value
                // held here wins and reading can change base state.
                if (m_createDate != base.NodeCreateDate)
                {
                    base.NodeCreateDate = m_createDate;
                }
                return m_createDate;
            }
            set
            {
                this.CheckDisposed();
                m_createDate = value;
                base.NodeCreateDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the modified date.
        /// </summary>
        /// <value>The modified date.</value>
        public override DateTime ModifyDate
        {
            get
            {
                this.CheckDisposed();
                // Same rule as CreateDate: this field overrides the base value whenever they
                // differ.
                if (m_modifyDate != base.NodeModifyDate)
                {
                    base.NodeModifyDate = m_modifyDate;
                }
                return m_modifyDate;
            }
            set
            {
                this.CheckDisposed();
                m_modifyDate = value;
                base.NodeModifyDate = value;
            }
        }

        /// <summary>
        /// Gets the children.
        /// </summary>
        public ICollection<NodeFacade> Children
        {
            get
            {
                // The live list is sorted in place on every read and returned as is. Items added
                // through it skip AddChild's type and duplicate checks.
                m_children.Sort(CompareByDisplayOrder);
                return m_children;
            }
        }

        /// <summary>
        /// Adds the child.
        /// </summary>
        /// <param name="child">The child.</param>
        public void AddChild(INode child)
        {
            NodeFacade facade = null;
            IMeasure measure = child as IMeasure;
            ISequence sequence = child as ISequence;
            // IMeasure is tested first, so a node that implements both interfaces becomes a
            // MeasureFacade.
            if (measure != null)
            {
                facade = new MeasureFacade(measure);
            }
            else if (sequence != null)
            {
                // This recurses, so the whole stored subtree is converted when the parent is
                // built.
                facade = new SequenceFacade(sequence);
            }

            // A node that is neither a measure nor a sequence is silently ignored, as is one equal
            // to a child already held.
            if (facade != null && !m_children.Contains(facade))
            {
                m_children.Add(facade);
            }
        }

        /// <summary>
        /// Clears the children.
        /// </summary>
        public void ClearChildren()
        {
            // Sub-sequences are emptied depth-first before each child is disposed. The list is
            // then cleared, so this instance can be refilled.
            if (m_children != null)
            {
                foreach (NodeFacade facade in m_children)
                {
                    SequenceFacade sequence = facade as SequenceFacade;
                    if (sequence != null)
                    {
                        sequence.ClearChildren();
                    }
                    facade.Dispose();
                }

                m_children.Clear();
            }
        }
        #endregion Public Properties

        #region Private Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceFacade"/> class.
        /// </summary>
        /// <param name="sequenceFacade">The sequence facade.</param>
        private SequenceFacade(SequenceFacade sequenceFacade)
            : base(sequenceFacade)
        {
            // The clone carries the negated id, so a source id of 42 gives -42, and cloning that
            // clone gives 42 again. An id of 0 stays 0.
            this.SequenceId = sequenceFacade.SequenceId * -1;
            this.Name = sequenceFacade.Name;
            this.Description = sequenceFacade.Description;
            this.IsExpanded = sequenceFacade.IsExpanded;
            this.CreateDate = sequenceFacade.CreateDate;
            this.ModifyDate = sequenceFacade.ModifyDate;

            NodeFacade newChildFacade = null;
            // Reading Children sorts the source's list in place, so cloning reorders the
            // original's children by display order.
            foreach (NodeFacade childFacade in sequenceFacade.Children)
            {
                newChildFacade = childFacade.Clone();
                // Each cloned child is re-pointed at this clone's NodeId, so the copied subtree
                // hangs under the new node rather than the source.
                newChildFacade.ParentId = this.NodeId;
                // Contains relies on each facade's Equals. For sequences that means the same
                // NodeId and a name matching case-insensitively, so such a duplicate is copied
                // only once.
                if (!m_children.Contains(newChildFacade))
                {
                    m_children.Add(newChildFacade);
                }
            }
        }
        #endregion Private Constructors

        #region Public Methods
        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>Return a copy of this instance.</returns>
        public override NodeFacade Clone()
        {
            // Cloning a disposed node throws rather than copying released children.
            this.CheckDisposed();
            SequenceFacade sequenceFacade = new SequenceFacade(this);
            return sequenceFacade;
        }

        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        /// <param name="obj">The Object to compare with the current Object.</param>
        /// <returns>
        /// true if the specified Object is equal to the current Object; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            this.CheckDisposed();
            SequenceFacade sequenceFacade = obj as SequenceFacade;
            // Identity is NodeId plus the name, compared ignoring case under the current culture.
            // Description, dates and children do not count.
            return sequenceFacade != null && sequenceFacade.NodeId == this.NodeId && sequenceFacade.Name != null && sequenceFacade.Name.Equals(this.Name, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            this.CheckDisposed();
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            this.CheckDisposed();
            return this.Name;
        }
        #endregion

        #region Operators
        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="itemA">The item A.</param>
        /// <param name="itemB">The item B.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==(SequenceFacade itemA, SequenceFacade itemB)
        {
            // The reference check comes first, so two nulls compare equal and comparing an
            // instance with itself never reaches Equals.
            if (ReferenceEquals(itemA, itemB))
            {
                return true;
            }

            // The casts to Object keep this null test from calling this operator again.
            if ((Object)itemA == null || (Object)itemB == null)
            {
                return false;
            }

            return itemA.Equals(itemB);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="itemA">The item A.</param>
        /// <param name="itemB">The item B.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=(SequenceFacade itemA, SequenceFacade itemB)
        {
            return !(itemA == itemB);
        }
        #endregion Operators

        #region Overridden Methods
        /// <summary>
        /// Releases the managed resources used by this <see cref="SequenceFacade"/> object.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "For future use.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")]
        protected override void ReleaseManagedResources()
        {
            try
            {
                if (m_children != null && m_children.Count > 0)
                {
                    // Children are disposed last to first. The list itself is left in place,
                    // unlike in ClearChildren.
                    for (Int32 index = (m_children.Count - 1); index >= 0; index--)
                    {
                        m_children[index].Dispose();
                    }
                }
            }
            catch
            {
                // Don't Throw Exceptions when disposing.
            }
        }
        #endregion Overridden Methods
    }
}
