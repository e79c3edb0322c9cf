/*
 * Starts the desktop application. Main first handles command-line modes: web template conversion,
 * runtime plugin package export and template preview. It then runs an update check and uses a
 * named mutex to decide whether this process becomes the running instance or passes its story path
 * to the one already running. The running instance constructs BelnotroMain, whose constructor
 * takes the slot of a named one-slot semaphore that InstanceCount probes. Startup then wires
 * services, login, splash, data handlers, fonts and Flash checks before running the main window.
 * Static flags that Main sets from the arguments are read later by Startup, so parsing must finish
 * before Startup runs.
 */
using System;
using System.IO;
using System.Diagnostics;
using FenriVel.Domain.Framework.Model.Domain.Model;
using System.Windows.Forms;
using System.Threading;
using System.Security.Principal;
using System.Xml;
using System.Xml.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Belnotro.AutoUpdate.Library;
using Belnotro.Main;
using Belnotro.WpfControls;
using Belnotro.FontLibrary;
using System.Collections.Generic;
using Belnotro;
using Belnotro.AppCloud;
using Belnotro.AppCloud.Services;
using System.Drawing;
using Belnotro.Utils.Messaging;
using Belnotro.UIComponents.Dialogs;
using Belnotro.Utils;
using Belnotro.Utils.Win32;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.FlashPreview;
using Belnotro.SessionTracking;
using Belnotro.Main.Service.Domain;
using Belnotro.Main.View;
using Belnotro.Main.Management;
using Belnotro.Main.Management.Domain;
using Belnotro.UIComponents.View.CustomControls;
using LegacyApplication = Belnotro.AppModel.Legacy.Properties.Application;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Belnotro.Main.Tests")]

namespace Belnotro.Main
{
  /// <summary>
  /// Entry point of Belnotro framework.  Implements IDisposable to allow for
  /// using blocks but also uses a finalizer in case the user doesn't Dispose
  /// the class.
  /// </summary>
  public class BelnotroMain : IDisposable
  {
    /// <summary>
    /// Size of the named semaphore and the limit that InstanceCount is compared against in
    /// CheckForUpdates and ReleaseManagedResources.
    /// </summary>
    private const int MaxInstanceCount = 1;

    private const string MutexNameBase = "{813852A9-B9B8-49b8-B73B-A82EFE9B59C5}";
    /// <summary>
    /// Appending the build configuration gives each configuration its own mutex, so instances of
    /// different configurations do not block each other.
    /// </summary>
    private static readonly string MutexName = String.Format("{0}-{1}", MutexNameBase,
        ApplicationInformation.Configuration);
    /// <summary>
    /// Uses the same base and configuration as the mutex, in the form "Belnotro" + configuration +
    /// "-" + base, so the semaphore and mutex names never collide.
    /// </summary>
    private static readonly string SemaphoreName = String.Format("Belnotro{1}-{0}", MutexNameBase,
        ApplicationInformation.Configuration);

    /// <summary>
    /// Read once when the type is initialized; CheckForUpdates appends "manifest.xml" to this
    /// value.
    /// </summary>
    private static readonly string sm_downloadUrl = Properties.Settings.Default.UpdateUrl;

    private static bool sm_previousInstance = false;
    /// <summary>
    /// Set by Main when the first argument ends in .fly or .fbs; Startup hands it to the main
    /// window, or Main broadcasts it to an already running instance.
    /// </summary>
    private static string sm_storyNameAndPath;
    private static bool sm_refreshDatabase = false;
    private static bool sm_displayPatchNotes = false;
    /// <summary>
    /// Created during type initialization on the Main thread, which owns it only if this call
    /// created it; if another process already holds it, the later zero-timeout WaitOne in Main
    /// fails.
    /// </summary>
    private static Mutex sm_mutex = new Mutex(true, MutexName);
    /// <summary>
    /// Created lazily by ConsoleOut.
    /// </summary>
    private static ConsoleWriter sm_consoleWriterOut = null;

