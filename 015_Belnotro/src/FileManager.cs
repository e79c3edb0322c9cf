namespace Belnotro
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Reflection;

    public sealed class FileManager : IDisposable
    {
        #region Private Contants - User Data Directories

        private const string UserDataSubDirectoryBaseName = "Belnotro";

        //// Runtime Folder and top level sub-folders
        public const string RuntimeDirectoryName = "Runtime";
        public const string FlashSkinsDirectoryName = "skins";
        public const string FlashFontsDirectoryName = "fonts";
        public const string UserFlashFontsDirectoryName = "UserFonts";

        public const string ResourcesDirectoryName = "resources";
        public const string OptimizedResourcesDirectoryName = "optimizedResources";

        public const string ComponentSwfDirectoryName = "components";
        public const string EffectSwfDirectoryName = "effects";
        public const string PageTransitionSwfDirectoryName = "transitions";

        public const string JavaScriptDirectoryName = "javascript";

        public const string RuntimeXmlDirectoryName = "xml";
        public const string OptimizedRuntimeXmlDirectoryName = "optimizedXml";

        public const string ModulesDirectoryName = "modules";

        public const string ThemesDirectoryName = "Themes";
        public const string UserThemesDirectoryName = "UserThemes";

        public const string EmailAttachmentDirectoryName = "EmailAttachments";

        #endregion

        #region Private Contants - Flash Security config File
        /// <summary>The flash security file name
        /// Note: This is a text file that contains the path of trusted flash directories.
        /// Where the file is located is hardcoded. It needs to be in a subpath of the 
        /// local app data path.
        /// </summary>
        private const string FlashSecurityFilename = "Belnotro.cfg";

        /// <summary>The flash security folder
        /// Note: This is a hardcoded path relative to the local app data path,
        /// which is really:
        /// "%LOCALAPPDATA%\Macromedia\Flash Player\#Security\FlashPlayerTrust"
        /// .</summary>
        private const string FlashSecurityFolder = "Macromedia\\Flash Player\\#Security\\FlashPlayerTrust";

        #endregion

        #region Private Members

        private ReadOnlyCollection<string> m_flashFonts = null;
        private string m_applicationDirectoryPath = null;
        private string m_userDataSubdirectoryName = null;

        private DirectoryInfo m_userDataDirectory = null;
        private DirectoryInfo m_rootTemporaryDirectory = null;
        private DirectoryInfo m_temporaryDirectory = null;
        private DirectoryInfo m_runtimeDirectory = null;
        private DirectoryInfo m_appliedThemeDirectory = null;
        private DirectoryInfo m_flashFontsDirectory = null;
        private DirectoryInfo m_userThemeDirectory = null;
        private DirectoryInfo m_userFlashFontsDirectory = null;

        #endregion

        /// <summary>Gets the current context.</summary>
        /// <value>The current context.</value>
        public static FileManager Current
        {
            // The instance is held by ApplicationContext.Current, not by this class.
            get { return ApplicationContext.Current.GetFileManager(); }
            set { ApplicationContext.Current.SetFileManager(value); }
        }

        /// <summary>Creates a new temporary file. This method uses the TemporaryDirectory property to 
        /// determine where to create the temp file.
        /// </summary>
        /// <param name="binary">The content of the temp file.</param>
        /// <returns>The full file path of the newly created temporary file.</returns>
        public string CreateTempFile(byte[] binary)
        {
            string fileName = null;
            bool fileExists = true;
            while (fileExists)
            {
                // The first 13 characters of a GUID are 8 hex digits, a hyphen and 4 more, e.g.
                // "3f2504e0-4f89.tmp". A new name is drawn only if that file already exists in the
                // temporary folder.
                fileName = Path.Combine(
                    this.TemporaryDirectory,
                    string.Concat(Guid.NewGuid().ToString().Substring(0, 13), ".tmp"));
                fileExists = File.Exists(fileName);
            }

            // A null array throws ArgumentNullException; an empty one writes a zero-length file.
            File.WriteAllBytes(fileName, binary);

            return fileName;
        }

        /// <summary>Creates a new temporary file. This method uses the TemporaryDirectory property to 
        /// determine where to create the temp file.
        /// </summary>
        /// <param name="fileName">The preferred temp file name.</param>
        /// <param name="binary">The content of the temp file.</param>
        /// <returns>The full file path of the newly created temporary file.</returns>
        public string CreateTempFile(string fileName, byte[] binary)
        {
            string filePath = Path.Combine(
                    this.TemporaryDirectory,
                    fileName);

            // The name is not made unique, so an existing file of that name in the temporary
            // folder is overwritten. A rooted fileName makes Path.Combine ignore the temporary
            // folder.
            File.WriteAllBytes(filePath, binary);

            return filePath;
        }

        /// <summary>
        /// Maps the build configuration to a folder name suffix. "Release" and a missing attribute
        /// give an empty suffix, "Internal" gives "Internal", and any other value gives "Dev".
        /// </summary>
        private static string GetConfiguration()
        {
            //// Determine the configuration
            var executingAssembly = Assembly.GetExecutingAssembly();
            object[] allCustomAttributes = null;
            allCustomAttributes = executingAssembly.GetCustomAttributes(
                    typeof(AssemblyConfigurationAttribute),
                    false);

            if (allCustomAttributes.Length > 0)
            {
                var configAttribute = (AssemblyConfigurationAttribute)allCustomAttributes[0];
                string configuration = configAttribute.Configuration;
                if (configuration == "Release")
                {
                    return string.Empty;
                }
                else if (configuration == "Internal")
                {
                    return "Internal";
                }
                else
                {
                    return "Dev";
                }
            }

            return string.Empty;
        }

        public string ResourcesDirectory
        {
            get { return GetDirectoryPath(Path.Combine(this.RuntimeDirectory, FileManager.ResourcesDirectoryName)); }
        }

        public string PageTransitionsDirectory
        {
            get { return GetDirectoryPath(Path.Combine(this.RuntimeDirectory, FileManager.PageTransitionSwfDirectoryName)); }
        }

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "SWFs")]
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "SWFs")]
        public string ComponentSWFsDirectory
        {
            get { return GetDirectoryPath(Path.Combine(this.RuntimeDirectory, FileManager.ComponentSwfDirectoryName)); }
        }

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "Javascript")]
        public string JavascriptDirectory
        {
            get { return GetDirectoryPath(Path.Combine(this.RuntimeDirectory, FileManager.JavaScriptDirectoryName)); }
        }

        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "XML")]
        public string XMLDirectory
        {
            get { return GetDirectoryPath(Path.Combine(this.RuntimeDirectory, FileManager.RuntimeXmlDirectoryName)); }
        }

        public string ModulesDirectory
        {
            get { return GetDirectoryPath(Path.Combine(this.RuntimeDirectory, FileManager.ModulesDirectoryName)); }
        }

        public string ThemesDirectory
        {
            // Unlike the other directory properties, this one only composes the path and does not
            // create the folder.
            get { return Path.Combine(this.ExecutionDirectory, FileManager.ThemesDirectoryName); }
        }

        public string EmailAttachmentDirectory
        {
            get { return GetDirectoryPath(Path.Combine(this.TemporaryDirectory, FileManager.EmailAttachmentDirectoryName)); }
        }

        /// <summary>
        /// Creates the folder on every call if it is missing, so a folder removed from disk
        /// reappears on the next read.
        /// </summary>
        private static string GetDirectoryPath(string directoryPath)
        {
            var directory = new DirectoryInfo(directoryPath);
            if (!directory.Exists)
            {
                directory.Create();
            }

            return directory.FullName;
        }

        public void CreateRuntimeDirectory(string path)
        {
            var tempRuntimeDirectory = new DirectoryInfo(path);
            // Copies the Runtime folder next to the executing assembly into path, replacing files
            // already there.
            var runtimeDirectory = new DirectoryInfo(Path.Combine(this.ExecutionDirectory, RuntimeDirectoryName));

            CopyDirectory(runtimeDirectory, tempRuntimeDirectory, true);
        }

        public ReadOnlyCollection<string> FlashFonts
        {
            get
            {
                // Filled once per instance from the installed Runtime\fonts folder, not from the
                // copy under RuntimeDirectory; "Title.swf" becomes "Title". A missing folder
                // yields an empty list, which stays cached as well.
                if (m_flashFonts == null)
                {
                    List<string> fontFiles = new List<string>();
                    string fontsDirectoryPath = Path.Combine(this.ExecutionDirectory, Path.Combine(RuntimeDirectoryName, FlashFontsDirectoryName));
                    if (Directory.Exists(fontsDirectoryPath))
                    {
                        string[] swfFiles = Directory.GetFiles(fontsDirectoryPath, "*.swf");

                        foreach (string swf in swfFiles)
                        {
                            fontFiles.Add(Path.GetFileNameWithoutExtension(swf));
                        }
                    }

                    m_flashFonts = fontFiles.AsReadOnly();
                }

                return m_flashFonts;
            }
        }

        public void CopyDirectory(DirectoryInfo sourceDirectory, DirectoryInfo destinationDirectory, bool recursive)
        {
            CopyDirectory(sourceDirectory, destinationDirectory, recursive, true);
        }

        public void CopyDirectory(DirectoryInfo sourceDirectory, DirectoryInfo destinationDirectory, bool recursive, bool overwrite)
        {
            //// Check if the source directory is the svn folder (.svn)
            if (sourceDirectory.Name.Contains(".svn"))
            {
                return;
            }

            // The destination is created even when the source holds no files.
            if (!destinationDirectory.Exists)
            {
                destinationDirectory.Create();
            }

            foreach (FileInfo fileInfo in sourceDirectory.GetFiles())
            {
                // Files named placeholder.txt, in any letter case, are never copied.
                if (!fileInfo.Name.Equals("placeholder.txt", StringComparison.CurrentCultureIgnoreCase))
                {
                    string destinationFilePath = Path.Combine(destinationDirectory.FullName, fileInfo.Name);
                    // With overwrite false, an existing destination file is kept.
                    if (!File.Exists(destinationFilePath) || overwrite)
                    {
                        fileInfo.CopyTo(destinationFilePath, true);
                    }
                }
            }

            if (recursive)
            {
                foreach (DirectoryInfo subDirectoryInfo in sourceDirectory.GetDirectories())
                {
                    CopyDirectory(
                        subDirectoryInfo,
                        new DirectoryInfo(Path.Combine(destinationDirectory.FullName, subDirectoryInfo.Name)),
                        recursive,
                        overwrite);
                }
            }
        }

        #region IDisposable Members

        private readonly object m_disposeLock = new object();

        /// <summary>
        /// Default Public Constructor
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = "This needs fixing")]
        public FileManager()
        {
            // "DataDirectory" is the value ADO.NET substitutes for |DataDirectory| in connection
            // strings. Reading UserDataDirectory here also creates the per-user folder as soon as
            // an instance is built.
            AppDomain.CurrentDomain.SetData("System.Environment.CurrentDirectory", Environment.CurrentDirectory);
            AppDomain.CurrentDomain.SetData("DataDirectory", this.UserDataDirectory);
        }

        public string ExecutionDirectory
        {
            get
            {
                CheckDisposed();
                if (string.IsNullOrEmpty(m_applicationDirectoryPath))
                {
                    var assemblyTemp = System.Reflection.Assembly.GetExecutingAssembly();
                    // Cached after the first read. It is the folder of the assembly containing
                    // FileManager, which may differ from the process working directory.
                    m_applicationDirectoryPath = Path.GetFullPath(Path.GetDirectoryName(assemblyTemp.Location));
                }
                return m_applicationDirectoryPath;
            }
        }

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "SubDirectory")]
        public string UserDataSubDirectoryName
        {
            get
            {
                if (string.IsNullOrEmpty(m_userDataSubdirectoryName))
                {
                    // e.g. "Belnotro", "BelnotroInternal" or "BelnotroDev". Builds of different
                    // configurations so keep separate user data and temporary folders.
                    m_userDataSubdirectoryName = string.Format(
                        CultureInfo.InvariantCulture,
                        "{0}{1}",
                        UserDataSubDirectoryBaseName,
                        GetConfiguration());
                }

                return m_userDataSubdirectoryName;
            }
        }

        // Read only - no one can set this
        private static string UserAppDataDirectory
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData); }
        }

        public string UserDataDirectory
        {
            get
            {
                CheckDisposed();
                if (m_userDataDirectory == null)
                {
                    // Lives under LocalApplicationData, e.g. "%LOCALAPPDATA%\Belnotro", and is not
                    // removed on Dispose. UserFlashFontsDirectory and UserThemesDirectory live
                    // under it.
                    m_userDataDirectory = new DirectoryInfo(Path.Combine(UserAppDataDirectory, this.UserDataSubDirectoryName));
                }

                if (!m_userDataDirectory.Exists)
                {
                    m_userDataDirectory.Create();
                }

                return m_userDataDirectory.FullName;
            }
        }

        /// <summary>
        /// Gets the root temporary directory. This is the directory registered in the Flash config file.
        /// </summary>
        /// <value>The root temporary directory.</value>
        public string RootTemporaryDirectory
        {
            get
            {
                CheckDisposed();
                bool isFlashSecurityInstalled = false;
                if (m_rootTemporaryDirectory == null)
                {
                    // Shared by every instance of the same build configuration, e.g.
                    // "%TEMP%\BelnotroDev". It is never deleted here.
                    m_rootTemporaryDirectory = new DirectoryInfo(Path.Combine(Path.GetTempPath(), this.UserDataSubDirectoryName));
                }

                if (!m_rootTemporaryDirectory.Exists)
                {
                    m_rootTemporaryDirectory.Create();
                }

                // We need to make sure that this directory is installed into the flash trusted folders.
                if (!isFlashSecurityInstalled)
                {
                    // Only the shared root folder is written to the Flash trust file; per-instance
                    // folders from TemporaryDirectory are created beneath it. The call returns
                    // without writing when the path is already listed.
                    InstallDirectoryIntoFlashSecurity(m_rootTemporaryDirectory.FullName);
                    isFlashSecurityInstalled = true;
                }

                return m_rootTemporaryDirectory.FullName;
            }
        }

        public string TemporaryDirectory
        {
            get
            {
                CheckDisposed();
                if (m_temporaryDirectory == null)
                {
                    string temporaryPath = this.RootTemporaryDirectory;
                    // Each instance gets its own folder under the root, e.g.
                    // "%TEMP%\Belnotro\Belnotro_k3j2x9qa", built from the 8-character name part of
                    // Path.GetRandomFileName. Dispose deletes this folder with everything in it,
                    // including RuntimeDirectory and every folder built on it.
                    temporaryPath = Path.Combine(
                        temporaryPath,
                        string.Format(
                            CultureInfo.InvariantCulture,
                            "{0}_{1}",
                            this.UserDataSubDirectoryName,
                            Path.GetFileNameWithoutExtension(Path.GetRandomFileName())));
                    m_temporaryDirectory = new DirectoryInfo(Path.GetFullPath(temporaryPath));
                }

                if (!m_temporaryDirectory.Exists)
                {
                    m_temporaryDirectory.Create();
                }

                return m_temporaryDirectory.FullName;
            }
        }

        public string RuntimeDirectory
        {
            get
            {
                CheckDisposed();
                if (m_runtimeDirectory == null)
                {
                    m_runtimeDirectory = new DirectoryInfo(Path.Combine(this.TemporaryDirectory, RuntimeDirectoryName));
                }

                if (!m_runtimeDirectory.Exists)
                {
                    m_runtimeDirectory.Create();
                }

                return m_runtimeDirectory.FullName;
            }
        }

        public string FlashSkinsDirectory
        {
            get
            {
                CheckDisposed();
                if (m_appliedThemeDirectory == null)
                {
                    m_appliedThemeDirectory = new DirectoryInfo(Path.Combine(this.RuntimeDirectory, FlashSkinsDirectoryName));
                }

                if (!m_appliedThemeDirectory.Exists)
                {
                    m_appliedThemeDirectory.Create();
                }

                return m_appliedThemeDirectory.FullName;
            }
        }

        public string FlashFontsDirectory
        {
            get
            {
                CheckDisposed();
                if (m_flashFontsDirectory == null)
                {
                    m_flashFontsDirectory = new DirectoryInfo(Path.Combine(this.RuntimeDirectory, FlashFontsDirectoryName));
                }

                if (!m_flashFontsDirectory.Exists)
                {
                    m_flashFontsDirectory.Create();
                }

                return m_flashFontsDirectory.FullName;
            }
        }

        public string UserFlashFontsDirectory
        {
            get
            {
                CheckDisposed();
                if (m_userFlashFontsDirectory == null)
                {
                    m_userFlashFontsDirectory = new DirectoryInfo(Path.Combine(this.UserDataDirectory, UserFlashFontsDirectoryName));
                }

                if (!m_userFlashFontsDirectory.Exists)
                {
                    m_userFlashFontsDirectory.Create();
                }

                return m_userFlashFontsDirectory.FullName;
            }
        }

        public string UserThemesDirectory
        {
            get
            {
                CheckDisposed();
                if (m_userThemeDirectory == null)
                {
                    m_userThemeDirectory = new DirectoryInfo(Path.Combine(this.UserDataDirectory, UserThemesDirectoryName));
                }

                if (!m_userThemeDirectory.Exists)
                {
                    m_userThemeDirectory.Create();
                }

                return m_userThemeDirectory.FullName;
            }
        }

        /// <summary>
        /// Check to see if the object has been disposed. If it has been disposed then 
        /// throw an exception.
        /// </summary>
        /// <exception cref="ObjectDisposedException">Occurs if the object is already disposed.</exception>
        private void CheckDisposed()
        {
            // Monitor locks are re-entrant, so taking m_disposeLock here and again inside Disposed
            // does not deadlock.
            lock (m_disposeLock)
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("FileManager", "Object is already disposed");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the object is already disposed. Wraps it in a 
        /// thread safe call
        /// </summary>
        /// <value><c>true</c> if disposed; otherwise, <c>false</c>.</value>
        private bool Disposed
        {
            get
            {
                bool isDisposed;
                lock (m_disposeLock)
                {
                    isDisposed = m_isDisposed;
                }

                return isDisposed;
            }
        }

        private bool m_isDisposed = false;

        /// <summary>
        /// Disposes off the resources held by this object.
        /// </summary>
        /// <param name="disposing">True indicates Dispose has been called, False indicates Finalize</param>
        private void Dispose(bool disposing)
        {
            // The flag is checked and set under m_disposeLock, so a second Dispose call does
            // nothing.
            lock (m_disposeLock)
            {
                if (!m_isDisposed)
                {
                    // Runs on both paths, so the finalizer also deletes the temporary folder.
                    ReleaseUnmanagedResources();
                    if (disposing)
                    {
                        ReleaseManagedResources();
                    }

                    m_isDisposed = true;
                }
            }
        }

        /// <summary>
        /// This method is called to dispose off this object's resources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This method is the designated set of instructions that Disposes the object's
        /// unmanaged resources.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")]
        private void ReleaseUnmanagedResources()
        {
            try
            {
                //// Release unmanaged resources here
                if (m_temporaryDirectory != null && Directory.Exists(m_temporaryDirectory.FullName))
                {
                    try
                    {
                        m_temporaryDirectory.Delete(true);
                    }
                    catch (IOException)
                    {
                        // After an IOException, read-only flags are cleared on every file below
                        // the folder and the delete is tried once more. A failure on that attempt,
                        // or any other exception, is swallowed by the outer catch.
                        var allFiles = m_temporaryDirectory.GetFiles("*.*", SearchOption.AllDirectories);

                        foreach (var fileInfo in allFiles)
                        {
                            if ((fileInfo.Attributes & FileAttributes.ReadOnly) > 0)
                            {
                                // XOR clears the flag only because the check above proved it set.
                                fileInfo.Attributes = fileInfo.Attributes ^ FileAttributes.ReadOnly;
                            }
                        }

                        m_temporaryDirectory.Delete(true);
                    }
                }
            }
            catch
            {
                //// Don't throw anything during Dispose
            }
        }

        /// <summary>
        /// This method is the designated set of instructions that Disposes the object's
        /// managed resources.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "For future use.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")]
        private void ReleaseManagedResources()
        {
        }

        ~FileManager()
        {
            // Get rid of the unmanaged resources when garbase collector collects this reference.
            Dispose(false);
        }

        #endregion

        /// <summary>Installs the directory into flash security to enable AS2 and 3 security.</summary>
        /// <param name="tempDirectory">The temporary directory.</param>
        private static void InstallDirectoryIntoFlashSecurity(string tempDirectory)
        {
            // Must be in  "%LOCALAPPDATA%\\Macromedia\\Flash Player\\#Security\\FlashPlayerTrust";
            string trustedFolder = Path.Combine(UserAppDataDirectory, FlashSecurityFolder);
            string flashSecurityFile = Path.Combine(trustedFolder, FlashSecurityFilename);
            // CreateDirectory also creates any missing Macromedia and Flash Player parent folders.
            if (!Directory.Exists(trustedFolder))
            {
                Directory.CreateDirectory(trustedFolder);
            }

            StreamReader trustedFileReader = null;
            List<string> existingTrustedFlashFolders = new List<string>();
            try
            {
                string currentTrustedFolder = null;

                // Entries are kept with a trailing backslash, so "C:\Temp\Belnotro" is written and
                // matched as "C:\Temp\Belnotro\". The same path without it would not match an
                // entry this method wrote.
                string tempDirectoryEntry = tempDirectory;
                if (!tempDirectoryEntry.EndsWith("\\", StringComparison.OrdinalIgnoreCase))
                {
                    tempDirectoryEntry = tempDirectory + "\\";
                }

                // We need to make sure that the temporary
                // directory exists in the CFG.
                if (File.Exists(flashSecurityFile))
                {
                    // Each line holds one trusted path. A missing or empty file leaves the list
                    // holding only the new directory.
                    trustedFileReader = File.OpenText(flashSecurityFile);
                    while ((currentTrustedFolder = trustedFileReader.ReadLine()) != null)
                    {
                        // The comparison ignores letter case, so a path differing only in case
                        // counts as already trusted and the file is left untouched.
                        if (currentTrustedFolder.Equals(tempDirectoryEntry, StringComparison.CurrentCultureIgnoreCase))
                        {
                            // This is good.
                            return;
                        }
                        else
                        {
                            // Add this to our list of existing folders.
                            existingTrustedFlashFolders.Add(currentTrustedFolder);
                        }
                    }
                }

                // This value wasn't found in the existing CFG.
                if (!existingTrustedFlashFolders.Contains(tempDirectoryEntry))
                {
                    existingTrustedFlashFolders.Add(tempDirectoryEntry);
                }
            }
            finally
            {
                if (trustedFileReader != null)
                {
                    trustedFileReader.Close();
                    trustedFileReader.Dispose();
                }
            }

            // We need to replace the file.
            string backupFile = string.Format(CultureInfo.InvariantCulture, "{0}.tmp", flashSecurityFile);

            // The whole list, including entries added by other programs, is written to
            // "Belnotro.cfg.tmp" first and copied over the real file only afterwards. A failure
            // while writing therefore leaves the existing trust file as it was. A leftover .tmp
            // from an earlier run is removed before writing.
            if (File.Exists(backupFile))
            {
                File.Delete(backupFile);
            }

            // Create the backup file
            StreamWriter backupFileWriter = null;
            try
            {
                backupFileWriter = File.CreateText(backupFile);
                foreach (string trustedDirectory in existingTrustedFlashFolders)
                {
                    backupFileWriter.WriteLine(trustedDirectory);
                }
            }
            finally
            {
                if (backupFileWriter != null)
                {
                    backupFileWriter.Close();
                    backupFileWriter.Dispose();
                }
            }

            // Existing lines keep their order and the new directory comes last.
            File.Copy(backupFile, flashSecurityFile, true);
            File.Delete(backupFile);
        }

    }
}
