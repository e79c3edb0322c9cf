using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Belnotro;
using Belnotro.Domain.Interfaces;
using Belnotro.FlashPreview;
using Belnotro.Main.Management;
using Belnotro.Main.Service.Application;
using Belnotro.Main.View.PreviewView;
using Belnotro.Main.View.ProjectView;
using ICSharpCode.SharpZipLib.Zip;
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
        /// The full-screen format publishes behind its dialog: the file type routes Save As to the
        /// format's publish form, whose OK writes a folder with the projector and the pages.
        /// </summary>
        [Fact]
        public void SaveAsFullScreenFromTheFileMenuWritesThePresentationFolder()
        {
            int page = ThreePageStory();
            SaveAsPublication("Full.exe", 2, "Full Screen Presentation Saved");
            string folder = Path.Combine(m_fixture.DataHome, "Full");
            Assert.True(File.Exists(Path.Combine(folder, "Main.exe")));
            Assert.True(File.Exists(Path.Combine(folder, "course.xml")));
            Assert.True(File.Exists(Path.Combine(folder, "xml", page + ".xml")));
        }

        /// <summary>
        /// Save As a single Flash file: the runtime movie's binary data tag carries the story's
        /// package, whose page XML reads back.
        /// </summary>
        [Fact]
        public void SaveAsASingleFlashFileCarriesTheStorysPackage()
        {
            int page = ThreePageStory();
            SaveAsPublication("Single.swf", 6, "Single Flash File Saved");
            string xml = null;
            m_fixture.Run(() => xml = ((IMeasure)StoryFileManager.CurrentStory.Nodes.FindById(page)).RuntimeXML);

            byte[] swf = File.ReadAllBytes(Path.Combine(m_fixture.DataHome, "Single.swf"));
            Assert.Equal("FWS", Encoding.ASCII.GetString(swf, 0, 3));
            Assert.Equal(swf.Length, BitConverter.ToInt32(swf, 4));
            // The tags follow the frame size (a RECT of 5 + 4 * n bits), the frame rate and count.
            int position = 8 + (5 + 4 * (swf[8] >> 3) + 7) / 8 + 4;
            while (BitConverter.ToUInt16(swf, position) >> 6 != 87)
                position += 2 + ((BitConverter.ToUInt16(swf, position) & 0x3F) == 0x3F ? 4 + BitConverter.ToInt32(swf, position + 2) : BitConverter.ToUInt16(swf, position) & 0x3F);
            int length = BitConverter.ToInt32(swf, position + 2);
            using (ZipInputStream package = new ZipInputStream(new MemoryStream(swf, position + 6 + 6, length - 6)))
            {
                ZipEntry entry;
                while ((entry = package.GetNextEntry()) != null && entry.Name != "xml/" + page + ".xml")
                {
                }
                Assert.NotNull(entry);
                Assert.Equal(xml, new StreamReader(package).ReadToEnd());
            }
        }

        /// <summary>
        /// Save As a movie records each page for its page time and joins them into one movie.
        /// </summary>
        [Fact]
        public void SaveAsAMovieFromTheFileMenuRecordsEveryPage()
        {
            ThreePageStory();
            SaveAsPublication("Movie.mp4", 3, "Video Saved", form =>
                ((NumericUpDown)form.Controls.Find("_pageTimeNumericUpDown", true)[0]).Value = 1);

            ProcessStartInfo start = new ProcessStartInfo("ffprobe", "-v error -show_entries format=duration -of csv=p=0 \"" + Path.Combine(m_fixture.DataHome, "Movie.mp4") + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process probe = Process.Start(start))
            {
                double duration = double.Parse(probe.StandardOutput.ReadToEnd(), CultureInfo.InvariantCulture);
                probe.WaitForExit();
                Assert.InRange(duration, 2.5, 3.5);
            }
        }

        /// <summary>
        /// A new story of three pages; returns the last page's id.
        /// </summary>
        private int ThreePageStory()
        {
            int page = 0;
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                for (int i = 0; i < 3; i++)
                    page = StoryEditService.InsertPage();
                Assert.Equal(3, StoryFileManager.CurrentStory.Pages.Count);
            });
            return page;
        }

        /// <summary>
        /// File > Save As to a publish format: answers the file dialog and the format's publish
        /// form (after the given changes) and closes the saved message.
        /// </summary>
        private void SaveAsPublication(string name, int type, string saved, Action<Form> settings = null)
        {
            ManualResetEvent done = Post(() => Click("menuStripSubItemFileSaveAs"));
            SaveFileAs(Path.Combine(m_fixture.DataHome, name), type);
            Form form = WaitForForm(f => f is PublishSettingsForm);
            m_fixture.Run(() =>
            {
                settings?.Invoke(form);
                ((IButtonControl)form.AcceptButton).PerformClick();
            });
            Form message = WaitForForm(f => f.Text.StartsWith(saved));
            m_fixture.Run(() => message.Close());
            Assert.True(done.WaitOne(10000));
            Assert.Null(m_postError);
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

        private Form WaitForForm(Func<Form, bool> match)
        {
            // At most 20 seconds in all, however busy the window thread.
            for (DateTime end = DateTime.UtcNow.AddSeconds(20); DateTime.UtcNow < end;)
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
