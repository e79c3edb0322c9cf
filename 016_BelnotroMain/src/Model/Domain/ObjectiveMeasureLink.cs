using System;
using System.Linq;
using System.Data;
using Belnotro.Domain.Facade;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.Main.Service.Domain;
using Belnotro.Main.Management.Domain;
using Belnotro.Database;
using StoryDataSet = Belnotro.Database.StoryDataSet;
using Belnotro.Utils;

namespace Belnotro.Main.Model.Domain
{
    /// <summary>
    /// Defines a link between a Measure and an Objective and the associated weight of the current Objective for the specfied Measure.
    /// </summary>
    public sealed class ObjectiveMeasureLink : IObjectiveMeasureLink
    {
        #region Fields

        private StoryDataSet.ObjectiveMeasureLinkRow m_objectiveMeasureLinkRow;
        private IStory m_story;
        private bool m_isDisposed = false;

        #endregion Fields

        #region Constructors

        #region Internal Constructors

        /// <summary>
        /// Creates a new instance of ObjectiveMeasureLink based on the values from a StoryDataSet.ObjectiveMeasureLinkRow
        /// </summary>
        /// <param name="objectiveMeasureLinkRow">The StoryDataSet.ObjectiveMeasureLinkRow used to populate the ObjectiveMeasureLink.</param>
        public ObjectiveMeasureLink(IStory story, StoryDataSet.ObjectiveMeasureLinkRow objectiveMeasureLinkRow)
        {
            // No checks here. Row and story are stored as given, and a null row fails only on
            // first property access.
            m_objectiveMeasureLinkRow = objectiveMeasureLinkRow;
            m_story = story;
        }

        public ObjectiveMeasureLink(IStory story, ObjectiveMeasureLinkFacade facade)
        {
            if(facade == null)
            {
                throw new ArgumentNullException("facade", "ObjectiveMeasureLink Facade cannot be null");
            }

            // The page is looked up in this link's story by the facade's measure id: a facade made
            // for a newly chosen page (ObjectivesForm) carries no story of its own.
            IMeasure measure = story.Pages.FirstOrDefault(v => v.MeasureId == facade.MeasureId);
            if(measure == null)
            {
                throw new ArgumentException("ObjectiveMeasureLinkFacade.Measure cannot be null");
            }
            if(facade.Objective == null)
            {
                throw new ArgumentException("ObjectiveMeasureLinkFacade.Objective cannot be null");
            }

            StoryDataSet.ObjectiveMeasureLinkRow objectiveMeasureLinkRow = null;
            m_story = story;
            // Ids of zero or less mean a new link. A positive id with no row yet gets a new row
            // carrying that id.
            if(facade.ObjectiveMeasureLinkId > 0)
            {
                objectiveMeasureLinkRow = StoryDataService.FindObjectiveMeasureLinkRow(facade.ObjectiveMeasureLinkId);
            }
            if (objectiveMeasureLinkRow == null)
            {
                objectiveMeasureLinkRow = StoryDataService.GetNewObjectiveMeasureLinkRow();
                //Preserve the id. This is to prevent the loss of sequence relationships in clients that do
                //not support the new client knowledge installing a package and then removing it. By doing this
                //Old clients can keep the relationships. This will also help keep relationships intact if an update to
                //the package is received.
                if (facade.ObjectiveMeasureLinkId > 0)
                {
                    objectiveMeasureLinkRow.id = facade.ObjectiveMeasureLinkId;
                }
            }
            m_objectiveMeasureLinkRow = objectiveMeasureLinkRow;

            // Ids come from the page and the facade's Objective, which were checked for null above.
            MeasureId   = measure.MeasureId;
            ObjectiveId = facade.Objective.ObjectiveId;
            Weight = facade.Weight;
            CreateDate = facade.CreateDate;
            ModifyDate = facade.ModifyDate;
            StoryDataService.AddObjectiveMeasureLinkRow(objectiveMeasureLinkRow);
            // Remove comes before add, so re-creating a link whose id is already registered leaves
            // one entry, as long as the manager matches by Equals, which compares
            // ObjectiveMeasureLinkId.
            ObjectiveMeasureLinkManager.RemoveObjectiveMeasureLink(this);
            ObjectiveMeasureLinkManager.AddObjectiveMeasureLink(this);
        }

        #endregion Internal Constructors

        #endregion Constructors

        #region Properties

