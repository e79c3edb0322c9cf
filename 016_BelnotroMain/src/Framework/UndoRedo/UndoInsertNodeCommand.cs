#region Usings

using System;
using Belnotro.Main.Service.Application;
using Belnotro.Main.Management;
using Belnotro.Domain.Facade;
using Belnotro.UndoRedo;

#endregion

namespace Belnotro.Main.Framework.UndoRedo
{
    /// <summary>
    /// Class to encapsulate a story action the user performed
    /// on the current story such as stretching, adding, or
    /// deleting a Node
    /// </summary>
    public sealed class UndoInsertNodeCommand : UndoCommand, IDisposable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="actionText">
        /// The type of user action such as Edit, Insert, etc
        /// </param>
        /// <param name="node">
        /// The node upon which the action occurred
        /// </param>
        public UndoInsertNodeCommand(string actionText, NodeFacade node)
            : base(actionText)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }
            m_node = node;
        }

        public override IUndo Restore()
        {
            // The redo of an insert is a delete of the same node, built before the node is
            // removed.
            IUndo redoAction = new UndoDeleteNodeCommand(Text, m_node);

            Belnotro.Domain.Interfaces.INode nodeToRemove = 
                StoryFileManager.CurrentStory.Nodes.FindById(m_node.NodeId);
            // Skips the delete when the node is already gone, so undo does not fail on a missing
            // node.
            if (nodeToRemove != null)
            {
                StoryEditService.Delete(nodeToRemove);
            }

            return redoAction;
        }

        #region Disposable support

        /// <summary>
        /// Clears the node reference; Restore afterwards would fail reading NodeId.
        /// </summary>
        protected override void ReleaseManagedResources()
        {
            if (m_node != null)
            {
                m_node = null;
            }
            base.ReleaseManagedResources();
        }

        #endregion

        private NodeFacade m_node;

    }
}
