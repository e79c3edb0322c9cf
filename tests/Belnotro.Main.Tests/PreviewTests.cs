using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Belnotro;
using Belnotro.FlashPreview;
using Belnotro.Main.Management;
using Belnotro.Main.View.PreviewView;
using Belnotro.Main.View.ProjectView;
using Xunit;

namespace Belnotro.Main.Tests
{
    /// <summary>
    /// Previewing the story and choosing the preview format from the File menu, and File > Save As.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class PreviewTests
    {
        private readonly ProgramFixture m_fixture;
        private Exception m_postError;

        public PreviewTests(ProgramFixture fixture)
        {
            m_fixture = fixture;
        }

        [Fact]
        public void PreviewStoryFromTheFileMenuPlaysTheStoryFullScreen()
        {
            ManualResetEvent done = Post(() =>
            {
                if (!StoryFileManager.IsStoryLoaded)
                    Click("menuStripSubItemFileNew");
                ClickText("menuStripSubItemFilePreview", "Full Screen");
                Click("menuStripSubItemPreviewStory");
            });
            Form form = WaitForForm(f => f is PreviewForm);
            Assert.True(done.WaitOne(10000));
            m_fixture.Run(() =>
            {
                Assert.Equal(Screen.FromControl(form).Bounds, form.Bounds);
                form.Close();
            });
            Assert.Null(m_postError);
        }

        [Fact]
        public void ChoosingTheWebBrowserPreviewGivesThePreviewTheBrowserSize()
        {
            ManualResetEvent chosen = Post(() =>
            {
                if (!StoryFileManager.IsStoryLoaded)
                    Click("menuStripSubItemFileNew");
                ClickText("menuStripSubItemFilePreview", "Web Browser...");
            });
            Form dialog = WaitForForm(f => f.Name == "WebBrowserOptions");
            m_fixture.Run(() =>
            {
                ((NumericUpDown)dialog.Controls.Find("m_widthUpDown", true)[0]).Value = 640;
                ((NumericUpDown)dialog.Controls.Find("m_heightUpDown", true)[0]).Value = 480;
                ((IButtonControl)dialog.AcceptButton).PerformClick();
            });
            Assert.True(chosen.WaitOne(10000));
            Assert.Equal(PublishSettingsForm.Format.WEB, PublishSettingsForm.PreviewFormat);

            // No web browser here: the shell cannot open the page, which the preview reports.
            ManualResetEvent previewed = Post(() => Click("menuStripSubItemPreviewStory"));
            Form message = WaitForForm(f => f.Text == "Preview Error");
            m_fixture.Run(() => message.Close());
            Assert.True(previewed.WaitOne(10000));
            string folder = (string)typeof(PreviewControl).GetField("tempPath", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.Equal("var screenWidth = 640;\r\nvar screenHeight = 480;", File.ReadAllText(Path.Combine(folder, "javascript", "screenSize.js")));

            m_fixture.Run(() => ClickText("menuStripSubItemFilePreview", "Full Screen"));
            Assert.Null(m_postError);
        }

        [Fact]
        public void SaveAsAStoryFromTheFileMenuMakesTheSavedFileTheCurrentStory()
        {
            string file = Path.Combine(m_fixture.DataHome, "SavedAs.fly");
            ManualResetEvent saved = Post(() =>
            {
                if (!StoryFileManager.IsStoryLoaded)
                    Click("menuStripSubItemFileNew");
                Click("menuStripSubItemFileSaveAs");
            });
            SaveFileAs(file, 0);
            Form message = WaitForForm(f => f.Text.StartsWith("Story Saved"));
            m_fixture.Run(() => message.Close());
            Assert.True(saved.WaitOne(10000));
            Assert.Null(m_postError);
            m_fixture.Run(() => Assert.Equal(file, StoryFileManager.CurrentStoryFile));
            Assert.True(File.Exists(file));
        }

        /// <summary>
        /// The other formats that publish here behind their dialog: the file type routes Save As to
        /// the format's publish form, whose OK writes the publication.
        /// </summary>
        [Theory]
        [InlineData("Full.exe", 2, "Full Screen Presentation Saved", "Full/course.xml")]
        [InlineData("Single.swf", 6, "Single Flash File Saved", "Single.swf")]
        public void SaveAsAPublishFormatFromTheFileMenuWritesThePublication(string name, int type, string saved, string written)
        {
            ManualResetEvent done = Post(() =>
            {
                if (!StoryFileManager.IsStoryLoaded)
                    Click("menuStripSubItemFileNew");
                Click("menuStripSubItemFileSaveAs");
            });
            SaveFileAs(Path.Combine(m_fixture.DataHome, name), type);
            Form form = WaitForForm(f => f is PublishSettingsForm);
            m_fixture.Run(() => ((IButtonControl)form.AcceptButton).PerformClick());
            Form message = WaitForForm(f => f.Text.StartsWith(saved));
            m_fixture.Run(() => message.Close());
            Assert.True(done.WaitOne(10000));
            Assert.Null(m_postError);
            Assert.True(File.Exists(Path.Combine(m_fixture.DataHome, written)));
        }

        /// <summary>
        /// Answers the Save As file dialog (Mono's own) with a file and the index of its type.
        /// </summary>
        private void SaveFileAs(string file, int type)
        {
            Form dialog = WaitForForm(f => f.Text == "Save As");
            m_fixture.Run(() =>
            {
                ComboBox[] boxes = dialog.Controls.OfType<ComboBox>().Where(v => v.GetType() == typeof(ComboBox)).ToArray();
                boxes.Single(v => v.DropDownStyle == ComboBoxStyle.DropDownList).SelectedIndex = type;
                boxes.Single(v => v.DropDownStyle != ComboBoxStyle.DropDownList).Text = file;
                dialog.Controls.OfType<Button>().Single(v => v.Text == "Save").PerformClick();
            });
        }

        /// <summary>
        /// Runs an action on the window thread without waiting for it (it may show a modal
        /// dialog); the event is set once it has returned.
        /// </summary>
        private ManualResetEvent Post(Action action)
        {
            ManualResetEvent done = new ManualResetEvent(false);
            m_fixture.MainWindow.BeginInvoke(new MethodInvoker(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    m_postError = ex;
                }
                finally
                {
                    done.Set();
                }
            }));
            return done;
        }

        private Form WaitForForm(Func<Form, bool> match, int tries = 200)
        {
            for (int i = 0; i < tries; i++)
            {
                Form found = null;
                // Asked without Invoke, so that a busy window thread fails the test, not hangs it.
                IAsyncResult asked = m_fixture.MainWindow.BeginInvoke(new MethodInvoker(() => found = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f))));
                if (asked.AsyncWaitHandle.WaitOne(5000) && found != null)
                    return found;
                Thread.Sleep(100);
            }
            throw new Xunit.Sdk.XunitException("No such form; errors: " + m_postError);
        }

        private void ClickText(string menu, string text)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)m_fixture.MenuItem(menu);
            item.DropDownItems.Cast<ToolStripItem>().Single(v => v.Text == text).PerformClick();
        }

        /// <summary>
        /// Clicks an item of the main window's menus, found by its name.
        /// </summary>
        private void Click(string name)
        {
            m_fixture.MenuItem(name).PerformClick();
        }
    }
}
