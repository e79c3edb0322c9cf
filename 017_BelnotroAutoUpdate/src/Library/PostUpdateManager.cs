using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Win32;

namespace Belnotro.AutoUpdate.Library
{
    static class PostUpdateManager
    {
        private const string InstallerAssemblyName = "Belnotro.AutoUpdate.PostInstall";
        /// <summary>
        /// EnsureRegistryKey parses this path. "HKEY_CURRENT_USER" falls into its default branch.
        /// </summary>
        private const string RegistryRootKey = @"HKEY_CURRENT_USER\SOFTWARE\Belnotro Studios\Belnotro";
        private const string RunOnStartupFlag = "RunInstallers";
        private const int RunInstallerOn = 1;
        private const int RunInstallerOff = 0;

        internal static void SetRunOnStartupFlag()
        {
            using (RegistryKey key = EnsureRegistryKey(RegistryRootKey))
            {
                // Set the value to indicate that installers should run.
                key.SetValue(RunOnStartupFlag, RunInstallerOn);
            }
        }


        internal static void ClearRunOnStartupFlag()
        {
            using (RegistryKey key = EnsureRegistryKey(RegistryRootKey))
            {
                // Clear the value to indicate that installers should not run.
                key.SetValue(RunOnStartupFlag, RunInstallerOff);
            }
        }


        internal static void RunInstallers()
        {
            using (RegistryKey key = EnsureRegistryKey(RegistryRootKey))
            {
                // Check if the flag is set to run on startup.
                if (((int?)key.GetValue(RunOnStartupFlag) ?? RunInstallerOff) == RunInstallerOff)
                {
                    // Flag not set, nothing to do.
                    return;
                }
            }

            // Every NeedsInstall check finishes before any Install runs, so one installer's
            // changes cannot affect another's check.
            IEnumerable<IPostUpdateInstaller> runnableInstallers = FindRunnableInstallers();

            // Run each installer that reported it needs to install.
            foreach (IPostUpdateInstaller installer in runnableInstallers)
            {
                // One failing installer does not stop the rest. The flag below is cleared even if
                // every installer failed.
                try
                {
                    // Install the update
                    installer.Install();
                }
                catch (Exception)
                {
                    // Can't Install the update install that one and move forward
                }
            }

            // Clear the run flag- no need to run again since we have (attempted to run) previous installers.
            ClearRunOnStartupFlag();
        }


        private static IEnumerable<IPostUpdateInstaller> FindRunnableInstallers()
        {
            List<IPostUpdateInstaller> runnableInstallers = new List<IPostUpdateInstaller>();

            // Throws if the assembly cannot be found. That exception passes through RunInstallers
            // before the flag is cleared, so the flag stays set.
            Assembly assembly = AppDomain.CurrentDomain.Load(InstallerAssemblyName);

            if (assembly != null)
            {
                // Get the interface name.
                string installerInterfaceName = typeof(IPostUpdateInstaller).Name;

                // Iterate over all the types in the assembly.
                foreach (Type type in assembly.GetTypes())
                {
                    // Check if the type implements the IPostUpdateInstaller interface.
                    if (type.GetInterface(installerInterfaceName) != null)
                    {
                        try
                        {
                            IPostUpdateInstaller installer = Activator.CreateInstance(type) as IPostUpdateInstaller;
                            if (installer.NeedsInstall())
                            {
                                // The list keeps the order in which the installers are found.
                                runnableInstallers.Add(installer);
                            }
                        }
                        catch (Exception)
                        {
                            // Creation of instance or the install check failed... skip this installer then
                        }
                    }
                }
            }

            return runnableInstallers;
        }


        /// <summary>
        /// Example: "HKEY_CURRENT_USER\SOFTWARE\Belnotro Studios\Belnotro" picks CurrentUser and
        /// then opens or creates three nested subkeys. The caller owns and disposes the returned
        /// key.
        /// </summary>
        private static RegistryKey EnsureRegistryKey(string path)
        {
            string[] keyParts = path.Split('\\');
            RegistryKey rootKey = null;
            int index = 0;

            switch (keyParts[index++])
            {
                case "HKEY_CLASSES_ROOT":
                    rootKey = Registry.ClassesRoot;
                    break;
                case "HKEY_LOCAL_MACHINE":
                    rootKey = Registry.LocalMachine;
                    break;
                case "HKEY_USERS":
                    rootKey = Registry.Users;
                    break;
                case "HKEY_CURRENT_CONFIG":
                    rootKey = Registry.CurrentConfig;
                    break;
                // Any unrecognized first segment is consumed as the hive name and mapped to
                // CurrentUser. It is not treated as a subkey.
                default:
                    rootKey = Registry.CurrentUser;
                    break;
            }

            while (index < keyParts.Length)
            {
                using (RegistryKey prevKey = rootKey)
                {
                    // CreateSubKey opens the key if it exists, otherwise creates it, and returns
                    // it writable. The previous level is disposed once the next one is open.
                    rootKey = rootKey.CreateSubKey(keyParts[index]);
                }

                ++index;
            }

            return rootKey;
        }
    }
}
