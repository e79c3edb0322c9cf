/*
 * Wraps one resource row from the story dataset together with its binary and exposes both through
 * IResource. CreateResource checks its arguments and calls the private constructor, which gets a
 * row from StoryDataService and registers it before keeping it. The id, measure, type and
 * timestamp members read and write that row, while the name, data, story and pages members pass
 * through to the binary. Most members call CheckDisposed first, and Dispose clears both
 * references. Delete removes the row first and then the binary, and stops at the first step that
 * reports failure.
 */
using System;
using System.Collections.ObjectModel;
using Belnotro.Domain.Interfaces;
using Belnotro.Database;
using Belnotro.Utils;
using Belnotro.Main.Service.Domain;

namespace Belnotro.Main.Model.Domain
{
	/// <summary>
	/// ApplicationModel - Resource
    /// Resource Wrapper class for Main Application Business Object Code
    /// This class serves as the link between Story Database interface and Main Application Business Logic code
	/// </summary>
    internal sealed class Resource : IResource, IDisposable
	{
        #region Private Variables
        /// <summary>
        /// Holds the id, measure id, resource type id and timestamps; set once in the constructor
        /// and cleared to null by ReleaseManagedResources.
        /// </summary>
        private StoryDataSet.ResourceRow m_resourceRow;         // Resource Row data
        /// <summary>
        /// Supplies the name, data, story and pages, and is half of the Equals test together with
        /// the row id.
        /// </summary>
        private IBinary m_binary;                               // Associated Binary data
        /// <summary>
        /// Read and written only inside lock(this), through Disposed and Dispose(bool).
        /// </summary>
        private bool m_isDisposed = false;
        #endregion
        #region Constructors
        // prevent users from creating instances of this code
        private Resource(IBinary binary, IMeasure measure)
        {
            if (binary == null)
            {
                throw new ArgumentNullException("binary");
            }
            if (measure == null)
            {
                throw new ArgumentNullException("measure");
            }
            this.m_binary = binary;
            // The row is looked up by binary id and measure id and then added to the data service
            // before the field is set, so if either call throws, no Resource is produced.
            StoryDataSet.ResourceRow newRow = StoryDataService.GetResourceRow(m_binary.BinaryId, measure.MeasureId);
            StoryDataService.AddResourceRow(newRow);
            this.m_resourceRow = newRow;
        }
        /// <summary>
        /// Create a new instance of Resource
        /// </summary>
        /// <returns></returns>
        internal static IResource CreateResource(IBinary binary, IMeasure measure)
        {
            // The constructor repeats these checks; a null argument throws ArgumentNullException
            // before any row is fetched.
            if (binary == null)
            {
                throw new ArgumentNullException("binary");
            }
            if (measure == null)
            {
                throw new ArgumentNullException("measure");
            }
            return new Resource(binary, measure);
        }
        #endregion
        #region IResource data accessors
        /// <summary>
        /// Each interface member forwards to a private property, so the disposed check and
        /// validation sit in one place.
        /// </summary>
        int IResource.ResourceId
        {
            get { return ResourceId; }
        }
        private int ResourceId
        {
            get
            {
                CheckDisposed();
                return m_resourceRow.id; 
            }
        }
        int IResource.MeasureId
        {
            get { return MeasureId; }
        }
        private int MeasureId
        {
            get
            {
                CheckDisposed();
                // A null measure column is reported as 0 rather than throwing, so a caller sees no
                // difference between "no measure" and an id of 0.
                if (m_resourceRow.Ismeasure_idNull())
                {
                    return 0;
                }
                return m_resourceRow.measure_id; 
            }
            set
            {
                CheckDisposed();
                // Zero or negative means "no measure". A Runtime resource rejects it; any other
                // type gets a null column, for example value -1 on a Skinning row clears
                // measure_id.
                if (value <= 0)
                {
                    if ((int)Belnotro.Domain.Management.ResourceType.Runtime == m_resourceRow.resource_type_id)
                    {
                        throw new ArgumentException("MeasureId must > 0 for a Runtime Resource");
                    }
                    if (!m_resourceRow.Ismeasure_idNull())
                    {
                        m_resourceRow.Setmeasure_idNull();
                    }
                }
                else
                {
                    // A positive id is rejected for a Skinning resource; otherwise it is written
                    // only when the column is null or holds a different id, so reassigning the
                    // same id leaves the row untouched.
                    if ((int)Belnotro.Domain.Management.ResourceType.Skinning == m_resourceRow.resource_type_id)
                    {
                        throw new ArgumentException("MeasureId must be <= 0 for a Skinning Resource");
                    }
                    if ((m_resourceRow.Ismeasure_idNull()) || (value != m_resourceRow.measure_id))
                    {
                        m_resourceRow.measure_id = value;
                    }
                }
            }
        }
        int IResource.ResourceTypeId
        {
            get { return ResourceTypeId; }
        }
        private int ResourceTypeId
        {
            get { CheckDisposed(); return m_resourceRow.resource_type_id; }
            set
            {

                CheckDisposed();
                // Only zero is rejected; negative type ids pass through to the row.
                if (value == 0)
                {
                    throw new ArgumentOutOfRangeException("value", value, "ResourceTypeId cannot be Zero.");
                }
                if (m_resourceRow.resource_type_id != value)
                {
                    m_resourceRow.resource_type_id = value;
                }
            }
        }

