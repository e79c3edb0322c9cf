namespace Belnotro.UndoRedo
{
    /// <summary>
    /// An entry of the undo history: a step that can revert itself.
    /// </summary>
    public interface IUndo
    {
        /// <summary>
        /// The text describing the action, shown in the Undo and Redo menu items.
        /// </summary>
        string Text { get; }

        /// <summary>
        /// Reverts the step and returns the entry that reverts it again.
        /// </summary>
        IUndo Restore();
    }
}
