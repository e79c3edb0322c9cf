using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Belnotro.Domain.Interfaces;
using Belnotro.Main.Management;
using Belnotro.Main.Management.Draw;
using Belnotro.Main.View;
using Belnotro.Main.View.NodeEdgeSetView.Graph;
using Xunit;

namespace Belnotro.Main.Tests
{
    [Collection(ProgramCollection.Name)]
    public class MainWindowTests
    {
        private readonly ProgramFixture m_fixture;

        public MainWindowTests(ProgramFixture fixture)
        {
            m_fixture = fixture;
        }

        [Fact]
        public void InsertPageFromTheInsertMenuAddsAPageToTheStoryMap()
        {
            Assert.True(m_fixture.FlashInstalled);
            m_fixture.Run(() =>
            {
                Assert.True(m_fixture.MainWindow.Visible);
                if (!StoryFileManager.IsStoryLoaded)
                {
                    // An earlier test of the collection closed the default story: File > New.
                    Click("menuStripSubItemFileNew");
                }
                IStory story = StoryFileManager.CurrentStory;
                int[] before = story.Pages.Select(v => v.NodeId).ToArray();

                Click("menuStripSubItemInsertPage");
                INode page = story.Pages.Single(v => !before.Contains(v.NodeId));

                // The insert redraws the map with DrawReason.Other, which keeps the old layout;
                // the map is laid out again as its zoom control does.
                PathManagerApplication.Draw(DrawReason.Layout);
                INode drawn = Object2DManager.NodeEdgeSets.Single(v => v.NodeId == page.NodeId);
                RectangleF bounds = ((IObject2D)drawn).BoundingRectangle;
                Assert.False(bounds.IsEmpty);
                PointF centre = new PointF(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
                Assert.Equal(page.NodeId, Object2DManager.GetNodeEdgeSetAtPoint(centre).NodeId);
            });
        }

        /// <summary>
        /// Clicks an item of the main window's menus, found by its name.
        /// </summary>
        private void Click(string name)
        {
            Find(m_fixture.MainWindow.MainMenuStrip.Items, name).PerformClick();
        }

        private static ToolStripItem Find(ToolStripItemCollection items, string name)
        {
            foreach (ToolStripItem item in items)
            {
                if (item.Name == name)
                    return item;
                ToolStripMenuItem menu = item as ToolStripMenuItem;
                ToolStripItem found = menu == null ? null : Find(menu.DropDownItems, name);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
