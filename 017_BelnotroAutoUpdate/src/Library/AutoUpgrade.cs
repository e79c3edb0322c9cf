using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml.Serialization;

namespace Belnotro.AutoUpdate.Library
{
    /// <summary>
    /// Reports the progress of an upgrade step. Setting cancel stops the upgrade.
    /// </summary>
    public delegate void UpgradeProgressEventHandler(string message, string fileName, int filePercent, int totalPercent, ref bool cancel);

    /// <summary>
    /// Checks an upgrade manifest (a <see cref="FileList"/> as XmlSerializer writes it:
    /// &lt;ArrayOfFileItem&gt;&lt;FileItem name method action crc version optional size&gt;...)
    /// against the installed files and applies the upgrade it describes.
    /// </summary>
    /// <remarks>
    /// Each <see cref="FileItem"/> names a file relative to the installation folder and to the
    /// folder of the manifest. A file needs the upgrade when it is missing, or when its CRC (hex),
    /// file version or last write date (held in the version attribute) differs from or is older
    /// than the manifest's; a Delete item needs it while the file exists.
    /// </remarks>
    public sealed class AutoUpgrade
    {
        // Held by the process that is applying an upgrade.
        private const string UpgradeMutexName = "Belnotro-AutoUpgrade-{813852A9-B9B8-49b8-B73B-A82EFE9B59C5}";

        private readonly Uri m_manifestUri;
        private readonly string m_installDirectory;
        private FileList m_upgradeFiles;

