/*
 * Wraps an IGridData record's Guid id and text in a serializable, disposable object whose
 * properties and comparison members throw once it is disposed. The parameterless constructor
 * stamps both dates with the current local time, while the other constructor copies id and data
 * from an IGridData through Update. Equality, hashing, ordering and the == operators all rest on
 * the Guid id, so two facades over the same record compare equal. Delete looks the record up again
 * by id through GridDataManager and forwards to that record's own Delete. A private lock object
 * guards the disposed flag, so CheckDisposed and Dispose see one consistent state across threads.
 */
#region Using Directives

using System;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;

using System.Diagnostics.CodeAnalysis;

#endregion

namespace Belnotro.Domain.Facade
{
    [Serializable]
    public sealed class GridDataFacade : IDisposable
    {
        #region -- parameter --

        private Guid m_gridDataId;
        private string m_data;
        private DateTime m_createDate;
        private DateTime m_modifyDate;
        /// <summary>
        /// Set only inside Dispose(bool) and read only under m_disposeLock; once true,
        /// CheckDisposed makes the properties and comparison members throw ObjectDisposedException.
        /// </summary>
        private bool m_isDisposed = false;
        private readonly object m_disposeLock = new object();

        #endregion

        #region -- constructor --

        public GridDataFacade()
        {
            // Read once so both dates carry exactly the same value.
            DateTime now = DateTime.Now;
            CreateDate = now;
            ModifyDate = now;
        }

        public GridDataFacade(IGridData gridData)
        {
            if (gridData == null)
                throw new ArgumentNullException("gridData");

            Update(gridData);
        }

        /// <summary>
        /// A null argument throws before any field changes, so a failed call leaves the facade as
        /// it was.
        /// </summary>
        public void Update(IGridData gridData)
        {
            if (gridData == null)
                throw new ArgumentNullException("gridData");

            m_gridDataId = gridData.GridDataId;
            m_data = gridData.Data;
        }

        #endregion

        #region -- property --

        public Guid Id
        {
            get
            {
                CheckDisposed();
                return m_gridDataId;
            }

        }

        public String Data
        {
            get
            {
                CheckDisposed();
                // Null or whitespace-only text is normalised to String.Empty on read, so callers
                // never get null; for example "   " copied in by Update comes back as "".
                if (m_data == null || m_data.Trim().Length == 0)
                    m_data = String.Empty;

                return m_data;

            }
            set
            {
                CheckDisposed();
                // Stored text is trimmed, so "  abc " is kept as "abc", and null or blank input
                // becomes String.Empty.
                if (value == null || value.Trim().Length == 0)
                    m_data = String.Empty;
                else
                    m_data = value.Trim();

            }
        }

        public DateTime CreateDate
        {
            get
            {
                CheckDisposed();
                return m_createDate;
            }
            // The private setter still checks disposal, so it only works before Dispose.
            private set
            {
                CheckDisposed();
                m_createDate = value;
            }
        }

        public DateTime ModifyDate
        {
            get
            {
                CheckDisposed();
                return m_modifyDate;
            }
            private set
            {
                CheckDisposed();

                m_modifyDate = value;
            }
        }

        #endregion

        #region -- public methods --

        /// <summary>
        /// Reading Id throws if the facade is disposed. Returns false when the manager finds no
        /// record for the id; otherwise returns whatever the record's own Delete reports.
        /// </summary>
        public bool Delete()
        {
            IGridData facade = GridDataManager.GetGridData(Id);
            if (facade == null) return false;

            return facade.Delete();

        }

        public override string ToString()
        {
            // Skips CheckDisposed and reads the field directly instead of the Id property, so it
            // stays callable after disposal.
            if (Disposed)
                return String.Format("GridData {0} is Disposed", m_gridDataId);
            return m_gridDataId.ToString();
        }
        #region -- operator overloading --

        public override bool Equals(object obj)
        {
            CheckDisposed();

            GridDataFacade item = obj as GridDataFacade;
            if (item != null)
            {
                // A facade whose id is Guid.Empty never equals another one, even one with the same
                // empty id.
                if (item.Id == Guid.Empty)
                    return false;

                return (item.Id == Id);
            }
            return false;
        }

        public override int GetHashCode()
        {
            CheckDisposed();

            return Id.GetHashCode();
        }

        public static bool operator ==(GridDataFacade itemA, GridDataFacade itemB)
        {
            // The reference check handles both-null and same-instance before Equals runs; casting
            // to object keeps these comparisons from re-entering this operator.
            if ((object)itemA == (object)itemB) { return true; }
            if ((object)itemA == null || (object)itemB == null) { return false; }

            return itemA.Equals(itemB);
        }

        public static bool operator !=(GridDataFacade itemA, GridDataFacade itemB)
        {
            return !(itemA == itemB);
        }
        #endregion

        #region -- comparison --

        //
        // Summary:
        //     Compares the current object with another object of the same type.
        //
        // Parameters:
        //   other:
        //     An object to compare with this object.
        //
        // Returns:
        //     A 32-bit signed integer that indicates the relative order of the objects being
        //     compared. The return value has the following meanings: Value Meaning Less than
        //     zero This object is less than the other parameter.Zero This object is equal
        //     to other. Greater than zero This object is greater than other.
        public int CompareTo(GridDataFacade other)
        {
            CheckDisposed();

            // A null other sorts before this instance, so the result is positive.
            if (other == null)
                return 1;

            // Ordering follows Guid.CompareTo on the two ids.
            return Id.CompareTo(other.Id);

        }
        #endregion

        #endregion

        #region -- IDisposable --
        private void CheckDisposed()
        {
            lock (m_disposeLock)
            {
                if (Disposed)
                    throw new ObjectDisposedException("GridDataFacade", "Object is already disposed");
            }

        }

        private bool Disposed
        {
            get
            {
                lock (m_disposeLock)
                    return m_isDisposed;
            }
        }

        /// <summary>
        /// disposing is true when called from Dispose() and false from the finalizer; the flag
        /// check makes any repeat call do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            lock (m_disposeLock)
            {
                if (!m_isDisposed)
                {
                    ReleaseUnmanagedResources();

                    if (disposing)
                    {
                        ReleaseManagedResources();
                    }
                    m_isDisposed = true;
                }
            }
        }
        public void Dispose()
        {
            Dispose(true);

            // After an explicit dispose the finalizer has nothing left to do, so it is removed
            // from the finalization queue.
            GC.SuppressFinalize(this);

        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "For future use.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")]
        private void ReleaseUnmanagedResources()
        {
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "For future use.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")]
        private void ReleaseManagedResources()
        {
        }

        /// <summary>
        /// Runs only if Dispose() was never called, and passes false so managed resources are not
        /// released.
        /// </summary>
        ~GridDataFacade()
        {
            Dispose(false);
        }
        #endregion

    }
}
