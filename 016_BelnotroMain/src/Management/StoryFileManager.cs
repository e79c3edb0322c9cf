/*
 * Keeps one current story for the whole process in a static field and moves it through new, open,
 * save and close. Every change of story goes through the CurrentStory setter, which raises
 * StoryChanging, clears the clipboard and 2D object state, swaps the story, then either adds
 * default attributes or closes the data service, and raises StoryChanged. Load reads a zip story
 * package or an older bare SDF file. It copies the embedded database into the temporary directory
 * and binds the data service to that copy. SaveAs commits pending edits and the data set before
 * writing a package. Dialog helpers keep the default folder and the user preference in step, and a
 * cloud download copies a story into a caller's stream.
 */
namespace Belnotro.Main.Management {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Security.Authentication;
    using System.ServiceModel;
    using System.Text;
    using System.Windows.Forms;
    using Belnotro.AppCloud;
    using Belnotro.AppCloud.Services;
    using Belnotro.Database;
    using Belnotro.Domain.Facade;
    using Belnotro.Domain.Interfaces;
    using Belnotro.Domain.Management;
    using Belnotro.Domain.Model;
    using AppSettings = Belnotro.AppModel.Legacy.Properties.Application;
    using Belnotro.Main.Management.Domain;
    using Belnotro.Main.Management.Draw;
    using Belnotro.Main.Management.Edit;
    using Belnotro.Main.Model.Domain;
    using Belnotro.Main.Service.Application;
    using Belnotro.Main.Service.Domain;
    using Belnotro.ModelComponentDB.Data;
    using Belnotro.Services;
    using Belnotro.ServiceModel;
    using Belnotro.UIComponents.View.CustomControls;
    using Belnotro.Utils;
    using Belnotro.Utils.UI.Messages;
    using ICSharpCode.SharpZipLib.Zip;

    /// <summary>
    /// All members are static, so there is exactly one current story, one set of event subscribers
    /// and one save flag per process.
    /// </summary>
    public static class StoryFileManager {

        #region Constants

        /// <summary>
        /// Also the prefix of the counted temporary name read by UpdateTempFileName, for example
        /// "Story3".
        /// </summary>
        public const string DefaultFilename = "Story";

        private const string SaveAsTitle = "Save As";
        private const int BufferSize = 4096;

        /// <summary>
        /// Folder name inside MemoryStorage that LoadThirdPartyComponents scans after a story is
        /// opened.
        /// </summary>
        private const string ThirdPartyComponentDirectoryName = "ThirdPartyComponents";

        #endregion Constants

        #region Data Members

        #region Locks

        /// <summary>
        /// Each event has its own lock, so subscribing to one event never waits on the other.
        /// </summary>
        private static readonly object storyChangedLock = new object();
        private static readonly object storyChangingLock = new object();
        private static readonly object m_writeStoryLock = new object();

        #endregion Locks

        /// <summary>
        /// True only while SaveAs runs. OfferToSave returns true without prompting while it is set,
        /// so no save prompt appears in the middle of a save.
        /// </summary>
        private static bool m_saveFileInProcess;

        /// <summary>
        /// Backing field of CurrentStory, and in this class it is assigned only by that setter.
        /// </summary>
        private static IStory sm_story;
        /// <summary>
        /// Public, so callers can take the same lock that SaveAs holds for the whole write.
        /// </summary>
        public static object SaveMutex = new object();

        #endregion Data Members

        #region Events

        /// <summary>
        /// The accessors lock, so subscriptions from different threads are applied one at a time.
        /// </summary>
        public static event EventHandler StoryChanged {
            add {
                lock(storyChangedLock) {
                    storyChanged += value;
                }
            }

            remove {
                lock(storyChangedLock) {
                    storyChanged -= value;
                }
            }
        }

        private static event EventHandler storyChanged;

        /// <summary>
        /// Copies the delegate under the lock and invokes it outside it, so handlers never run
        /// while the lock is held. A handler removed at that moment can still be called once. The
        /// sender is the new story, so it is null after Close.
        /// </summary>
        private static void OnStoryChanged(EventArgs e) {
            EventHandler handler;

            lock(storyChangedLock) {
                handler = storyChanged;
            }

            if (handler != null) {
                if (e == null)
                    e = EventArgs.Empty;

                handler(CurrentStory, e);
            }
        }