    /// <summary>
    /// Holds this instance's slot in the named semaphore until ReleaseUnmanagedResources gives it
    /// back.
    /// </summary>
    private Semaphore _semaphore;
    /// <summary>
    /// Stays null for the short-lived instance built in CheckForUpdates, so disposing that instance
    /// skips the managed cleanup.
    /// </summary>
    private ApplicationManager m_currentContext;
    private bool m_isDisposed;
    private readonly Object m_disposeLock = new Object();

    [STAThread]
    public static void Main(string[] args)
    {
      // Must run before any form is created, including the update dialog and the preview form
      // below.
      System.Windows.Forms.Application.EnableVisualStyles();

      bool goAway = false;

      // Pre-init modes such as web conversion do their work and return before any update check or
      // instance handling.
      if (args.Length > 0 && HandlePreInitArguments(args))
      {
        return;
      }

      bool devMode = false;
      DateTime currentTime = System.DateTime.Now;
      TimeSpan x = new TimeSpan(currentTime.Ticks - UserPreferencesManager.AutoUpdateLastDateChecked.Ticks);
      devMode = true;
      if (devMode || AutoUpgrade.RequiresFrameworkUpdate())
      {
        // A true result means the upgrade stub was started, so the rest of startup is skipped and
        // Main returns.
        goAway = CheckForUpdates(sm_downloadUrl);

        UserPreferencesManager.AutoUpdateLastDateChecked = System.DateTime.Now;
      }
      if (!goAway)
      {
        if (args.Length > 0)
        {
          List<string> argsList = new List<string>(args);
          // The flags are checked anywhere in the argument list, but only args[0] is treated as a
          // file path below.
          if (argsList.Contains("-RefreshDatabase"))
            sm_refreshDatabase = true;
          if (argsList.Contains("-DisplayNotes"))
            sm_displayPatchNotes = true;
          // Export runs without the mutex, update state or a main window and ends the process path
          // immediately after the zip is written.
          if (argsList.Contains("-ExportRuntimePlugins"))
          {
            ExportRuntimePlugins();
            return;
          }

          string storyNameAndPath = args[0];
          if (!String.IsNullOrEmpty(storyNameAndPath))
          {
            // Template and model files open in a standalone preview dialog with a freshly
            // registered ApplicationManager, and the process exits without taking the
            // single-instance mutex.
            if (storyNameAndPath.EndsWith(".fpt", StringComparison.CurrentCultureIgnoreCase)
                || storyNameAndPath.EndsWith(".fpm", StringComparison.CurrentCultureIgnoreCase)
                || storyNameAndPath.EndsWith(".fbm", StringComparison.CurrentCultureIgnoreCase))
            {
              ApplicationManager manager = new ApplicationManager();
              ApplicationManagerBase.Current = manager;
              // DataCheck runs before the model is loaded from file, because
              // GetComponentModelFromFile may depend on the manager data being in place.
              manager.DataCheck();

              ComponentModel model = Belnotro.ModelComponentDB.ModelManager.GetComponentModelFromFile(storyNameAndPath);

              if (model != null)
              {
                PreviewModelForm previewForm = new PreviewModelForm(model);
                previewForm.Text = "Belnotro Template - " + model.Name;
                previewForm.ShowDialog();
              }

              Environment.Exit(0);
              return;
            }
            else if (storyNameAndPath.EndsWith(".fly", StringComparison.CurrentCultureIgnoreCase)
                || storyNameAndPath.EndsWith(".fbs", StringComparison.CurrentCultureIgnoreCase))
            {
              sm_storyNameAndPath = storyNameAndPath;
            }
          }
        }
        // Mutex ownership is recursive, so the thread that took ownership during type
        // initialization passes this zero-timeout wait. A process that found the mutex already
        // held fails it at once.
        if (sm_mutex.WaitOne(TimeSpan.Zero, true))
        {
          new BelnotroMain().Startup();
        }
        else
        {
          if (!String.IsNullOrEmpty(sm_storyNameAndPath))
          {
            // A secondary launch with a story forwards the path over the channel to the running
            // instance and then returns without showing a window.
            XDBroadcast.SendToChannel("BelnoTroOpenStory", sm_storyNameAndPath);
            sm_storyNameAndPath = null;
          }
          else
          {
            // Without a story, the running instance is asked through a broadcast message to show
            // itself, and this process exits.
            ShowCurrentInstance();
            Environment.Exit(0);
          }
        }
      }
    }

