using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Belnotro.AppCloud;
using Belnotro.AppCloud.Services;
using Belnotro.AutoUpdate.Library;
using Belnotro.DesignCenter.Model;
using Belnotro.DesignCenter.View;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.FontLibrary;
using Belnotro.Main.Management;
using Belnotro.Main.Service.Application;
using Belnotro.Main.Service.Domain;
using Belnotro.Main.View;
using Belnotro.Main.View.Flybrary;
using Belnotro.UIComponents.Dialogs;
using Xunit;

namespace Belnotro.Main.Tests
{
    /// <summary>
    /// Starts the main program as BelnotroMain.Startup does, on a window thread of its own: the
    /// cloud stub (stubs/Belnotro.AppCloud.Server, at the address of this project's app.config)
    /// and the cloud service manager; the login is a licence check that the stub refuses
    /// (LoginTests), so the tests begin behind it with what Startup does after the login: the data
    /// manager and its handlers, fonts, the data check, the Flash check, the main window with its
    /// menus and, once it is shown, a new default story. The user data folder is a new, empty
    /// one: under Mono, LocalApplicationData is XDG_DATA_HOME.
    /// </summary>
    public sealed class ProgramFixture : IDisposable
    {
        private const string CloudBaseAddress = "http://127.0.0.1:18537/";

        private readonly Process m_cloud;
        private readonly Thread m_windowThread;
        private readonly ManualResetEvent m_shown = new ManualResetEvent(false);
        private Exception m_startupError;

        public ProgramFixture()
        {
            DataHome = Path.Combine(Path.GetTempPath(), "Belnotro.Main.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataHome);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);

            m_cloud = StartCloudStub(Path.Combine(DataHome, "cloud"));

            // As the program's app.config: the Internet check looks up this machine.
            Type domainSettings = typeof(NetworkService).Assembly.GetType("Belnotro.Domain.Properties.Settings");
            ((SettingsBase)domainSettings.GetProperty("Default").GetValue(null))["InternetCheckHost"] = "127.0.0.1";
            // and updates are asked of this machine.
            ((SettingsBase)typeof(PathManagerApplication).Assembly.GetType("Belnotro.Properties.Settings").GetProperty("Default").GetValue(null))["UpdateUrl"] = "http://127.0.0.1:8731/app/updates/version1_0_3";

            m_windowThread = new Thread(RunProgram);
            m_windowThread.SetApartmentState(ApartmentState.STA);
            m_windowThread.IsBackground = true;
            m_windowThread.Start();
            if (!m_shown.WaitOne(TimeSpan.FromMinutes(3)) || m_startupError != null || !DefaultStoryCreated())
            {
                // xunit does not dispose a fixture whose constructor fails.
                StopCloudStub(m_cloud);
                throw new InvalidOperationException("The program did not start: " + (m_startupError == null ? "the main window was not shown with a new story" : m_startupError.ToString()), m_startupError);
            }
        }

        public string DataHome { get; private set; }

        /// <summary>
        /// Errors raised on the window thread (BelnotroMain.Application_ThreadException would report
        /// them and end the program).
        /// </summary>
        public List<Exception> WindowErrors { get; } = new List<Exception>();

        /// <summary>
        /// CreateDefaultProject makes the story and its first page at once; the page's content then
        /// loads in the page editor, and the main window's timer saves the story, marks the project
        /// open and resumes the undo controller once it has.
        /// </summary>
        private bool DefaultStoryCreated()
        {
            bool created = false;
            Run(() => created = StoryFileManager.IsStoryLoaded && StoryFileManager.CurrentStory.Pages.Count == 1);
            if (!created)
                return false;
            for (int i = 0; i < 300; i++)
            {
                bool open = false;
                Run(() => open = ApplicationDelegate.ApplicationStatus == ApplicationStatus.ProjectOpen);
                if (open)
                    return true;
                Thread.Sleep(100);
            }
            return false;
        }

        public bool FlashInstalled { get; private set; }

        internal PathManagerApplication MainWindow { get; private set; }

        /// <summary>
        /// Runs an action on the main window's thread, as its menus and events do.
        /// </summary>
        public void Run(Action action)
        {
            Exception error = null;
            MainWindow.Invoke(new MethodInvoker(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            }));
            if (error != null)
            {
                throw new Xunit.Sdk.XunitException("On the window thread: " + error);
            }
        }

