#region Usings

using System;
using Belnotro.Main.Service.Application;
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
    public sealed class UndoReplaceNodeCommand : UndoCommand
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="actionText">
        /// The type of user action such as Edit, Insert, etc
        /// </param>
        /// <param name="originalNode">
        /// The node as it was before the action
        /// </param>
        /// <param name="newNode">
        /// The node that replaced it
        /// </param>
        public UndoReplaceNodeCommand(string actionText, NodeFacade originalNode, 
            NodeFacade newNode)
            : base(actionText)
        {
            if (originalNode == null)
            {
                throw new ArgumentNullException("originalNode");
            }
            if (newNode == null)
            {
                throw new ArgumentNullException("newNode");
            }

            m_originalNode = originalNode;
            m_newNode = newNode;
        }

        public override IUndo Restore()
        {
            // The redo command swaps the two nodes, so restoring it puts the new node back in
            // place of the original.
            IUndo redoAction = new UndoReplaceNodeCommand(Text, m_newNode, m_originalNode);

            // Both nodes are cast to MeasureFacade; a node of another facade type reaches the
            // service as null.
            StoryEditService.ReplaceMeasureType(m_originalNode as MeasureFacade, 
                m_newNode as MeasureFacade);

            return redoAction;
        }

        #region Disposable support

        /// <summary>
        /// Dropping both references lets the nodes be collected once the command is released;
        /// Restore must not run after this.
        /// </summary>
        protected override void ReleaseManagedResources()
        {
            if (m_originalNode != null)
            {
                m_originalNode = null;
            }
            if (m_newNode != null)
            {
                m_newNode = null;
            }
            base.ReleaseManagedResources();
        }

        #endregion

        private NodeFacade m_originalNode;
        private NodeFacade m_newNode;

    }
}