    private static bool HandlePreInitArguments(String[] args)
    {
      // The conversion flag can appear at any position, but its three parameters are always read
      // from args[1] to args[3], so fewer than four arguments throw.
      List<string> argsList = new List<string>(args);

      if (argsList.Contains("-ConvertTemplateForWeb")) {
        ModelService.ExportTemplateForWeb(args[1], args[2], args[3]);
        return true;
      }

      return false;
    }

    private static void ExportRuntimePlugins()
    {
      // The package is created in the current working directory and replaces any file already
      // there. The default plugin folders below are also resolved relative to that directory.
      using (FileStream packageFile = File.Open("belnotro.runtime.package.zip", FileMode.Create, FileAccess.Write, FileShare.None))
      {
        ZipOutputStream zip = new ZipOutputStream(packageFile);
        try
        {
          foreach (string effectFile in Directory.GetFiles("DefaultEffects"))
          {
            FenriVel.Domain.Framework.Model.Domain.Model.Effect effect = EffectSerialization.Deserialize(effectFile);
            AddRuntimePlugin(zip, "effects", "effect", effect.ClassPath,
                effect.EffectSWF.Name, effect.EffectSWF.Resource, effect.ID.ToString("N"), effect.ID);
          }

          // Only components are searched recursively; effects and transitions are read from the
          // top level of their folders.
          foreach (string componentFile in Directory.GetFiles("DefaultComponents", "*", SearchOption.AllDirectories))
          {
            FenriVel.Domain.Framework.Model.Domain.Model.Component component = ComponentSerialization.Deserialize(componentFile);
            FBResource componentSwf = component.ComponentSWF;
            AddRuntimePlugin(zip, "components", "component", component.ClassPath,
                componentSwf.Name, componentSwf.Resource, component.ID.ToString("N"), component.ID);
          }

          foreach (string transitionFile in Directory.GetFiles("DefaultTransitions"))
          {
            PageTransition transition = PageTransitionSerialization.Deserialize(transitionFile);
            AddRuntimePlugin(zip, "transitions", "transition", transition.ClassPath,
                transition.PageTransitionSWF.Name, transition.PageTransitionSWF.Resource, transition.ID.ToString("N"), transition.ID);
          }
        }
        finally
        {
          // Closing the zip stream writes the archive's central directory; without it the package
          // would be unreadable.
          zip.Close();
        }
      }
    }

    /// <summary>
    /// Writes two entries per plugin: the SWF bytes under a folder path built from the class path,
    /// and an XML descriptor named by the id. For folder "effects", class path "a.b.C" and SWF
    /// "C.swf", the entries are "effects\a\b\C\C.swf" and "effects\&lt;id&gt;.xml", where the id
    /// uses the "N" format of 32 hex digits without hyphens.
    /// </summary>
    private static void AddRuntimePlugin(ZipOutputStream zip, string folder, string elementName,
        string classPath, string swfName, byte[] swfData, string idText, object id)
    {
      ZipEntry entry = new ZipEntry(folder + "\\" + classPath.Replace('.', '\\') + "\\" + swfName);
      zip.PutNextEntry(entry);
      try
      {
        zip.Write(swfData, 0, swfData.Length);
      }
      finally
      {
        zip.CloseEntry();
      }

      entry = new ZipEntry(folder + "\\" + idText + ".xml");
      zip.PutNextEntry(entry);
      try
      {
        XDocument document = new XDocument(
            new XElement(elementName,
                new XElement("classPath", classPath),
                new XElement("swfName", swfName),
                new XElement("id", id)));
        // With a null encoding the writer emits UTF-8 without an encoding attribute. The writer is
        // only flushed and never closed, because closing it would close the shared zip stream
        // before later entries are written.
        XmlTextWriter writer = new XmlTextWriter(zip, null);
        try
        {
          document.Save(writer);
        }
        finally
        {
          writer.Flush();
        }
      }
      finally
      {
        // Flushing before CloseEntry ensures all XML bytes reach the current entry.
        zip.Flush();
        zip.CloseEntry();
      }
    }