        /// <summary>
        /// Waits, checking on the window thread, until the condition holds (30 seconds at most).
        /// </summary>
        public void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 300; i++)
            {
                bool done = false;
                Run(() => done = condition());
                if (done)
                    return;
                Thread.Sleep(100);
            }
            throw new TimeoutException("The program did not get there.");
        }

        /// <summary>
        /// Insert &gt; Text Box on the page being edited; returns the new component once the page
        /// editor holds it.
        /// </summary>
        public FPComponent InsertTextBox()
        {
            List<FPComponent> components = null;
            int before = 0;
            Run(() =>
            {
                before = DesignControl.Manager.Components.Count;
                MenuItem("menuStripSubItemInsertTextBox").PerformClick();
            });
            WaitFor(() => !DesignControl.Manager.Busy && (components = DesignControl.Manager.Components.ToList()).Count == before + 1);
            return components.Last();
        }

        /// <summary>
        /// An item of the main window's menus, found by its name.
        /// </summary>
        public ToolStripItem MenuItem(string name)
        {
            return Find(MainWindow.MainMenuStrip.Items, name);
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

        /// <summary>
        /// The items of a Flybrary panel once its search has ended.
        /// </summary>
        public List<MediaItem> Items(string panelName)
        {
            List<MediaItem> items = null;
            bool busy = true;
            for (int i = 0; i < 300 && busy; i++)
            {
                Thread.Sleep(100);
                Run(() =>
                {
                    MediaCollectionPanel panel = FindAll<MediaCollectionPanel>(MainWindow).Single(p => p.Name == panelName);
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
        public static void ClickItemMenu(MediaItem item, string menuName)
        {
            item.Selected = true;
            ContextMenu menu = item.ContextMenu;
            typeof(ContextMenu).GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, new object[] { EventArgs.Empty });
            Assert.True(menu.MenuItems[menuName].Enabled);
            menu.MenuItems[menuName].PerformClick();
        }

        /// <summary>
        /// Types the file into the open or save dialog (Mono's) and clicks its button.
        /// </summary>
        public void AnswerFileDialog(string file, string button = "Open")
        {
            Form dialog = WaitForForm(f => f.GetType().Name == "DialogForm");
            MainWindow.BeginInvoke(new MethodInvoker(() =>
            {
                List<Control> controls = FindAll<Control>(dialog).ToList();
                controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
            }));
        }

        public Form WaitForForm(Func<Form, bool> match)
        {
            for (int i = 0; i < 200; i++)
            {
                Form found = null;
                // A button clicks only once its form is shown.
                MainWindow.Invoke(new MethodInvoker(() => found = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f))));
                if (found != null)
                    return found;
                Thread.Sleep(100);
            }
            throw new TimeoutException("No dialog");
        }

        /// <summary>
        /// The page's XML as the page editor last saved it.
        /// </summary>
        public static string PageXml(int page)
        {
            return ((IMeasure)StoryFileManager.CurrentStory.Nodes.FindById(page)).PageXML;
        }

        public static IEnumerable<T> FindAll<T>(Control control) where T : Control
        {
            foreach (Control child in control.Controls)
            {
                if (child is T found)
                    yield return found;
                foreach (T inner in FindAll<T>(child))
                    yield return inner;
            }
        }

        private void RunProgram()
        {
            try
            {
                AppDomain.CurrentDomain.SetData("GlobalStartTime", Environment.TickCount);

                ApplicationManager manager = new ApplicationManager();
                ApplicationManagerBase.Current = manager;

                Instance.OfflineCheck = null;
                Instance.GetUsernameCredentials = SecurityService.GetCredentials;
                Instance.InvalidCredentials = SecurityService.InvalidCredentials;
                Instance.BuildServiceManager();
                FaultTracking.Service = new FaultTrackingService();
                new ApplicationStartupTrackerService().LogApplicationStartUp();

                // SecurityService.ForceLogin: refused by the licence server (LoginTests).

                Instance.BuildDataManager();
                Instance.DataManager.RegisterHandler<Category>(DataUpdateManager.SubscriptionType.Remote,
                    ModelService.UpdateModelCategories);
                Instance.DataManager.RegisterHandler<Category>(DataUpdateManager.SubscriptionType.Story,
                    StoryDataService.UpdateStoryCategories);
                Instance.DataManager.RegisterHandler<Group>(DataUpdateManager.SubscriptionType.All, GroupService.UpdateGroups);

                ProgressForm.ProgressBarMinValue = 0;
                ProgressForm.ProgressBarMaxValue = 100;

                // BelnotroMain.LoadFonts
                Belnotro.Properties.Settings.Default.SystemFont = new Font(Fonts.SEGOE_UI, 8.25F, FontStyle.Regular);
                Belnotro.Properties.Settings.Default.Save();
                Belnotro.Properties.Settings.Default.ModelsFont = new Font(Fonts.SEGOE_UI, 8.0F, FontStyle.Regular);
                Belnotro.Properties.Settings.Default.Save();

                manager.DataCheck();

                // BelnotroMain.ValidateFlashPlayer asks no more when the player is installed.
                FlashInstalled = FlashDetectorLib.Detector.IsFlash9Installed();

                PathManagerApplication pm = PathManagerApplication.PathManager;
                pm.StoryNameAndPath = null;
                pm.DisplayNotesOnLoad(false);
                AutoUpgrade.RunPostUpdateInstallers();
                pm.init();
                pm.WindowState = FormWindowState.Normal;
                MainWindow = pm;

                AppDomain.CurrentDomain.SetData("starttime", Environment.TickCount);
                Instance.DataManager.TriggerUpdates();

                // OnShown creates the default story; the posted call runs once it has returned.
                pm.Shown += delegate { pm.BeginInvoke(new MethodInvoker(() => m_shown.Set())); };
                Application.ThreadException += (s, e) =>
                {
                    lock (WindowErrors)
                        WindowErrors.Add(e.Exception);
                };
                Application.Run(pm);
            }
            catch (Exception ex)
            {
                m_startupError = ex;
                m_shown.Set();
            }
        }

        private static Process StartCloudStub(string dataFolder)
        {
            // The stub's output beside this one: <repo>/tests/<this>/bin/<configuration>/<framework>/.
            var output = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            string repository = output.Parent.Parent.Parent.Parent.Parent.FullName;
            string exe = Path.Combine(repository, "stubs", "Belnotro.AppCloud.Server", "bin", output.Parent.Name, output.Name, "Belnotro.AppCloud.Server.exe");

            Directory.CreateDirectory(dataFolder);
            Process process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --base " + CloudBaseAddress + " --data \"" + dataFolder + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });

            // It prints its resolution endpoint once every service is open.
            Task<string> started = Task.Run(() =>
            {
                string line;
                while ((line = process.StandardOutput.ReadLine()) != null)
                {
                    if (line.StartsWith("Host resolution endpoint: "))
                        return line;
                }
                return null;
            });
            if (!started.Wait(TimeSpan.FromSeconds(60)) || started.Result == null)
            {
                string error = process.HasExited ? process.StandardError.ReadToEnd() : "no answer";
                StopCloudStub(process);
                throw new InvalidOperationException("The cloud stub did not start: " + error);
            }
            Task.Run(() => process.StandardOutput.ReadToEnd());
            Task.Run(() => process.StandardError.ReadToEnd());
            return process;
        }

        private static void StopCloudStub(Process process)
        {
            try
            {
                if (!process.HasExited)
                {
                    process.Kill();
                    process.WaitForExit(10000);
                }
            }
            catch (InvalidOperationException)
            {
            }
            process.Dispose();
        }

        public void Dispose()
        {
            try
            {
                if (MainWindow != null && m_windowThread.IsAlive)
                {
                    Run(() => Application.ExitThread());
                    m_windowThread.Join(TimeSpan.FromSeconds(30));
                }
            }
            finally
            {
                StopCloudStub(m_cloud);
                try
                {
                    Directory.Delete(DataHome, true);
                }
                catch (IOException)
                {
                }
            }
        }
    }

    /// <summary>
    /// The program's parts are static, so all tests share one fixture and run one after another.
    /// </summary>
    [CollectionDefinition(ProgramCollection.Name)]
    public sealed class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
        public const string Name = "Program";
    }
}
