using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Belnotro.Domain.Interfaces;
using Belnotro.Main.Management;
using Belnotro.Main.Management.Draw;
using Belnotro.Main.Service.Application;
using Belnotro.Main.View.NodeEdgeSetView.NavigationView;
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

                INode drawn = Object2DManager.NodeEdgeSets.Single(v => v.NodeId == page.NodeId);
                RectangleF bounds = ((IObject2D)drawn).BoundingRectangle;
                Assert.False(bounds.IsEmpty);
                PointF centre = new PointF(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
                Assert.Equal(page.NodeId, Object2DManager.GetNodeEdgeSetAtPoint(centre).NodeId);
            });
        }

        [Fact]
        public void AStoryOpenedInTheMainWindowIsLaidOutOnTheStoryMap()
        {
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                StoryEditService.InsertPage();
                StoryEditService.InsertPage();
                string file = Path.Combine(m_fixture.DataHome, "Opened.fly");
                Assert.True(StoryFileManager.SaveAs(file, false));
                StoryFileManager.Close();

                m_fixture.MainWindow.ProjectOpen(file);
                Assert.Equal(file, StoryFileManager.CurrentStoryFile);
                Assert.Equal(StoryFileManager.CurrentStory.Pages.Select(v => v.NodeId).OrderBy(v => v),
                    Object2DManager.NodeEdgeSets.Select(v => v.NodeId).OrderBy(v => v));
            });
        }

        [Fact]
        public void ThePageEditorsNavigationBarPaintsBehindItsTransparentLabel()
        {
            m_fixture.Run(() =>
            {
                Label label = FindControl<NavigationBarControl>(m_fixture.MainWindow).Controls.OfType<Label>().Single();
                using (Bitmap bitmap = new Bitmap(label.Width, label.Height))
                {
                    // The label's background is the bar's own painting, done on the label's graphics.
                    label.DrawToBitmap(bitmap, new Rectangle(Point.Empty, label.Size));
                }
            });
        }

        /// <summary>
        /// Clicks an item of the main window's menus, found by its name.
        /// </summary>
        private void Click(string name)
        {
            m_fixture.MenuItem(name).PerformClick();
        }

        private static T FindControl<T>(Control control) where T : Control
        {
            foreach (Control child in control.Controls)
            {
                T found = child as T ?? FindControl<T>(child);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
