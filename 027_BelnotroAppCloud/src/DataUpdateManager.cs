/*
 * Keeps one background updater and one refresh handler per data cache, both indexed by
 * SubscriptionType, and pushes each updater's current data to its handler. RegisterHandler stores
 * the handler and creates an updater for an empty slot. TriggerUpdates sets a shared flag, starts
 * each existing updater and delivers its data. Once that flag is set, a newly created slot is
 * started at once. A successful completion frees the slot, so a later registration builds a fresh
 * updater. Per-cache version numbers go through a Persister, by default one backed by the current
 * user's registry hive.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Belnotro.AppCloud
{
    public delegate void DataRefreshDelegate<T>(IEnumerable<T> data);

    public class DataUpdateManager
    {
        /// <summary>
        /// Member values 0 to 2 index m_triggers, m_updaters and sm_dataCaches, so their order must
        /// match the cache names; the three aliases reuse those values and share the same slots.
        /// </summary>
        public enum SubscriptionType
        {
            ModelCategory,
            StoryCategory,
            ItemGroup,
            // The names the main program registers its handlers under.
            Remote = ModelCategory,
            Story = StoryCategory,
            All = ItemGroup
        }
        /// <summary>
        /// Stores a Version per cache name; the manager hands the same instance to each updater it
        /// creates.
        /// </summary>
        public abstract class Persister
        {
            protected internal abstract Version ReadDataVersion(string name);
            protected internal abstract void WriteDataVersion(string name, Version version);
        }

        private DataRuntimeSetup m_runtimeSetup;
        private Persister m_persister;
        /// <summary>
        /// Set by TriggerUpdates and never cleared; once set, RegisterHandler starts each new
        /// updater immediately.
        /// </summary>
        private bool m_globalTriggerFired;

        /// <summary>
        /// One handler per slot, typed as MulticastDelegate so handlers for different element types
        /// fit one array; a later registration for the same slot replaces the earlier handler
        /// instead of combining with it.
        /// </summary>
        private MulticastDelegate[] m_triggers;
        /// <summary>
        /// Null means the slot has no updater, either because none was created or because its last
        /// run succeeded.
        /// </summary>
        private DataUpdaterComponent[] m_updaters;

        /// <summary>
        /// Creates a DataUpdateManager with the specified setup
        /// information and using the <see cref="RegistryPersister"/> class
        /// to store persitent state information.
        /// </summary>
        /// <param name="runtimeSetup">Runtime component setup</param>
        public DataUpdateManager(DataRuntimeSetup runtimeSetup)
            : this(runtimeSetup, new RegistryPersister())
        {
        }

        /// <summary>
        /// Creates a DataUpdateManager with the specified setup
        /// information and stores persistent state information using the given
        /// <see cref="Persister"/>.
        /// </summary>
        /// <param name="runtimeSetup">Runtime component setup</param>
        /// <param name="persister">Object used to store persistent state information</param>
        public DataUpdateManager(DataRuntimeSetup runtimeSetup, Persister persister)
        {
            // Only runtimeSetup is checked; persister is stored as given and passed on to
            // updaters.
            if (runtimeSetup == null) throw new ArgumentNullException("runtimeSetup");

            m_persister = persister;
            m_runtimeSetup = runtimeSetup;
            m_triggers = new MulticastDelegate[sm_dataCaches.Length];
            m_updaters = new DataUpdaterComponent[sm_dataCaches.Length];
        }

        public void RegisterHandler<T>(SubscriptionType type, DataRefreshDelegate<T> handler)
        {
            m_triggers[(int)type] = handler;

            // An existing updater is kept, so re-registering only swaps the handler.
            if (m_updaters[(int)type] == null)
            {
                var updater = new DataUpdaterComponent();
                updater.Manager = this;
                updater.Persister = m_persister;
                updater.Subscription = type;
                updater.CacheName = sm_dataCaches[(int)type];
                updater.RunWorkerCompleted += new RunWorkerCompletedEventHandler(requestedUpdate_RunWorkerCompleted);
                m_updaters[(int)type] = updater;
                //if the updates have already been triggered, start this one right away
                if (m_globalTriggerFired)
                {
                    // GetCurrentData is read right after Start, so the handler receives whatever
                    // the updater holds at that moment; InvokeTrigger ignores a null result.
                    updater.Start();
                    InvokeTrigger(updater.Subscription, updater.GetCurrentData());
                }
            }
        }

        /// <summary>
        /// Matches the sender by reference. Only a run that was neither cancelled nor failed clears
        /// the slot, so a failed or cancelled updater stays registered and is started again by the
        /// next TriggerUpdates.
        /// </summary>
        private void requestedUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!e.Cancelled && e.Error == null)
            {
                int index = Array.IndexOf(m_updaters, sender);
                if (index >= 0)
                {
                    m_updaters[index] = null;
                }
            }
        }

        public void TriggerUpdates()
        {
            // Set first, so registrations from here on start their updater immediately instead of
            // waiting for a later trigger.
            this.m_globalTriggerFired = true;
            for (int i = 0, len = sm_dataCaches.Length; i < len; i++)
            {
                // Walks slots 0, 1 and 2 in enum order and skips empty ones.
                DataUpdaterComponent updater = GetUpdater((SubscriptionType)i);
                if (updater != null)
                {
                    updater.Start();
                    object data = updater.GetCurrentData();
                    if (data != null)
                    {
                        InvokeTrigger(updater.Subscription, data);
                    }
                }
            }
        }

        public DataUpdaterComponent GetUpdater(SubscriptionType subscriptionType)
        {
            return m_updaters[(int)subscriptionType];
        }

        /// <summary>
        /// Calls the slot's handler with data as its single argument; nothing happens when no
        /// handler is registered or data is null.
        /// </summary>
        internal void InvokeTrigger(SubscriptionType type, Object data)
        {
            var trigger = m_triggers[(int)type];
            if (trigger != null && data != null)
            {
                try
                {
                    // DynamicInvoke checks the argument at run time, so data must fit the
                    // handler's IEnumerable<T>; a mismatch or an exception inside the handler
                    // lands in the catch.
                    trigger.DynamicInvoke(data);
                }
                catch (Exception ex)
                {
                    // Without a ReportException callback the exception is dropped.
                    if (m_runtimeSetup.ReportException != null)
                    {
                        m_runtimeSetup.ReportException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Indexed by SubscriptionType values; each name becomes the CacheName of the updater in
        /// that slot.
        /// </summary>
        private static string[] sm_dataCaches = new string[]
        {
            "ModelCategories","StoryCategories","ItemGroups",
        };

        /// <summary>
        /// This class stores updating information in the registry. 
        /// </summary>
        private class RegistryPersister : Persister
        {
            private const string NameKey = "Name";
            private const string VersionKey = "Version";
            private const string ModulePath = @"Software\Belnotro Studios\Belnotro\AppCloud\Data\";
            private const char PathSeparator = '\\';

            /// <summary>
            /// Reads and writes go to CurrentUser. A missing key yields
            /// version 0.0.
            /// </summary>
            protected internal override Version ReadDataVersion(string name)
            {
                // Opened read-only; null when the key does not exist.
                RegistryKey moduleKey = GetModuleKey(name);
                if (moduleKey != null)
                {
                    try
                    {
                        // Parses the stored string with the Version constructor; the finally
                        // closes the key even if parsing throws.
                        return new Version((string)moduleKey.GetValue(VersionKey));
                    }
                    finally
                    {
                        moduleKey.Close();
                    }
                }
                else
                {
                    return new Version();
                }
            }

            protected internal override void WriteDataVersion(string name, Version version)
            {
                RegistryKey moduleKey = CreateModuleKey(name);
                try
                {
                    moduleKey.SetValue(VersionKey, version.ToString(), RegistryValueKind.String);
                }
                finally
                {
                    moduleKey.Close();
                }
            }

            private RegistryKey GetModuleKey(string name)
            {
                return Registry.CurrentUser.OpenSubKey(ModulePath + name);
            }

            private RegistryKey CreateModuleKey(string name)
            {
                // Tries the full path with write access first; the walk below runs only when that
                // key is missing.
                RegistryKey moduleKey = Registry.CurrentUser.OpenSubKey(ModulePath + name, true);
                if (moduleKey == null)
                {
                    moduleKey = Registry.CurrentUser.OpenSubKey(String.Empty, true);

                    // Splits the combined path on backslashes and descends one segment at a time,
                    // creating each missing subkey; the key reached becomes the parent for the
                    // next segment.
                    foreach (var key in (ModulePath + name).Split(PathSeparator))
                    {
                        // Skips empty segments that come from doubled or trailing separators.
                        if (key.Length == 0) continue;
                        var temp = moduleKey.OpenSubKey(key, true);
                        if (temp == null)
                        {
                            temp = moduleKey.CreateSubKey(key);
                            moduleKey.Close();
                        }
                        moduleKey = temp;
                    }
                }
                return moduleKey;
            }
        }
    }
}
