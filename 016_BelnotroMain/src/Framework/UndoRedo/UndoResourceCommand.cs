namespace Belnotro.Main.Framework.UndoRedo
{
    /// <summary>
    /// The base class of the undo/redo commands that add resources to a page or remove them from
    /// it. NodeId is the page's node, which the edit menu opens before undoing.
    /// </summary>
    public abstract class UndoResourceCommand : UndoBinaryCommand
    {
        protected UndoResourceCommand(string actionText, int nodeId)
            : base(actionText, nodeId)
        {
        }
    }
}
