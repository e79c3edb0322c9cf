using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Belnotro.AppCloud;
using Belnotro.Domain.Management;
using Belnotro.Main.Management;
using Belnotro.Main.Service.Application;
using Belnotro.Main.Service.Domain;
using Belnotro.Main.View.ProjectView;
using Belnotro.Main.View.Flybrary;
using Belnotro.ModelComponentDB;
using Belnotro.ModelComponentDB.Data;
using Belnotro.ThemeEditor;
using FenriVel.Domain.Framework.Model.Domain.Model;
using Xunit;

namespace Belnotro.Main.Tests
{
    [Collection(ProgramCollection.Name)]
    public class FlybraryTests
    {
        private readonly ProgramFixture m_fixture;

        public FlybraryTests(ProgramFixture fixture)
        {
            m_fixture = fixture;
        }

        /// <summary>
        /// Insert > Template, Component and Theme show the Flybrary's panels, whose local search
        /// lists the templates and components of the program's own database and its themes.
        /// </summary>
        [Fact]
        public void TheInsertMenuShowsTheDefaultTemplatesComponentsAndThemesInTheFlybrary()
        {
            Click("menuStripSubItemInsertTemplate");
            List<MediaItem> templates = m_fixture.Items("modelChooserPanel");
            Assert.Contains("Title", templates.Select(i => i.ResultsItem.Title));
            Assert.All(templates, i => Assert.IsType<TemplateItem>(i));

            Click("menuStripSubItemInsertComponent");
            List<MediaItem> components = m_fixture.Items("componentChooserPanel");
            Assert.Contains("Oval", components.Select(i => i.ResultsItem.Title));
            Assert.All(components, i => Assert.IsType<ComponentItem>(i));

            // Themes lie in the program's Themes folder, a folder per category; all are listed.
            string category = Path.Combine(FileManager.Current.ThemesDirectory, "FlybraryTests");
            try
            {
                m_fixture.Run(() =>
                {
                    Directory.CreateDirectory(category);
                    ThemeZip green = new ThemeZip();
                    green.Title = "Green";
                    green.Preview = new Bitmap(40, 30);
                    green.ThemeXML = Encoding.UTF8.GetBytes("<Theme><Background Color=\"-16711936\" /></Theme>");
                    ThemeSaver.SaveTheme(green, Path.Combine(category, "Green.fth"));
                    // The themes are read again (as at start-up); the Flybrary searches anew.
                    ThemeService.ThemeDirectory = FileManager.Current.ThemesDirectory;
                });
                Click("menuStripSubItemInsertTheme");
                Assert.Contains("Green", m_fixture.Items("themeChooserPanel").Select(i => i.ResultsItem.Title));
            }
            finally
            {
                Directory.Delete(category, true);
                m_fixture.Run(() => ThemeService.ThemeDirectory = FileManager.Current.ThemesDirectory);
            }
        }

