using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Belnotro.Domain.Interfaces;
using Belnotro.Main.Management;
using Belnotro.Main.Service.Application;
using Belnotro.Main.View.ProjectView;
using Belnotro.Main.View.ProjectView.PublishForms;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Belnotro.Main.Publish.Tests
{
    /// <summary>
    /// Publishing as File > Save As does once the file is chosen: the publish form of the chosen
    /// format is shown and confirmed, then it writes the publication.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class PublishTests
    {
        private readonly ProgramFixture m_fixture;

        public PublishTests(ProgramFixture fixture)
        {
            m_fixture = fixture;
        }

        /// <summary>
        /// Shows the form, lets fill set its controls, presses OK and publishes.
        /// </summary>
        private static bool Publish(PublishSettingsForm form, System.Action<Form> fill)
        {
            using (form)
            {
                // The handler runs inside ShowDialog's loop, once the form is on screen.
                form.Shown += delegate
                {
                    if (fill != null)
                    {
                        fill(form);
                    }
                    ((IButtonControl)form.AcceptButton).PerformClick();
                    // If the accept button left the dialog open, Close ends ShowDialog, so the
                    // assert below fails instead of the test hanging.
                    if (form.DialogResult != DialogResult.OK)
                    {
                        form.Close();
                    }
                };
                // The form is not yet disposed here, so the reflected Publish can still read its
                // settings. GetMethod returns null if Publish is renamed.
                Assert.Equal(DialogResult.OK, form.ShowDialog());
                // Publish is internal to the program, where SaveAs calls it.
                return (bool)typeof(PublishSettingsForm).GetMethod("Publish", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
            }
        }

        private static int[] NewStoryWithTwoPages()
        {
            Assert.True(StoryFileManager.New());
            // Returns the node ids of the two new pages.
            return new[] { StoryEditService.InsertPage(), StoryEditService.InsertPage() };
        }

        [Fact]
        public void AStoryPublishedForTheWebIsAFolderWithItsPageAndCourse()
        {
            int[] pages = NewStoryWithTwoPages();
            string file = Path.Combine(m_fixture.DataHome, "Course.html");

            Assert.True(Publish(new WebStoryPublish(file), null));

            string folder = Path.Combine(m_fixture.DataHome, "Course");
            // MsgPath names the folder's index.html for the web, but the zip itself for SCORM.
            Assert.Equal(Path.Combine(folder, "index.html"), PublishSettingsForm.MsgPath);
            Assert.True(File.Exists(Path.Combine(folder, "index.html")));
            Assert.Contains("<edge ", File.ReadAllText(Path.Combine(folder, "course.xml")));
            foreach (int page in pages)
            {
                Assert.True(File.Exists(Path.Combine(folder, "xml", page + ".xml")));
            }
        }

        [Fact]
        public void AStoryPublishedForScorm12IsAZipWithItsManifestAndPages()
        {
            int[] pages = NewStoryWithTwoPages();
            string file = Path.Combine(m_fixture.DataHome, "Course.zip");

            // The identifier box is found by name through all child controls. [0] throws if it is
            // renamed.
            Assert.True(Publish(new ElearningPublish(file), form => form.Controls.Find("_identifierTextBox", true)[0].Text = "course-1"));

            Assert.Equal(file, PublishSettingsForm.MsgPath);
            using (ZipFile zip = new ZipFile(file))
            {
                string manifest = new StreamReader(zip.GetInputStream(zip.GetEntry("imsmanifest.xml"))).ReadToEnd();
                Assert.Contains("course-1", manifest);
                foreach (int page in pages)
                {
                    // Zip entry names use forward slashes.
                    Assert.NotNull(zip.GetEntry("xml/" + page + ".xml"));
                }
            }
        }
    }
}
