using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Belnotro.Domain.Facade;
using Belnotro.Domain.Interfaces;
using Belnotro.Main.Management;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.Management.Draw;
using Belnotro.Main.Model.Domain;
using Belnotro.Main.Service.Application;
using Belnotro.Main.Service.Domain;
using Belnotro.UndoRedo;

namespace Belnotro.Main.Framework.UndoRedo
{
    /// <summary>
    /// Undoes the paste of a cut selection: the moved nodes go back to their parent and display
    /// order, the edges the paste built are removed, and the edges it deleted or redirected are
    /// put back as they were. The returned command puts the paste's result back.
    /// </summary>
    public sealed class UndoPasteCutSelectionCommand : UndoCommand
    {
        #region Fields

        /// <summary>Node states to restore, keyed by node id.</summary>
        private Dictionary<int, NodeFacade> m_nodeStates;

        /// <summary>Edge states to restore, keyed by edge id; null means the edge must not exist.</summary>
        private Dictionary<int, EdgeFacade> m_edgeStates;

        #endregion

        #region Constructors

        /// <summary>
        /// selectedNodeFacades are the cut nodes as they were before the paste, movedNodeFacades
        /// the same nodes after it. cutEdges, reassignedEdges and removedEdges are snapshots of
        /// edges taken before the paste changed or deleted them; insertedEdges are the edges the
        /// paste built.
        /// </summary>
        public UndoPasteCutSelectionCommand(string actionText,
                                            Collection<NodeFacade> selectedNodeFacades,
                                            Collection<NodeFacade> movedNodeFacades,
                                            Collection<EdgeFacade> cutEdges,
                                            Collection<EdgeFacade> reassignedEdges,
                                            Collection<EdgeFacade> removedEdges,
                                            Collection<EdgeFacade> insertedEdges)
            : base(actionText)
        {
            if (selectedNodeFacades == null)
            {
                throw new ArgumentNullException("selectedNodeFacades");
            }

            m_nodeStates = new Dictionary<int, NodeFacade>();
            foreach (NodeFacade node in selectedNodeFacades)
            {
                if (!m_nodeStates.ContainsKey(node.NodeId))
                {
                    m_nodeStates.Add(node.NodeId, node);
                }
            }

            // The earliest snapshot of an edge wins: the cut edges were taken before anything
            // changed, removed edges before their deletion, reassigned edges at their change.
            m_edgeStates = new Dictionary<int, EdgeFacade>();
            AddEdgeStates(cutEdges);
            AddEdgeStates(removedEdges);
            AddEdgeStates(reassignedEdges);
            if (insertedEdges != null)
            {
                foreach (EdgeFacade edge in insertedEdges)
                {
                    if (!m_edgeStates.ContainsKey(edge.EdgeId))
                    {
                        m_edgeStates.Add(edge.EdgeId, null);
                    }
                }
            }
        }

        private UndoPasteCutSelectionCommand(string actionText,
                                             Dictionary<int, NodeFacade> nodeStates,
                                             Dictionary<int, EdgeFacade> edgeStates)
            : base(actionText)
        {
            m_nodeStates = nodeStates;
            m_edgeStates = edgeStates;
        }

        private void AddEdgeStates(IEnumerable<EdgeFacade> edges)
        {
            if (edges == null)
            {
                return;
            }
            foreach (EdgeFacade edge in edges)
            {
                if (!m_edgeStates.ContainsKey(edge.EdgeId))
                {
                    m_edgeStates.Add(edge.EdgeId, edge);
                }
            }
        }

        #endregion

        #region IUndo Members

        public override IUndo Restore()
        {
            IStory story = StoryFileManager.CurrentStory;

            // The current state of the same nodes and edges is what the redo puts back.
            Dictionary<int, NodeFacade> currentNodes = new Dictionary<int, NodeFacade>();
            foreach (int nodeId in m_nodeStates.Keys)
            {
                INode node = story.Nodes.FindById(nodeId);
                if (node is IMeasure)
                {
                    currentNodes.Add(nodeId, new MeasureFacade(node as IMeasure));
                }
                else if (node is ISequence)
                {
                    currentNodes.Add(nodeId, new SequenceFacade(node as ISequence));
                }
            }
            Dictionary<int, EdgeFacade> currentEdges = new Dictionary<int, EdgeFacade>();
            foreach (int edgeId in m_edgeStates.Keys)
            {
                IEdge edge = story.Connections.FindById(edgeId);
                currentEdges.Add(edgeId, edge == null ? null : new EdgeFacade(edge));
            }
            IUndo redo = new UndoPasteCutSelectionCommand(Text, currentNodes, currentEdges);

            bool drawState = ApplicationDelegate.DrawEnabled;
            ApplicationDelegate.DrawEnabled = false;
            try
            {
                StorySelectionManager.Clear();

                foreach (NodeFacade state in m_nodeStates.Values)
                {
                    INode node = story.Nodes.FindById(state.NodeId);
                    if (node != null)
                    {
                        node.ParentId = state.ParentId;
                        node.DisplayOrder = state.DisplayOrder;
                    }
                }

                // Edges that must not exist go first, so a restored edge never meets a pasted one
                // between the same nodes.
                foreach (KeyValuePair<int, EdgeFacade> state in m_edgeStates)
                {
                    if (state.Value == null)
                    {
                        IEdge edge = story.Connections.FindById(state.Key);
                        if (edge != null)
                        {
                            edge.Delete();
                        }
                    }
                }

                foreach (KeyValuePair<int, EdgeFacade> state in m_edgeStates)
                {
                    if (state.Value != null)
                    {
                        IEdge edge = story.Connections.FindById(state.Key);
                        if (edge == null)
                        {
                            new Edge(story, state.Value);
                        }
                        else
                        {
                            edge.NodeIdFrom = state.Value.NodeIdFrom;
                            edge.NodeIdTo = state.Value.NodeIdTo;
                            edge.EdgeTypeId = (int)state.Value.EdgeType;
                        }
                    }
                }

                foreach (int nodeId in m_nodeStates.Keys)
                {
                    StorySelectionManager.Add(nodeId, false, false);
                }

                StoryDataService.PersistDataSet();
            }
            finally
            {
                ApplicationDelegate.DrawEnabled = drawState;
                NodeEdgeSetManager.OnCollectionChanged(null);
            }

            return redo;
        }

        #endregion

        #region Protected Methods

        protected override void ReleaseManagedResources()
        {
            m_nodeStates = null;
            m_edgeStates = null;

            base.ReleaseManagedResources();
        }

        #endregion
    }
}
