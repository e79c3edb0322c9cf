using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using Belnotro.Domain.Facade;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.Service.Domain;
using Belnotro.Utils;
using StoryDataSet = Belnotro.Database.StoryDataSet;

namespace Belnotro.Main.Model.Domain
{
    /// <summary>
    /// A learning objective of the story: a name, a description and the score range a learner must
    /// reach, the pages that count toward it (each with a weight) and its attributes. Backed by a
    /// row of the story's Objective table.
    /// </summary>
    public sealed class Objective : IObjective
    {
        #region Fields

        /// <summary>
        /// Dispose sets this to null. Every member except Story calls CheckDisposed before touching
        /// it.
        /// </summary>
        private StoryDataSet.ObjectiveRow m_objectiveRow;
        private IStory m_story;
        private bool m_isDisposed = false;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Wraps an objective row of the story's data.
        /// </summary>
        public Objective(IStory story, StoryDataSet.ObjectiveRow objectiveRow)
        {
            m_objectiveRow = objectiveRow;
            m_story = story;
        }

        /// <summary>
        /// Writes the facade's values into the objective row with the facade's id, or into a new
        /// row when there is none, registers the objective and sets its attributes and page links
        /// to the facade's.
        /// </summary>
        public Objective(IStory story, ObjectiveFacade facade)
        {
            if (facade == null)
            {
                throw new ArgumentNullException("facade", "Objective Facade cannot be null");
            }

            m_story = story;

            StoryDataSet.ObjectiveRow objectiveRow = null;
            // An id above zero names an existing objective. Zero or less means a new objective,
            // which takes the new row's own id.
            if (facade.ObjectiveId > 0)
            {
                objectiveRow = StoryDataService.FindObjectiveRow(facade.ObjectiveId);
            }
            if (objectiveRow == null)
            {
                objectiveRow = StoryDataService.GetNewObjectiveRow();
                // A positive id with no matching row is kept on the new row rather than replaced.
                if (facade.ObjectiveId > 0)
                {
                    objectiveRow.id = facade.ObjectiveId;
                }
            }
            m_objectiveRow = objectiveRow;

            Name = facade.Name;
            Description = facade.Description;
            MinScore = facade.MinScore;
            MaxScore = facade.MaxScore;
            CreateDate = facade.CreateDate;
            ModifyDate = facade.ModifyDate;
            StoryDataService.AddObjectiveRow(objectiveRow);

            // Equals compares ObjectiveId, so this new wrapper stands for any earlier wrapper of
            // the same row. Removing before adding leaves one registration per id.
            ObjectiveManager.RemoveObjective(this);
            ObjectiveManager.AddObjective(this);

            // The links are set last, after the row is filled and added, because
            // SetObjectiveMeasureLinks copies this.ObjectiveId into every page link facade.
            SetAttributeObjectLinks(facade);
            SetObjectiveMeasureLinks(facade);
        }

        #endregion Constructors

        #region Properties

        public int ObjectiveId
        {
            get
            {
                CheckDisposed();
                return m_objectiveRow.id;
            }
        }

        public string Name
        {
            get
            {
                CheckDisposed();
                return m_objectiveRow.name;
            }
            set
            {
                CheckDisposed();
                // Null is stored as an empty string, so a name set through here is never null.
                m_objectiveRow.name = value ?? String.Empty;
            }
        }

        public string Description
        {
            get
            {
                CheckDisposed();
                return m_objectiveRow.description;
            }
            set
            {
                CheckDisposed();
                m_objectiveRow.description = value ?? String.Empty;
            }
        }

        /// <summary>
        /// A byte, so the range is 0 to 255. Nothing here checks MinScore against MaxScore; the
        /// constructor writes both as the facade holds them.
        /// </summary>
        public byte MinScore
        {
            get
            {
                CheckDisposed();
                return m_objectiveRow.min_score;
            }
            set
            {
                CheckDisposed();
                m_objectiveRow.min_score = value;
            }
        }

        public byte MaxScore
        {
            get
            {
                CheckDisposed();
                return m_objectiveRow.max_score;
            }
            set
            {
                CheckDisposed();
                m_objectiveRow.max_score = value;
            }
        }

        /// <summary>
        /// Built fresh on each call, so Delete can remove links while iterating over it.
        /// </summary>
        public ReadOnlyCollection<IAttributeObjectLink> AttributeObjectLinks
        {
            get
            {
                CheckDisposed();
                List<IAttributeObjectLink> links = new List<IAttributeObjectLink>();
                links.AddRange(AttributeObjectLinkManager.GetAttributeObjectLinksByDomainObject(this));
                return links.AsReadOnly();
            }
        }

        /// <summary>
        /// Built fresh on each call, so Delete can remove links while iterating over it.
        /// </summary>
        public ReadOnlyCollection<IObjectiveMeasureLink> ObjectiveMeasureLinks
        {
            get
            {
                CheckDisposed();
                List<IObjectiveMeasureLink> links = new List<IObjectiveMeasureLink>();
                links.AddRange(ObjectiveMeasureLinkManager.GetObjectiveMeasureLinks(this));
                return links.AsReadOnly();
            }
        }

        /// <summary>
        /// Story is not checked for disposal, so it stays readable after Dispose.
        /// </summary>
        public IStory Story
        {
            get { return m_story; }
        }

        public DateTime CreateDate
        {
            get
            {
                CheckDisposed();
                return m_objectiveRow.create_date;
            }
            // The row is written only on a change, so an equal date leaves it untouched. Unlike
            // the public setters, this skips CheckDisposed; only the constructor calls it.
            private set
            {
                if (m_objectiveRow.create_date != value)
                {
                    m_objectiveRow.create_date = value;
                }
            }
        }