    /// <summary>
    /// Exposes the configured update location to internal callers and to the test assembly named in
    /// InternalsVisibleTo.
    /// </summary>
    internal static string UpdateUrl
    {
      get { return sm_downloadUrl; }
    }

    /// <summary>
    /// Returns true only when the user accepted the update and the upgrade stub was started. If an
    /// updater is already running, it is shown and this process exits. If another instance holds
    /// the semaphore, that instance is shown and false is returned, so Main continues to the mutex
    /// check.
    /// </summary>
    private static bool CheckForUpdates(string downloadUrl) {
      Boolean runUpgrade = false; ;

      if (AutoUpgrade.InstanceCount == 0)
      {
        // A result of -1 from InstanceCount (access denied) is also below the limit, so that case
        // runs the update dialog as well.
        if (InstanceCount < MaxInstanceCount)
                {
                    // The temporary instance claims the semaphore slot while the dialog runs, so
                    // InstanceCount reports 1 to other launches. Disposing it releases the slot
                    // again.
                    using (BelnotroMain m = new BelnotroMain())
                    {
                    AutoUpgrade au = null;

                        try
                        {
                            String manifestUri = Path.Combine(downloadUrl, "manifest.xml");

                            using (CheckingForUpdatesDialog cfu = new CheckingForUpdatesDialog(manifestUri))
                            {
                                try
                                {
                                    // Application.Run drives the dialog as a message loop. Any
                                    // failure is swallowed, which leaves runUpgrade false, so
                                    // startup continues normally.
                                    Application.Run(cfu);

                                    runUpgrade = (cfu.DialogResult == DialogResult.Yes);
                                    au = cfu.AutoUpgrade;
                                }
                                catch
                                {
                                }
                            }

                            if (runUpgrade)
                            {
                                try
                                {
                                    // au is set only when the dialog completed, and runUpgrade is
                                    // true only in that case.
                                    au.StartUpgradeStub();
                                }
                      catch (Exception ex)
                      {
                        ex.PrintStackTrace();
                      }
                    }
                  }
                  catch
                  {
        }
      }
              }
      else
              {
        ShowCurrentInstance();
                    }
                }
      else
            {
                ShowUpdaterInstance();
                Environment.Exit(0);
            }

      return runUpgrade;
        }

        private static void ShowUpdaterInstance()
        {
            // Broadcasts the updater's show-me message to all top-level windows; the updater
            // window handles it.
            User32.PostMessage(User32.HWND_BROADCAST, AutoUpdateNativeMethods.WM_SHOWME, (int)IntPtr.Zero, (int)IntPtr.Zero);
        }

        private static void ShowCurrentInstance()
        {
            // Uses the application's own show-me message, which the running main window responds
            // to.
            User32.PostMessage(User32.HWND_BROADCAST, BelnotroNativeMethods.WM_SHOWME, (int)IntPtr.Zero, (int)IntPtr.Zero);
        }

        public static bool PrevInstance
        {
            // Holds the createdNew result from the semaphore constructor, so it is true when this
            // process created the semaphore.
            get { return sm_previousInstance; }
        }

        /// <summary>
        /// This writer will receive all calls to Console.WriteLine.
        /// This has to happen because
        /// our application is Win32 and doesn't have a Console.  If
        /// this redirection doesn't happen, any calls to Console.WriteLine
        /// will crash the application with an error that is difficult
        /// to track down and debug.
        /// </summary>
        internal static ConsoleWriter ConsoleOut
        {
            get
            {
                // Creation is lazy and unsynchronized; Startup reads this property first, on the
                // main thread.
                if (sm_consoleWriterOut == null)
                {
                    sm_consoleWriterOut = new ConsoleWriter();
                }

                return sm_consoleWriterOut;
            }
        }

