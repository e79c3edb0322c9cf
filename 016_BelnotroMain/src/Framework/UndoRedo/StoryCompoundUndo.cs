/*
 * Undoes a group of story changes with drawing turned off, passes base.Restore a new group of this
 * type with the same text, and returns what base.Restore gives back as the redo step.
 */
using Belnotro.Main.Management.Domain;
using Belnotro.Main.Service.Application;
using Belnotro.UndoRedo;

namespace Belnotro.Main.Framework.UndoRedo
{
    public sealed class StoryCompoundUndo : CompoundUndo
    {
        public StoryCompoundUndo(string actionText)
            : base(actionText)
        {
        }

        public override CompoundUndo Restore()
        {
            CompoundUndo redoOperation = null;

            bool drawEnabled = ApplicationDelegate.DrawEnabled;
            if (drawEnabled)
            {
                ApplicationDelegate.DrawEnabled = false;
            }

            redoOperation = base.Restore(new StoryCompoundUndo(Text));

            // The saved flag is put back rather than set to true, and only then is the node
            // collection forced to report a change, once, after all the undo steps.
            ApplicationDelegate.DrawEnabled = drawEnabled;
            NodeEdgeSetManager.OnCollectionChanged(null);

            return redoOperation;
        }
    }
}
