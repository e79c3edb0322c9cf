/*
 * Keeps one in-memory list of objective–measure links behind a private singleton that is created
 * lazily, and answers every lookup by a linear scan of that list. Each static member reaches the
 * list through Instance, which builds the object on first use; the constructor itself records the
 * instance and sets the created flag. Add and Remove use the list's Contains, so duplicates and
 * absent items are skipped according to the link type's own equality. Reset swaps in an empty
 * list, but only once an instance exists. Lookups copy their matches into a new array, so a caller
 * can hold a result while the list changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain;


namespace Belnotro.Main.Management.Domain {
    public sealed class ObjectiveMeasureLinkManager {
        /// <summary>
        /// Bounds and default for a link weight; nothing in this class checks a weight against
        /// them.
        /// </summary>
        public const Byte MIN_WEIGHT = 1;
        public const Byte MAX_WEIGHT = 5;
        public const Byte DEFAULT_WEIGHT = 1;


        /// <summary>
        /// Instance decides whether to create an object from sm_isCreated, not from a null check on
        /// this field.
        /// </summary>
        private static ObjectiveMeasureLinkManager sm_instance;
        private static Boolean sm_isCreated;

        private List<IObjectiveMeasureLink> _objectiveMeasureLinks;

        /// <summary>
        /// Private, so instances come only from Instance or Reset; both rely on this constructor to
        /// set sm_instance and sm_isCreated.
        /// </summary>
        private ObjectiveMeasureLinkManager() {
            sm_instance = this;
            sm_isCreated = true;

            this._objectiveMeasureLinks = new List<IObjectiveMeasureLink>();
        }

        /// <summary>
        /// Gets a reference to the ObjectiveMeasureLinkManager instance.
        /// </summary>
        private static ObjectiveMeasureLinkManager Instance {
            get {
                // The flag becomes true only inside the constructor, so the first access of any
                // static member creates the manager with an empty list.
                if (!sm_isCreated) {                   
                        sm_instance = new ObjectiveMeasureLinkManager();                    
                }
                return sm_instance; 
            }
        }

        /// <summary>
        /// If the manager was never used, nothing happens and the next access creates it anyway;
        /// otherwise a new instance with an empty list replaces the old one, and every stored link
        /// is dropped.
        /// </summary>
        internal static void Reset() {
            if (sm_instance != null) {
                sm_instance = null;
                sm_isCreated = false;
                sm_instance = new ObjectiveMeasureLinkManager();
            }
        }

        #region properties

        /// <summary>
        /// AsReadOnly wraps the live list without copying it, so callers see later adds and removes
        /// but cannot make changes through the wrapper.
        /// </summary>
        internal static ReadOnlyCollection<IObjectiveMeasureLink> ObjectiveMeasureLinks { get { return Instance._objectiveMeasureLinks.AsReadOnly(); } }

        #endregion

        #region methods

        /// <summary>
        /// A link that is already present is ignored, so adding the same link twice leaves a single
        /// entry.
        /// </summary>
        internal static void AddObjectiveMeasureLink(IObjectiveMeasureLink objectiveMeasureLink) {
            if (!Instance._objectiveMeasureLinks.Contains(objectiveMeasureLink)) {                  
                Instance._objectiveMeasureLinks.Add(objectiveMeasureLink);
            }
        }

        /// <summary>
        /// Removing a link that is not in the list does nothing.
        /// </summary>
        internal static void RemoveObjectiveMeasureLink(IObjectiveMeasureLink objectiveMeasureLink) {
            if (Instance._objectiveMeasureLinks.Contains(objectiveMeasureLink)) {                   
                Instance._objectiveMeasureLinks.Remove(objectiveMeasureLink);
            }
        }


        /// <summary>
        /// Reads measure.MeasureId directly, so a null measure throws NullReferenceException.
        /// </summary>
        internal static IObjectiveMeasureLink[] GetObjectiveMeasureLinks(IMeasure measure) {            
            return GetObjectiveMeasureLinksByMeasureId(measure.MeasureId);
        }

        /// <summary>
        /// Returns an empty array, never null, when no link has this measure id; matches keep the
        /// list's order.
        /// </summary>
        internal static IObjectiveMeasureLink[] GetObjectiveMeasureLinksByMeasureId(int measureId) {
            List<IObjectiveMeasureLink> ObjectiveMeasureLinkList = new List<IObjectiveMeasureLink>();           
                foreach (IObjectiveMeasureLink objectiveMeasureLink in Instance._objectiveMeasureLinks) {
                    if (objectiveMeasureLink.MeasureId == measureId) {
                        ObjectiveMeasureLinkList.Add(objectiveMeasureLink);
                    }
                }            
            return ObjectiveMeasureLinkList.ToArray();
        }

        internal static IObjectiveMeasureLink[] GetObjectiveMeasureLinks(IObjective objective) {
            return GetObjectiveMeasureLinksByObjectiveId(objective.ObjectiveId);
        }

        internal static IObjectiveMeasureLink[] GetObjectiveMeasureLinksByObjectiveId(int objectiveId) {
            List<IObjectiveMeasureLink> ObjectiveMeasureLinkList = new List<IObjectiveMeasureLink>();            
                foreach (IObjectiveMeasureLink objectiveMeasureLink in Instance._objectiveMeasureLinks) {
                    if (objectiveMeasureLink.ObjectiveId == objectiveId) {
                        ObjectiveMeasureLinkList.Add(objectiveMeasureLink);
                    }
                }            
            return ObjectiveMeasureLinkList.ToArray();
        }

        /// <summary>
        /// Gets a list of Objectives linked to a measure
        /// </summary>
        internal static IObjective[] GetObjectivesByMeasureId(int measureId) {
            // Collects the Objective of each matching link in list order; two stored links with
            // the same measure and objective would put that objective in the result twice.
            List<IObjective> ObjectiveList = new List<IObjective>();            
                foreach (IObjectiveMeasureLink objectiveMeasureLink in Instance._objectiveMeasureLinks) {
                    if (objectiveMeasureLink.MeasureId == measureId) {
                        ObjectiveList.Add(objectiveMeasureLink.Objective);
                    }
                }          
            return ObjectiveList.ToArray();
        }

        internal static Boolean ObjectiveMeasureLinksContain(IMeasure measure, IObjective objective) {
            return ObjectiveMeasureLinksContain(measure.MeasureId, objective.ObjectiveId);
        }

        /// <summary>
        /// Stops at the first link that matches both ids; this is the yes/no form of
        /// GetObjectiveMeasureLink.
        /// </summary>
        internal static Boolean ObjectiveMeasureLinksContain(int measureId, int objectiveId) {
                foreach (IObjectiveMeasureLink objectiveMeasureLink in Instance._objectiveMeasureLinks) {
                    if (objectiveMeasureLink.MeasureId == measureId && objectiveMeasureLink.ObjectiveId == objectiveId) {
                        return true;
                    }
                }            
            return false;
        }


        internal static IObjectiveMeasureLink GetObjectiveMeasureLink(IMeasure measure, IObjective objective) {
            return GetObjectiveMeasureLink(measure.MeasureId, objective.ObjectiveId);
        }

        /// <summary>
        /// Returns the first link that matches both ids, or null when none does.
        /// </summary>
        internal static IObjectiveMeasureLink GetObjectiveMeasureLink(int measureId, int objectiveId) {
                foreach (IObjectiveMeasureLink objectiveMeasureLink in Instance._objectiveMeasureLinks) {
                    if (objectiveMeasureLink.MeasureId == measureId && objectiveMeasureLink.ObjectiveId == objectiveId) {
                        return objectiveMeasureLink;
                    }
                }            
            return null;
        }
        #endregion  
    }
}
