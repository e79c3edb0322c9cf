namespace Belnotro.Main.Framework.UndoRedo {
    /// <summary>
    /// The base class for any undo/redo command that is involved with managing binaries.
    /// </summary>
    public abstract class UndoBinaryCommand : UndoStoryCommand {
        /// <summary>
        /// Passes both arguments unchanged to UndoStoryCommand; this class adds no state.
        /// </summary>
        protected UndoBinaryCommand(string actionText, int nodeid) : base(actionText, nodeid) {
        }
    }
}
