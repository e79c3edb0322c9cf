/*
 * Holds a detached, editable copy of an objective: it copies the identifier, text, score bounds,
 * dates and both link lists from an IObjective, then lets callers edit the text, scores and links.
 * Equality, hashing and ordering all go by the objective id. The Delete method goes back to
 * ObjectiveManager by that id to remove the stored objective. Every public member except Delete,
 * Dispose, ToString and the == and != operators first calls CheckDisposed under a shared lock, so
 * after Dispose those members throw ObjectDisposedException.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Belnotro.Domain.Interfaces;
using System.Diagnostics.CodeAnalysis;
using Belnotro.Domain.Management;
using Belnotro.Utils;

namespace Belnotro.Domain.Facade
{
    [Serializable]
    public sealed class ObjectiveFacade : IDisposable
    {
        private int m_objectiveId;
        private string m_name;
        private string m_description;
        private byte m_minScore;
        private byte m_maxScore;
        private DateTime m_createDate;
        private DateTime m_modifyDate;
        /// <summary>
        /// Set once by Dispose and read only under m_disposeLock, so every disposal check sees the
        /// same value.
        /// </summary>
        private bool m_isDisposed;
        private List<AttributeObjectLinkFacade> m_attributeObjectLinks = new List<AttributeObjectLinkFacade>();
        private List<ObjectiveMeasureLinkFacade> m_objectiveMeasureLinks = new List<ObjectiveMeasureLinkFacade>();
        private readonly object m_disposeLock = new object();

        #region Construction / Destruction

        /// <summary>
        /// Constructor.
        /// </summary>
        public ObjectiveFacade()
            : base()
        {
            // Both dates take the same local time, so a new facade starts with CreateDate equal to
            // ModifyDate; Update later overwrites both with the source's stored dates.
            DateTime now = DateTime.Now;
            CreateDate = now;
            ModifyDate = now;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public ObjectiveFacade(IObjective objective)
            : this()
        {
            if (objective == null)
            {
                throw new ArgumentNullException("objective");
            }
            // The null check above runs before Update, so the caller gets the constructor's own
            // ArgumentNullException with the parameter name "objective".
            Update(objective);
        }

        /// <summary>
        /// Update ObjectiveFacade using values from an Objective instance.
        /// </summary>
        public void Update(IObjective objective)
        {
            if (objective == null)
            {
                throw new ArgumentNullException("objective");
            }

            //////////////////////////////////////////////////
            // Primary Values.
            m_objectiveId = objective.ObjectiveId;
            // Name and Description are stored here exactly as the source gives them, without
            // trimming; the Name and Description getters later turn null or blank values into an
            // empty string.
            m_name = objective.Name;
            m_description = objective.Description;
            m_minScore = objective.MinScore;
            m_maxScore = objective.MaxScore;
            m_createDate = objective.CreateDate;
            // The dates are written straight to the fields because their setters are private and
            // only repeat the disposal check.
            m_modifyDate = objective.ModifyDate;
            //////////////////////////////////////////////////
            // ObjectiveMeasureLinks
            foreach (IObjectiveMeasureLink objectiveMeasureLink in objective.ObjectiveMeasureLinks)
            {
                // Each link is wrapped together with the objective's Story. It goes through
                // AddObjectiveMeasureLink, so a link the list already Contains is skipped. The
                // list is not cleared first, so a second Update only adds links that are not yet
                // present.
                AddObjectiveMeasureLink(new ObjectiveMeasureLinkFacade(objective.Story, objectiveMeasureLink));
            }
            //////////////////////////////////////////////////
            // AttributeObjectLinks
            foreach (IAttributeObjectLink attributeObjectLink in objective.AttributeObjectLinks)
            {
                AddAttributeObjectLink(new AttributeObjectLinkFacade(objective.Story, attributeObjectLink));
            }
        }

        #endregion


        #region Properties

        public int ObjectiveId
        {
            get { CheckDisposed(); return m_objectiveId; }
        }

        public string Name
        {
            get
            {
                CheckDisposed();
                // Normalizes lazily, so a blank value copied in by Update reads back as
                // string.Empty and is stored that way from then on.
                if (m_name == null || m_name.Trim().Length == 0)
                {
                    m_name = string.Empty;
                }
                return m_name;
            }
            set
            {
                CheckDisposed();
                // For example, "  Goal  " is stored as "Goal", while null or "   " is stored as
                // string.Empty.
                if (value == null || value.Trim().Length == 0)
                {
                    m_name = string.Empty;
                }
                else
                {
                    m_name = value.Trim();
                }
            }
        }

        public string Description
        {
            get
            {
                CheckDisposed();
                if (m_description == null || m_description.Trim().Length == 0)
                {
                    m_description = string.Empty;
                }
                return m_description;
            }
            set
            {
                CheckDisposed();
                if (value == null || value.Trim().Length == 0)
                {
                    m_description = string.Empty;
                }
                else
                {
                    m_description = value.Trim();
                }
            }
        }

        public byte MinScore
        {
            // Byte values, so any score is between 0 and 255; both are stored as given.
            get { CheckDisposed(); return m_minScore; }
            set { CheckDisposed(); m_minScore = value; }
        }

        public byte MaxScore
        {
            get { CheckDisposed(); return m_maxScore; }
            set { CheckDisposed(); m_maxScore = value; }
        }

        #endregion


        #region AttributeObjectLinks

        public ReadOnlyCollection<AttributeObjectLinkFacade> AttributeObjectLinks
        {
            // AsReadOnly wraps the live list without copying it, so the returned collection shows
            // later adds and removes, but callers cannot change the list through it.
            get { CheckDisposed(); return m_attributeObjectLinks.AsReadOnly(); }
        }

        public void AddAttributeObjectLink(AttributeObjectLinkFacade attributeObjectLink)
        {
            CheckDisposed();
            // Contains uses the link type's equality, so adding a link equal to one already
            // present does nothing.
            if (!m_attributeObjectLinks.Contains(attributeObjectLink))
            {
                m_attributeObjectLinks.Add(attributeObjectLink);
            }
        }

        public bool RemoveAttributeObjectLink(AttributeObjectLinkFacade attributeObjectLink)
        {
            CheckDisposed();
            return m_attributeObjectLinks.Remove(attributeObjectLink);
        }

        public void SetAttributeObjectLinks(ICollection<AttributeObjectLinkFacade> attributeObjectLinks)
        {
            // The current list is cleared before the argument is enumerated. A null argument
            // therefore leaves the list empty and then throws when foreach starts, and equal links
            // in the argument collapse into one.
            CheckDisposed();
            //////////////////////////////////////////////
            //remove all of the current links.
            m_attributeObjectLinks.Clear();
            //////////////////////////////////////////////
            //add all new links.
            foreach (AttributeObjectLinkFacade attributeObjectLink in attributeObjectLinks)
            {
                AddAttributeObjectLink(attributeObjectLink);
            }
        }

        #endregion


        #region ObjectiveMeasureLinks

        public ReadOnlyCollection<ObjectiveMeasureLinkFacade> ObjectiveMeasureLinks
        {
            // Like AttributeObjectLinks, this is a read-only view of the live list, not a
            // snapshot.
            get { CheckDisposed(); return m_objectiveMeasureLinks.AsReadOnly(); }
        }

        public void AddObjectiveMeasureLink(ObjectiveMeasureLinkFacade objectiveMeasureLink)
        {
            CheckDisposed();
            if (!m_objectiveMeasureLinks.Contains(objectiveMeasureLink))
            {
                m_objectiveMeasureLinks.Add(objectiveMeasureLink);
            }
        }

        public bool RemoveObjectiveMeasureLink(ObjectiveMeasureLinkFacade objectiveMeasureLink)
        {
            CheckDisposed();
            return m_objectiveMeasureLinks.Remove(objectiveMeasureLink);
        }

        public void SetObjectiveMeasureLinks(ICollection<ObjectiveMeasureLinkFacade> objectiveMeasureLinks)
        {
            CheckDisposed();
            //////////////////////////////////////////////
            // remove all of the current links.
            m_objectiveMeasureLinks.Clear();
            //////////////////////////////////////////////
            // add all new links.
            foreach (ObjectiveMeasureLinkFacade objectiveMeasureLink in objectiveMeasureLinks)
            {
                AddObjectiveMeasureLink(objectiveMeasureLink);
            }
        }

        #endregion


        #region Properties

        public DateTime CreateDate
        {
            get { CheckDisposed(); return m_createDate; }
            // These setters are private, so only the parameterless constructor sets the dates from
            // outside Update.
            private set { CheckDisposed(); m_createDate = value; }
        }

        public DateTime ModifyDate
        {
            get { CheckDisposed(); return m_modifyDate; }
            private set { CheckDisposed(); m_modifyDate = value; }
        }

        #endregion


        #region Delete

        public bool Delete()
        {
            // The lookup reads ObjectiveId, so a disposed facade throws here. A facade whose id
            // has no stored objective returns false, and the facade's own state is never changed.
            IObjective objective = ObjectiveManager.GetObjective(ObjectiveId);
            bool success = false;
            if (objective != null)
            {
                success = objective.Delete();
            }
            return success;
        }

        #endregion


        #region Object Overrides

        public override string ToString()
        {
            if (Disposed)
            {
                // Reads the field directly, because the ObjectiveId property would throw once the
                // facade is disposed.
                return string.Format("Objective {0} is Disposed", m_objectiveId);
            }
            else
            {
                // Returns the raw field, so this is null if no name was ever assigned, unlike the
                // Name getter, which returns string.Empty.
                return m_name;
            }
        }

        /// <summary>
        /// Equality is by ObjectiveId only, so two facades with the same id are equal even if their
        /// names or links differ. An unsaved objective (id 0) equals only itself. A non-facade or
        /// null argument gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            CheckDisposed();
            ObjectiveFacade item = obj as ObjectiveFacade;
            if (item != null)
            {
                // Reading item.ObjectiveId runs the argument's own disposal check, so comparing
                // against a disposed facade throws.
                if (item.ObjectiveId == 0)
                {
                    return object.ReferenceEquals(this, item);
                }
                else
                {
                    return (item.ObjectiveId == ObjectiveId);
                }
            }
            return false;
        }

        public override int GetHashCode()
        {
            CheckDisposed();
            // Matches Equals, so every unsaved facade (id 0) hashes to the same value. Update can
            // change the id, which changes the hash of a facade already stored as a key.
            return ObjectiveId.GetHashCode();
        }

        public static bool operator ==(ObjectiveFacade itemA, ObjectiveFacade itemB)
        {
            // Covers both arguments being null and both being the same instance.
            if (object.ReferenceEquals(itemA, itemB))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)itemA == null) || ((object)itemB == null))
            {
                return false;
            }

            return itemA.Equals(itemB);
        }

        public static bool operator !=(ObjectiveFacade itemA, ObjectiveFacade itemB)
        {
            return !(itemA == itemB);
        }

        #endregion


        #region IComparable<T> Members

        public int CompareTo(ObjectiveFacade other)
        {
            CheckDisposed();
            if (other == null)
            {
                // A null other sorts before any facade; otherwise facades sort by ascending id.
                return 1;
            }
            else
            {
                return ObjectiveId.CompareTo(other.ObjectiveId);
            }
        }

        #endregion


        #region Disposal

        private void CheckDisposed()
        {
            // Monitor locks are re-entrant, so taking m_disposeLock again inside Disposed on the
            // same thread does not block.
            lock (m_disposeLock)
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("ObjectiveFacade", "Object is already disposed");
                }
            }
        }

        private bool Disposed
        {
            get
            {
                bool disposed;
                lock (m_disposeLock)
                {
                    disposed = (m_isDisposed);
                }
                return disposed;
            }
        }

        private void Dispose(bool disposing)
        {
            lock (m_disposeLock)
            {
                // Makes disposal idempotent; a second Dispose or a later finalizer run finds the
                // flag set and does nothing.
                if (!m_isDisposed)
                {
                    ReleaseUnmanagedResources();
                    // The finalizer passes false, so managed resources are released only on an
                    // explicit Dispose call.
                    if (disposing)
                    {
                        // dispose managed resources
                        ReleaseManagedResources();
                    }
                    m_isDisposed = true;
                }
            }
        }

        /// <summary>
        /// Disposes unmanaged resources and calls dispose on owned managed objects.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the finalizer is not needed, so it is suppressed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Release unmanaged resources.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "For future use.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")]
        private void ReleaseUnmanagedResources()
        {
        }

        /// <summary>
        /// dispose managed resources.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "For future use.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")]
        private void ReleaseManagedResources()
        {
        }

        ~ObjectiveFacade()
        {
            // Runs only if Dispose was never called.
            Dispose(false);
        }

        #endregion
    }
}
