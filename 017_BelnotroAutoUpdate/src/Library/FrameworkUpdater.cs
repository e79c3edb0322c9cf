using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using Belnotro.Services;
using Microsoft.Win32;

namespace Belnotro.AutoUpdate.Library
{
    /// <summary>
    /// Encapsulates the implementation the dynamic downloading and update
    /// of the .NET Framework 3.5.
    /// </summary>
    class FrameworkUpdater
    {
        // Static ******************************

        // This is where we look in the registry for the metadata on whether
        // the .Net Framework 3.5 is installed.
        private const string FrameworkRegistryKey
          = "SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v3.5";

        // The URL to post as the web page where a user can download the bootstrap
        // installer.
        private const string BootstrapperUrl =
            "https://www.microsoft.com/downloads/info.aspx?na=90&p=&SrcDisplayLang=en&SrcCategoryId=&SrcFamilyId=333325fd-ae52-4e35-b531-508d977d32a6&u=https%3a%2f%2fdownload.microsoft.com%2fdownload%2f7%2f0%2f3%2f703455ee-a747-4cc8-bd3e-98a615c3aedb%2fdotNetFx35setup.exe";

        private const string DownloadFileName = "dotNetFx35setup.exe";

        private const int ERROR_SUCCESS_REBOOT_REQUIRED = 3010;

        /// <summary>
        /// Determines if the .NET Framework 3.5 is installed. 
        /// </summary>
        /// <returns>True if the framework is not installed.  False if it is installed.</returns>
        internal static bool CheckRequiresFrameworkUpgrade()
        {
            using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(FrameworkRegistryKey))
            {
                return (registryKey == null);
            }
        }

        // Instance *************************

        // Path to which the downloaded framework installer will be saved.
        private string m_setupPath = Path.Combine(Path.GetTempPath(), DownloadFileName);
        private AutoUpgrade m_upgrader;

        /// <summary>
        /// Constructs a new Framework Updater.
        /// </summary>
        /// <param name="upgrader">The calling upgrade class.  We send back progress events.</param>
        public FrameworkUpdater(AutoUpgrade upgrader)
        {
            m_upgrader = upgrader;
        }

        /// <summary>
        /// Given a system where we've determined that we have to upgrade the .NET Framework,
        /// download it.
        /// </summary>
        internal void DownloadNetFxBootstrapper()
        {
            WebRequest request = WebRequest.Create(BootstrapperUrl);
            WebResponse response = request.GetResponse();
            ProgressStream destStream = new ProgressStream(File.Create(m_setupPath));
            Stream srcStream = response.GetResponseStream();

            try
            {
                if (response.ContentLength > 0)
                {
                    destStream.SetLength(response.ContentLength);
                }

                destStream.ProgressChanged +=
                    delegate(object sender, ProgressChangedEventArgs args)
                    {
                        bool cancel = false;
                        m_upgrader.OnUpgradeProgress("Downloading .NET Framework installer...",
                                                     DownloadFileName, args.ProgressPercentage, 0, ref cancel);
                        if (cancel)
                        {
                            throw new ApplicationException(".NET Framework Download Cancelled");
                        }
                    };

                int BUFFERSIZE = 4096;
                int bytesRead = 0;
                byte[] chunk = new byte[BUFFERSIZE];
                while ((bytesRead = srcStream.Read(chunk, 0, BUFFERSIZE)) > 0)
                {
                    destStream.Write(chunk, 0, bytesRead);
                }
            }
            finally
            {
                srcStream.Close();
                destStream.Close();
            }
        }

        /// <summary>
        /// Given a downloaded .NET Framework 3.5 bootstrapper, run it.
        /// </summary>
        internal void ExecuteNetFxSetup(out bool restartRequired)
        {
            ProcessStartInfo info = new ProcessStartInfo();
            bool cancel = false;
            restartRequired = false;

            try
            {
                info.FileName = m_setupPath;
                info.Arguments = "/qb /lang:ENU /norestart";

                m_upgrader.OnUpgradeProgress("Starting .NET Framework installer...",
                                                 String.Empty, 0, 0, ref cancel);

                if (!cancel)
                {
                    // Start the .NET Framework bootstrapper...
                    Process process = Process.Start(info);
                    process.WaitForExit();

                    restartRequired = process.ExitCode == ERROR_SUCCESS_REBOOT_REQUIRED;

                    m_upgrader.OnUpgradeProgress("Starting .NET Framework installer... Completed.",
                                                 string.Empty, 0, 0, ref cancel);
                }
            }
            finally
            {
                try
                {
                    File.Delete(m_setupPath);
                }
                catch (IOException)
                {
                }
            }
        }
    }
}
