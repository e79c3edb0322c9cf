#region Usings


#endregion

namespace Belnotro.Main.Framework.UndoRedo
{
    /// <summary>
    /// Base class for all classes that represent
    /// story-related actions the user can undo with
    /// Undo/Redo menu commands
    /// </summary>
    public abstract class UndoStoryCommand : Belnotro.UndoRedo.UndoCommand
    {
		#region Lifecycle
		
		/// <summary>
        /// Constructor to initialize all
        /// member variables
        /// </summary>
        /// <param name="actionText">
        /// This represents the Undo action text that appears 
        /// next to the Edit->Undo menu item in the Belnotro UI
        /// </param>
        /// <param name="nodeId">
        /// The NodeId of the Node that the user acted upon
        /// </param>
        protected UndoStoryCommand(string actionText, int nodeId)
            : base(actionText)
        {
            // The id is stored, not the node, so the command holds no reference to the node
            // object.
            m_nodeId = nodeId;
        }

		#endregion

		#region Accessors/mutators

        /// <summary>
        /// Property to get the underlying node associated
        /// with this instance
        /// </summary>
        public int NodeId
        {
            get { return m_nodeId; }
        }

		#endregion

		#region Member variables

        /// <summary>
        /// Set only in the constructor; no setter exists.
        /// </summary>
        int m_nodeId;

		#endregion

    }
}