        /// <summary>
        /// A panel not yet shown searches (as every panel does at start-up) and its items are
        /// built on the window thread: Mono's drawing fails on any other.
        /// </summary>
        [Fact]
        public void APanelNotYetShownBuildsItsFoundItemsOnTheWindowThread()
        {
            Click("menuStripSubItemInsertTemplate");
            int windowThread = 0;
            List<int> threads = new List<int>();
            MediaCollectionPanel audio = null;
            m_fixture.Run(() =>
            {
                windowThread = Thread.CurrentThread.ManagedThreadId;
                audio = ProgramFixture.FindAll<MediaCollectionPanel>(m_fixture.MainWindow).Single(p => p.Name == "audioChooserPanel");
                Assert.False(audio.Visible);
                // A folder holding a wave file of 8 silent samples (8 kHz, 8 bits, mono).
                audio.Query.LocalPath = Directory.CreateDirectory(Path.Combine(m_fixture.DataHome, "Sounds")).FullName;
                audio.Query = audio.Query;
                using (BinaryWriter wav = new BinaryWriter(File.Create(Path.Combine(audio.Query.LocalPath, "Bell.wav"))))
                {
                    wav.Write(Encoding.ASCII.GetBytes("RIFF")); wav.Write(44); wav.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                    wav.Write(16); wav.Write((short)1); wav.Write((short)1); wav.Write(8000); wav.Write(8000); wav.Write((short)1); wav.Write((short)8);
                    wav.Write(Encoding.ASCII.GetBytes("data")); wav.Write(8); wav.Write(Enumerable.Repeat((byte)128, 8).ToArray());
                }
                Control itemsPanel = (Control)typeof(PagedCollectionPanel).GetField("itemsPanel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(audio);
                itemsPanel.ControlAdded += (s, e) => { lock (threads) threads.Add(Thread.CurrentThread.ManagedThreadId); };
                audio.Search();
            });

            bool busy = true;
            for (int i = 0; i < 300 && busy; i++)
            {
                Thread.Sleep(100);
                m_fixture.Run(() => busy = audio.SearchInProgress);
            }
            lock (threads)
            {
                Assert.NotEmpty(threads);
                Assert.All(threads, t => Assert.Equal(windowThread, t));
            }
        }

        /// <summary>
        /// A template's "Add to Story" inserts a page made from it.
        /// </summary>
        [Fact]
        public void AddingATemplateFromTheFlybraryInsertsAPageOfIt()
        {
            Click("menuStripSubItemInsertTemplate");
            MediaItem title = m_fixture.Items("modelChooserPanel").Single(i => i.ResultsItem.Title == "Title");
            m_fixture.Run(() =>
            {
                int pages = StoryFileManager.CurrentStory.Pages.Count;
                ProgramFixture.ClickItemMenu(title, "addToPageItem");
                Assert.Equal(pages + 1, StoryFileManager.CurrentStory.Pages.Count);
            });
        }

        /// <summary>
        /// File > Import to Flybrary takes a template file chosen in the open dialog into the
        /// database and says so; the Flybrary's template search then lists it.
        /// </summary>
        [Fact]
        public void ATemplateImportedFromTheFileMenuShowsInTheFlybrary()
        {
            string file = Path.Combine(m_fixture.DataHome, "Imported.fpt");
            m_fixture.Run(() =>
            {
                ComponentModel model = ModelManager.GetComponentModel(DomainConstants.DefaultTitleModelId);
                model.NewID();
                model.Name = "Imported Title";
                ModelSerialization.Serialize(model, file);
            });

            string message = null;
            Thread answer = new Thread(() =>
            {
                try
                {
                    m_fixture.AnswerFileDialog(file);
                    message = CloseMessageBox();
                }
                catch (TimeoutException)
                {
                    // Nothing to answer: the message stays null.
                }
            });
            answer.Start();
            Click("menuStripSubItemFileFlybrary");
            answer.Join();
            Assert.Contains("Template(s) imported successfully.", message);

            // The Flybrary lists it once searched again (its Search button).
            Click("menuStripSubItemInsertTemplate");
            m_fixture.Run(() => ((Button)m_fixture.MainWindow.Controls.Find("m_searchButton", true).Single()).PerformClick());
            Assert.Contains("Imported Title", m_fixture.Items("modelChooserPanel").Select(i => i.ResultsItem.Title));
        }

        /// <summary>
        /// File > Share > Web uploads the saved story to the cloud (here its stand-in) and says so.
        /// </summary>
        [Fact]
        public void AStorySharedOnTheWebReachesTheCloud()
        {
            string file = Path.Combine(m_fixture.DataHome, "Shared.fly");
            Guid storyId;

            Assert.Contains("has been shared", ShareOnWeb(file, out storyId));
            string uploaded = Path.Combine(m_fixture.DataHome, "cloud", "items", storyId.ToString("D") + ".data");
            Assert.Equal(new FileInfo(file).Length, new FileInfo(uploaded).Length);
        }

        /// <summary>
        /// Stories shared on the web are found by one Flybrary search of "Belnotro Web" after
        /// another; Open Story downloads one where the user says and opens it.
        /// </summary>
        [Fact]
        public void StoriesSharedOnTheWebAreFoundSearchAfterSearchAndOpened()
        {
            string tag = "t" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid quayId, lighthouseId;
            ShareOnWeb(Path.Combine(m_fixture.DataHome, "Quay " + tag + ".fly"), out quayId);
            ShareOnWeb(Path.Combine(m_fixture.DataHome, "Lighthouse " + tag + ".fly"), out lighthouseId);

            Click("menuStripSubItemFlybraryStories");
            Assert.Equal(new[] { "Lighthouse " + tag, "Quay " + tag }, SearchWeb(tag).Select(i => i.ResultsItem.Title).OrderBy(t => t));
            MediaItem lighthouse = Assert.Single(SearchWeb("lighthouse " + tag));

            string download = Path.Combine(m_fixture.DataHome, "Downloaded.fly");
            Thread answer = new Thread(() =>
            {
                m_fixture.AnswerFileDialog(download, "Save");
                // Opening asks whether to save the story open now.
                CloseMessageBox("No");
            });
            answer.Start();
            m_fixture.Run(() => ProgramFixture.ClickItemMenu(lighthouse, "openStoryItem"));
            answer.Join();
            m_fixture.Run(() =>
            {
                Assert.Equal(download, StoryFileManager.CurrentStoryFile);
                Assert.Equal(lighthouseId, StoryFileManager.CurrentStory.StoryId);
            });
        }

        /// <summary>
        /// A story category, a template category and a group added to the cloud's reference data
        /// reach the Flybrary's story categories and locations and the template database once the
        /// data manager updates: here for its handlers registered again as Startup registers them,
        /// which starts an update at once.
        /// </summary>
        [Fact]
        public void CategoriesAndGroupsAddedInTheCloudReachTheFlybraryAndTheTemplateDatabase()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            // Start-up's update has ended once its updaters are released.
            for (int i = 0; i < 300 && Enum.GetValues(typeof(DataUpdateManager.SubscriptionType)).Cast<DataUpdateManager.SubscriptionType>().Any(t => Instance.DataManager.GetUpdater(t) != null); i++)
                Thread.Sleep(100);

            string file = Path.Combine(m_fixture.DataHome, "cloud", "reference-data.xml");
            XDocument data = XDocument.Load(file);
            foreach (string type in new[] { "Story", "Model" })
                data.Root.Element("categories").Add(new XElement("category", new XAttribute("clientGuid", Guid.NewGuid()), new XAttribute("itemType", type),
                    new XAttribute("name", type + " " + tag), new XAttribute("description", tag), new XAttribute("isActive", true)));
            data.Root.Element("groups").Add(new XElement("group", new XAttribute("groupId", 301), new XAttribute("clientGuid", Guid.NewGuid()),
                new XAttribute("name", "Group " + tag), new XAttribute("isActive", true), new XAttribute("isPublic", true)));
            data.Save(file);

            m_fixture.Run(() =>
            {
                Instance.DataManager.RegisterHandler<Category>(DataUpdateManager.SubscriptionType.Remote, ModelService.UpdateModelCategories);
                Instance.DataManager.RegisterHandler<Category>(DataUpdateManager.SubscriptionType.Story, StoryDataService.UpdateStoryCategories);
                Instance.DataManager.RegisterHandler<Group>(DataUpdateManager.SubscriptionType.All, GroupService.UpdateGroups);
            });

            bool arrived = false;
            for (int i = 0; i < 300 && !arrived; i++)
            {
                Thread.Sleep(100);
                m_fixture.Run(() =>
                {
                    SearchQuery stories = ProgramFixture.FindAll<MediaCollectionPanel>(m_fixture.MainWindow).Single(p => p.Name == "storyChooserPanel").Query;
                    SearchQuery templates = ProgramFixture.FindAll<MediaCollectionPanel>(m_fixture.MainWindow).Single(p => p.Name == "modelChooserPanel").Query;
                    arrived = stories.Categories.Any(c => c.Name == "Story " + tag)
                        && stories.Locations.Any(c => c.Name == "Group " + tag)
                        && templates.Locations.Any(c => c.Name == "Group " + tag)
                        && ModelCategoryDTO.GetList().Any(c => c.Name == "Model " + tag);
                });
            }
            Assert.True(arrived, "the added categories and group did not arrive");
        }

