using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Belnotro.DesignCenter.Model;
using Belnotro.DesignCenter.View;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.Main.Management;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.Management.Draw;
using Belnotro.Main.Management.Edit;
using Belnotro.Main.Service.Application;
using Belnotro.Main.View.NodeEdgeSetView.Graph;
using Xunit;

namespace Belnotro.Main.Tests
{
    /// <summary>
    /// The Edit menu's commands reach the focused control as keystrokes (User32.keybd_event).
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class EditMenuTests
    {
        private readonly ProgramFixture m_fixture;

        public EditMenuTests(ProgramFixture fixture)
        {
            m_fixture = fixture;
        }

        [Fact]
        public void TheEditMenuCopiesPastesCutsDeletesAndGroupsPagesOfTheStoryMap()
        {
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                IStory story = StoryFileManager.CurrentStory;
                int first = StoryEditService.InsertPage();
                int second = StoryEditService.InsertPage();
                // The Edit menu acts on the focused area, so the story map needs focus first.
                ProgramFixture.FindAll<StoryMapDrawingControl>(m_fixture.MainWindow).First().Focus();
                Assert.Equal(FocusedArea.Story, m_fixture.MainWindow.FocusedArea);

                Select(first);
                Click("menuStripSubItemEditCopy");
                Click("menuStripSubItemEditPaste");
                // The paste added exactly one page besides the two.
                int copy = story.Pages.Single(v => v.NodeId != first && v.NodeId != second).NodeId;

                Select(copy);
                Click("menuStripSubItemEditDelete");
                Assert.DoesNotContain(story.Pages, v => v.NodeId == copy);

                // A cut page stays until the paste moves it.
                Select(second);
                Click("menuStripSubItemEditCut");
                Assert.True(ClipboardManager.WasSelectionCut);
                // The paste goes to the hot spot set on the first page.
                HotSpotManager.SetHotSpotNodeEdgeSet(first, HotSpot.Down);
                Click("menuStripSubItemEditPaste");
                // Pasting a cut empties the story clipboard.
                Assert.False(ClipboardManager.DoesStoryClipboardContainItems);
                // The cut page was moved, not copied, so the same two ids remain.
                Assert.Equal(new[] { first, second }, story.Pages.Select(v => v.NodeId).OrderBy(v => v));

                StorySelectionManager.Add(first, false, true);
                StorySelectionManager.Add(story.Pages.Single(v => v.NodeId != first).NodeId, false, false);
                Click("menuStripSubItemEditGroup");
                // Grouping made exactly one sequence, and both pages become its children.
                int chapter = story.Nodes.OfType<ISequence>().Single().NodeId;
                Assert.All(story.Pages, v => Assert.Equal(chapter, v.ParentId));
            });
        }

        [Fact]
        public void EditDeleteRemovesTheSelectedComponentOfThePageEditor()
        {
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                StorySelectionManager.Add(StoryEditService.InsertPage(), true, true);
            });
            FPComponent text = null;
            // Up to 300 × 100 ms = 30 s. The text box is inserted only when the item is enabled
            // and the page is empty, so at most one is added.
            for (int i = 0; i < 300 && text == null; i++)
            {
                // Insert > Text Box once the page is open in the page editor.
                Thread.Sleep(100);
                m_fixture.Run(() =>
                {
                    if (m_fixture.MenuItem("menuStripSubItemInsertTextBox").Enabled && DesignControl.Manager.ComponentCount == 0)
                        m_fixture.MenuItem("menuStripSubItemInsertTextBox").PerformClick();
                    text = DesignControl.Manager.Components.FirstOrDefault();
                });
            }
            Assert.NotNull(text);

            m_fixture.Run(() =>
            {
                // Focusing the page editor sends Delete to it instead of to the story map.
                DesignControl.Manager.PageEditor.Focus();
                Assert.Equal(FocusedArea.PageEditor, m_fixture.MainWindow.FocusedArea);
                DesignControl.Manager.AddToSelection(text);
                Click("menuStripSubItemEditDelete");
                Assert.DoesNotContain(text, DesignControl.Manager.Components);
            });
        }

        private static void Select(int nodeId)
        {
            StorySelectionManager.Add(nodeId, false, true);
        }

        /// <summary>
        /// Opens the Edit menu, which enables its items for the focused area, and clicks one.
        /// </summary>
        private void Click(string name)
        {
            ToolStripMenuItem edit = (ToolStripMenuItem)m_fixture.MenuItem("menuStripItemEdit");
            // The dropdown must be shown so the item's Enabled state is set before PerformClick.
            edit.ShowDropDown();
            m_fixture.MenuItem(name).PerformClick();
            edit.HideDropDown();
        }
    }
}
