using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Belnotro.DesignCenter.View;
using Belnotro.Domain.Interfaces;
using Belnotro.Main.Management;
using Belnotro.Main.Management.Draw;
using Belnotro.Main.Service.Application;
using Belnotro.Main.View.NodeEdgeSetView.NavigationView;
using Belnotro.Main.View.Notes;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: TestFramework("Belnotro.Main.Tests.ExitLastFramework", "Belnotro.Main.Tests")]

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
            // The page editor and story map need Flash.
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

                // The new page must be drawn, and a hit test at its centre must return it.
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
                // After opening, exactly one drawn set exists per page.
                Assert.Equal(StoryFileManager.CurrentStory.Pages.Select(v => v.NodeId).OrderBy(v => v),
                    Object2DManager.NodeEdgeSets.Select(v => v.NodeId).OrderBy(v => v));
            });
        }

        [Fact]
        public void OpeningAFileThatIsNotAStoryNamesTheFileInTheMessage()
        {
            string file = Path.Combine(m_fixture.DataHome, "NotAStory.fly");
            File.WriteAllText(file, "not a story");
            m_fixture.Run(() => StoryFileManager.Close());
            // BeginInvoke, because ProjectOpen blocks on a modal message box. The loop below finds
            // that box.
            m_fixture.MainWindow.BeginInvoke(new MethodInvoker(() => m_fixture.MainWindow.ProjectOpen(file)));

            Form box = null;
            // Up to 300 × 100 ms = 30 s.
            for (int i = 0; i < 300 && box == null; i++)
            {
                Thread.Sleep(100);
                m_fixture.Run(() => box = Application.OpenForms.Cast<Form>().FirstOrDefault(v => v.Visible && v.Text == "Invalid Project File"));
            }
            Assert.NotNull(box);
            string text = null;
            m_fixture.Run(() =>
            {
                // Mono's message box keeps its text in this field.
                text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                // Closing the box ends the modal loop, so ProjectOpen returns.
                box.Close();
            });
            // StartsWith, because the message may go on after this sentence.
            Assert.StartsWith(file + " is not a valid Story Project.", text);
        }

        [Fact]
        public void ThePageEditorsNavigationBarPaintsBehindItsTransparentLabel()
        {
            m_fixture.Run(() =>
            {
                Label label = ProgramFixture.FindAll<NavigationBarControl>(m_fixture.MainWindow).First().Controls.OfType<Label>().Single();
                using (Bitmap bitmap = new Bitmap(label.Width, label.Height))
                {
                    // The label's background is the bar's own painting, done on the label's graphics.
                    label.DrawToBitmap(bitmap, new Rectangle(Point.Empty, label.Size));
                }
            });
        }

        /// <summary>
        /// View &gt; Notes shown on one page and closed: going on from page to page leaves the
        /// notes of the pages passed as they were.
        /// </summary>
        [Fact]
        public void PassingPagesAfterTheNotesWindowClosedKeepsTheirNotes()
        {
            const string notes = @"{\rtf1\ansi Second page\par}";
            int[] pages = null;
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                pages = new[] { StoryEditService.InsertPage(), StoryEditService.InsertPage(), StoryEditService.InsertPage() };
                ((IMeasure)StoryFileManager.CurrentStory.Nodes.FindById(pages[1])).ProductionNotes = notes;
            });
            foreach (int page in pages)
            {
                // Each iteration captures its own page in the lambda.
                m_fixture.Run(() => StorySelectionManager.Add(page, true, true));
                // Waits until the editor holds this page and has finished loading before moving
                // on.
                m_fixture.WaitFor(() => EditManagerBase.Current.EditingNodeId == page && !DesignControl.Manager.LoadingModel);
                // Notes are opened and closed on the first page only. The page with notes,
                // pages[1], is passed afterwards.
                if (page == pages[0])
                    m_fixture.Run(() => { Click("menuStripSubItemViewNotes"); NoteEditor.CloseForm(); });
            }
            m_fixture.Run(() => Assert.Equal(notes, ((IMeasure)StoryFileManager.CurrentStory.Nodes.FindById(pages[1])).ProductionNotes));
        }

        /// <summary>
        /// Clicks an item of the main window's menus, found by its name.
        /// </summary>
        private void Click(string name)
        {
            m_fixture.MenuItem(name).PerformClick();
        }
    }

    /// <summary>
    /// File &gt; Exit ends the program that the collection's tests share, so it runs last.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class ExitTests
    {
        private readonly ProgramFixture m_fixture;

        public ExitTests(ProgramFixture fixture)
        {
            m_fixture = fixture;
        }

        [Fact]
        public void FileExitAnsweredYesSavesTheChangedStoryAndClosesTheProgram()
        {
            string file = Path.Combine(m_fixture.DataHome, "Exit.fly");
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                StoryEditService.InsertPage();
                Assert.True(StoryFileManager.SaveAs(file, false));
                StoryEditService.InsertPage();
            });
            DateTime saved = File.GetLastWriteTimeUtc(file);
            // Waits past one second so the next save gets a later time even where timestamps have
            // one-second resolution.
            Thread.Sleep(1100);

            // Baseline, so that only errors raised during the exit count.
            int errors = m_fixture.WindowErrors.Count;
            // BeginInvoke, because Exit blocks on the modal "Save?" question that the loop below
            // finds.
            m_fixture.MainWindow.BeginInvoke(new MethodInvoker(() => m_fixture.MenuItem("menuStripSubItemFileExit").PerformClick()));
            Form question = null;
            for (int i = 0; i < 300 && question == null; i++)
            {
                Thread.Sleep(100);
                m_fixture.Run(() => question = Application.OpenForms.Cast<Form>().FirstOrDefault(v => v.Visible && v.Text == "Save?"));
            }
            Assert.NotNull(question);
            m_fixture.MainWindow.BeginInvoke(new MethodInvoker(() =>
                question.Controls.OfType<Button>().Single(v => v.Text.Replace("&", "") == "Yes").PerformClick()));

            // Up to 30 s for the program to close.
            for (int i = 0; i < 300 && !m_fixture.MainWindow.IsDisposed; i++)
                Thread.Sleep(100);
            Assert.True(m_fixture.MainWindow.IsDisposed);
            Assert.True(File.GetLastWriteTimeUtc(file) > saved);
            Assert.Equal(errors, m_fixture.WindowErrors.Count);
        }
    }

    /// <summary>
    /// xunit, with the tests of ExitTests handed to it last: test classes run in the order their
    /// tests come in.
    /// </summary>
    public class ExitLastFramework : XunitTestFramework
    {
        public ExitLastFramework(IMessageSink messageSink) : base(messageSink)
        {
        }

        protected override ITestFrameworkExecutor CreateExecutor(AssemblyName assemblyName)
        {
            return new Executor(assemblyName, SourceInformationProvider, DiagnosticMessageSink);
        }

        private sealed class Executor : XunitTestFrameworkExecutor
        {
            public Executor(AssemblyName assemblyName, ISourceInformationProvider sourceInformationProvider, IMessageSink diagnosticMessageSink)
                : base(assemblyName, sourceInformationProvider, diagnosticMessageSink)
            {
            }

            protected override void RunTestCases(IEnumerable<IXunitTestCase> testCases, IMessageSink executionMessageSink, ITestFrameworkExecutionOptions executionOptions)
            {
                // false sorts before true, so ExitTests cases run last. OrderBy is stable, so the
                // others keep their order.
                base.RunTestCases(testCases.OrderBy(v => v.TestMethod.TestClass.Class.Name == typeof(ExitTests).FullName).ToList(), executionMessageSink, executionOptions);
            }
        }
    }
}