        /// <summary>
        /// Saves a new story of one page as the file and shares it through File > Share > Web;
        /// returns what the program says.
        /// </summary>
        private string ShareOnWeb(string file, out Guid storyId)
        {
            Guid id = Guid.Empty;
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                StoryEditService.InsertPage();
                Assert.True(StoryFileManager.SaveAs(file, false));
                id = StoryFileManager.CurrentStory.StoryId;
            });
            storyId = id;

            string message = null;
            Thread answer = new Thread(() =>
            {
                Form form = m_fixture.WaitForForm(f => f is CommunityPublishForm);
                try
                {
                    m_fixture.MainWindow.BeginInvoke(new MethodInvoker(() => ((Button)form.Controls.Find("m_shareButton", true).Single()).PerformClick()));
                    message = CloseMessageBox();
                }
                catch (TimeoutException)
                {
                    // Not shared: the form stays open and is cancelled.
                    m_fixture.MainWindow.BeginInvoke(new MethodInvoker(form.Close));
                }
            });
            answer.Start();
            Click("menuStripSubItemShareWeb");
            answer.Join();
            return message;
        }

        /// <summary>
        /// Searches "Belnotro Web" for the keywords typed into the Flybrary's search box; returns
        /// the stories found.
        /// </summary>
        private List<MediaItem> SearchWeb(string keywords)
        {
            m_fixture.Run(() =>
            {
                Control.ControlCollection controls = m_fixture.MainWindow.Controls;
                ComboBox locations = (ComboBox)controls.Find("m_locationComboBox", true).Single();
                locations.SelectedItem = locations.Items.Cast<object>().Single(l => l.ToString() == "Belnotro Web");
                controls.Find("m_keywordsTextBox", true).Single().Text = keywords;
                ((Button)controls.Find("m_searchButton", true).Single()).PerformClick();
            });
            return m_fixture.Items("storyChooserPanel");
        }

        /// <summary>
        /// Closes the message box the program shows next, with its button if one is named;
        /// returns its text.
        /// </summary>
        private string CloseMessageBox(string button = null)
        {
            Form box = m_fixture.WaitForForm(f => f.GetType().Name == "MessageBoxForm");
            string text = null;
            m_fixture.MainWindow.Invoke(new MethodInvoker(() =>
            {
                // Mono's message box draws its text, kept in this field.
                text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                if (button == null)
                    box.Close();
                else
                    ProgramFixture.FindAll<Button>(box).Single(b => b.Text.Replace("&", "") == button).PerformClick();
            }));
            return text;
        }

        private void Click(string name)
        {
            // The Flybrary is set up once the main window has faded in.
            bool fadedIn = false;
            for (int i = 0; i < 100 && !fadedIn; i++)
            {
                m_fixture.Run(() => fadedIn = m_fixture.MainWindow.FadeInComplete);
                Thread.Sleep(100);
            }

            m_fixture.Run(() => m_fixture.MenuItem(name).PerformClick());
        }
    }
}
