using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Belnotro.Domain.Management;
using Belnotro.Main.Management;
using Belnotro.Main.Service.Application;
using Belnotro.Main.Service.Domain;
using Belnotro.Main.View.ProjectView;
using Belnotro.Main.View.Flybrary;
using Belnotro.ModelComponentDB;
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
            List<MediaItem> templates = Items("modelChooserPanel");
            Assert.Contains("Title", templates.Select(i => i.ResultsItem.Title));
            Assert.All(templates, i => Assert.IsType<TemplateItem>(i));

            Click("menuStripSubItemInsertComponent");
            List<MediaItem> components = Items("componentChooserPanel");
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
                Assert.Contains("Green", Items("themeChooserPanel").Select(i => i.ResultsItem.Title));
            }
            finally
            {
                Directory.Delete(category, true);
                m_fixture.Run(() => ThemeService.ThemeDirectory = FileManager.Current.ThemesDirectory);
            }
        }

        /// <summary>
        /// A template's "Add to Story" inserts a page made from it.
        /// </summary>
        [Fact]
        public void AddingATemplateFromTheFlybraryInsertsAPageOfIt()
        {
            Click("menuStripSubItemInsertTemplate");
            MediaItem title = Items("modelChooserPanel").Single(i => i.ResultsItem.Title == "Title");
            m_fixture.Run(() =>
            {
                int pages = StoryFileManager.CurrentStory.Pages.Count;
                ClickItemMenu(title, "addToPageItem");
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
                    AnswerFileDialog(file);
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
            Assert.Contains("Imported Title", Items("modelChooserPanel").Select(i => i.ResultsItem.Title));
        }

        /// <summary>
        /// File > Share > Web uploads the saved story to the cloud (here its stand-in) and says so.
        /// </summary>
        [Fact]
        public void AStorySharedOnTheWebReachesTheCloud()
        {
            string file = Path.Combine(m_fixture.DataHome, "Shared.fly");
            Guid storyId = Guid.Empty;
            m_fixture.Run(() =>
            {
                Assert.True(StoryFileManager.New());
                StoryEditService.InsertPage();
                Assert.True(StoryFileManager.SaveAs(file, false));
                storyId = StoryFileManager.CurrentStory.StoryId;
            });

            string message = null;
            Thread answer = new Thread(() =>
            {
                Form form = WaitForForm(f => f is CommunityPublishForm);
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

            Assert.Contains("has been shared", message);
            string uploaded = Path.Combine(m_fixture.DataHome, "cloud", "items", storyId.ToString("D") + ".data");
            Assert.Equal(new FileInfo(file).Length, new FileInfo(uploaded).Length);
        }

        /// <summary>
        /// Types the file into the open dialog (Mono's) and opens it.
        /// </summary>
        private void AnswerFileDialog(string file)
        {
            Form dialog = WaitForForm(f => f.GetType().Name == "DialogForm");
            m_fixture.MainWindow.BeginInvoke(new MethodInvoker(() =>
            {
                List<Control> controls = FindAll<Control>(dialog).ToList();
                controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
            }));
        }

        /// <summary>
        /// Closes the message box the program shows next; returns its text.
        /// </summary>
        private string CloseMessageBox()
        {
            Form box = WaitForForm(f => f.GetType().Name == "MessageBoxForm");
            string text = null;
            m_fixture.MainWindow.Invoke(new MethodInvoker(() =>
            {
                // Mono's message box draws its text, kept in this field.
                text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                box.Close();
            }));
            return text;
        }

        private Form WaitForForm(Func<Form, bool> match)
        {
            for (int i = 0; i < 200; i++)
            {
                Form found = null;
                // A button clicks only once its form is shown.
                m_fixture.MainWindow.Invoke(new MethodInvoker(() => found = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f))));
                if (found != null)
                    return found;
                Thread.Sleep(100);
            }
            throw new TimeoutException("No dialog");
        }

        /// <summary>
        /// The items of a Flybrary panel once its search has ended.
        /// </summary>
        private List<MediaItem> Items(string panelName)
        {
            List<MediaItem> items = null;
            bool busy = true;
            for (int i = 0; i < 300 && busy; i++)
            {
                Thread.Sleep(100);
                m_fixture.Run(() =>
                {
                    MediaCollectionPanel panel = FindAll<MediaCollectionPanel>(m_fixture.MainWindow).Single(p => p.Name == panelName);
                    Assert.True(panel.Visible);
                    busy = panel.SearchInProgress;
                    items = ((List<Control>)typeof(PagedCollectionPanel).GetField("items", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel)).Cast<MediaItem>().ToList();
                });
            }
            return items;
        }

        /// <summary>
        /// Selects the item and clicks its context menu's item, as a right click does.
        /// </summary>
        private static void ClickItemMenu(MediaItem item, string menuName)
        {
            item.Selected = true;
            ContextMenu menu = item.ContextMenu;
            typeof(ContextMenu).GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, new object[] { EventArgs.Empty });
            Assert.True(menu.MenuItems[menuName].Enabled);
            menu.MenuItems[menuName].PerformClick();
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


        private static IEnumerable<T> FindAll<T>(Control control) where T : Control
        {
            foreach (Control child in control.Controls)
            {
                if (child is T found)
                    yield return found;
                foreach (T inner in FindAll<T>(child))
                    yield return inner;
            }
        }
    }
}
