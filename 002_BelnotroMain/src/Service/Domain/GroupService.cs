/*
 * Keeps the process-wide group list in a static cache and raises GroupsChanged whenever
 * UpdateGroups replaces it. Only active groups are kept, and of those only public ones unless the
 * current user matches one of two fixed user names. Reading Groups before any update yields two
 * preset groups.
 */
using System;
using System.Collections.Generic;
using Belnotro.AppCloud;
using Belnotro.Main.Management.Domain;

namespace Belnotro.Main.Service.Domain
{
    class GroupService
    {
        static readonly object m_UpdateGroupsLock = new object();

        static List<Group> sm_groups;

        public static event EventHandler GroupsChanged;
        static void OnGroupsChanged()
        {
            if (GroupsChanged != null)
                GroupsChanged(null, EventArgs.Empty);
        }

        internal static void UpdateGroups(IEnumerable<Group> groups)
        {
            lock (m_UpdateGroupsLock)
            {
                // A new list is assigned rather than the old one cleared, so a list a caller got
                // earlier from Groups is left unchanged by this update.
                sm_groups = new List<Group>();

                foreach (var item in groups)
                    if (item.IsActive)
                        if (item.IsPublic || UserPreferencesManager.CurrentUser == "jdoe" || UserPreferencesManager.CurrentUser == "asmith")
                            sm_groups.Add(item);

                // Raised while the lock is held, so a concurrent UpdateGroups call waits until the
                // handlers finish.
                OnGroupsChanged();
            }
        }

        internal static List<Group> Groups
        {
            get
            {
                // The presets apply only while nothing has been set; once UpdateGroups has run,
                // even with an empty result, they are not used.
                if (sm_groups == null)
                {
                    sm_groups = new List<Group>();

                    Group g;

                    g = new Group();
                    g.GroupId = 220;
                    g.ClientGuid = new Guid("3DEB0EE6-88B1-4Ce4-98B9-4226C52D9A39");
                    g.Name = "ClientGroupA";
                    sm_groups.Add(g);

                    g = new Group();
                    g.GroupId = 0;
                    g.ClientGuid = new Guid("CEE315F7-083A-4391-B3C2-E985C392511A");
                    g.Name = "ClientGroupB";
                    sm_groups.Add(g);

                }

                return sm_groups;
            }
        }
    }
}