        #region Public Properties

        /// <summary>
        /// Gets the id of the link.
        /// </summary>
        public int ObjectiveMeasureLinkId
        {
            get
            {
                CheckDisposed();
                return m_objectiveMeasureLinkRow.id;
            }
        }

        /// <summary>
        /// Gets the id of the Measure.
        /// </summary>
        public int MeasureId
        {
            get
            {
                CheckDisposed();
                return m_objectiveMeasureLinkRow.measure_id;
            }
            private set
            {
                m_objectiveMeasureLinkRow.measure_id = value;
            }
        }

        /// <summary>
        /// Gets the Measure.
        /// </summary>
        public IMeasure Measure
        {
            get
            {
                CheckDisposed();
                // Returns null when measure_id is zero or less, Story is null, or no page has that
                // MeasureId. Pages are searched in order and the first match wins.
                if (m_objectiveMeasureLinkRow.measure_id > 0)
                {
                    if (Story != null)
                    {
                        return Story.Pages.FirstOrDefault(v => v.MeasureId == m_objectiveMeasureLinkRow.measure_id);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the id for the Objective.
        /// </summary>
        public int ObjectiveId
        {
            get
            {
                CheckDisposed();
                return m_objectiveMeasureLinkRow.objective_id;
            }
            private set
            {
                m_objectiveMeasureLinkRow.objective_id = value;
            }
        }

        /// <summary>
        /// Gets the Objective.
        /// </summary>
        public IObjective Objective
        {
            get
            {
                CheckDisposed();
                // Returns null when objective_id is zero or less.
                if (m_objectiveMeasureLinkRow.objective_id > 0)
                {
                    return ObjectiveManager.GetObjective(m_objectiveMeasureLinkRow.objective_id);
                }
                return null;
            }
        }

        /// <summary>
        /// Gets or sets the weight for the current IObjective for the specified IMeasure.
        /// </summary>
        public byte Weight
        {
            get
            {
                CheckDisposed();
                // Stored as a byte, so weights run from 0 to 255; no further range check is made.
                return m_objectiveMeasureLinkRow.weight;
            }
            set
            {
                CheckDisposed();
                m_objectiveMeasureLinkRow.weight = value;
            }
        }

        private IStory Story
        {
            get
            {
                return m_story;
            }
        }

        IStory IObjectiveMeasureLink.Story
        {
            get { return Story; }
        }

        #endregion Public Properties

        #region Protected Properties

        #endregion Protected Properties

        #endregion Properties

        #region Methods

        #region Public Methods

        /// <summary>
        /// Deletes this object from the database and other containers it is apart of.
        /// </summary>
        /// <returns>true if deleted</returns>
        public bool Delete()
        {
            CheckDisposed();
            try
            {
                bool returnValue = true;

                if (returnValue)
                {
                    // The link is unregistered before its row is deleted. If the row delete
                    // returns false or throws, the link stays unregistered but is not disposed.
                    ObjectiveMeasureLinkManager.RemoveObjectiveMeasureLink(this);
                    returnValue = StoryDataService.DeleteObjectiveMeasureLinkRow(m_objectiveMeasureLinkRow);
                }
                if (returnValue)
                {
                    Dispose();
                }
                return returnValue;
            }
            catch (InvalidConstraintException e)
            {
                StringUtils.PrintStackTrace(e);
                return false;
            }
        }

        #endregion Public Methods

        #region Protected Methods

        #endregion Protected Methods

        #endregion Methods

        #region Public Properties

        /// <summary>
        /// Gets a value indicating when this object was created.
        /// </summary>
        public DateTime CreateDate
        {
            get
            {
                CheckDisposed();
                return m_objectiveMeasureLinkRow.create_date;
            }
            private set
            {
                if (m_objectiveMeasureLinkRow.create_date != value)
                {
                    m_objectiveMeasureLinkRow.create_date = value;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating when this object was last modified.
        /// </summary>
        public DateTime ModifyDate
        {
            get
            {
                CheckDisposed();
                return m_objectiveMeasureLinkRow.modify_date;
            }
            private set
            {
                if (m_objectiveMeasureLinkRow.modify_date != value)
                {
                    m_objectiveMeasureLinkRow.modify_date = value;
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns a string describing the linked objective and measure.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> containing the objective id and the measure id.
        /// </returns>
        public override string ToString()
        {
            CheckDisposed();
            return string.Format("ObjectiveId: {0}, MeasureId: {1}", ObjectiveId, MeasureId);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="obj">Another object to compare to.</param>
        /// <returns>true if the current object is equal to the other parameter; otherwise, false.</returns>
        public override bool Equals(Object obj)
        {
            // Equal by ObjectiveMeasureLinkId alone, across any IObjectiveMeasureLink type. A
            // disposed link throws here and in GetHashCode, so it cannot be compared or hashed.
            CheckDisposed();
            IObjectiveMeasureLink objectiveMeasureLink = obj as IObjectiveMeasureLink;
            return objectiveMeasureLink != null && objectiveMeasureLink.ObjectiveMeasureLinkId == ObjectiveMeasureLinkId;
        }

        public override int GetHashCode()
        {
            CheckDisposed();
            return ObjectiveMeasureLinkId.GetHashCode();
        }

        /// <summary>
        /// Performs an equality check on two objective measure links.
        /// </summary>
        /// <param name="a">An objective measure link to compare.</param>
        /// <param name="b">An objective measure link to compare.</param>
        /// <returns>true, if the two objective measure links are equal; otherwise, false</returns>
        public static bool operator ==(ObjectiveMeasureLink a, ObjectiveMeasureLink b)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            // Return true if the fields match:
            return a.Equals(b);
        }

        /// <summary>
        /// Performs a inequality check on two objective measure links.
        /// </summary>
        /// <param name="a">An objective measure link to compare.</param>
        /// <param name="b">An objective measure link to compare.</param>
        /// <returns>true, if the two objective measure links are not equal; otherwise, false</returns>
        public static bool operator !=(ObjectiveMeasureLink a, ObjectiveMeasureLink b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Compares the current instance with another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this instance.</param>
        /// <returns>
        /// A 32-bit signed integer that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This instance is less than <paramref name="other"/>.Zero This instance is equal to <paramref name="other"/>.Greater than zero This instance is greater than <paramref name="other"/>.
        /// </returns>
        public int CompareTo(IObjectiveMeasureLink other)
        {
            CheckDisposed();
            if (other == null)
            {
                return 1;
            }
            // Orders by text, not by number. "ObjectiveId: 10, …" sorts before "ObjectiveId: 9, …"
            // because '1' comes before '9'. Ties on the objective fall to the measure id text.
            string toString = ToString();
            string otherToString = other.ToString();
            return toString.CompareTo(otherToString);
        }

        /// <summary>
        /// Compares the current instance with another object of the same type.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns>
        /// A 32-bit signed integer that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This instance is less than <paramref name="obj"/>.Zero This instance is equal to <paramref name="obj"/>.Greater than zero This instance is greater than <paramref name="obj"/>.
        /// </returns>
        public int CompareTo(object obj)
        {
            CheckDisposed();
            if (obj == null)
            {
                return 1;
            }

            // A non-null object that is not an IObjectiveMeasureLink throws rather than sorting.
            IObjectiveMeasureLink iObjectMeasureLink = obj as IObjectiveMeasureLink;
            if (iObjectMeasureLink == null)
            {
                throw new ArgumentException("object is not a IObjectiveMeasureLink");
            }
            return CompareTo(iObjectMeasureLink);
        }
        #endregion Methods

        #region Disposal Implementation

        private void CheckDisposed()
        {
            // Locks on this instance, the same lock Dispose takes, so the check and the flag
            // change do not interleave.
            lock (this)
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("ObjectiveMeasureLink", "Object is already disposed");
                }
            }
        }

        private bool Disposed
        {
            get
            {
                lock (this)
                {
                    return m_isDisposed;
                }
            }
        }

        public void Dispose()
        {
            lock (this)
            {
                // Repeated calls do nothing after the first.
                if(!m_isDisposed)
                {
                    Cleanup();
                    m_isDisposed = true;

                    // Tell System that the GC need not call Finalize()
                    GC.SuppressFinalize(this);
                }
            }
        }

        private void Cleanup()
        {
            m_objectiveMeasureLinkRow = null;
        }

        /// <summary>
        /// Frees resources which cannot be disposed because the class does not know if they are being used.
        /// </summary>
        ~ObjectiveMeasureLink()
        {
            // The finalizer only drops the row reference and does not set the disposed flag.
            Cleanup();
        }
        #endregion Disposal Implementation


    }
}
