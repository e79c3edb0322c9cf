using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using Belnotro.Domain.Facade;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.Main.Management.Draw;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.Management.Edit;
using Belnotro.Main.Service.Domain;
using StoryDataSet=Belnotro.Database.StoryDataSet;
using Belnotro.Utils;

namespace Belnotro.Main.Model.Domain
{
	/// <summary>
	/// A class for storing a sequence's important properties.
	/// </summary>
	public sealed class Sequence : Node, ISequence
	{
		#region Fields
		private StoryDataSet.SequenceRow m_sequenceRow = null;
		#endregion

        #region Constructors
        internal Sequence(IStory story, SequenceFacade facade)
            : base(story, facade)
        {
            if (facade == null)
            {
                throw new ArgumentNullException("facade", "Sequence Facade cannot be null");
            }
            //Check to see if the sequence id is in the facade. If it is then this sequence is already in the database
            //and needs to be used
            StoryDataSet.SequenceRow sequenceRow = null;
            // Ids of zero or less mean a new chapter. A positive id with no row yet gets a new row
            // carrying that id.
            if (facade.SequenceId > 0)
            {
                sequenceRow = StoryDataService.FindSequenceRow(facade.SequenceId);
            }
            if (sequenceRow == null)
            {
                sequenceRow = StoryDataService.GetNewSequenceRow(NodeRow);
                //Preserve the id. This is to prevent the loss of sequence relationships in clients that do
                //not support the new client knowledge installing a package and then removing it. By doing this
                //Old clients can keep the relationships. This will also help keep relationships intact if an update to
                //the package is received.
                if (facade.SequenceId > 0)
                {
                    sequenceRow.id = facade.SequenceId;
                }
            }
            m_sequenceRow = sequenceRow;

            // Only a zero-length name gets the default; for NodeId 12 both name and description
            // become "Chapter 12". A whitespace-only name is kept and trims to empty in the
            // setter.
            if (facade.Name.Length == 0)
            {
                string defaultText = string.Format("Chapter {0}", NodeId);
                Name = defaultText;
                Description = defaultText;
            }
            else
            {
                Name = facade.Name;
                Description = facade.Description;
            }
            IsExpanded = facade.IsExpanded;
            CreateDate = facade.CreateDate;
            ModifyDate = facade.ModifyDate;
            StoryDataService.AddSequenceRow(sequenceRow);
            Story.Nodes.Add(this);
            // Links from the facade are attached first, so AddDefaultAttributes only adds links
            // for attributes the facade did not supply.
            SetAttributeObjectLinks(facade);
            AddDefaultAttributes();
            if (facade.Children.Count > 0)
            {
                List<NodeFacade> nodesToInsert = new List<NodeFacade>(facade.Children.Count);
                foreach (NodeFacade childNodeFacade in facade.Children)
                {
                    //Don't add if already there
                    if (nodesToInsert.Contains(childNodeFacade))
                    {
                        continue;
                    }
                    //Force the ParentId to be self
                    if (childNodeFacade.ParentId != NodeId)
                    {
                        // Every child facade is reparented to this chapter, whatever parent it
                        // carried.
                        childNodeFacade.ParentId = NodeId;
                    }
                    nodesToInsert.Add(childNodeFacade);
                }
                // Only the first root is built. Facades not reachable from it through EdgeTo links
                // are never created. With EdgeTo cleared, no incoming edge is made for the root.
                NodeFacade rootNodeFacade = NodeFacadeManager.GetRootNodes(nodesToInsert)[0];
                rootNodeFacade.EdgeTo = null;
            
                // Builds the tree depth-first from the root. InsertChildNodes removes each facade
                // from nodesToInsert once it is built, so a facade reached twice is built only
                // once.
                InsertChildNodes(null, HotSpot.AboveNode, rootNodeFacade, nodesToInsert);
            }
        }