        public static event EventHandler StoryChanging {
            add {
                lock(storyChangingLock) {
                    storyChanging += value;
                }
            }

            remove {
                lock(storyChangingLock) {
                    storyChanging -= value;
                }
            }
        }

        private static event EventHandler storyChanging;

        /// <summary>
        /// Raised before sm_story is replaced, so handlers get the outgoing story as sender, or
        /// null if none was loaded.
        /// </summary>
        private static void OnStoryChanging(EventArgs e) {
            EventHandler handler;

            lock(storyChangingLock) {
                handler = storyChanging;
            }

            if (handler != null) {
                if (e == null)
                    e = EventArgs.Empty;

                handler(CurrentStory, e);
            }
        }

        #endregion Events

        #region Properties

        /// <summary>
        /// True when nothing is loaded or the story has no SourcePath, meaning it was never saved
        /// to a chosen file. Save then asks for a name.
        /// </summary>
        public static bool IsTempFile {
            get {
                if (CurrentStory == null)
                    return true;

                return string.IsNullOrEmpty(CurrentStory.SourcePath);
            }
        }

        public static bool IsStoryLoaded {
            get {
                return CurrentStory != null;
            }
        }

        /// <summary>
        /// Read-only to callers. New, Open, SaveAs and Close all change the story by assigning
        /// here.
        /// </summary>
        public static IStory CurrentStory {
            get {
                return sm_story;
            }

            // Skipped when the new value Equals the current story, so a plain Save of the same
            // instance raises no events. When both are null the body still runs, so Close with
            // nothing loaded still raises both events and closes the data service.
            private set {
                if (sm_story == null || !sm_story.Equals(value)) {
                    // Drawing is turned off while StoryChanging handlers and the resets run.
                    bool drawState = ApplicationDelegate.DrawEnabled;
                    if (drawState) {
                        ApplicationDelegate.DrawEnabled = false;
                    }

                    OnStoryChanging(null);
                    ClipboardManager.Clear();
                    Object2DManager.Reset();

                    // The earlier draw state is restored before the swap, so StoryChanged handlers
                    // run with drawing as it was before.
                    ApplicationDelegate.DrawEnabled = drawState;
                    sm_story = value;

                    if (value != null) {
                        AddDefaultAttributes(sm_story);
                    } else {
                        // A null story means closed, so the data service is closed too.
                        StoryDataService.Close();
                    }
                    OnStoryChanged(null);
                }
            }
        }

        /// <summary>
        /// Empty when nothing is loaded. An unsaved story gives its temporary path.
        /// </summary>
        public static string CurrentStoryFile {
            get {
                if (CurrentStory == null)
                    return string.Empty;

                if (string.IsNullOrEmpty(CurrentStory.SourcePath)) {
                    return CurrentStory.TemporaryPath;
                }

                return CurrentStory.SourcePath;
            }
        }

        #endregion Properties

        #region File Handlers

        /// <summary>
        /// Returns true only when a story ends up loaded. An empty name opens a dialog, and
        /// cancelling it returns false. A missing file is reported and dropped from the recent
        /// list. If Load fails, CurrentStory becomes null, so the story that was open before is
        /// closed as well.
        /// </summary>
        public static bool Open(string projectName) {
            if (string.IsNullOrEmpty(projectName)) {
                projectName = GetFileNameToOpen();
                if (string.IsNullOrEmpty(projectName)) {
                    return false;
                }
            }

            if (!File.Exists(projectName)) {
                RemoveStoryFromRecentList(projectName);
                return false;
            }

            CurrentStory = Load(projectName);
            return CurrentStory != null;
        }

        /// <summary>
        /// Uses an exact, case-sensitive path match. The first match is found, then removed after
        /// the loop, so the list is not changed while it is being enumerated.
        /// </summary>
        private static void RemoveStoryFromRecentList(string projectName) {
            string message = string.Format("File {0} not found. Please verify that the file exists and the path is valid.", projectName);
            string title = "Story File Not Found";
            Announcer.AnnounceError(message, title);

            // remove the course from the recently opened list
            CourseVisited courseVisited = null;
            foreach (CourseVisited tempCourseVisited in UserPreferencesManager.CoursesVisitedList) {
                if (tempCourseVisited.CourseFileName == projectName) {
                    courseVisited = tempCourseVisited;
                    break;
                }
            }

            if (courseVisited != null) {
                UserPreferencesManager.RemoveCourseVisited(courseVisited);
            }
        }