        /// <summary>
        /// Returns 0 when the semaphore does not exist or has a free slot, -1 when access is
        /// denied, and otherwise the number of taken slots. The current count is probed by
        /// releasing one slot and taking it back again.
        /// </summary>
        public static int InstanceCount
        {
            get
            {
                Semaphore existingSemaphore = null;
                try
                {
                    existingSemaphore = Semaphore.OpenExisting(SemaphoreName);
                }
                catch (WaitHandleCannotBeOpenedException)
                {
                    return 0;
                }
                catch (UnauthorizedAccessException)
                {
                    return -1;
                }

                int previousCount;
                try
                {
                    // With one slot held elsewhere the count is 0, so Release returns 0 and the
                    // result is 1 - 0 = 1. With the slot free, Release would exceed the maximum
                    // and throws SemaphoreFullException, which gives 0.
                    previousCount = existingSemaphore.Release();
                    existingSemaphore.WaitOne();
                    return MaxInstanceCount - previousCount;
                }
                catch (SemaphoreFullException)
                {
                    return 0;
                }
            }
        }

        private static void CheckExpirationDate()
        {
            DateTime expDateUTC = new DateTime(2009, 2, 1, 23, 59, 59, 999, DateTimeKind.Utc).AddHours(7);
            DateTime expTime = expDateUTC.ToLocalTime();

            if (DateTime.Now > expTime)
            {
                MessageBox.Show(@"
This version is expired please upgrade using the auto updater
or visit http://www.vendor.example to download a new version.
For support, please visit us at http://www.vendor.example.
Our office hours are 8 a.m. to 5 p.m. USA Mountain Standard Time.",
                    "Belnotro Expired",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                Environment.Exit(0);
            }
        }

        #region Constructors and Finalizers

        private BelnotroMain()
        {
            // Stores the tick count in the AppDomain under "GlobalStartTime" so that other code
            // can read the start time without a reference to this object.
            AppDomain.CurrentDomain.SetData("GlobalStartTime", Environment.TickCount);
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            System.Windows.Forms.Application.ThreadException += Application_ThreadException;
            AppDomain.CurrentDomain.ProcessExit += CurrentDomain_ProcessExit;
            bool createdNew;
            // Opens the semaphore if another process created it. WaitOne then blocks until the
            // single slot is free, so construction can wait on another running instance.
            _semaphore = new Semaphore(MaxInstanceCount, MaxInstanceCount, SemaphoreName,
                    out createdNew);
            _semaphore.WaitOne();
            sm_previousInstance = createdNew;
        }
        #endregion

        private void Startup()
        {
            // we're now the primary so release mutex
            sm_mutex.ReleaseMutex();

            int exitCode = 0;

            int startTime = Environment.TickCount;
            try
            {
                // Redirects console output before the first timing line is written.
                Console.SetOut(ConsoleOut);

                startTime = Environment.TickCount;

                m_currentContext = new ApplicationManager();
                ApplicationManagerBase.Current = m_currentContext;
                Console.WriteLine("Took {0}ms to Create the ApplicationManger", Environment.TickCount - startTime);

                // The Instance hooks are assigned before BuildServiceManager, which may call them
                // while it builds services.
                Instance.OfflineCheck = null;
                Instance.GetUsernameCredentials = SecurityService.GetCredentials;
                Instance.InvalidCredentials = SecurityService.InvalidCredentials;
                Instance.ReportException = delegate(Exception ex)
                        {
                            FinalErrorReporter(ex);
                        };
                Instance.BuildServiceManager();
                FaultTracking.Service = new FaultTrackingService();

                ApplicationStartupTrackerService appStartup = new ApplicationStartupTrackerService();
                // Startup logging is best effort; a failure here must not stop the application
                // from starting.
                try
                {
                    appStartup.LogApplicationStartUp();
                }
                catch { }
                finally
                {
                    appStartup = null;
                }

                if (!SecurityService.ForceLogin())
                {
                    // Environment.Exit does not run the finally block below, so statistics
                    // reporting and Dispose are skipped when login is refused. The ProcessExit
                    // handler still releases the mutex.
                    Environment.Exit(exitCode);
                }

                Point point = UIService.CalculateAppCenter();
                try
                {
                    // The splash is placed at a fixed offset from the calculated application
                    // center. A failure is only logged.
                    VisualHints.ShowSplashScreen(point.X - 225, point.Y - 160, true);
                }
                catch (Exception ex)
                {
                    FaultTracking.LogException(ex, "Error Showing Splash Screen");
                }

                Console.WriteLine("Took {0}ms to show splash screen", Environment.TickCount - startTime);

                // The data manager must exist before handlers are registered, and TriggerUpdates
                // runs only after all three registrations, just before the window starts.
                Instance.BuildDataManager();
                Instance.DataManager.RegisterHandler<Category>(DataUpdateManager.SubscriptionType.Remote,
                          ModelService.UpdateModelCategories);
                Instance.DataManager.RegisterHandler<Category>(DataUpdateManager.SubscriptionType.Story,
                    StoryDataService.UpdateStoryCategories);
                Instance.DataManager.RegisterHandler<Group>(DataUpdateManager.SubscriptionType.All, GroupService.UpdateGroups);

                ProgressForm.ProgressBarMinValue = 0;
                ProgressForm.ProgressBarMaxValue = 100;

                startTime = Environment.TickCount;
                LoadFonts();
                Console.WriteLine("Took {0}ms to load Global Fonts", Environment.TickCount - startTime);

                startTime = Environment.TickCount;
                m_currentContext.DataCheck();
                Console.WriteLine("Took {0}ms to run ApplicationManager.DataCheck", Environment.TickCount - startTime);

                // ValidateFlashPlayer returns true only when the user picks Install, so the loop
                // installs and checks again. It stops once Flash is detected, the warning is
                // turned off, or the user picks Continue.
                while (ValidateFlashPlayer())
                {
                    startTime = Environment.TickCount;
                    InstallFlash();
                }
                Console.WriteLine("Took {0}ms to validate Flash Player", Environment.TickCount - startTime);

                // Set by the -RefreshDatabase argument. The default component and model checks run
                // only on request.
                if (sm_refreshDatabase)
                {
                    startTime = Environment.TickCount;
                    IComponentManager compManager = ApplicationManagerBase.Current.ComponentManager;
                    compManager.DefaultComponentsCheck();
                    IModelManager modelManager = ApplicationManagerBase.Current.ModelManager;
                    modelManager.DefaultModelsCheck();

                    Console.WriteLine("Took {0}ms to reload Models and Components after update", Environment.TickCount - startTime);
                }

                startTime = Environment.TickCount;

                PathManagerApplication pm = PathManagerApplication.PathManager;
                Console.WriteLine("Took {0}ms to instansiate PathManager", Environment.TickCount - startTime);

                // The story path and notes flag must be set before init, which reads them when it
                // builds the window.
                pm.StoryNameAndPath = sm_storyNameAndPath;
                pm.DisplayNotesOnLoad(sm_displayPatchNotes);

                startTime = Environment.TickCount;
                // Post-update installers run before the main window initializes.
                AutoUpgrade.RunPostUpdateInstallers();
                pm.init();
                Console.WriteLine("Took {0}ms to initialize PathManager", Environment.TickCount - startTime);

                pm.WindowState = FormWindowState.Normal;

                startTime = Environment.TickCount;
                AppDomain.CurrentDomain.SetData("starttime", startTime);
                Instance.DataManager.TriggerUpdates();
                // Blocks until the main window closes. The finally block then reports session
                // statistics and disposes this instance.
                Application.Run(pm);
            }
            catch (Exception ex)
            {
                try
                {
                    // The splash may still be visible when startup fails, and it would otherwise
                    // cover the error dialog.
                    VisualHints.HideSplashScreen();
                }
                catch (Exception ex2)
                {
                    FaultTracking.LogException(ex2, "Error hiding SplashScreen");
                }
                
                FinalErrorReporter(ex);
                exitCode = 1;
            }
            finally
            {
                SessionOperationService.Instance.ReportStatistics();
                Dispose();
            }

            Environment.Exit(exitCode);
        }

        /// <summary>
        /// This method determins wether a Flash Player is Installed and installed correctly. 
        /// </summary>
        private bool ValidateFlashPlayer()
        {
            string installWarning = "Warning: Adobe Flash 9.0.47 is not installed on your computer. Belnotro must have this program to run properly.  Please click the \"Install Flash\" button below to obtain Flash.";
            string installKeyValue = "Install Flash";
            string continueKeyValue = "Continue";

            // Returns false whenever no prompt is needed: Flash is present, or the user chose not
            // to see the warning again.
            if (FlashDetectorLib.Detector.IsFlash9Installed())
                return false;

            if (!UserPreferencesManager.ShowFlashVersionWarning)
                return false;

            InputForm inputForm = new InputForm();
            inputForm.Text = "Flash 9.0.47 Not Installed";

            // Offline, the only button is Continue, and a link covering the last sentence of the
            // message points to the install URL setting.
            if (!FlashDetectorLib.Detector.IsConnectedToInternet())
            {
                installWarning = "Warning: Adobe Flash 9.0.47 is not installed on your computer. Belnotro must have this program to run properly.  Please click here to obtain Flash.";
                inputForm.Message = installWarning;
                inputForm.Buttons = new string[] { continueKeyValue };

                // The link starts at the index of the final sentence and ends at the message
                // length, so only that sentence is clickable.
                inputForm.AddLink(installWarning.LastIndexOf("Please click here to obtain Flash."), installWarning.Length, Properties.Settings.Default.Flash9InstallURLLnk);
            }
            else
            {
                inputForm.Message = installWarning;
                inputForm.Buttons = new string[] { installKeyValue, continueKeyValue };
            }

            inputForm.CheckBoxText = "Don't show again.";
            inputForm.InputVisible = false;
            inputForm.CheckBoxVisible = true;
            inputForm.CheckBoxChecked = false;

            string resultValue = inputForm.ShowInputForm();

            // The checkbox is stored whichever button was pressed, so ticking it with Install
            // still suppresses future prompts.
            UserPreferencesManager.ShowFlashVersionWarning = !inputForm.CheckBoxChecked;

            if (resultValue == installKeyValue)
                return true;
            else
                return false;
        }

        private void InstallFlash()
        {
            // After the detector's install call, the external launcher is started and awaited, so
            // the Flash check in Startup's loop runs only after the installer exits.
            FlashDetectorLib.Detector.ExecuteFlashInstall(Properties.Settings.Default.Flash9InstallURL, "", true);

            Process p = new Process();
            p.StartInfo.FileName = "MFPlauncher.exe";
            p.StartInfo.Arguments = "install_flash_player.exe";
            p.Start();
            p.WaitForExit();
        }

        private void LoadFonts()
        {
            // Each font is saved straight away, so the settings file holds the system font even if
            // the next step fails.
            Properties.Settings.Default.SystemFont = new System.Drawing.Font(Fonts.SEGOE_UI, 8.25F, System.Drawing.FontStyle.Regular);
            Properties.Settings.Default.Save();
            Properties.Settings.Default.ModelsFont = new System.Drawing.Font(Fonts.SEGOE_UI, 8.0F, System.Drawing.FontStyle.Regular);
            Properties.Settings.Default.Save();

        }

        #region Event Handler

        private void CurrentDomain_ProcessExit(object sender, EventArgs e)
        {
            try
            {
                // ReleaseMutex throws if this thread does not own the mutex, which can happen on
                // the exit path; the catch ignores that case.
                sm_mutex.ReleaseMutex();
            }
            catch { }
        }

        private void CurrentDomain_UnhandledException(object sender,
                System.UnhandledExceptionEventArgs e)
        {
            FinalErrorReporter(e.ExceptionObject as Exception);

            // Cleanup runs only when the runtime is terminating. Non-terminating reports leave the
            // instance and its semaphore slot in place.
            if (e.IsTerminating)
            {
                Dispose();
            }
        }

        private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Exceptions whose source contains "PresentationCore" are only logged, and the message
            // loop keeps running.
            if (e.Exception.Source.Contains("PresentationCore"))
            {
                FaultTracking.LogException(e.Exception, "Error in PresentationCore");
            }
            else
            {
                // Access violations are written to the console and ignored. Every other thread
                // exception is reported, the instance is disposed, and the process exits with code
                // 1.
                if (!(e.Exception is AccessViolationException))
                {
                    FinalErrorReporter(e.Exception);
                    Dispose();
                    Environment.Exit(1);
                }
                else
                {
                    Console.WriteLine("AccessViolationException, attempting to ignore.\r\n{0}", e.Exception.StackTrace);
                    return;
                }
            }
        }