		internal Sequence(IStory story, StoryDataSet.SequenceRow sequenceRow)
			:base(story, sequenceRow.NodeRow, NodeType.SEQUENCE)
		{
			if (sequenceRow == null)
			{
				throw new ArgumentNullException("sequenceRow");
			}
            // The sequence row must point at the node row given to the base constructor.
            if (sequenceRow.node_id != sequenceRow.NodeRow.id)
            {
                throw new ArgumentException("Node Row Id not equal to Sequence Row NodeId");
            }
			m_sequenceRow = sequenceRow;
            // Rewrites the stored node type when it differs, so the row always reads as a chapter.
            if(NodeTypeId != (int)NodeType.SEQUENCE)
            {
                NodeTypeId = (int)NodeType.SEQUENCE;
            }
			AddDefaultAttributes();
		}

		#endregion

		#region Public Properties


		/// <summary>
		/// Gets the sequence id.
		/// </summary>
		/// <value>The sequence id.</value>
		public int SequenceId
		{
			get
			{
				CheckDisposed();
				return m_sequenceRow.id;
			}
		}

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		/// <exception cref="ArgumentNullException">Name cannot be null.</exception>
		public override string Name
		{
			get
			{
				CheckDisposed();
				return m_sequenceRow.name.Trim();
			}
			set
			{
				CheckDisposed();
				if (value == null)
				{
					throw new ArgumentNullException("Name", "Name cannot be null");
				}
				// The comparison ignores case. A change in case only, such as "chapter 1" to
				// "Chapter 1", is not stored and the drawing is not refreshed.
				if (value.Trim().Equals(m_sequenceRow.name, StringComparison.CurrentCultureIgnoreCase) == false)
				{
					m_sequenceRow.name = value.Trim();
					UpdateDrawingText();
				}
			}
		}

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		/// <exception cref="ArgumentNullException">Description cannot be null.</exception>
		public override string Description
		{
			get
			{
				CheckDisposed();
				return m_sequenceRow.description.Trim();
			}
			set
			{
				CheckDisposed();
				if (value == null)
				{
					throw new ArgumentNullException("Description", "Description cannot be null");
				}
				if (value.Trim().Equals(m_sequenceRow.description, StringComparison.CurrentCultureIgnoreCase) == false)
				{
					m_sequenceRow.description = value.Trim();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the sequence is expanded.
		/// </summary>
		public bool IsExpanded
		{
			get
			{
				CheckDisposed();
				return m_sequenceRow.IsExpanded;
			}
            set
            {
                CheckDisposed();
                if (m_sequenceRow.IsExpanded != value)
                {
                    m_sequenceRow.IsExpanded = value;
                }
            }
		}

		/// <summary>
		/// Gets a read-only list of Children nodes.
		/// </summary>
		public ReadOnlyCollection<INode> Children
		{
			get
			{
				// Built anew on each call from the child node rows. A row whose node is not
				// registered in Story.Nodes is left out.
				List<INode> children = new List<INode>();
				INode child;
				foreach (StoryDataSet.NodeRow nodesRow in m_sequenceRow.NodeRow.GetNodeRows())
				{
					child = Story.Nodes.FindById(nodesRow.id);
					if (child != null)
					{
						children.Add(child);
					}
				}
				return children.AsReadOnly();
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Deletes this object from the database and other containers it is a part of.
		/// </summary>
		/// <returns>true if deleted</returns>
		public override bool Delete()
		{
			CheckDisposed();
			try
			{
				bool returnValue = true;
                // Deletes already done are not undone when a later one returns false. This object
                // is disposed only when DeleteNode runs and succeeds.
                NodeEdgeSetManager.RemoveFromDisplayOrder(this);

				foreach (IAttributeObjectLink attributeObjectLink in AttributeObjectLinks)
				{
					returnValue = attributeObjectLink.Delete();
					if (returnValue == false)
					{
						break;
					}
				}
                //Sequence can not be a parent of itself so just allow the deletion of children. recursion is not needed here.
				if (returnValue)
				foreach (INode childNode in Children)
				{
                    // Editing is switched off before a child under edit is deleted, so the editor
                    // is not left on a removed node.
                    int editingNode = EditManagerBase.Current.EditingNodeId;
                    if(childNode.NodeId == editingNode)
                    {
                        EditManagerBase.Current.DisableEditing();
                    }
                    returnValue = childNode.Delete();
					if (returnValue == false)
					{
						break;
					}
				}

				if (returnValue)
				{
					Story.Nodes.Remove(this);
					StorySelectionManager.Remove(NodeId);
					Object2DManager.RemoveObject2D(this);
					if (HotSpotManager.HotSpotNodeId == NodeId)
					{
						HotSpotManager.ClearHotSpot();
                    }
                    if(this == EditManagerBase.Current.EditingNode)
                    {
                        EditManagerBase.Current.DisableEditing();
                    }
                    returnValue = StoryDataService.DeleteSequenceRow(m_sequenceRow);
				}
                if(returnValue)
                {
                    returnValue = DeleteNode();
                }
                if (returnValue)
                {
                    Dispose();
                }
				return returnValue;
			}
			catch (InvalidConstraintException e)
			{
				StringUtils.PrintStackTrace(e);
				return false;
			}
		}

		#endregion Methods

		#region Protected Properties

		/// <summary>
		/// Gets a value indicating when this object was created.
		/// </summary>
		public override DateTime CreateDate
		{
			get
			{
				CheckDisposed();
				return m_sequenceRow.create_date;
			}
			protected set
			{
				// Also writes the node row's date so both rows hold the same value. Writes happen
				// only on change.
				if (m_sequenceRow.create_date != value)
				{
                    m_sequenceRow.create_date = value;
                    NodeCreateDate = value;
				}
			}
		}

		/// <summary>
		/// Gets a value indicating when this object was last modified.
		/// </summary>
		public override DateTime ModifyDate
		{
			get
			{
				CheckDisposed();
				return m_sequenceRow.modify_date;
			}
			protected set
			{
				if (m_sequenceRow.modify_date != value)
				{
                    m_sequenceRow.modify_date = value;
                    NodeModifyDate = value;
				}
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <param name="obj">Another object to compare to.</param>
		/// <returns>true if the current object is equal to the other parameter; otherwise, false.</returns>
		public override bool Equals(Object obj)
		{
			return base.Equals(obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}

		/// <summary>
		/// Performs an equality check on two sequences.
		/// </summary>
		/// <param name="a">A sequence to compare.</param>
		/// <param name="b">A sequence to compare.</param>
		/// <returns>true, if the two sequences are equal; otherwise, false</returns>
		public static bool operator == (Sequence a, Sequence b)
		{
			// If both are null, or both are same instance, return true.
			if (ReferenceEquals(a, b))
			{
				return true;
			}

			// If one is null, but not both, return false.
			if (((object)a == null) || ((object)b == null))
			{
				return false;
			}

			// Return true if the fields match:
			return a.Equals(b);
		}

		/// <summary>
		/// Performs a inequality check on two sequences.
		/// </summary>
		/// <param name="a">A sequence to compare.</param>
		/// <param name="b">A sequence to compare.</param>
		/// <returns>true, if the two sequences are not equal; otherwise, false</returns>
		public static bool operator != (Sequence a, Sequence b)
		{
			return !(a == b);
		}

        /// <summary>
        /// Compares the current instance with another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this instance.</param>
        /// <returns>
        /// A 32-bit signed integer that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This instance is less than <paramref name="other"/>.Zero This instance is equal to <paramref name="other"/>.Greater than zero This instance is greater than <paramref name="other"/>.
        /// </returns>
        public int CompareTo(ISequence other)
        {
            // Orders by SequenceId; null sorts before any sequence.
            CheckDisposed();
            if (other == null)
            {
                return 1;
            }
            return SequenceId.CompareTo(other.SequenceId);
        }

		protected override void ReleaseManagedResources()
		{
			// The row reference is dropped before the base releases its own state.
			m_sequenceRow = null;
            base.ReleaseManagedResources();
		}
		#endregion Methods

		#region Destructors

		~Sequence()
		{
			Dispose(false);
		}

		#endregion Destructors

        /// <summary>
        /// Adds an attribute object link for each measure- and node-association project attribute
        /// that this chapter does not already link by AttributeId.
        /// </summary>
        protected override void AddDefaultAttributes()
        {
            List<IAttribute> attributeProjectLinks = new List<IAttribute>(AttributeManager.GetMeasureAssociationAttributeProjectLinks());
            attributeProjectLinks.AddRange(AttributeManager.GetNodeAssociationAttributeProjectLinks());
            List<IAttribute> defaultAttributes = new List<IAttribute>();
            bool found = false;
            foreach (IAttribute attributeProjectLink in attributeProjectLinks)
            {
                foreach (AttributeObjectLink objectLink in AttributeObjectLinks)
                {
                    if (attributeProjectLink.AttributeId == objectLink.AttributeId)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    defaultAttributes.Add(attributeProjectLink);
                }
                found = false;
            }
            AttributeObjectLinkFacade facade = null;
            AttributeObjectLink link = null;
            foreach (IAttribute defaultAttribute in defaultAttributes)
            {
                facade = new AttributeObjectLinkFacade(Story, defaultAttribute, this);
                link = new AttributeObjectLink(Story, facade);
                AttributeObjectLinkManager.AddAttributeObjectLink(link);
            }
        }

        /// <summary>
        /// Creates the node for nodeToInsert, points its incoming edge at selectedNode, then
        /// recurses into the facades whose EdgeTo came from it. Children are sorted by display
        /// order; for children A, B, C, A is inserted with BelowNode and B and C with
        /// BelowNodeInSequence.
        /// </summary>
        private void InsertChildNodes(INode selectedNode, HotSpot hotSpot, NodeFacade nodeToInsert, ICollection<NodeFacade> nodesToInsert)
        {
            if(selectedNode != null)
            {
                if(nodeToInsert.EdgeTo != null)
                {
                    nodeToInsert.EdgeTo.NodeIdFrom = selectedNode.NodeId;
                }
            }
            INode newNode = null;
            // Any facade that is not a MeasureFacade is built as a Sequence.
            if(nodeToInsert is MeasureFacade)
            {
                newNode = new Measure(Story, nodeToInsert as MeasureFacade);
            }
            else
            {
                newNode = new Sequence(Story, nodeToInsert as SequenceFacade);
            }
            if (newNode != null)
            {
                if (nodeToInsert.EdgeTo != null)
                {
                    nodeToInsert.EdgeTo.NodeIdTo = newNode.NodeId;
                    new Edge(Story, nodeToInsert.EdgeTo);
                }
                Story.Nodes.Add(newNode);
                nodesToInsert.Remove(nodeToInsert);
                List<NodeFacade> children = new List<NodeFacade>(nodeToInsert.EdgesFrom.Count);
                // Child facades still name the facade's id as their edge source. Rewriting it to
                // the new node's id keeps their edges valid when they are built.
                foreach (NodeFacade childNodeFacade in nodesToInsert)
                {
                    if (childNodeFacade.EdgeTo != null && childNodeFacade.EdgeTo.NodeIdFrom == nodeToInsert.NodeId)
                    {
                        childNodeFacade.EdgeTo.NodeIdFrom = newNode.NodeId;
                        if (!children.Contains(childNodeFacade))
                        {
                            children.Add(childNodeFacade);
                        }
                    }
                }
                
                children.Sort(NodeFacade.CompareByDisplayOrder);
                hotSpot = HotSpot.BelowNode;
                foreach (NodeFacade child in children)
                {
                    InsertChildNodes(newNode, hotSpot, child, nodesToInsert);
                    if (hotSpot == HotSpot.BelowNode)
                    {
                        hotSpot = HotSpot.BelowNodeInSequence;
                    }
                }
            }
        }
	}
}
