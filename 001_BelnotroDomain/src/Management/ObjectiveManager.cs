using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Belnotro.Domain.Interfaces;

namespace Belnotro.Domain.Management
{
    /// <summary>
    /// This class provides a centralized way to store all objectives in the system.
    /// </summary>
    public sealed class ObjectiveManager
    {
        private static ObjectiveManager sm_instance = null;
        private static bool sm_isCreated = false;
        private List<IObjective> _objectives = null;

        private static ObjectiveManager Instance
        {
            get
            {
                // The instance is created lazily on first use; there is no locking, so first use
                // from two threads can create two instances.
                if (sm_isCreated == false)
                {
                    sm_instance = new ObjectiveManager();
                }
                return sm_instance;
            }
        }

        private ObjectiveManager()
        {
            // The constructor registers itself as the singleton, so any construction replaces the
            // current instance.
            sm_instance = this;
            sm_isCreated = true;

            _objectives = new List<IObjective>();
        }

        /// <summary>
        /// Resets the singleton object.
        /// </summary>
        public static void Reset()
        {
            // Reset has no effect before first use; afterwards it discards all registered
            // objectives.
            if (sm_instance != null)
            {
                sm_instance = null;
                sm_isCreated = false;
                sm_instance = new ObjectiveManager();
            }
        }

        /// <summary>
        /// Returns the list of registered Objectives.
        /// </summary>
        public static ReadOnlyCollection<IObjective> Objectives
        {
            get { return Instance._objectives.AsReadOnly(); }
        }

        /// <summary>
        /// Registers an Objective.  Duplicate adds will be ignored.
        /// </summary>
        public static void AddObjective(IObjective objective)
        {
            // Duplicates are found with Contains, so the objective's own Equals decides what
            // counts as the same one.
            if (Instance._objectives.Contains(objective) == false)
            {
                Instance._objectives.Add(objective);
            }
        }

        /// <summary>
        /// Removes an registered Objective.
        /// </summary>
        public static bool RemoveObjective(IObjective objective)
        {
            return Instance._objectives.Remove(objective);
        }

        /// <summary>
        /// Returns the Objective with the specified identifier.  Returns null if no Objective is found.
        /// </summary>
        public static IObjective GetObjective(int objectiveId)
        {
            // Returns the first objective with a matching ObjectiveId, so a later duplicate ID is
            // never returned.
            foreach (IObjective objective in Instance._objectives)
            {
                if (objective.ObjectiveId == objectiveId)
                {
                    return objective;
                }
            }

            return null;
        }
    }
}
