using System.Collections.Generic;
using Belnotro.UndoRedo;
using Xunit;

namespace Belnotro.Tests
{
    public class UndoControllerTests
    {
        // Adds an item to a list when done; its Restore removes it again and returns the re-add.
        sealed class AddItemCommand : UndoCommand
        {
            readonly List<string> m_items;
            readonly string m_item;
            readonly bool m_added;

            public AddItemCommand(string text, List<string> items, string item, bool added)
                : base(text)
            {
                m_items = items;
                m_item = item;
                m_added = added;
            }

            public override IUndo Restore()
            {
                // m_added tells whether this command's step added the item; undoing an add removes
                // it.
                if (m_added)
                    m_items.Remove(m_item);
                else
                    m_items.Add(m_item);
                // The returned command has m_added flipped, so restoring it again reverses this
                // restore.
                return new AddItemCommand(Text, m_items, m_item, !m_added);
            }
        }

        sealed class TestCompoundUndo : CompoundUndo
        {
            public TestCompoundUndo(string text) : base(text) { }

            public override CompoundUndo Restore()
            {
                // A fresh compound with the same Text goes to the base, so the restored step keeps
                // its label for UndoText and RedoText.
                return base.Restore(new TestCompoundUndo(Text));
            }
        }

        static void Add(UndoController controller, List<string> items, string item)
        {
            // The item is added before Do records the command; the assertions expect Do only to
            // record it, not apply it.
            items.Add(item);
            controller.Do(new AddItemCommand("Add " + item, items, item, true));
        }

        [Fact]
        public void UndoAndRedoRestoreTheStateAndMoveTheStepBetweenHistories()
        {
            var items = new List<string>();
            var controller = new UndoController();
            Add(controller, items, "a");
            Add(controller, items, "b");

            Assert.Equal("Add b", controller.UndoText);
            // Undo moves the step, with its text, into the redo history.
            controller.Undo();
            Assert.Equal(new[] { "a" }, items);
            Assert.True(controller.CanRedo);
            Assert.Equal("Add b", controller.RedoText);

            controller.Redo();
            Assert.Equal(new[] { "a", "b" }, items);
            Assert.False(controller.CanRedo);

            // A new step after an undo empties the redo history.
            controller.Undo();
            Add(controller, items, "c");
            Assert.False(controller.CanRedo);
            Assert.Equal(string.Empty, controller.RedoText);
        }

        [Fact]
        public void CompoundDoIsUndoneAsOneStepAndAnEmptyOneRecordsNothing()
        {
            var items = new List<string>();
            var controller = new UndoController();
            controller.BeginCompoundDo(new TestCompoundUndo("Add Two"));
            Add(controller, items, "a");
            Add(controller, items, "b");
            Assert.True(controller.InCompoundDo);
            // Steps done inside a compound are held until EndCompoundDo, so nothing can be undone
            // yet.
            Assert.False(controller.CanUndo);
            // True means the compound recorded at least one step.
            Assert.True(controller.EndCompoundDo());

            controller.BeginCompoundDo(new TestCompoundUndo("Nothing"));
            // An empty compound gives false and leaves "Add Two" as the step to undo.
            Assert.False(controller.EndCompoundDo());

            Assert.Equal("Add Two", controller.UndoText);
            // One Undo reverts both adds of the compound.
            controller.Undo();
            Assert.Empty(items);
            Assert.False(controller.CanUndo);

            controller.Redo();
            Assert.Equal(new[] { "a", "b" }, items);
        }

        [Fact]
        public void RollbackUndoRevertsTheLastStepAndLeavesNothingToRedo()
        {
            var items = new List<string>();
            var controller = new UndoController();
            Add(controller, items, "a");

            // Inside a compound only the step done in it is rolled back.
            controller.BeginCompoundDo(new TestCompoundUndo("Add B"));
            Add(controller, items, "b");
            controller.RollbackUndo();
            Assert.Equal(new[] { "a" }, items);
            // The rolled-back step is gone, so the compound ends empty and records nothing.
            Assert.False(controller.EndCompoundDo());

            // Outside a compound RollbackUndo reverts the last step and, unlike Undo, leaves
            // nothing to redo.
            controller.RollbackUndo();
            Assert.Empty(items);
            Assert.False(controller.CanUndo);
            Assert.False(controller.CanRedo);
        }
    }
}