        public static bool New() {
            // Define directory and a file name for temporary file.
            string tempDir = FileManager.Current.TemporaryDirectory;
            // Built from the current setting before UpdateTempFileName bumps it. With TempFileName
            // "Story1" this gives "Story1.fly", and the next New gets "Story2.fly".
            string tempFile = Path.Combine(tempDir, string.Format("{0}{1}", AppSettings.Default.TempFileName, ".fly"));
            UpdateTempFileName();

            // Create temporary story as SDF file
            string sdfFile = string.Format("{0}_{1}.sdf", Path.GetFileNameWithoutExtension(Path.GetRandomFileName()), Path.GetFileNameWithoutExtension(tempFile));
            string dbName = StoryData.CreateNewStoryDatabase(tempDir, sdfFile);

            // If the database cannot be created or bound, the method returns false and
            // CurrentStory is left unchanged.
            if (dbName != null) {
                IStory newStory = new Belnotro.Domain.Model.Story();
                if (StoryDataService.SetStoryDatabase(newStory, dbName)) {
                    newStory.TemporaryPath = tempFile;
                    // An empty SourcePath marks the story as temporary (see IsTempFile), so the
                    // first Save asks for a file name.
                    newStory.SourcePath = string.Empty;
                    newStory.DatabasePath = dbName;
                    newStory.DatabaseVersion = StoryDataService.DatabaseVersion;

                    CurrentStory = newStory;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Never-saved stories go through the Save As dialog. A story with an existing file is
        /// overwritten in place with saveAsNew false, so the same instance stays current. If the
        /// file has gone missing, the user is told and false is returned.
        /// </summary>
        public static bool Save() {
            if (!IsStoryLoaded)
                return false;

            bool fileSaved = false;

            if (IsTempFile) {
                fileSaved = SaveAs();
            }
            else if (File.Exists(CurrentStory.SourcePath)) {
                fileSaved = SaveAs(CurrentStory.SourcePath, false);
            }
            else {
                Announcer.AnnounceExclamation("Sorry, but Belnotro cannot locate the original Story file to save your updates.\r\nVerify that the current file is still present on your PC or network, and then save again.\r\nOptionally, save the open file to a new location.", "Save");
            }

            return fileSaved;
        }

        /// <summary>
        /// A cancelled dialog returns an empty name, and SaveAs(string, bool) returns false for
        /// that.
        /// </summary>
        private static bool SaveAs() {
            bool result = false;

            if (IsStoryLoaded) {
                string filename = GetFileNameToSave(CurrentStory.FileName);
                result = SaveAs(filename, true);
            }

            return result;
        }

        /// <summary>
        /// Returns true when the caller may go on, such as closing or opening another story. The
        /// data set is persisted before any early return. Yes returns the result of Save, No
        /// returns true, and Cancel returns false. Nothing loaded, status Charge, or a save already
        /// running all return true with no prompt.
        /// </summary>
        public static bool OfferToSave() {
            if (!IsStoryLoaded) {
                return true;
            }

            StoryDataService.PersistDataSet();

            if (ApplicationDelegate.ApplicationStatus == ApplicationStatus.Charge) {
                return true;
            }

            if (m_saveFileInProcess) {
                return true;
            }

            StringBuilder message = new StringBuilder();
            message.Append("Do you want to save the changes to ");
            // Only files saved to disk are quoted. Temporary stories show their bare name.
            if (!IsTempFile) {
                message.Append("\"");
            }

            message.Append(CurrentStory.FileName);
            if (!IsTempFile) {
                message.Append("\"");
            }

            message.Append("?");

            System.Windows.Forms.DialogResult result = Announcer.Display(message.ToString(), "Save?", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Exclamation);
            if (result == System.Windows.Forms.DialogResult.Yes && !Save()) {
                return false;
            }

            return !(result == System.Windows.Forms.DialogResult.Cancel);
        }

        /// <summary>
        /// Goes through the setter, so both events fire and the story data service is closed.
        /// </summary>
        public static void Close() {
            CurrentStory = null;
        }

        #endregion File Handlers

        #region Service Handlers

        public static void DeleteStory(Guid itemGuid) {
        }

        /// <summary>
        /// Copies the downloaded item into outputStream. That stream belongs to the caller and is
        /// not closed here, but the item stream and the service are disposed.
        /// </summary>
        public static void DownloadStory(Guid itemGuid, Stream outputStream) {
            try {
                var itemShareService = ServiceManagerExtensions.CreateItemShareService(Instance.ServiceManager);
                using (itemShareService as System.IDisposable) {
                    ItemStreamMessage getMessage = null;
                    var message = new ItemMessage();
                    message.Item = new Item();
                    message.Item.ItemGuid = itemGuid;

                    getMessage = itemShareService.DowloadItem(message);

                    using (getMessage.ItemStream) {
                        getMessage.ItemStream.CopyTo(outputStream);
                    }
                }
            }
            catch (FaultException<Belnotro.AppCloud.FileNotFoundFault> ex) {
                FaultTracking.LogException(ex, "Error Downloading Story.");
                throw new FileNotFoundException(ex.Message);
            }
            catch (AuthenticationException ex) {
                FaultTracking.LogException(ex, "Error Downloading Story.");
                throw;
            }
            catch (CommunicationException ex) {
                FaultTracking.LogException(ex, "Error Downloading Story.");
                throw;
            }
            catch (Exception ex) {
                // After logging, a FileNotFoundException wrapped inside another exception is
                // thrown on its own. Anything else is rethrown unchanged.
                FaultTracking.LogException(ex, "Error Downloading Story.");
                FileNotFoundException fileNotFoundException = null;
                if (FaultExceptionHelper.IsSystemWrappedException<FileNotFoundException>(ex, out fileNotFoundException) && fileNotFoundException != null) {
                    throw fileNotFoundException;
                }

                throw;
            }
        }

        #endregion Service Handlers

        #region File Browser Helper Methods

        /// <summary>
        /// Returns null when cancelled. Only the user preference folder is updated here, and Load
        /// later sets DefaultPath from the chosen file.
        /// </summary>
        public static string GetFileNameToOpen() {
            string filename = null;
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = FileFilters.Values(FileFilter.Story);
            dlg.InitialDirectory = DefaultPath;
            dlg.RestoreDirectory = true;

            try {
                DialogResult dialogResult = dlg.ShowDialog();
                if (dialogResult == DialogResult.OK) {
                    filename = dlg.FileName;
                    SetUserDefaultPath(filename);
                }
            }
            finally {
                dlg.Dispose();
            }

            return filename;
        }

        /// <summary>
        /// Returns an empty string when cancelled, and the caller treats that as nothing saved.
        /// </summary>
        private static string GetFileNameToSave(string filename) {
            string savefilename = string.Empty;

            using(SaveFileDialog dlg = new SaveFileDialog()) {
                dlg.Filter = FileFilters.Values(FileFilter.Story);
                dlg.Title = SaveAsTitle;
                dlg.OverwritePrompt = true;
                dlg.InitialDirectory = DefaultPath;
                dlg.FileName = filename;
                dlg.RestoreDirectory = true;

                DialogResult dialogResult = dlg.ShowDialog();
                if (dialogResult == DialogResult.OK) {
                    savefilename = dlg.FileName;
                    SetUserDefaultPath(savefilename);
                }
            }

            return savefilename;
        }

        public static Stream GetFileStreamToSave(string title) {
            string dummy;
            return GetFileStreamToSave(title, out dummy);
        }

        /// <summary>
        /// Returns the stream opened by the dialog, which the caller must dispose, or null when
        /// cancelled. Also records the chosen folder as DefaultPath and as the user preference.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
        public static Stream GetFileStreamToSave(string title, out string filePath) {
            Stream newStream = null;
            filePath = string.Empty;

            using(SaveFileDialog dlg = new SaveFileDialog()) {
                dlg.Filter = FileFilters.Values(FileFilter.Story);
                dlg.Title = SaveAsTitle;
                dlg.OverwritePrompt = true;
                dlg.InitialDirectory = DefaultPath;
                dlg.FileName = title;
                dlg.RestoreDirectory = true;

                DialogResult dialogResult = dlg.ShowDialog();

                if (dialogResult == DialogResult.OK) {
                    DefaultPath = Path.GetDirectoryName(dlg.FileName);
                    filePath = dlg.FileName;
                    newStream = dlg.OpenFile();
                    SetUserDefaultPath(filePath);
                }
            }

            return newStream;
        }

        /// <summary>
        /// Filled on first read from DomainConstants.DefaultStoryLocation, creating that folder if
        /// it does not exist. Setting null or empty makes the next read do this again.
        /// </summary>
        public static string DefaultPath {
            get {
                if (string.IsNullOrEmpty(m_defaultPath)) {
                    SetUpDefaultPath();
                }
                return m_defaultPath;
            }
            set => m_defaultPath = value;
        }

        private static string m_defaultPath;
        private static void SetUpDefaultPath() {
            m_defaultPath = DomainConstants.DefaultStoryLocation;
            if (!Directory.Exists(m_defaultPath)) {
                Directory.CreateDirectory(m_defaultPath);
            }
        }

        /// <summary>
        /// Stores the file's folder in user preferences, which is kept apart from the in-memory
        /// DefaultPath.
        /// </summary>
        private static void SetUserDefaultPath(string file) {
            FileInfo fi = new FileInfo(file);

            UserPreferencesManager.DefaultStoryLocation = fi.Directory.FullName;
        }

        #endregion File Browser Helper Methods

        /// <summary>
        /// Increments the number after the prefix and saves the setting. "Story7" becomes "Story8".
        /// When the rest of the name does not parse as an integer, as with "Story" or "Storyx", the
        /// setting is left unchanged.
        /// </summary>
        private static void UpdateTempFileName() {
            string tempFileName = AppSettings.Default.TempFileName;
            if (tempFileName.Contains(DefaultFilename)) {
                // Get the part of the file name that follows "Story", which is expected to be a count
                string countString = tempFileName.Substring(DefaultFilename.Length);
                int result = 0;
                bool success = int.TryParse(countString, out result);
                if (success) {
                    AppSettings.Default.TempFileName = string.Format("{0}{1}", DefaultFilename, result + 1);
                    AppSettings.Default.Save();
                }
            }
        }

        /// <summary>
        /// Gives the story an object link for each output project association attribute that has
        /// none yet for id 1. Missing links are gathered first and added afterwards, so the lookups
        /// in the first loop do not see the additions.
        /// </summary>
        private static void AddDefaultAttributes(IStory story) {
            if (story != null) {
                List<IAttribute> attributes = new List<IAttribute>(AttributeManager.GetProjectAssociationAttributeProjectLinks());
                List<IAttribute> addList = new List<IAttribute>();

                foreach (IAttribute linkAttribute in attributes) {
                    if (linkAttribute.Output) {
                        if (AttributeObjectLinkManager.GetAttributeObjectLink(1, linkAttribute) == null) {
                            addList.Add(linkAttribute);
                        }
                    }
                }

                AttributeObjectLinkFacade addObjectLink = null;
                AttributeObjectLink attObjectLink = null;
                foreach (IAttribute linkAttribute in addList) {
                    addObjectLink = new AttributeObjectLinkFacade(story, linkAttribute, story);
                    attObjectLink = new AttributeObjectLink(story, addObjectLink);
                    AttributeObjectLinkManager.AddAttributeObjectLink(attObjectLink);
                }
            }
        }

        /// <summary>
        /// Returns false for an empty name. Under SaveMutex it commits the current edit and the
        /// data set, and checks that the target is not read-only and its folder exists. It then
        /// writes the package and makes the written story current. DefaultPath moves to the target
        /// folder even when the save then fails.
        /// </summary>
        public static bool SaveAs(string filename, bool saveAsNew) {
            if (!string.IsNullOrEmpty(filename)) {
                DefaultPath = Path.GetDirectoryName(filename);
                bool success = true;

                lock (SaveMutex) {
                    m_saveFileInProcess = true;
                    try {
                        // Taken before Save on the edit manager, so the node being edited can be
                        // selected again once the story is replaced.
                        int editingNodeId = EditManagerBase.Current.EditingNodeId;
                        EditManagerBase.Current.Save();
                        StoryDataService.PersistDataSet();

                        IStory projectToWrite = null;
                        // Save As writes a clone bound to the same database. Assigning the clone
                        // to CurrentStory afterwards raises the change events. A plain save reuses
                        // the current instance and raises none.
                        if (saveAsNew) {
                            projectToWrite = CurrentStory.Clone();
                            // Need to resolve the database path from Clone(), for SaveAs
                            projectToWrite.DatabasePath = CurrentStory.DatabasePath;
                            projectToWrite.TemporaryPath = CurrentStory.TemporaryPath;
                            projectToWrite.DatabaseVersion = CurrentStory.DatabaseVersion;
                            // We need to set the database into the project to write
                            StoryDataService.SetStoryDatabase(projectToWrite, projectToWrite.DatabasePath);
                        }
                        else {
                            projectToWrite = CurrentStory;
                        }

                        var file = new FileInfo(filename);
                        if (file.Exists && (file.Attributes & FileAttributes.ReadOnly) > 0) {
                            Announcer.AnnounceExclamation("The Story file is Read-only.", "Unable to Save");
                            success = false;
                        }
                        else if (!Directory.Exists(file.Directory.FullName)) {
                            Announcer.AnnounceExclamation(string.Format("The Story cannot be saved to \"{0}\" the location does not exist.", file.Directory.FullName), "Unable to Save");
                            success = false;
                        }

                        if (success) {
                            try {
                                projectToWrite.SourcePath = filename;
                                projectToWrite.CommunityUserName = UserPreferencesManager.CurrentUser;

#pragma warning disable 618
                                // Scaling applies only when the ScaleImages link holds its
                                // attribute's first value. Width is the part of "WxH" before the
                                // "x": "640x480" gives factor 640/800 = 0.8, while widths above
                                // 800 keep the default factor. A value without "x" throws, and the
                                // catch below reports that as a save error.
                                var package = new StoryFlyPackage(projectToWrite);
                                StoryPackageParameters parameters = new StoryPackageParameters();
                                var resolutionAttribute = AttributeObjectLinkManager.GetAttributeObjectLink(1, "ScaleImages");
                                if (resolutionAttribute != null && resolutionAttribute.Value == resolutionAttribute.Attribute.Values[0]) {
                                    parameters.ScaleImages = true;
                                    resolutionAttribute = AttributeObjectLinkManager.GetAttributeObjectLink(1, "SHR_Resolution");
                                    if (resolutionAttribute != null && !string.IsNullOrEmpty(resolutionAttribute.Value)) {
                                        var width = Int32.Parse(resolutionAttribute.Value.Substring(0, resolutionAttribute.Value.IndexOf("x")));
                                        if (width <= 800) {
                                            parameters.ScaleFactor = (double)width / 800;
                                        }
                                    }
                                    parameters.ImageQuality = 100;
                                }

                                package.Parameters = parameters;
                                package.Write(new Uri(filename));
#pragma warning restore 618

                                // Any exception from the package write lands in the catch below,
                                // so the story is not replaced and no node is selected again.
                                CurrentStory = projectToWrite;
                                if (editingNodeId > 0)
                                    StorySelectionManager.Add(editingNodeId, true, true);

                                success = true;
                            }
                            catch (Exception ex) {
                                StringUtils.PrintStackTrace(ex);
                                Announcer.AnnounceError("Sorry, Belnotro was unable to save the Story.\n" + ex.Message, "Save Error");
                                success = false;
                            }
                        }
                    }
                    finally {
                        m_saveFileInProcess = false;
                    }
                }

                return success;
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// Reads the package from the file stream, which the finally closes on every path,
        /// including the early return for a newer version. A zip error becomes
        /// StoryFileCorruptException. Otherwise the file is treated as an old bare SDF. Either way,
        /// the database is copied to the temporary directory and bound, and success returns the
        /// story. Any other failure shows InvalidProjectFile and returns null.
        /// </summary>
        private static IStory Load(string filename) {
            // Set Default Path to the last storage location
            DefaultPath = Path.GetDirectoryName(filename);

            bool containsOldStory = false;
            bool containsStory = false;
            bool storyLoaded = false;
            IStory loadedStory = null;

            Stream projectStream = null;
            
            try {
                projectStream = File.OpenRead(filename);
                containsStory = StoryService.IsZipFile(projectStream);
                loadedStory = StoryService.GetStory(projectStream);

                if (containsStory && loadedStory != null) {
                    var storyVersion = StoryService.GetSdfVersion(projectStream);
                    if (storyVersion > StoryService.CurrentStorySdfVersion) {
                        MessageBox.Show(string.Format("Story: '{0}'\r\nwas created in a newer version of Belnotro and cannot be opened.", filename), "Invalid Story File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }

                    // Every file in the package is put into MemoryStorage under its key. The
                    // database copy, audio and third-party components read from there later.
                    Dictionary<string, BinaryReference> storyFiles = StoryService.GetStoryFiles(projectStream);
                    foreach (var key in storyFiles.Keys) {
                        MemoryStorage.Current[key] = storyFiles[key];
                    }

                    // Tracks are rebuilt so each one holds the binary stored under
                    // Path.Combine("resources", name). A track whose file is not in the package
                    // throws KeyNotFoundException.
                    if (loadedStory.AudioTracks.Count > 0) {
                        var tracks = loadedStory.AudioTracks.ToArray();
                        loadedStory.AudioTracks.Clear();
                        foreach (var track in tracks) {
                            loadedStory.AudioTracks.Add(new StoryAudio(track.Name, storyFiles[Path.Combine("resources", track.Name)]));
                        }
                    }
                }
                else {
                    containsOldStory = StoryService.IsOldSdfFile(projectStream);
                }
            }
            catch (ZipException ex) {
                throw new StoryFileCorruptException(filename, ex);
            }
            finally {
                if (projectStream != null) {
                    projectStream.Close();
                }
            }

            if (containsStory || containsOldStory) {
                // An old file is backed up first. Then the whole file becomes "story.sdf" in
                // MemoryStorage and is opened with an empty Story object.
                if (containsOldStory) {
                    BackupOldStoryFile(filename);

                    loadedStory = new Belnotro.Domain.Model.Story();
                    MemoryStorage.Current["story.sdf"] = new BinaryReference(filename);                    
                }

                if (loadedStory != null) {
                    loadedStory.SourcePath = filename;

                    // We need to set the default user name for uploading to community
                    // If the user name has changed, the story needs new GUID
                    if (!string.IsNullOrEmpty(UserPreferencesManager.CurrentUser)) {
                        bool newStoryID = false;
                        // Set user name, if not exists or is different
                        if (string.IsNullOrEmpty(loadedStory.CommunityUserName)) {
                            newStoryID = true;
                        }
                        else if (!loadedStory.CommunityUserName.Equals(UserPreferencesManager.CurrentUser, StringComparison.CurrentCultureIgnoreCase)) {
                            newStoryID = true;
                        }

                        if (newStoryID) {
                            loadedStory.CommunityUserName = UserPreferencesManager.CurrentUser;
                            // Generate new story GUID
                            loadedStory.GenerateNewId();
                        }
                    }

                    // Define directory and a file name for temporary file.
                    string tempDir = FileManager.Current.TemporaryDirectory;

                    // Create temporary story as SDF file
                    string tempSDFName = Path.GetFileNameWithoutExtension(Path.GetRandomFileName());
                    // Single quotes are removed before the temporary names are built. "Bob's.fly"
                    // with random part "k3j2x9" gives database "k3j2x9_Bobs.sdf" and TemporaryPath
                    // "k3j2x9_Bobs.fly".
                    string filePath1 = filename.Replace("'", string.Empty);
                    string sdfFile = string.Format("{0}_{1}.sdf", tempSDFName, Path.GetFileNameWithoutExtension(filePath1));
                    string sdfFileName = string.Format("{0}_{1}", tempSDFName, Path.GetFileName(filePath1));
                    string sdfFileNameTemp = Path.Combine(tempDir,sdfFile);
                    string newName =  Path.Combine(tempDir, sdfFileName);

                    // The database is bound from this temporary copy, so the data service never
                    // works on the file that was opened.
                    BinaryReference id = MemoryStorage.Current["story.sdf"];
                    id.CopyTo(sdfFileNameTemp);

                    if (sdfFileNameTemp != null && StoryDataService.SetStoryDatabase(loadedStory, sdfFileNameTemp)) {
                        loadedStory.TemporaryPath = newName;
                        loadedStory.DatabasePath = sdfFileNameTemp;
                        loadedStory.DatabaseVersion = StoryDataService.DatabaseVersion;     

                        storyLoaded = true;
                    }

                    if (storyLoaded) {
                        // Story must default to web services off - Must clear value, when importing
                        var wsLink = AttributeObjectLinkManager.GetAttributeObjectLink(1, "WebServices");
                        if (wsLink != null && wsLink.Value != wsLink.Attribute.Values[0]) {
                            wsLink.Value = wsLink.Attribute.Values[0];
                        }
                        // load strategic content, rubrics from new stray files in story.
                        LoadThirdPartyComponents();

                        // Old stories keep binaries as database rows. Each row that is not deleted
                        // is copied into MemoryStorage unless its key already exists. Skinning
                        // rows use "skins" keys, adding "skins" only when the stored directory
                        // does not already contain it, and all other rows use "resources".
                        if (containsOldStory) {
                            string path = string.Empty;
                            string bid = string.Empty;
                            foreach (StoryDataSet.ResourceRow item in StoryDataService.CurrentStoryDataSet.Resource.Rows) {
                                if (item.RowState != DataRowState.Deleted) {
                                    if (item.resource_type_id == (int)ResourceType.Skinning) {
                                        path = Path.GetDirectoryName(item.BinaryRow.name);
                                        if (path.IndexOf("skins", StringComparison.CurrentCultureIgnoreCase)>= 0) {
                                            bid = item.BinaryRow.name;
                                        }
                                        else {
                                            bid = Path.Combine("skins", item.BinaryRow.name);
                                        }
                                    }
                                    else {
                                        bid = Path.Combine("resources", item.BinaryRow.name);
                                    }
                                    
                                    if (!MemoryStorage.Current.Exists(bid)) {
                                        BinaryReference binaryReference = StoryDataService.GetBinaryDataFromBinaryRow(item.binary_id);                                        
                                        MemoryStorage.Current[bid] = binaryReference;
                                        bid = string.Empty;
                                    } 
                                }
                            }

                            // The schema upgrade runs only for database version 1.1.0.0. Skinning
                            // resources are then deleted, whatever the version.
                            if (StoryDataService.DatabaseVersion == new System.Version(1, 1, 0, 0)) {
                                StoryData.Instance.UpgradeToCurrentVersion();
                            }
                            StoryDataService.DeleteSkinningResources();
                        }
                    }
                }
            }

            // The newer-version case has already returned null with its own message, so this
            // message covers only the other failures.
            if (storyLoaded)
                return loadedStory;

            UserMessage message = MessageHelper.GetCompositeMessage("InvalidProjectFile", filename);
            Announcer.AnnounceError(message.Text, message.Title);
            return null;
        }

        /// <summary>
        /// Deserializes each component file and saves it when no local component has its ID or the
        /// local one has a lower ComponentVersion. Each reference is disposed in the finally even
        /// when deserializing throws, and such an exception goes on out of Load.
        /// </summary>
        private static void LoadThirdPartyComponents() {
            List<string> files = MemoryStorage.Current.GetFileNames(ThirdPartyComponentDirectoryName);
            ComponentDTO localComponent = null;
            FenriVel.Domain.Framework.Model.Domain.Model.Component tempComponent = null;

            foreach (string filename in files) {
                BinaryReference componentReference = MemoryStorage.Current[filename];
                try {
                    using (Stream tempStream = componentReference.OpenReadOnlyStream()) {
                        tempComponent = ComponentSerialization.Deserialize(tempStream);
                        if (tempComponent != null) {
                            localComponent = ComponentDTO.Get(tempComponent.ID);
                            if (localComponent == null || localComponent.ComponentVersion < tempComponent.ComponentVersion) {
                                ComponentDTO newComponent = new ComponentDTO(tempComponent);
                                newComponent.Save();
                            }
                        }
                    }
                }
                finally {
                    if (componentReference != null) {
                        ((IDisposable) componentReference).Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Looks for the first free name: "Name.bak", then "Name(1).bak", "Name(2).bak" and so on.
        /// With Story.bak already taken, the copy is Story(1).bak. The message is shown before the
        /// copy is made.
        /// </summary>
        private static void BackupOldStoryFile(string filename) {
            string dir = System.IO.Path.GetDirectoryName(filename);
            string name = System.IO.Path.GetFileNameWithoutExtension(filename);
            string destName = System.IO.Path.Combine(dir, string.Format("{0}.bak", name));

            int i = 1;
            while (System.IO.File.Exists(destName)) {
                destName = System.IO.Path.Combine(dir, string.Format("{0}({1}).bak", name, i));
                i++;
            }

            System.Windows.Forms.MessageBox.Show(string.Format("Backup saved as \"{0}\"", destName), "Backup Created", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            System.IO.File.Copy(filename, destName);
        }

    }
}