        private AutoUpgrade(Uri manifestUri)
        {
            m_manifestUri = manifestUri;
            m_installDirectory = AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// Raised for each step of the upgrade.
        /// </summary>
        public event UpgradeProgressEventHandler UpgradeProgress;

        /// <summary>
        /// The number of upgrades being applied on this machine.
        /// </summary>
        public static int InstanceCount
        {
            get
            {
                try
                {
                    using (Mutex.OpenExisting(UpgradeMutexName))
                    {
                        return 1;
                    }
                }
                catch (WaitHandleCannotBeOpenedException)
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Creates an upgrader for the manifest at the given URI. Nothing is downloaded yet.
        /// </summary>
        public static AutoUpgrade Create(string manifestUri)
        {
            return new AutoUpgrade(new Uri(manifestUri));
        }

        /// <summary>
        /// True when the .NET Framework the program needs is not installed.
        /// </summary>
        public static bool RequiresFrameworkUpdate()
        {
            return FrameworkUpdater.CheckRequiresFrameworkUpgrade();
        }

        /// <summary>
        /// Runs the installers that an applied upgrade left to run on this start.
        /// </summary>
        public static void RunPostUpdateInstallers()
        {
            PostUpdateManager.RunInstallers();
        }

        /// <summary>
        /// Downloads the manifest and tells whether any installed file needs the upgrade. A manifest
        /// that cannot be read means no upgrade is available.
        /// </summary>
        /// <param name="includeOptional">Whether optional files count.</param>
        public bool IsUpgradeAvailable(bool includeOptional)
        {
            FileList manifest;
            try
            {
                manifest = DownloadManifest();
            }
            catch (WebException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
            catch (InvalidOperationException)
            {
                // The manifest is not a file list.
                return false;
            }

            m_upgradeFiles = new FileList();
            foreach (FileItem item in manifest)
            {
                if ((includeOptional || !item.Optional) && NeedsUpgrade(item))
                {
                    m_upgradeFiles.Add(item);
                }
            }
            return m_upgradeFiles.Count > 0;
        }

        /// <summary>
        /// Applies the upgrade found by <see cref="IsUpgradeAvailable"/>: downloads every file, then
        /// puts Copy files in place, deletes Delete files and starts Full files (installers) once
        /// the rest is done. Nothing is changed when a download fails or the progress handler
        /// cancels.
        /// </summary>
        public void StartUpgradeStub()
        {
            if (m_upgradeFiles == null)
            {
                IsUpgradeAvailable(false);
            }

            using (Mutex running = new Mutex(true, UpgradeMutexName))
            {
                string stagingDirectory = Path.Combine(Path.GetTempPath(), "BelnotroUpgrade");
                Directory.CreateDirectory(stagingDirectory);

                long totalSize = 0L;
                foreach (FileItem item in m_upgradeFiles)
                {
                    totalSize += item.Size;
                }

                // Download everything before touching the installation.
                bool cancel = false;
                long doneSize = 0L;
                Dictionary<FileItem, string> staged = new Dictionary<FileItem, string>();
                using (WebClient client = new WebClient())
                {
                    foreach (FileItem item in m_upgradeFiles)
                    {
                        if (item.Action == FileItem.UpgradeAction.Delete)
                        {
                            continue;
                        }

                        OnUpgradeProgress("Downloading " + item.Name + "...", item.Name, 0, Percent(doneSize, totalSize), ref cancel);
                        if (cancel)
                        {
                            return;
                        }

                        string stagedPath = Path.Combine(stagingDirectory, Path.GetFileName(item.Name));
                        client.DownloadFile(new Uri(m_manifestUri, item.Name.Replace('\\', '/')), stagedPath);
                        staged.Add(item, stagedPath);

                        doneSize += item.Size;
                        OnUpgradeProgress("Downloading " + item.Name + "... Completed.", item.Name, 100, Percent(doneSize, totalSize), ref cancel);
                        if (cancel)
                        {
                            return;
                        }
                    }
                }

                List<string> installers = new List<string>();
                foreach (FileItem item in m_upgradeFiles)
                {
                    string installedPath = InstalledPath(item);
                    switch (item.Action)
                    {
                        case FileItem.UpgradeAction.Copy:
                            ReplaceFile(staged[item], installedPath);
                            break;
                        case FileItem.UpgradeAction.Full:
                            installers.Add(staged[item]);
                            break;
                        case FileItem.UpgradeAction.Delete:
                            File.Delete(installedPath);
                            break;
                    }
                }

                foreach (string installer in installers)
                {
                    Process.Start(installer);
                }
            }
        }

        /// <summary>
        /// Raises <see cref="UpgradeProgress"/>.
        /// </summary>
        internal void OnUpgradeProgress(string message, string fileName, int filePercent, int totalPercent, ref bool cancel)
        {
            UpgradeProgressEventHandler handler = UpgradeProgress;
            if (handler != null)
            {
                handler(message, fileName, filePercent, totalPercent, ref cancel);
            }
        }

        private FileList DownloadManifest()
        {
            using (WebClient client = new WebClient())
            using (MemoryStream stream = new MemoryStream(client.DownloadData(m_manifestUri)))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(FileList));
                return (FileList)serializer.Deserialize(stream);
            }
        }

        private string InstalledPath(FileItem item)
        {
            return Path.Combine(m_installDirectory, item.Name);
        }

        private bool NeedsUpgrade(FileItem item)
        {
            string installedPath = InstalledPath(item);
            if (item.Action == FileItem.UpgradeAction.Delete)
            {
                return File.Exists(installedPath);
            }
            if (!File.Exists(installedPath))
            {
                return true;
            }

            switch (item.Method)
            {
                case FileItem.CompareMethod.CRC:
                    uint installedCrc = Crc32.ComputeCheckSum(File.ReadAllBytes(installedPath));
                    return installedCrc != UInt32.Parse(item.CRC, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                case FileItem.CompareMethod.Version:
                    string installedVersion = FileVersionInfo.GetVersionInfo(installedPath).FileVersion;
                    return string.IsNullOrEmpty(installedVersion) || new Version(installedVersion) < new Version(item.Version);
                case FileItem.CompareMethod.Date:
                    DateTime released = DateTime.Parse(item.Version, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                    return File.GetLastWriteTimeUtc(installedPath) < released;
            }
            return false;
        }

        /// <summary>
        /// Puts the new file in place. The installed file is renamed first, which works even while
        /// the running program has it loaded; the renamed copy is removed on a later upgrade.
        /// </summary>
        private static void ReplaceFile(string newPath, string installedPath)
        {
            string oldPath = installedPath + ".old";
            Directory.CreateDirectory(Path.GetDirectoryName(installedPath));
            if (File.Exists(oldPath))
            {
                try
                {
                    File.Delete(oldPath);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
            if (File.Exists(installedPath))
            {
                File.Move(installedPath, File.Exists(oldPath) ? installedPath + "." + Guid.NewGuid().ToString("N") + ".old" : oldPath);
            }
            File.Copy(newPath, installedPath);
        }

        private static int Percent(long done, long total)
        {
            return total > 0 ? (int)(done * 100 / total) : 0;
        }
    }
}
