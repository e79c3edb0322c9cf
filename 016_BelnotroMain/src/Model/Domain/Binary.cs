/*
 * Wraps one StoryDataSet.BinaryRow and its content, a BinaryReference held in
 * MemoryStorage.Current under the key Path.Combine("resources", name), as a story resource. The
 * static AddRow and Create methods and the constructors find or make the row, put the content into
 * memory storage and add the Binary to story.Resources, so the row, the storage entry and the
 * story list are kept in step. Members are reached mostly through explicit IBinary and ITimeStamp
 * implementations that forward to private properties, most of which check disposal first. Delete
 * undoes the registrations only when no page uses the resource; Dispose separately drops the row
 * and content references.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;

using Belnotro.Database;
using Belnotro.Domain.Facade;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.Main.Service.Domain;
using Belnotro.Utils;

namespace Belnotro.Main.Model.Domain {
	/// <summary>
	/// Every field is marked NonSerialized, so a serialized Binary carries only its disposal flag,
	/// not its row, content or story.
	/// </summary>
	[Serializable()]
    public sealed class Binary : IBinary {
        #region Private Members
        [NonSerialized]
        StoryDataSet.BinaryRow m_binaryRow;

        [NonSerialized]
        BinaryReference m_binaryReference;

        [NonSerialized]
        IStory m_story;
        #endregion

        /// <summary>
        /// Wraps a row that is already in the data set, and the row is not added again through
        /// StoryDataService. A null row, a detached row, or a name that already appears in
        /// story.Resources (compared ignoring case) is rejected before anything is created.
        /// </summary>
        internal static void AddRow(IStory story, StoryDataSet.BinaryRow binaryRow) {
            if (binaryRow == null) { throw new ArgumentNullException( "binaryRow" ); }
            if (binaryRow.RowState == System.Data.DataRowState.Detached) {
                throw new ArgumentException("Cannot add detached rows");
            }
            if (story.Resources.Any((v) => v.Name.Equals(binaryRow.name, StringComparison.InvariantCultureIgnoreCase))) {
                throw new ArgumentException(string.Format("Binary named {0} already exists in list.", binaryRow.name));               
            }

            // The private row constructor reads the content back from memory storage under the
            // row's name.
            IBinary o = new Binary(story, binaryRow);
            story.Resources.Add(o);
        }

        /// <summary>
        /// Updates an existing resource in place or makes a new one. The lookup is by BinaryId when
        /// the id is positive, and otherwise by name ignoring case. A match that is not a Binary
        /// instance counts as no match, so a new Binary is built.
        /// </summary>
        internal static IBinary Create(IStory story, BinaryFacade facade) {
            if (facade == null) { throw new ArgumentNullException("facade", "Binary Facade cannot be null"); }

            Binary binary = null;
            //Is this a binary that exsist?
            if (facade.BinaryId > 0) {
                binary = story.Resources.FirstOrDefault(v => v.BinaryId == facade.BinaryId) as Binary;
            }
            else {
                binary = story.Resources.FirstOrDefault(v => v.Name.Equals(facade.Name, StringComparison.InvariantCultureIgnoreCase)) as Binary;
            }

            if (binary != null) {
                // The found Binary gets the name with its path removed (for example "img/a.png"
                // becomes "a.png"), a cloned copy of the content that replaces the memory storage
                // entry under that name, and the facade's modify date. Its row is not added again.
                binary.Name = Path.GetFileName(facade.Name);
                binary.m_binaryReference = facade.BinaryData.Clone();
                MemoryStorage.Current[Path.Combine("resources", binary.Name)] = binary.m_binaryReference;
                binary.ModifyDate = facade.ModifyDate;
            }
            else {
                // When nothing matches, the private facade constructor fills and adds the row, and
                // the new object is added to the story here.
                binary = new Binary(story, facade);
                story.Resources.Add(binary);
            }

            return binary;
        }
        
        /// <summary>
        /// Rejects a null or whitespace-only name and null content. It then hands naming, conflict
        /// handling under autoRename and registration to the application's ResourceManager; the
        /// result is null when that manager returns something other than a Binary.
        /// </summary>
        internal static IBinary Create(IStory story, string name, BinaryReference binaryData, bool autoRename) {
            if (name == null) { throw new ArgumentNullException("name"); }
            if ((name.Trim()).Length == 0) { throw new ArgumentException("Cannot be an empty string", "name"); }
            if (binaryData == null) { throw new ArgumentNullException("binaryData"); }

            Binary binary = ApplicationManagerBase.Current.ResourceManager.AddResource(story, name, binaryData, autoRename) as Binary;
            return binary;
        }

        /// <summary>
        /// Reuses the row found by id or by name, or takes a fresh row when neither exists.
        /// </summary>
        private Binary(IStory story, BinaryFacade facade) {
            if (facade == null) { throw new ArgumentNullException("facade", "Binary Facade cannot be null"); }

            StoryDataSet.BinaryRow row = null;
            m_story = story;
            //Is this a binary that exsist?
            if (facade.BinaryId > 0) {
                row = StoryDataService.FindBinaryRow(facade.BinaryId);
            }
            else {
                row = StoryDataService.FindBinaryRow(facade.Name);
            }

            //create a new row if it doesn't exist
            if (row == null) {
                row = StoryDataService.GetNewBinaryRow();
            }

            // A positive facade id is written to the row together with the facade's create date,
            // so the resource keeps that identity and creation time. Otherwise the row keeps its
            // own values.
            if ( facade.BinaryId > 0 ) {
                row.id = facade.BinaryId;
                row.create_date = facade.CreateDate;
            }

            m_binaryRow = row;
            // The Name setter trims the value and writes only when it differs ignoring case, so a
            // found row named "Logo.png" keeps that spelling when given "logo.png".
            Name = facade.Name;
            // The content is cloned, so later changes to the facade's BinaryReference do not reach
            // this resource. The storage key uses facade.Name exactly as given.
            m_binaryReference = facade.BinaryData.Clone();
            MemoryStorage.Current[Path.Combine("resources", facade.Name)] = m_binaryReference;
            row.modify_date = facade.ModifyDate;

            StoryDataService.AddBinaryRow(row);
        }

        /// <summary>
        /// Creates a new resource. Path information is removed (for example "docs\a.pdf" becomes
        /// "a.pdf"), an existing row with that name is reused, the caller's BinaryReference is
        /// stored without cloning, and the object adds itself to story.Resources.
        /// </summary>
        public Binary(IStory story, string name, BinaryReference binaryData) {

            if (name == null) { throw new ArgumentNullException("name"); }
            if ((name.Trim()).Length == 0) { throw new ArgumentException("Cannot be an empty string", "name"); }
            if (binaryData == null) { throw new ArgumentNullException("binaryData"); }

            m_story = story;

            //Removing pathing information
            name = Path.GetFileName(name);

            //If this already exist update, if not make a new row.
            m_binaryRow = StoryDataService.FindBinaryRow(name);
            if (m_binaryRow == null) {
                m_binaryRow = StoryDataService.GetNewBinaryRow();
            }
            m_binaryRow.name = name;
            m_binaryReference = binaryData;
            MemoryStorage.Current[Path.Combine("resources", m_binaryRow.name)] = m_binaryReference;
            StoryDataService.AddBinaryRow(m_binaryRow);
            story.Resources.Add(this);
        }

        /// <summary>
        /// Builds a Binary over an existing row. Its content is whatever memory storage holds under
        /// the row's name.
        /// </summary>
        private Binary(IStory story, StoryDataSet.BinaryRow binaryRow) {
            m_story = story;
            if (binaryRow == null) { throw new ArgumentNullException("binaryRow"); }
            m_binaryRow = binaryRow;
            m_binaryReference = MemoryStorage.Current[Path.Combine("resources", binaryRow.name)];
        }

        #region Database Ignored
        internal StoryDataSet.BinaryRow BinaryRow {
            get {
                CheckDisposed();
                return m_binaryRow;
            }
        }
        #endregion

        #region Database Access
        int IBinary.BinaryId {
            get {
                return BinaryId;
            }
        }

        private int BinaryId {
            get {
                CheckDisposed();
                return m_binaryRow.id;
            }
        }
        #endregion

        string IBinary.Name {
            get {
                return Name;
            }
        }

        private string Name {
            get {
                CheckDisposed();
                return m_binaryRow.name.Trim();
            }
            set {
                CheckDisposed();
                if (value == null) { throw new ArgumentNullException("Name", "Name cannot be null"); }
                if (!value.Trim().Equals(m_binaryRow.name, StringComparison.CurrentCultureIgnoreCase)) {
                    m_binaryRow.name = value.Trim();
                }
            }
        }

        BinaryReference IBinary.BinaryData {
            get {
                return BinaryData;
            }
        }

        /// <summary>
        /// When the cached reference is null, reloads it from memory storage using the current
        /// trimmed name.
        /// </summary>
        private BinaryReference BinaryData {
            get {
                CheckDisposed();
                if (m_binaryReference == null) {
                    m_binaryReference = MemoryStorage.Current[Path.Combine("resources", Name)];
                }
                return m_binaryReference;
            }
        }
        #region Domain Access
        IStory IBinary.Story {
            get {
                return Story;
            }
        }

        private IStory Story {
            get {
                return m_story;
            }
        }
        #endregion //Domain Access

        #region IBinary Members

        ReadOnlyCollection<IMeasure> IBinary.Pages {
            get {
                return Pages;
            }
        }

        /// <summary>
        /// Built fresh on each read by scanning every page of the story. A page counts when any of
        /// its resources Equals this one, which compares content and name ignoring case rather than
        /// identity.
        /// </summary>
        private ReadOnlyCollection<IMeasure> Pages {
            get {
                // find measures that use the binary
                List<IMeasure> result = new List<IMeasure>();
                foreach (IMeasure measure in Story.Pages) {
                    if (measure.Resources.Any(v => v.Equals(this))) {
                        result.Add(measure);
                    }
                }

                return result.AsReadOnly();
            }
        }

        bool IBinary.Delete() {
            return Delete();
        }

        ///<value>True: Binary can be deleted, false: Binary canot be delete, has dependancies</value>
        private bool Delete() {
            // Returns false without changing anything while any page uses this resource.
            CheckDisposed();

            //Ensure we have no dependancies

            if (!Pages.Any()) {
                try {
                    bool result = false;
                    // The name is read before the row is deleted, so the storage key can still be
                    // built afterwards.
                    string name = Name;
                    // The resource is removed from the story first and added back in finally when
                    // the row delete does not succeed, which keeps story.Resources matching the
                    // data set. The memory storage entry is removed only after a successful row
                    // delete.
                    Story.Resources.Remove(this);
                    try {
                        result = StoryDataService.DeleteBinaryRow(m_binaryRow);
                    }
                    finally {
                        if (result) {
                            MemoryStorage.Current.Delete(Path.Combine("resources", name));
                        }
                        else {
                            Story.Resources.Add(this);
                        }
                    }
                    return result;
                }
                catch (InvalidConstraintException ex) {
                    // An InvalidConstraintException from the row delete reaches this point after
                    // finally has added the resource back, and the call reports false.
                    StringUtils.PrintStackTrace(ex);
                    //Can't delete the page. Has dependancies.
                    return false;
                }
            }
            
            return false;
        }
        #endregion

        #region ITimeStamp Members

        DateTime ITimeStamp.CreateDate {
            get {
                return CreateDate;
            }
        }

        private DateTime CreateDate {
            get {
                CheckDisposed();
                return m_binaryRow.create_date;
            }
            set {
                // Writes only when the date changes. Unlike the getter, this setter does not check
                // disposal.
                if (m_binaryRow.create_date != value) {
                    m_binaryRow.create_date = value;
                }
            }
        }

		DateTime ITimeStamp.ModifyDate {
            get {
                return ModifyDate;
            }
        }

        private DateTime ModifyDate {
            get {
                CheckDisposed();
                return m_binaryRow.modify_date;
            }
            set {
                if (m_binaryRow.modify_date != value) {
                    m_binaryRow.modify_date = value;
                }
            }
        }

        #endregion
        #region IComparable<IBinary> Members

		int IComparable<IBinary>.CompareTo(IBinary other) {
            return CompareTo(other);
        }
        /// <summary>
        /// Orders by name with string.CompareTo, which is culture-sensitive, while Equals and
        /// GetHashCode ignore case. A null other sorts before this instance.
        /// </summary>
        public int CompareTo(IBinary other) {
            CheckDisposed();
            if (other == null) { return 1; }
            return Name.CompareTo(other.Name);
        }
        #endregion

        #region Object Overrides
        /// <summary>
        /// Two binaries are equal only when their BinaryReference contents compare Equal and their
        /// names match ignoring case.
        /// </summary>
        public override bool Equals(object obj) {
            CheckDisposed();
            IBinary other = obj as IBinary;
            return other != null && ( other.BinaryData.Equals(BinaryData) && other.Name.Equals(Name, StringComparison.InvariantCultureIgnoreCase) );
        }

        /// <summary>
        /// Hashing the name while ignoring case gives equal objects equal hashes, because equality
        /// already requires names that match ignoring case.
        /// </summary>
        public override int GetHashCode() {
            CheckDisposed();
            return StringComparer.InvariantCultureIgnoreCase.GetHashCode(Name);
        }

        public override string ToString() {
            CheckDisposed();
            return Name;
        }

        public static bool operator ==(Binary a, Binary b) {
            // If both are null, or both are same instance, return true.
            if (System.Object.ReferenceEquals(a, b)) {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)a == null) || ((object)b == null)) {
                return false;
            }

            return a.Equals(b);
        }

        public static bool operator !=(Binary a, Binary b) {
            return !(a == b);
        }
        #endregion //Object Overrides

        #region IDisposable Members
        bool m_isDisposed = false;

        /// <summary>
        /// Disposed takes the same lock again. Monitor locks are re-entrant, so the nested lock
        /// does not block.
        /// </summary>
        void CheckDisposed() {
            lock (this) {
                if (Disposed) {
                    throw new ObjectDisposedException("Binary", "Object is already disposed");
                }
            }
        }

        bool Disposed {
            get {
                bool result;
                lock (this) {
                    result = m_isDisposed;
                }
                return result;
            }
        }

        /// <summary>
        /// Called from Dispose, disposing is true: the empty unmanaged step runs, the row and
        /// content references are dropped and finalization is suppressed. Called from the
        /// finalizer, only the unmanaged step runs. Both paths set m_isDisposed, so later calls do
        /// nothing.
        /// </summary>
        void Dispose(bool disposing) {
            lock (this) {
                if (!m_isDisposed) {
                    ReleaseUnmanagedResources();

                    if (disposing) {
                        ReleaseManagedResources();
                        GC.SuppressFinalize(this);
                    }

                    m_isDisposed = true;
                }
            }
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        /// <remarks>
        /// The <see cref="Dispose()"/> Method can be called multiple times without changing 
        /// the original result other than the first time. Any additional calls will have no effect
        /// <br/>
        /// In any method or propery call on this object a check will be made for the state of the 
        /// object by calling <see cref="CheckDisposed()"/>. Derived classes should call this method 
        /// to ensure proper behavior has been followed (Catching an <see cref="ObjectDisposedException"/>).
        /// <br/>
        /// <para>
        /// This implementation does not follow the standard dispose pattern 
        /// as defined by MS. See http://msdn.microsoft.com/en-us/library/fs2xkftw.aspx
        /// For examples of the standard pattern
        /// <br/>
        /// In this implementation the <see cref="ReleaseUnmanagedResources"/> method will always
        /// be called.
        /// </para>
        /// </remarks>
        public void Dispose() {
            Dispose(true);
        }

        /// <summary>
        /// Release unmanaged resources.
        /// </summary>
        /// <remarks>Don't Throw Exceptions during dispose.</remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "For future use.")]
        void ReleaseUnmanagedResources() {
        }

        /// <summary>
        /// Release managed resources.
        /// </summary>
        /// <remarks>Don't Throw Exceptions during dispose.</remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")]
        void ReleaseManagedResources() {
            try {
                m_binaryRow = null;
                if (m_binaryReference != null) {
                    m_binaryReference = null;
                }
            }
            catch { };
        }

        /// <summary>
        /// Passes false so that finalization does not touch other managed objects.
        /// </summary>
        ~Binary() {
            Dispose(false);
        }
        #endregion // IDisposable Members
    }
}