        private void CheckDisposed()
        {
            lock (m_disposeLock)
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("BelnotroMain", "Object is already disposed");
                }
            }
        }

        #endregion

        private bool Disposed
        {
            get
            {
                bool disposed;
                // The flag is read under the same lock that Dispose(bool) holds, so a dispose in
                // progress on another thread finishes before the read.
                lock (m_disposeLock)
                {
                    disposed = m_isDisposed;
                }

                return disposed;
            }
        }

        /// <summary>
        /// Runs cleanup once. The semaphore is released on both the Dispose and finalizer paths,
        /// but managed cleanup runs only when disposing is true.
        /// </summary>
        private void Dispose(bool disposing)
        {
            lock (m_disposeLock)
            {
                if (!m_isDisposed)
                {
                    ReleaseUnmanagedResources();

                    if (disposing)
                    {
                        ReleaseManagedResources();
                    }

                    m_isDisposed = true;
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // The finalizer is suppressed because Dispose(true) has already done all of its work.
            GC.SuppressFinalize(this);
        }

        private void ReleaseUnmanagedResources()
        {
            try
            {
                // Release can throw, for example when the slot is already free; the catch ignores
                // that so disposal continues.
                _semaphore.Release();
            }
            catch
            {

            }
        }

        private void ReleaseManagedResources()
        {
            try
            {
                if (m_currentContext != null)
                {
                    try
                    {
                        StoryDataService.Close();
                    }
                    catch
                    {
                    }

                    // Both paths are read before the application manager is disposed, while
                    // FileManager.Current is still in use.
                    String tempDir = FileManager.Current.RootTemporaryDirectory;
                    String userData = FileManager.Current.UserDataSubDirectoryName;

                    ApplicationManagerBase.Current.Dispose();
                    // The semaphore slot is already released by the time this runs, so this
                    // instance no longer counts. Deletion proceeds while at most one other holder
                    // exists.
                    if (InstanceCount <= MaxInstanceCount)
                    {
                        foreach (String dir in Directory.GetDirectories(tempDir))
                        {
                            // Only directories named with the user-data prefix and an underscore
                            // are removed. For prefix "U", "U_1" is deleted and "V_1" is kept;
                            // failures to delete are ignored.
                            if (Path.GetFileName(dir).StartsWith(String.Format("{0}_", userData)))
                            {
                                try
                                {
                                    Directory.Delete(dir, true);
                                }
                                catch { }
                            }
                        }
                    }

                    // Resets the stored temporary file name to "Story1".
                    LegacyApplication.Default.TempFileName = String.Format("{0}{1}", "Story", 1);
                    LegacyApplication.Default.Save();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs only when Dispose was never called, and releases only the semaphore.
        /// </summary>
        ~BelnotroMain()
        {
            Dispose(false);
        }

        /// <summary>
        /// Null exceptions are ignored, and a failure while showing the report dialog is swallowed,
        /// so the caller's exit path continues either way.
        /// </summary>
        public static void FinalErrorReporter(Exception ex)
        {
            if (ex != null)
            {
              try
              {
                ExceptionInformationForm exceptionInfo = new ExceptionInformationForm(ex);
                exceptionInfo.ShowDialog();
              }
              catch
              {}
            }
        }
    }
}