        public DateTime ModifyDate
        {
            get
            {
                CheckDisposed();
                return m_objectiveRow.modify_date;
            }
            private set
            {
                if (m_objectiveRow.modify_date != value)
                {
                    m_objectiveRow.modify_date = value;
                }
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Deletes the objective's attribute links and page links, then the objective itself. The
        /// first failure stops the deletion and leaves the objective in place.
        /// </summary>
        public bool Delete()
        {
            CheckDisposed();
            try
            {
                bool works = true;

                // Links deleted before a failure stay deleted; only what follows the failure is
                // left in place.
                foreach (IAttributeObjectLink link in AttributeObjectLinks)
                {
                    works = link.Delete();
                    if (!works)
                    {
                        break;
                    }
                }

                if (works)
                {
                    foreach (IObjectiveMeasureLink link in ObjectiveMeasureLinks)
                    {
                        works = link.Delete();
                        if (!works)
                        {
                            break;
                        }
                    }
                }

                if (works)
                {
                    // The objective is unregistered before its row is deleted. If
                    // DeleteObjectiveRow returns false, it stays unregistered but not disposed,
                    // and false is returned.
                    ObjectiveManager.RemoveObjective(this);
                    works = StoryDataService.DeleteObjectiveRow(m_objectiveRow);
                }

                if (works)
                {
                    // Reached only on full success. From here on, every member except Story throws
                    // ObjectDisposedException.
                    Dispose();
                }
                return works;
            }
            catch (InvalidConstraintException e)
            {
                // A constraint violation at any step returns false, and the steps already done
                // stay done.
                StringUtils.PrintStackTrace(e);
                return false;
            }
        }

        /// <summary>
        /// Drops the attribute links that the facade no longer holds, then writes each facade
        /// link for this objective.
        /// </summary>
        private void SetAttributeObjectLinks(ObjectiveFacade facade)
        {
            // Facade links are matched to current links by id only.
            foreach (IAttributeObjectLink current in AttributeObjectLinks)
            {
                bool found = false;
                foreach (AttributeObjectLinkFacade newFacade in facade.AttributeObjectLinks)
                {
                    if (current.AttributeObjectLinkId == newFacade.AttributeObjectLinkId)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    current.Delete();
                }
            }

            foreach (AttributeObjectLinkFacade newFacade in facade.AttributeObjectLinks)
            {
                // Every facade link is pointed at this objective before the link is built from it,
                // whatever it pointed at before.
                newFacade.DomainItem = this;
                newFacade.Update(new AttributeObjectLink(Story, newFacade));
            }
        }

        /// <summary>
        /// Drops the page links that the facade no longer holds, then writes each facade link for
        /// this objective.
        /// </summary>
        private void SetObjectiveMeasureLinks(ObjectiveFacade facade)
        {
            foreach (IObjectiveMeasureLink current in ObjectiveMeasureLinks)
            {
                bool found = false;
                foreach (ObjectiveMeasureLinkFacade newFacade in facade.ObjectiveMeasureLinks)
                {
                    if (current.ObjectiveMeasureLinkId == newFacade.ObjectiveMeasureLinkId)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    current.Delete();
                }
            }

            foreach (ObjectiveMeasureLinkFacade newFacade in facade.ObjectiveMeasureLinks)
            {
                // Each page link facade takes this objective's id before the link is built from
                // it.
                newFacade.ObjectiveId = this.ObjectiveId;
                newFacade.Update(new ObjectiveMeasureLink(Story, newFacade));
            }
        }

        #endregion Methods

        #region Object overrides

        public override string ToString()
        {
            CheckDisposed();
            return Name;
        }

        /// <summary>
        /// Equal by ObjectiveId, across any IObjective type.
        /// </summary>
        public override bool Equals(object obj)
        {
            CheckDisposed();
            IObjective objective = obj as IObjective;
            // Any IObjective with the same ObjectiveId is equal, even one of another class. Null
            // or a non-IObjective is not equal.
            return objective != null && objective.ObjectiveId == ObjectiveId;
        }

        public override int GetHashCode()
        {
            CheckDisposed();
            // The hash comes from ObjectiveId alone, matching Equals. The id is written only in
            // the constructor, so the hash stays stable.
            return ObjectiveId.GetHashCode();
        }

        public static bool operator ==(Objective a, Objective b)
        {
            // Two nulls, or an instance compared with itself, are equal without calling Equals,
            // which throws on a disposed objective.
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            // The casts to object keep these null tests from calling this operator again.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }
            // This throws ObjectDisposedException if either side is disposed and the two are
            // different instances.
            return a.Equals(b);
        }

        public static bool operator !=(Objective a, Objective b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Ordering is by Name in the current culture. It can therefore return 0 for objectives
        /// that Equals calls different (same name, different ids), and the order can change with
        /// the culture.
        /// </summary>
        public int CompareTo(IObjective other)
        {
            CheckDisposed();
            if (other == null)
            {
                // Null sorts before any objective.
                return 1;
            }
            return String.Compare(Name, other.Name, StringComparison.CurrentCulture);
        }

        #endregion Object overrides

        #region Disposal Implementation

        private void CheckDisposed()
        {
            lock (this)
            {
                if (m_isDisposed)
                {
                    throw new ObjectDisposedException("Objective", "Object is already disposed");
                }
            }
        }

        public void Dispose()
        {
            lock (this)
            {
                if (!m_isDisposed)
                {
                    // The lock makes a second Dispose a no-op, even from another thread.
                    m_objectiveRow = null;
                    m_isDisposed = true;
                    GC.SuppressFinalize(this);
                }
            }
        }

        #endregion Disposal Implementation
    }
}
