/*
 * Drives story editing in the running program and checks the results against the story model.
 * Every test starts a fresh story with StoryFileManager.New, adds pages with
 * StoryEditService.InsertPage and works through m_fixture.Run. It then checks pages, connections,
 * hotspots, chapters, layout and undo/redo. A step that shows a modal dialog is handled
 * differently. It is either queued on the main window with BeginInvoke, or answered by a
 * background task that polls for the form, so the test can find and close the dialog while that
 * step waits. The classes of the collection share one fixture, so each test replaces whatever
 * story the last one left.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Belnotro.DesignCenter.View;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.Main.Management;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.Management.Draw;
using Belnotro.Main.Management.Edit;
using Belnotro.Main.Model.Domain;
using Belnotro.Main.Service.Application;
using Xunit;

namespace Belnotro.Main.Tests
{
    /// <summary>
    /// Belongs to the collection that shares ProgramFixture, so xUnit runs these tests one at a
    /// time against one program and its current story.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class StoryEditingTests
    {
        /// <summary>
        /// Gives the tests the program's main window, its data folder, Run and the wait helpers.
        /// </summary>
        private readonly ProgramFixture m_fixture;

        public StoryEditingTests(ProgramFixture fixture)
        {
            m_fixture = fixture;
        }

        /// <summary>
        /// Two pages give one connection, from the first to the second. Deleting the second takes
        /// that connection with it, and a single Undo must bring back both with their old ids.
        /// </summary>
        [Fact]
        public void ADeletedPageComesBackWithItsConnectionOnUndo()
        {
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                IStory story = StoryFileManager.CurrentStory;

                // InsertPage returns the new page's node id, which the connection checks below
                // compare against.
                int first = StoryEditService.InsertPage();
                int second = StoryEditService.InsertPage();

                // The second page is inserted below the first and connected to it.
                Assert.Equal(2, story.Pages.Count);
                IEdge edge = story.Connections.Single();
                Assert.Equal(first, edge.NodeIdFrom);
                Assert.Equal(second, edge.NodeIdTo);

                // Delete reports success as a bool; the page count and the empty Connections show
                // the edge went with the page.
                Assert.True(StoryEditService.Delete(story.Nodes.FindById(second)));
                Assert.Single(story.Pages);
                Assert.Empty(story.Connections);

                ApplicationManagerBase.Current.UndoController.Undo();

                // Ids are sorted before comparing, so the order Pages has after undo does not
                // matter.
                Assert.Equal(new[] { first, second }, story.Pages.Select(v => v.NodeId).OrderBy(v => v));
                edge = story.Connections.Single();
                Assert.Equal(first, edge.NodeIdFrom);
                Assert.Equal(second, edge.NodeIdTo);
            });
        }

        /// <summary>
        /// Saves to the fixture's data folder, closes and reopens. Each page's id and name must
        /// come back unchanged, with one connection between two different pages.
        /// </summary>
        [Fact]
        public void ASavedStoryOpensWithTheSamePagesAndConnection()
        {
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                StoryEditService.InsertPage();
                StoryEditService.InsertPage();
                // Each page becomes "id name", sorted, so the order pages are read back from the
                // file does not matter.
                List<string> pages = StoryFileManager.CurrentStory.Pages.Select(v => v.NodeId + " " + v.Name).OrderBy(v => v).ToList();

                string file = Path.Combine(m_fixture.DataHome, "Saved.fly");
                Assert.True(StoryFileManager.SaveAs(file, false));
                // Close must leave no current story, so everything checked after Open comes from
                // the file.
                StoryFileManager.Close();
                Assert.Null(StoryFileManager.CurrentStory);

                Assert.True(StoryFileManager.Open(file));
                IStory opened = StoryFileManager.CurrentStory;
                Assert.Equal(pages, opened.Pages.Select(v => v.NodeId + " " + v.Name).OrderBy(v => v).ToList());
                IEdge edge = opened.Connections.Single();
                Assert.Equal(pages.Count, 2);
                Assert.NotEqual(edge.NodeIdFrom, edge.NodeIdTo);
            });
        }

        /// <summary>
        /// Three pages in a chain. The third is cut and pasted below the first, which rewires the
        /// connections, and one Undo and one Redo must switch between the two states.
        /// </summary>
        [Fact]
        public void UndoingTheMoveOfACutPageRestoresTheConnectionsAndRedoMovesItAgain()
        {
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                int first = StoryEditService.InsertPage();
                int second = StoryEditService.InsertPage();
                int third = StoryEditService.InsertPage();
                // For ids 1, 2 and 3 the chain reads "1>2 2>3".
                string chain = Connections();
                Assert.Equal(string.Format("{0}>{1} {1}>{2}", first, second, third), chain);

                // The last page is cut and pasted below the first one.
                StorySelectionManager.Add(third, false, true);
                // The third page alone is selected and holds the hotspot with Replace, so Cut acts
                // on that page.
                HotSpotManager.SetHotSpotNodeEdgeSet(third, HotSpot.Replace);
                StoryEditService.Cut();
                Assert.True(ClipboardManager.WasSelectionCut);
                // Moving the hotspot to Down on the first page makes Paste insert below it, ahead
                // of the second.
                HotSpotManager.SetHotSpotNodeEdgeSet(first, HotSpot.Down);
                StoryEditService.Paste();
                string moved = Connections();
                // For ids 1, 2 and 3 this expects "1>3 3>2": the cut page now sits between the
                // first and the second.
                Assert.Equal(string.Format("{0}>{2} {2}>{1}", first, second, third), moved);
                // A cut selection is pasted only once; after the paste the story clipboard holds
                // nothing.
                Assert.False(ClipboardManager.DoesStoryClipboardContainItems);

                // A single Undo must restore the chain from before the cut, so cut and paste undo
                // as one move.
                ApplicationManagerBase.Current.UndoController.Undo();
                Assert.Equal(chain, Connections());

                // Redo must give exactly the connections the paste produced.
                ApplicationManagerBase.Current.UndoController.Redo();
                Assert.Equal(moved, Connections());
            });
        }

        /// <summary>
        /// File &gt; Close with the page editor focused and the clipboard empty: the program asks
        /// whether to save, and on No the story closes and the menus follow.
        /// </summary>
        [Fact]
        public void FileCloseClosesTheStoryFromThePageEditor()
        {
            // Set in the first Run and clicked in a later one, so the menu item is looked up only
            // once.
            ToolStripMenuItem close = null;
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                StoryEditService.InsertPage();
                DesignControl.Manager.PageEditor.Focus();
                Clipboard.Clear();
                // The strip's item collections are indexed by item Name.
                ToolStripMenuItem file = (ToolStripMenuItem)m_fixture.MainWindow.MainMenuStrip.Items["menuStripItemFile"];
                close = (ToolStripMenuItem)file.DropDownItems["menuStripSubItemFileClose"];
            });

            // The question is answered once it is shown.
            Task answer = Task.Run(() =>
            {
                // Polls up to 300 times, 100 ms apart (about 30 seconds), for an open form
                // captioned "Save?".
                for (int i = 0; i < 300; i++)
                {
                    Form ask = null;
                    m_fixture.Run(() => ask = Application.OpenForms.Cast<Form>().FirstOrDefault(v => v.Text == "Save?"));
                    if (ask != null)
                    {
                        // Setting DialogResult on a modal form closes it, and ShowDialog returns
                        // No, so the story closes unsaved.
                        m_fixture.Run(() => ask.DialogResult = DialogResult.No);
                        return;
                    }
                    Thread.Sleep(100);
                }
            });
            // The click does not return until the modal question is answered by the task above.
            m_fixture.Run(() => close.PerformClick());
            // The task has normally finished when the click returns; if it is still polling after
            // 5 seconds, the test fails.
            Assert.True(answer.Wait(TimeSpan.FromSeconds(5)));

            m_fixture.Run(() =>
            {
                // With no story loaded, File > Close must be disabled.
                Assert.False(StoryFileManager.IsStoryLoaded);
                Assert.False(close.Enabled);
            });
        }

        /// <summary>
        /// Only one page holds the hotspot: setting it on the second must clear the first's to
        /// None.
        /// </summary>
        [Fact]
        public void APageLosesItsHotSpotWhenTheHotSpotMovesToAnotherPage()
        {
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                INode first = StoryFileManager.CurrentStory.Nodes.FindById(StoryEditService.InsertPage());
                INode second = StoryFileManager.CurrentStory.Nodes.FindById(StoryEditService.InsertPage());

                HotSpotManager.SetHotSpotNodeEdgeSet(first.NodeId, HotSpot.Down);
                HotSpotManager.SetHotSpotNodeEdgeSet(second.NodeId, HotSpot.Down);
                Assert.Equal(HotSpot.None, first.HotSpot);
                Assert.Equal(HotSpot.Down, second.HotSpot);
            });
        }

        /// <summary>
        /// A link from the third page back to the second makes a cycle in the story map, and auto
        /// layout must still finish and place the third page.
        /// </summary>
        [Fact]
        public void AStoryMapWithALinkBackToAnEarlierPageIsLaidOut()
        {
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                StoryEditService.InsertPage();
                int second = StoryEditService.InsertPage();
                INode third = StoryFileManager.CurrentStory.Nodes.FindById(StoryEditService.InsertPage());
                // Creating the Edge with the story is all it takes to add it; no separate add call
                // follows.
                new Edge(StoryFileManager.CurrentStory, third.NodeId, second, EdgeType.Link);
                // GridX is reset so the assertion sees the column the layout computes, not one
                // left over from the inserts.
                third.GridX = 0;

                // Lays out z-level 0 from the origin; the third page must land at GridX 2, after
                // the first two, despite the link back.
                StoryLayoutManager.AutoLayoutNodeEdgeSetsAtZLevel(0, PointF.Empty, true);
                Assert.Equal(2, third.GridX);
            });
        }

        /// <summary>
        /// A chapter whose pages link back to its first page has no first page to take its
        /// place: ungrouping it is refused with a message.
        /// </summary>
        [Fact]
        public void UngroupingAChapterWhosePagesLoopIsRefusedWithAMessage()
        {
            // Written in the first Run and read by the queued call, which runs later on the
            // window's thread.
            int chapter = 0;
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                IStory story = StoryFileManager.CurrentStory;
                int first = StoryEditService.InsertPage();
                int second = StoryEditService.InsertPage();
                StorySelectionManager.Add(first, false, true);
                StorySelectionManager.Add(second, false, false);
                // Both pages are selected and grouped, so the story then has one ISequence, the
                // chapter.
                StoryEditService.GroupSelectionIntoChapter();
                chapter = story.Nodes.OfType<ISequence>().Single().NodeId;
                // The link back from the second page to the first is added only after grouping, so
                // the chapter's pages loop.
                new Edge(story, second, first, EdgeType.Link);
            });

            // Chapter > Ungroup on the chapter, selected with the hotspot on it.
            m_fixture.MainWindow.BeginInvoke(new MethodInvoker(() =>
            {
                // Runs through BeginInvoke because the refusal shows a modal message box; a
                // blocking call would not return until the box closed.
                StorySelectionManager.Add(chapter, false, true);
                HotSpotManager.SetHotSpotNodeEdgeSet(chapter, HotSpot.Replace);
                StoryEditService.UngroupSelectedChapters();
            }));
            // WaitForForm polls the fixture's open forms for the message box by its caption.
            Form box = m_fixture.WaitForForm(v => v.Text == "Cannot Ungroup Chapter");
            m_fixture.Run(() =>
            {
                // Closing the box lets the queued call finish, and the chapter must still be there
                // with the same id.
                box.Close();
                Assert.Equal(chapter, StoryFileManager.CurrentStory.Nodes.OfType<ISequence>().Single().NodeId);
            });
        }

        /// <summary>
        /// The first page, which no connection leads to, is no page's sibling and shares no
        /// parent page with one, as when a page is dragged onto it on the story map.
        /// </summary>
        [Fact]
        public void TheFirstPageIsNoPagesSibling()
        {
            // The first page has no connection leading to it, so neither page is the other's
            // sibling, and the second shares no parent with the first.
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                IStory story = StoryFileManager.CurrentStory;
                INode first = story.Nodes.FindById(StoryEditService.InsertPage());
                INode second = story.Nodes.FindById(StoryEditService.InsertPage());

                Assert.False(first.IsSibling(second));
                Assert.False(second.IsSibling(first));
                Assert.False(second.HasCommonParentNode(first));
            });
        }

        /// <summary>
        /// Two pages that follow one page are its branches: the later one, dragged onto the first
        /// on the story map, moves before it.
        /// </summary>
        [Fact]
        public void TheBranchesOfAPageAreReorderedAmongThemselves()
        {
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                IStory story = StoryFileManager.CurrentStory;
                INode first = story.Nodes.FindById(StoryEditService.InsertPage());
                INode second = story.Nodes.FindById(StoryEditService.InsertPage());
                INode third = story.Nodes.FindById(StoryEditService.InsertPage());
                // The connection into the third page is removed and replaced by one from the
                // first, so the second and third pages both follow the first.
                story.Connections.Single(v => v.NodeIdTo == third.NodeId).Delete();
                new Edge(story, first.NodeId, third.NodeId, EdgeType.Normal);

                Assert.True(third.IsSibling(second));
                // The third page is the later branch; after the move its DisplayOrder must be
                // lower than the second's.
                NodeEdgeSetManager.MoveNodeOrder(second, third);
                Assert.True(third.DisplayOrder < second.DisplayOrder);
            });
        }

        /// <summary>
        /// The story's connections as "from&gt;to", in the order of their source and target ids.
        /// </summary>
        private static string Connections()
        {
            // Sorting by source, then by target, makes the string independent of the order the
            // story stores its connections in, so states before and after undo and redo compare
            // equal.
            return string.Join(" ", StoryFileManager.CurrentStory.Connections
                .OrderBy(v => v.NodeIdFrom).ThenBy(v => v.NodeIdTo)
                .Select(v => v.NodeIdFrom + ">" + v.NodeIdTo));
        }
    }
}