        /// <summary>
        /// Associated Binary continaing Resource's Name and Binary information
        /// </summary>
        IBinary IResource.Binary
        {
            get { return m_binary; }
        }
        /// <summary>
        /// Id of the associated Binary
        /// </summary>
        int IResource.BinaryId
        {
            // Unlike the other binary pass-through members, this one checks for disposal before
            // reading the binary.
            get { CheckDisposed(); return m_binary.BinaryId; }
        }

        /// <summary>
        /// Name of the resource
        /// </summary>
        string IResource.Name
        {
            get { return m_binary.Name; }
        }

        /// <summary>
        /// Resource Binary Data
        /// </summary>
        BinaryReference  IResource.BinaryData
        {
            get
            { 
                return m_binary.BinaryData; }
        }
        IStory IResource.Story
        {
            get
            {
                return m_binary.Story;
            }
        }
        ReadOnlyCollection<IMeasure> IResource.Pages
        {
            get
            {
                return m_binary.Pages;
            }
        }
        /// <summary>
        /// Delete the Object from the database
        /// </summary>
        /// <returns></returns>
        bool IResource.Delete()
        {
            return Delete();
        }
        private bool Delete()
        {
            CheckDisposed();
            try
            {
                // The flag starts true, so the row deletion is always attempted; the binary is
                // deleted only if that reports success, and false from either step is returned as
                // is.
                bool deleted = true;
                if (deleted)
                {
                    deleted = StoryDataService.DeleteResourceRow(m_resourceRow);
                }
                if (deleted)
                {
                    // If this step fails or throws, the row deletion above is not undone here.
                    deleted = m_binary.Delete();
                }
                return deleted;
            }
            catch (System.Data.InvalidConstraintException undoEx)
            {
                StringUtils.PrintStackTrace(undoEx);
                return false;
            }
        }

        /// <summary>
        /// Date this object was first created
        /// </summary>
        DateTime ITimeStamp.CreateDate
        {
            get { return CreateDate; }
        }
        /// <summary>
        /// Date this object was created
        /// </summary>
        private DateTime CreateDate
        {
            get
            {
                CheckDisposed();
                return m_resourceRow.create_date;
            }
            set
            {
                // The value is assigned only when it differs from the stored date, and this setter
                // does not check for disposal.
                if (m_resourceRow.create_date != value)
                {
                    m_resourceRow.create_date = value;
                }
            }
        }

