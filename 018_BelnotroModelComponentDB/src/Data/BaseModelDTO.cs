using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;

using Belnotro.Domain.Management;

namespace Belnotro.ModelComponentDB.Data
{
    /// <summary>
    /// Represents the base class of all models.
    /// </summary>
    public abstract class BaseModelDTO
    {
        /// <summary>
        /// Guards the private ModelChanged delegate, so add, remove and the read in OnModelChanged
        /// never interleave.
        /// </summary>
        private readonly object m_modelChangedLock = new object();
        private Guid m_id = Guid.Empty;
        private string m_creator;
        private string m_name;
        private string m_description;
        private DateTime m_createDate = DateTime.MinValue;
        private DateTime m_modifyDate = DateTime.MinValue;
        private Image m_smallIcon;
        private ResourceDTO m_smallIconDTO;
        private Guid m_categoryId;
        private List<string> m_keywords;
        private int m_rating;
        private bool m_isFavorite;
        private Guid? m_licenseId;
        private int m_propertyFlag;
        private Version m_modelVersion;
        /// <summary>
        /// Stays true for instances built in memory; only the record constructor or SetIsNewRecord
        /// clears it.
        /// </summary>
        private bool m_isNewRecord = true;
        private bool m_isDirty = false;
        private bool m_syncResources = false;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseModelDTO"/> class.
        /// </summary>
        protected BaseModelDTO()
        {
            // Equality and hashing rely on Id, so each new in-memory model gets a fresh Guid here.
            this.Id = Guid.NewGuid();

            this.ModelVersion = DomainConstants.CurrentModelBaseVersion;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseModelDTO"/> class.
        /// </summary>
        protected BaseModelDTO(IDataRecord record, bool disposeRecord)
        {
            // A null record leaves every field at its default: Id is Guid.Empty and IsNewRecord
            // stays true.
            if (record == null)
            {
                return;
            }

            // The finally block disposes the record whether the reads and the icon lookup succeed
            // or throw.
            try
            {
                m_isNewRecord = false;

                // Fields are written directly rather than through the property setters, so loading
                // neither trims, validates nor changes the dirty flag.
                m_id = record.GetGuid(record.GetOrdinal("ModelId"));
                m_creator = record.GetString(record.GetOrdinal("Creator"));

                m_name = record.GetString(record.GetOrdinal("Name"));

                if (!record.IsDBNull(record.GetOrdinal("Description")))
                {
                    m_description = record.GetString(record.GetOrdinal("Description"));
                }

                // A null category leaves Guid.Empty, a value the CategoryId setter itself refuses.
                if (!record.IsDBNull(record.GetOrdinal("ModelCategoryId")))
                {
                    m_categoryId = record.GetGuid(record.GetOrdinal("ModelCategoryId"));
                }

                // Example: "red, blue,,green" splits into "red", "blue" and "green"; empty entries
                // are dropped and each part is trimmed.
                string keywords = record.GetString(record.GetOrdinal("Keywords"));

                if (keywords != null && keywords.Trim().Length > 0)
                {
                    // shananigans to get keywords stored as a comma delineated string
                    // to turn back into the collection they started as.
                    string[] keywordArr = keywords.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string key in keywordArr)
                    {
                        this.AddKeyword(key.Trim());
                    }
                }

                m_isFavorite = record.GetBoolean(record.GetOrdinal("IsFavorite"));
                m_rating = record.GetInt32(record.GetOrdinal("Rating"));

                if (!record.IsDBNull(record.GetOrdinal("LicenseId")))
                {
                    m_licenseId = record.GetGuid(record.GetOrdinal("LicenseId"));
                }

                m_propertyFlag = record.GetInt32(record.GetOrdinal("PropertyFlag"));
                m_modelVersion = new Version(record.GetString(record.GetOrdinal("ModelVersion")));

                m_createDate = record.GetDateTime(record.GetOrdinal("CreateDate"));
                m_modifyDate = record.GetDateTime(record.GetOrdinal("ModifyDate"));

                // Get Icon
                m_smallIconDTO = GetIcon(ResourceType.SmallIcon, m_id);
            }
            finally
            {
                // When true, the caller hands ownership of the record to this constructor. It is
                // disposed only if it implements IDisposable.
                if (disposeRecord)
                {
                    IDisposable disposable = record as IDisposable;

                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the unique id for the model.
        /// </summary>
        public Guid Id
        {
            get
            {
                return m_id;
            }
            protected set
            {
                m_id = value;
            }
        }

        /// <summary>
        /// Gets or sets the creator of the model.
        /// </summary>
        protected string CreatorInner
        {
            get 
            { 
                return m_creator; 
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "Creator cannot be null");
                }

                if (value.Trim().Length == 0)
                {
                    throw new ArgumentException(
                        "Creator cannot be an empty string.",
                        "value");
                }

                // The comparison uses the untrimmed value. With "Bob" stored, setting " Bob" still
                // marks the model dirty, though the stored text stays "Bob".
                if (value != m_creator)
                {
                    m_creator = value.Trim();
                    m_isDirty = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the model.
        /// </summary>
        protected string NameInner
        {
            get 
            { 
                return m_name; 
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "Name cannot be null.");
                }

                if (value.Trim().Length == 0)
                {
                    throw new ArgumentException(
                        "Name cannot be an empty string.",
                        "value");
                }

                // Same rule as Creator: the untrimmed value is compared and the trimmed one is
                // stored.
                if (value != m_name)
                {
                    m_name = value.Trim();
                    m_isDirty = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the description of the model.
        /// </summary>
        protected string DescriptionInner
        {
            get 
            { 
                return m_description; 
            }
            set
            {
                // Null clears the description, and marks the model dirty only when there was one
                // to clear.
                if (value == null)
                {
                    if (this.m_description != null)
                    {
                        this.m_description = null;
                        m_isDirty = true;
                    }
                }
                else
                {
                    if (this.m_description == null || value != this.m_description)
                    {
                        // Trim the description because we are going to store it as mark up text.
                        // and the mark up adds a /n to the end of the text.
                        m_description = value.Trim();
                        m_isDirty = true;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the rating assigned for the model.
        /// (Value must be between 0 and 5)
        /// </summary>
        public virtual int Rating
        {
            get
            {
                return m_rating;
            }
            set
            {
                // Out-of-range values are clamped: 7 is stored as 5 and -2 as 0. Clamping always
                // marks the model dirty, even if the rating already sat at that bound.
                if (value < 0)
                {
                    this.m_rating = 0;
                    m_isDirty = true;
                    return;
                }
                else if (value > 5)
                {
                    this.m_rating = 5;
                    m_isDirty = true;
                    return;
                }

                if (value != m_rating)
                {
                    m_rating = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the license for the model.
        /// </summary>
        public virtual Guid? LicenseId
        {
            get
            {
                return m_licenseId;
            }
            set
            {
                // Nullable comparison: going from null to a Guid, or back, counts as a change.
                if (this.m_licenseId != value)
                {
                    m_licenseId = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether this model has been marked as a favorite.
        /// </summary>
        public virtual bool IsFavorite
        {
            get
            {
                return m_isFavorite;
            }
            set
            {
                if (m_isFavorite != value)
                {
                    m_isFavorite = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the property flag.
        /// </summary>
        /// <remarks>
        /// ModelProperties must be OR'ed together.
        /// </remarks>
        public virtual int PropertyFlag
        {
            get
            {
                return m_propertyFlag;
            }
            set
            {
                // Negative values are rejected, so the bit tests below can use "> 0" to test a
                // flag.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value", "Property Flag must be greater than or equal to zero.");
                }

                if (m_propertyFlag != value)
                {
                    m_propertyFlag = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the unique id of the category where the model is currently stored.
        /// </summary>
        public Guid CategoryId
        {
            get
            {
                return m_categoryId;
            }
            set
            {
                // Empty and special categories are refused here, but a model loaded with a null
                // category still holds Guid.Empty.
                if (value == Guid.Empty)
                {
                    throw new ArgumentException("CategoryId cannot be Empty Guid");
                }

                if (value == DomainConstants.SpecialCategoryId)
                {
                    throw new ArgumentException("Cannot set CategoryId to the SpecialCategoryId");
                }

                if (m_categoryId != value)
                {
                    m_categoryId = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>
        /// Setting the image neither marks the model dirty nor flags resources for syncing.
        /// </summary>
        public virtual Image SmallIcon
        {
            get
            {
                return m_smallIcon;
            }
            set
            {
                m_smallIcon = value;
            }
        }

        /// <summary>
        /// Gets or sets the small icon for the model.
        /// </summary>
        public ResourceDTO SmallIconDTO
        {
            get
            {
                return m_smallIconDTO;
            }
            set
            {
                // allow setting to null when editing or creating
                // a new model.
                if (value == null)
                {
                    m_smallIconDTO = null;
                    return;
                }

                // A value whose ResourceItem is null or whose type is not SmallIcon is ignored
                // without error.
                if (value != null && value.ResourceItem != null && value.ResourceType == ResourceType.SmallIcon)
                {
                    m_smallIconDTO = value;

                    // if any resources have been set by this method, we need to sync them at save time.
                    m_syncResources = true;
                }
            }
        }

        /// <summary>
        /// Gets the Version of the model.
        /// Starts at "0.0.0.0"
        /// </summary>
        public Version ModelVersion
        {
            get
            {
                // SYNC WITH THIS
                // protected set there should be no reason for anyone to directly call
                // into here to change this value there are formal save methods
                // in the derived classes that take care of this functionality (IsDirty etc.)

                // version was not loaded correctly from the database.
                if (m_modelVersion == null)
                {
                    // default this to the v0 version, this would never get saved because of the IsDirty property.
                    m_modelVersion = new Version(0, 0, 0, 0);
                }

                return m_modelVersion;
            }
            protected set
            {
                // SYNC WITH ABOVE
                //
                // this protected method should be set only from the appropriate classes
                // (ex. ModelDTO, ModelResourceDTO, etc.) that call the methods in this base class
                // because those methods set the IsDirty property and without setting that property
                // to true that method should not be setting this property automatically (and the record
                // would not be updated properly anyway.)
                //
                // if value is null that means we are creating a new model and so the default
                // database model version should be used when the model record is initially saved.
                if (value != null)
                {
                    // guard against bad data but not impossible to reach...
                    if (m_modelVersion == null)
                    {
                        // Gives the comparison below a non-null baseline.
                        m_modelVersion = new Version(0, 0, 0, 0);
                    }

                    // The version only moves forward. With 2.0 stored, setting 1.0 is ignored
                    // silently, and so is null.
                    if (value >= m_modelVersion)
                    {
                        m_modelVersion = value;
                    }
                }
            }
        }

        private List<string> InnerKeywords
        {
            get
            {
                // Created lazily, so keyword callers never see a null list.
                if (m_keywords == null)
                {
                    m_keywords = new List<string>();
                }

                return m_keywords;
            }
        }

        public ReadOnlyCollection<string> Keywords
        {
            get
            {
                // The read-only wrapper sits over the live list and reflects later adds and
                // removes.
                return this.InnerKeywords.AsReadOnly();
            }
        }

        /// <summary>
        /// Gets or sets keywords as a formatted string.
        /// </summary>
        public string KeywordsAsString
        {
            get
            {
                // Example: "a" and "b" give "a, b". The setter splits on commas and trims, so this
                // string round-trips.
                return string.Join(", ", this.InnerKeywords.ToArray());
            }
            set
            {
                // The list is cleared before the null check, so null empties the keywords.
                // Clearing a non-empty list marks the model dirty, as do the added keywords.
                if (this.InnerKeywords.Count > 0)
                {
                    m_isDirty = true;
                }

                this.InnerKeywords.Clear();

                if (value != null)
                {
                    // shananigans to get keywords stored as a comma delineated string
                    // to turn back into the collection they started as.
                    string[] keywordArr = value.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string key in keywordArr)
                    {
                        this.AddKeyword(key.Trim());
                    }
                }
            }
        }

        /// <summary>
        /// Adds the specified keyword to the tags.
        /// </summary>
        public void AddKeyword(string keyword)
        {
            if (String.IsNullOrEmpty(keyword))
            {
                return;
            }

            // Filter commas. We do not want this as a valid character while users
            // are typing new keywords.
            keyword = keyword.Replace(",", "");

            // The duplicate test ignores case under the current culture: "Tag" is not added when
            // "tag" exists.
            string keywordMatch = this.InnerKeywords.Find(
                delegate(string item)
                {
                    return item.Equals(keyword, StringComparison.CurrentCultureIgnoreCase);
                });

            if (String.IsNullOrEmpty(keywordMatch))
            {
                this.InnerKeywords.Add(keyword);
                m_isDirty = true;
            }
        }

        /// <summary>
        /// Removes the specified keyword from the tags.
        /// </summary>
        public bool RemoveKeyword(string keyword)
        {
            if (String.IsNullOrEmpty(keyword))
            {
                return false;
            }

            // Removal is case-sensitive, unlike the duplicate test in AddKeyword: removing "Tag"
            // leaves "tag" in place.
            bool removed = this.InnerKeywords.Remove(keyword);

            if (removed)
            {
                m_isDirty = true;
            }

            return removed;
        }

        /// <summary>
        /// Gets or sets the create date of the model.
        /// </summary>
        public DateTime CreateDate
        {
            get
            {
                return m_createDate;
            }
            protected set
            {
                m_createDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the modify date of the model.
        /// </summary>
        public DateTime ModifyDate
        {
            get
            {
                return m_modifyDate;
            }
            protected set
            {
                m_modifyDate = value;
            }
        }

        protected bool IsDirty
        {
            get
            {
                return m_isDirty;
            }
            set
            {
                m_isDirty = value;
            }
        }

        protected bool DirtyResources
        {
            get
            {
                return m_syncResources;
            }
            set
            {
                m_syncResources = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the model is immutable.
        /// </summary>
        public bool IsImmutable
        {
            get
            {
                // The "> 0" test holds because PropertyFlag can never be negative.
                return (this.PropertyFlag & (int)(ModelProperties.IsImmutable)) > 0;

            }
            set
            {
                if (!value && ((this.PropertyFlag & (int)(ModelProperties.IsImmutable)) > 0))
                {
                    // XOR clears the bit only because this branch has confirmed it is set; on an
                    // unset bit it would set it.
                    this.PropertyFlag = this.PropertyFlag ^ (int)(ModelProperties.IsImmutable);
                }
                else if (value)
                {
                    // Going through PropertyFlag applies its range check and dirty marking.
                    // Setting a bit that is already set leaves the flag unchanged and the model
                    // clean.
                    this.PropertyFlag = this.PropertyFlag | (int)(ModelProperties.IsImmutable);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the model is a Default model.
        /// </summary>
        /// <remarks>
        /// A default model is created to populate a new database with content models.
        /// A database can contain zero or many default models.
        /// </remarks>
        public bool IsDefault
        {
            get
            {
                return (this.PropertyFlag & (int)(ModelProperties.IsDefault)) > 0;
            }
            set
            {
                if (!value && ((this.PropertyFlag & (int)(ModelProperties.IsDefault)) > 0))
                {
                    this.PropertyFlag = this.PropertyFlag ^ (int)(ModelProperties.IsDefault);
                }
                else if (value)
                {
                    this.PropertyFlag = this.PropertyFlag | (int)(ModelProperties.IsDefault);
                }
            }
        }

        /// <summary>
        /// Gets whether this is a new record (i.e. not loaded from a DataReader)
        /// </summary>
        internal bool IsNewRecord
        {
            get
            {
                return m_isNewRecord;
            }
        }

        /// <summary>
        /// Sets the IsNewRecord flag
        /// </summary>
        /// <param name="value">A boolean value which represents the IsNewRecord flag.</param>
        protected internal void SetIsNewRecord(bool value)
        {
            // Lets save code mark a model as stored once its record has been inserted.
            m_isNewRecord = value;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        /// <param name="obj">The Object to compare with the current Object.</param>
        public override bool Equals(object obj)
        {
            // Equality depends on Id alone, so two instances of different derived types with the
            // same Id compare equal.
            BaseModelDTO model = obj as BaseModelDTO;

            if (model != null)
            {
                return model.Id.Equals(this.Id);
            }

            return false;
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        public override int GetHashCode()
        {
            return this.Id.GetHashCode();
        }

        /// <summary>
        /// Returns a String that represents the current Object.
        /// </summary>
        public override string ToString()
        {
            // Returns null when no name has been set, for example after construction from a null
            // record.
            return this.NameInner;
        }

        /// <summary>
        /// Compares two instances of BaseModelDTO for equality.
        /// </summary>
        /// <param name="objectA">The instance of BaseModelDTO on the left side of the operator.</param>
        /// <param name="objectB">The instance of BaseModelDTO on the right side of the operator.</param>
        public static bool operator ==(BaseModelDTO objectA, BaseModelDTO objectB)
        {
            // Two nulls, or the same instance, are equal.
            if (Object.ReferenceEquals(objectA, objectB))
            {
                return true;
            }

            // The casts to object stop this null check from recursing into this operator.
            if ((object)objectA == null || (object)objectB == null)
            {
                return false;
            }

            return objectA.Equals(objectB);
        }

        /// <summary>
        /// Compares two instances of BaseModelDTO for inequality.
        /// </summary>
        /// <param name="objectA">The instance of BaseModelDTO on the left side of the operator.</param>
        /// <param name="objectB">The instance of BaseModelDTO on the right side of the operator.</param>
        public static bool operator !=(BaseModelDTO objectA, BaseModelDTO objectB)
        {
            return !(objectA == objectB);
        }

        /// <summary>
        /// Occurs when the model changes.
        /// </summary>
        public event EventHandler ModelChanged
        {
            add
            {
                lock (m_modelChangedLock)
                {
                    m_modelChanged += value;
                }
            }
            remove
            {
                lock (m_modelChangedLock)
                {
                    m_modelChanged -= value;
                }
            }
        }
        private event EventHandler m_modelChanged;

        #endregion

        #region Protected Methods

        /// <summary>
        /// Raises the <see cref="ModelChanged"/> event.
        /// </summary>
        protected void OnModelChanged()
        {
            this.OnModelChanged(null);
        }

        /// <summary>
        /// Raises the <see cref="ModelChanged"/> event.
        /// </summary>
        protected void OnModelChanged(EventArgs e)
        {
            EventHandler modelChanged;

            lock (m_modelChangedLock)
            {
                // The delegate is copied under the lock and invoked outside it, so handlers may
                // subscribe or unsubscribe without blocking on the lock.
                modelChanged = m_modelChanged;
            }

            if (modelChanged != null)
            {
                if (e == null)
                {
                    // Handlers never receive null arguments.
                    e = EventArgs.Empty;
                }

                modelChanged(this, e);
            }
        }

        protected static ResourceDTO GetIcon(ResourceType resourceType, Guid modelId)
        {
            // The record constructor calls this, so loading each model also runs a resource lookup
            // by its Id.
            List<ResourceDTO> iconList = new List<ResourceDTO>(ResourceDTO.GetListByModelId(modelId));

            return ResourceDTO.GetResource(resourceType, iconList);
        }

        protected static ResourceDTO GetIcon(ResourceType resourceType, List<ResourceDTO> resources)
        {
            // use shared logic in resource dto to get the specific resource by type
            // even though the parameters are "going the wrong way" (disconnecting the resource 
            // from this domain object
            return ResourceDTO.GetResource(resourceType, resources);
        }

        protected static string FormatSearchString(string search)
        {
            // Null input yields an empty string, not "%%".
            string criteria = string.Empty;

            if (search != null)
            {
                // Builds a LIKE pattern for a query parameter, so quotes stay as they are: "it's"
                // becomes "%it's%", and "5%" becomes "%5%\%%%".
                search = search.Replace("%", "%\\%%");

                criteria = String.Format("%{0}%", search);
            }

            return criteria;
        }

        /// <summary>
        /// Derived classes persist themselves here, using IsDirty and DirtyResources to decide what
        /// to write.
        /// </summary>
        protected abstract void InnerSave();
        #endregion

    }
}
