/*
 * Reverses a node deletion. Restore rebuilds a Measure or Sequence from the saved facade and
 * constructs Edge objects for the facade's incoming edge and each outgoing edge. It then selects
 * the new node and persists the data set. It returns an UndoInsertNodeCommand for the same facade,
 * so the two commands can alternate between undo and redo.
 */
namespace Belnotro.Main.Framework.UndoRedo {
    using System;
    using Belnotro.UndoRedo;
    using Belnotro.Domain.Facade;
    using Belnotro.Domain.Interfaces;
    using Belnotro.Main.Management.Draw;
    using Belnotro.Main.Management;
    using Belnotro.Main.Management.Domain;
    using Belnotro.Main.Model.Domain;

    using Belnotro.Main.Service.Domain;
    using Belnotro.Main.Service.Application;


    public sealed class UndoDeleteNodeCommand : UndoCommand {
        /// <summary>
        /// Snapshot of the deleted node. Restore reads the node and its edge facades from it, and
        /// it is set to null on release.
        /// </summary>
        private NodeFacade m_node;

        public UndoDeleteNodeCommand(string actionText, NodeFacade node)
            : base(actionText) {
            // Restore dereferences the facade without checking it, so a null facade is rejected
            // here instead.
            if (node == null)
                throw new ArgumentNullException("node");
            this.m_node = node;
        }

        public override IUndo Restore() {
            // The inverse command is built before the rebuild from the same text and facade, so
            // redoing deletes exactly this node again.
            IUndo retValue = new UndoInsertNodeCommand(base.Text, this.m_node);
            // The caller's drawing state is saved so that this earlier value, rather than simply
            // true, is put back after the rebuild.
            bool drawState = ApplicationDelegate.DrawEnabled;
            ApplicationDelegate.DrawEnabled = false;

            EditManagerBase.Current.DisableEditing();

            StorySelectionManager.Clear();

            INode node = null;
            // A MeasureFacade becomes a Measure; any other facade is cast with as and passed to
            // Sequence.
            if (this.m_node as MeasureFacade != null) {
                node = new Measure(StoryFileManager.CurrentStory, this.m_node as MeasureFacade);
            } else {
                node = new Sequence(StoryFileManager.CurrentStory, this.m_node as SequenceFacade);
            }

            if (this.m_node.EdgeTo != null) {
                IEdge edge = new Edge(StoryFileManager.CurrentStory, this.m_node.EdgeTo);
            }

            foreach (EdgeFacade ef in this.m_node.EdgesFrom) {
                IEdge edge = new Edge(StoryFileManager.CurrentStory, ef);
            }

            StorySelectionManager.Add(node.NodeId, true, true);
            StoryDataService.PersistDataSet();

            ApplicationDelegate.DrawEnabled = drawState;
            // Raised only after drawing has been restored, with null as its argument.
            NodeEdgeSetManager.OnCollectionChanged(null);
            return retValue;
        }

        protected override void ReleaseManagedResources() {
            if (this.m_node != null) {
                this.m_node = null;
            }
            base.ReleaseManagedResources();
        }
    }
}