        /// <summary>
        /// Date this object was last modified
        /// </summary>
        DateTime ITimeStamp.ModifyDate
        {
            get { return ModifyDate; }
        }

        /// <summary>
        /// Date this object was last modified
        /// </summary>
        private DateTime ModifyDate
        {
            get
            {
                CheckDisposed();
                return m_resourceRow.modify_date;
            }
            set
            {
                if (m_resourceRow.modify_date != value)
                {
                    m_resourceRow.modify_date = value;
                }
            }
        }
        #endregion
        #region IResource support code
        private int CompareTo(IResource other)
        {
            CheckDisposed();
            // A null other sorts this resource after it; otherwise the order is the
            // culture-sensitive string comparison of the binary names.
            if (other == null) { return 1; }
            return m_binary.Name.CompareTo(other.Name);
        }

        #endregion
        #region IResource interface implementation
        int IComparable<IResource>.CompareTo(IResource other)
        {
            return this.CompareTo(other);
        }
        #endregion
        #region object Comparisons
        public override bool Equals(object obj)
        {
            this.CheckDisposed();
            // Only another Resource can be equal, and both the row id and the binary must match;
            // disposed objects throw here instead of returning false.
            Resource asResource = (obj as Resource);
            if (asResource == null) { return false; }
            return ((asResource.ResourceId == this.ResourceId) && (m_binary.Equals(asResource.m_binary)));
        }
        public override int GetHashCode()
        {
            this.CheckDisposed();
            // The hash uses only the row id, which stays consistent with Equals because equal
            // objects always share that id.
            return this.ResourceId.GetHashCode();
        }
        #endregion
        #region Overrides of base class
        public override string ToString()
        {
            CheckDisposed();
            return m_binary.Name;
        }
        #endregion
        #region Operators
        public static bool operator ==(Resource a, Resource b)
        {
            // This also covers both being null, which returns true before any member is touched.
            if (object.ReferenceEquals(a, b))
            {
                return true;
            }
            // Casting to object makes the null test use reference comparison instead of calling
            // this operator again.
            if (null == (object)a || null == (object)b)
            {
                return false;
            }
            return a.Equals(b);
        }
        public static bool operator !=(Resource a, Resource b)
        {
            return !(a == b);
        }
        #endregion
        #region Disposable
        private void CheckDisposed()
        {
            // Disposed takes the same lock again; Monitor locks are reentrant, so the nested
            // acquisition does not block.
            lock (this)
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("Resource", "Object is already disposed");
                }
            }
        }
        private Boolean Disposed
        {
            get
            {
                lock(this)
                {
                    return m_isDisposed;
                }
            }
        }
        private void Dispose(bool disposing)
        {
            lock (this)
            {
                // The flag makes disposal run once; later calls, including a finalizer run, do
                // nothing.
                if (!m_isDisposed)
                {
                    ReleaseUnmanagedResources();
                    if (disposing)
                    {
                        ReleaseManagedResources();
                        // Finalization is suppressed only on the explicit Dispose path, since the
                        // finalizer itself passes false.
                        GC.SuppressFinalize(this);
                    }

                    // The flag is set after the references are released, while the lock is still
                    // held, so CheckDisposed cannot see a half-disposed object as live.
                    m_isDisposed = true;
                }
            }
        }
        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// Does any Unmanaged object disposal - Don't Throw Exceptions !
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "For future use.")]
        private void ReleaseUnmanagedResources()
        {
        }
        /// <summary>
        /// Does any Managed object disposal - Don't Throw Exceptions !
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")]
        private void ReleaseManagedResources()
        {
            try
            {
                // Dropping both references means later guarded calls fail with
                // ObjectDisposedException rather than reaching a stale row or binary.
                m_resourceRow = null;
                m_binary = null;
            }
            catch
            {
            }
        }
        ~Resource()
        {
            // Passing false skips the managed release and SuppressFinalize; only the unmanaged
            // step runs from the finalizer.
            Dispose(false);
        }
        #endregion

    }
}
