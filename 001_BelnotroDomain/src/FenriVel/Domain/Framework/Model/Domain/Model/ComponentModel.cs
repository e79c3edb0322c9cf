/*
 * Holds the shared data of a domain model: identity, dates, descriptive text, icons, rating,
 * flags, keywords, page XML, and lists of resources, components and effects. The constructors
 * stamp a new ID and the current time. The setters and Add methods clamp, deduplicate or fill in
 * missing collections. Serialization goes through GetObjectData and the protected deserializing
 * constructor, which reads entries by the same names. The constructor falls back to defaults when
 * optional entries are absent, so older saved streams still load. Equality is decided by ID alone.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization;
using Belnotro.Utils.Grafx;
using Belnotro.Domain.Generic;
using Belnotro.Domain.Management;
namespace FenriVel.Domain.Framework.Model.Domain.Model
{
    /// <summary>
    /// Represents an abstract item within Belnotro (such as a sequence, measure, ...). This object is the base
    /// object for all other abstract / domain objects.
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    public class ComponentModel : ISerializable
    {
        #region Private Variables
        /// <summary>
        /// Identity of the model; Equals compares only this value, and NewID replaces it.
        /// </summary>
        private Guid _id;
        /// <summary>
        /// Only the deserializing constructor assigns this; the License property has no setter, so
        /// a model built with the public constructors keeps it null.
        /// </summary>
        private License _license;
        private string _creator;
        private DateTime _createDate;
        private DateTime _modifyDate;
        private string _name;
        private string _description;
        private FBResource _largeIcon;

        /// <summary>
        /// Fields marked OptionalField may be absent from older streams; the deserializing
        /// constructor catches the resulting SerializationException for each of them and keeps a
        /// default.
        /// </summary>
        [OptionalField]
        private FBResource _largeIconTransparency;

        private FBResource _smallIcon;

        [OptionalField]
        private int _rating;

        [OptionalField]
        private bool _isFavorite;

        [OptionalField]
        private int _propertyFlag;

        [OptionalField]
        private Guid _categoryId;

        [OptionalField]
        private ModelType _modelType;

        [OptionalField]
        private Version _modelVersion;

        [OptionalField]
        private List<string> _keywords;

        private List<FBResource> _defaultResources;

        [NonSerialized]
        private List<string> _defaultResourceNames;

        private List<Component> _components;

        [OptionalField]
        private List<Effect> _effects;

        /// <summary>
        /// Starting page XML for a new model; the deserializing constructor overwrites it with the
        /// stored "ControlXML" entry.
        /// </summary>
        private string _pageXML = "<?xml version=\"1.0\"?><Presentation id=\"0\" version=\"0.0.0.0\"><Phase id=\"0\"/></Presentation>";

        #endregion Private Variables

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentModel"/> class.
        /// </summary>
        public ComponentModel(Guid id)
        {
            ID = id;
            // DateTime.Now is read once so that CreateDate and ModifyDate start with the same
            // value.
            DateTime now = DateTime.Now;
            CreateDate = now;
            ModifyDate = now;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentModel"/> class.
        /// </summary>
        public ComponentModel() : this(Guid.NewGuid()) {
        }
        #endregion Constructors

        #region AbstractModel methods

        /// <summary>
        /// Gets the component.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public Component GetComponent(Guid id)
        {
            // Linear search in list order; the first component whose ID matches wins. If there is
            // none, or the list was never set, the result is null.
            foreach (Component component in Components)
            {
                if (component.ID.Equals(id))
                {
                    return component;
                }
            }

            return null;
        }

        /// <summary>
        /// Sets the small icon.
        /// </summary>
        /// <param name="image">The image.</param>
        public void SetSmallIcon(Image image)
        {
            // A null image is replaced by an empty 75x56 bitmap, so SmallIcon is always set to a
            // resource, even if its pixels are blank.
            if (image == null)
            {
                image = new Bitmap(75, 56);
            }

            FBResource icon = new FBResource();
            // The fixed file name also lets the deserializing constructor restore the same path on
            // load.
            icon.FullyQualifiedPath = "SmallIcon.png";

            MemoryStream imageStream = new MemoryStream();
            try
            {
                // The image is encoded as PNG into memory and its bytes become the resource
                // payload; the stream is disposed even if Save throws.
                image.Save(imageStream, ImageFormat.Png);
                icon.Resource = imageStream.ToArray();
            }
            finally
            {
                imageStream.Dispose();
            }

            SmallIcon = icon;
        }

        /// <summary>
        /// Sets the large icon.
        /// </summary>
        /// <param name="image">The image.</param>
        public void SetLargeIcon(Image image)
        {
            // A null image becomes a 160x120 bitmap filled white, so the split and the scaling
            // below always have real pixels to work on.
            if (image == null)
            {
                image = new Bitmap(160, 120);
                Graphics.FromImage(image).FillRectangle(Brushes.White, new Rectangle(0, 0, image.Width, image.Height));
            }

            FBResource icon = new FBResource();
            FBResource transparency = new FBResource();

            icon.FullyQualifiedPath = "LargeIcon.png";
            transparency.FullyQualifiedPath = "LargeIconTransparency.png";

            byte[] largeImage;
            byte[] transparencyImage;

            // SplitTransparency receives a new Bitmap copy of the image and fills two byte arrays.
            // The first becomes LargeIcon and the second becomes LargeIconTransparency.
            ImageUtils.SplitTransparency(new Bitmap(image), out largeImage, out transparencyImage);

            icon.Resource = largeImage;
            transparency.Resource = transparencyImage;

            LargeIcon = icon;
            LargeIconTransparency = transparency;

            // The small icon is always derived from the large image by scaling it to 75x56 with
            // high-quality bicubic interpolation. Setting the large icon therefore replaces the
            // small icon too.
            Image smallImage = new Bitmap(75, 56);
            Graphics g = Graphics.FromImage(smallImage);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.DrawImage(image, new Rectangle(0, 0, 75, 56));

            SetSmallIcon(smallImage);

            if (smallImage != null)
            {
                smallImage.Dispose();
            }
        }
        #endregion Methods

        #region ISerializable Members

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentModel"/> class. Implements the ISerializable interface for
        /// the Belnotro domain object.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The context.</param>
        /// <exception cref="InvalidCastException">This exception is thrown if there is a mismatch in any of the serialized item types.</exception>
        protected ComponentModel(SerializationInfo info, StreamingContext context)
        {
            // Entries read outside a try block are required. A stream missing any of them makes
            // GetValue or GetString throw, and loading fails.
            _id = (Guid)info.GetValue("ID", typeof(Guid));
            _license = (License)info.GetValue("License", typeof(License));
            _creator = info.GetString("Creator");
            _createDate = info.GetDateTime("CreateDate");
            _modifyDate = info.GetDateTime("ModifyDate");
            _name = info.GetString("Name");
            _description = info.GetString("Description");

            _largeIcon = (FBResource)info.GetValue("LargeIcon", typeof(FBResource));

            if (_largeIcon != null)
            {
                // Loaded icons get their fixed file names back, and
                // LinkToFullQualifiedPathIfAvailable is turned off on each; SetLargeIcon and
                // SetSmallIcon use the same names.
                _largeIcon.FullyQualifiedPath = "LargeIcon.png";
                _largeIcon.LinkToFullQualifiedPathIfAvailable = false;
            }

            // The transparency icon may be absent from older streams; if so, the field stays null.
            try
            {
                _largeIconTransparency = (FBResource)info.GetValue("LargeIconTransparency", typeof(FBResource));
                if (_largeIconTransparency != null)
                {
                    _largeIconTransparency.FullyQualifiedPath = "LargeIconTransparency.png";
                    _largeIconTransparency.LinkToFullQualifiedPathIfAvailable = false;
                }
            }
            catch (SerializationException)
            {
                // ignored
            }

            _smallIcon = (FBResource)info.GetValue("SmallIcon", typeof(FBResource));

            if (_smallIcon != null)
            {
                _smallIcon.FullyQualifiedPath = "SmallIcon.png";
                _smallIcon.LinkToFullQualifiedPathIfAvailable = false;
            }

            try
            {
                // Rating, IsFavorite and PropertyFlag are each optional; a missing entry leaves
                // the field at its default of 0 or false.
                _rating = info.GetInt32("Rating");
            }
            catch (SerializationException)
            {
                // ignored
            }

            try
            {
                _isFavorite = info.GetBoolean("IsFavorite");
            }
            catch (SerializationException)
            {
                // ignored
            }

            try
            {
                _propertyFlag = info.GetInt32("PropertyFlag");
            }
            catch (SerializationException)
            {
                // ignored
            }

            try
            {
                // Category lookup runs in three steps: first "DefaultCategory", then, if that is
                // missing or holds Guid.Empty, "CategoryId" (the name GetObjectData writes). If
                // both fail, the general model category is used.
                _categoryId = (Guid)info.GetValue("DefaultCategory", typeof(Guid));
            }
            catch (SerializationException)
            {
                _categoryId = Guid.Empty;
            }

            if (_categoryId == Guid.Empty)
            {
                try
                {
                    _categoryId = (Guid)info.GetValue("CategoryId", typeof(Guid));
                }
                catch (SerializationException)
                {
                    _categoryId = DomainConstants.GeneralModelCategoryId;
                }
            }

            try
            {
                // A missing or mistyped "ModelVersion" entry gives version 0.0.0.0. This differs
                // from the getter's fallback, which is used only when the field is null.
                _modelVersion = (Version)info.GetValue("ModelVersion", typeof(Version));
            }
            catch (InvalidCastException)
            {
                _modelVersion = new Version(0, 0, 0, 0);
            }
            catch (SerializationException)
            {
                _modelVersion = new Version(0, 0, 0, 0);
            }

            try
            {
                // A missing or mistyped "Keywords" entry gives an empty list, so InnerKeywords
                // never has to handle a bad type.
                _keywords = (List<string>)info.GetValue("Keywords", typeof(List<string>));
            }
            catch (InvalidCastException)
            {
                _keywords = new List<string>();
            }
            catch (SerializationException)
            {
                _keywords = new List<string>();
            }

            // The page XML is stored under the entry name "ControlXML", not "PageXML"; the two
            // names must stay paired with GetObjectData.
            _pageXML = info.GetString("ControlXML");
            _defaultResources = (List<FBResource>)info.GetValue("DefaultResources", typeof(List<FBResource>));

            _components = (List<Component>)info.GetValue("Components", typeof(List<Component>));

            try
            {
                // The effects list may be absent from older streams, in which case an empty list
                // is created.
                _effects = (List<Effect>)info.GetValue("Effects", typeof(List<Effect>));
            }
            catch (SerializationException)
            {
                _effects = new List<Effect>();
            }
        }

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serializing stamps ModifyDate with the current time first, so the stored ModifyDate
            // and the live object both record the save time.
            ModifyDate = DateTime.Now;
            info.AddValue("ID", ID);
            // Entry names here must match those read by the deserializing constructor; renaming
            // one side alone breaks loading of streams written by the other.
            info.AddValue("License", License);
            info.AddValue("Creator", Creator);
            info.AddValue("CreateDate", CreateDate);
            info.AddValue("ModifyDate", ModifyDate);
            info.AddValue("Name", Name);
            info.AddValue("Description", Description);

            info.AddValue("LargeIcon", LargeIcon);
            info.AddValue("LargeIconTransparency", LargeIconTransparency);
            info.AddValue("SmallIcon", SmallIcon);

            info.AddValue("Rating", Rating);
            info.AddValue("IsFavorite", IsFavorite);
            info.AddValue("PropertyFlag", PropertyFlag);
            // Category is written only as "CategoryId"; the constructor still tries
            // "DefaultCategory" first.
            info.AddValue("CategoryId", CategoryId);

            // InnerKeywords is written rather than the Keywords property, so the stored value is a
            // List of string, never null, which matches the type the constructor casts to.
            info.AddValue("Keywords", InnerKeywords);

            info.AddValue("ControlXML", PageXML);
            info.AddValue("DefaultResources", DefaultResources);

            info.AddValue("Components", Components);
            info.AddValue("Effects", Effects);
        }

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The explicit interface method rejects a null info and then defers to the protected
            // virtual GetObjectData, which a derived class can override.
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            GetObjectData(info, context);
        }
        #endregion ISerializable Members

        #region Methods

        /// <summary>Unique identifier</summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "ID")]
        public Guid ID
        {
            get { return _id; }
            private set
            {
                _id = value;
            }
        }

        /// <summary>
        /// Generates a new unique identifier
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "ID")]
        public Guid NewID()
        {
            // Assigns a fresh Guid and returns it. After this the model no longer equals any copy
            // that still holds the old ID, because Equals compares IDs only.
            _id = Guid.NewGuid();
            return _id;
        }

        /// <summary>License for this model.</summary>
        public License License
        {
            get { return _license; }
        }

        /// <summary>Creator of this model</summary>
        public string Creator
        {
            get { return _creator; }
            set
            {
                _creator = value;
            }
        }

        /// <summary>
        /// When this model was created
        /// </summary>
        public DateTime CreateDate
        {
            get { return _createDate; }
            private set
            {
                _createDate = value;
            }
        }

        /// <summary>
        /// When this model was last modified
        /// </summary>
        public DateTime ModifyDate
        {
            get { return _modifyDate; }
            set
            {
                _modifyDate = value;
            }
        }

        /// <summary>Name of this model, a short name</summary>
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
            }
        }

        /// <summary>Description that explains what this model is for</summary>
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
            }
        }

        /// <summary>Large icon associated with this model</summary>
        public FBResource LargeIcon
        {
            get { return _largeIcon; }
            set
            {
                _largeIcon = value;
            }
        }

        /// <summary>Icon that contains the transparency of the large icon</summary>
        public FBResource LargeIconTransparency
        {
            get { return _largeIconTransparency; }
            set
            {
                _largeIconTransparency = value;
            }
        }

        /// <summary>Small Icon associated with this model</summary>
        public FBResource SmallIcon
        {
            get { return _smallIcon; }
            set
            {
                _smallIcon = value;
            }
        }

        /// <summary>
        /// Indicates whether this model has been marked as a favorite
        /// </summary>
        public bool IsFavorite
        {
            get { return _isFavorite; }
            set
            {
                _isFavorite = value;
            }
        }

        /// <summary>The rating users have placed on this model</summary>
        public int Rating
        {
            get { return _rating; }
            set
            {
                // Values are clamped to the range 0 to 5: for example, 7 stores 5, and -2 stores
                // 0.
                if (value < 0)
                {
                    _rating = 0;
                    return;
                }

                if (value > 5)
                {
                    _rating = 5;
                    return;
                }

                if (value != _rating)
                {
                    _rating = value;
                }
            }
        }

        /// <summary>Bitwise property flag</summary>
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flag")]
        public int PropertyFlag
        {
            get
            {
                // A negative stored value, which can come straight from deserialization, is
                // normalized to 0 on read and written back to the field.
                if (_propertyFlag < 0)
                {
                    _propertyFlag = 0;
                }

                return _propertyFlag;
            }
            set
            {
                // Negative input clears all flags to 0 rather than being stored.
                if (value < 0)
                {
                    _propertyFlag = 0;
                    return;
                }

                _propertyFlag = value;
            }
        }

        /// <summary>
        /// Property that identifies the category for this model.
        /// </summary>
        public Guid CategoryId
        {
            get
            {
                return _categoryId;
            }
            set
            {
                _categoryId = value;
            }
        }

        /// <summary>Property identifying the type of model this is.</summary>
        public ModelType ModelType
        {
            get
            {
                return _modelType;
            }
            set
            {
                _modelType = value;
            }
        }

        public Version ModelVersion
        {
            get
            {
                if (_modelVersion == null)
                {
                    _modelVersion = new Version(DomainConstants.CurrentModelBaseVersion.Major, 0, 0, 0);
                }

                return _modelVersion;
            }
            set
            {
                if (value != null)
                {
                    if (_modelVersion == null)
                    {
                        _modelVersion = new Version(DomainConstants.CurrentModelBaseVersion.Major, 0, 0, 0);
                    }

                    //Don't allow down-rev'ing
                    if (value >= _modelVersion)
                    {
                        _modelVersion = value;
                    }
                }
            }
        }

        /// <summary>Keyword indices applied to this model</summary>
        private List<string> InnerKeywords
        {
            get
            {
                // Creates the keyword list on first access, so callers never see null and the
                // serialized Keywords entry is always a list.
                if (_keywords == null)
                {
                    _keywords = new List<string>();
                }

                return _keywords;
            }
        }

        /// <summary>
        /// Keyword indices applied to this model
        /// </summary>
        public ReadOnlyCollection<string> Keywords
        {
            get
            {
                // Callers get a read-only wrapper over the live list, so they see later changes
                // but cannot edit it directly.
                return InnerKeywords.AsReadOnly();
            }
        }

        /// <summary>
        /// Comma delimited string of keywords applicable to this model
        /// </summary>
        public string KeywordsAsString
        {
            get
            {
                // Joins with a comma and a space; for example, keywords rock and Jazz give "rock,
                // Jazz".
                return String.Join(", ", InnerKeywords.ToArray());
            }
            set
            {
                // Setting replaces all keywords. A null value leaves the list empty.
                InnerKeywords.Clear();
                if (value != null)
                {
                    // Splits on commas, drops empty pieces, and trims each one. For example,
                    // "rock, Jazz,,ROCK" yields rock, Jazz and ROCK, and ROCK is then rejected by
                    // AddKeyword as a duplicate of rock.
                    string[] keywords = value.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string keyword in keywords)
                    {
                        AddKeyword(keyword.Trim());
                    }
                }
            }
        }

        private void AddKeyword(string keyword)
        {
            // Duplicate check ignores case under the current culture, so the first spelling added
            // is the one kept.
            string foundItem = InnerKeywords.Find(delegate(string item)
                                                      {
                                                          return item.Equals(keyword,
                                                                             StringComparison.CurrentCultureIgnoreCase);
                                                      });
            if (String.IsNullOrEmpty(foundItem))
            {
                InnerKeywords.Add(keyword);
            }
        }

        /// <summary>
        /// Removes the keyword.
        /// </summary>
        /// <param name="keyword">The keyword.</param>
        public bool RemoveKeyword(string keyword)
        {
            // Removal uses the list's default string equality, so it is case-sensitive, unlike the
            // duplicate check in AddKeyword.
            return InnerKeywords.Remove(keyword);
        }

        /// <summary>
        /// Indicates if the model can be modified after adding it to the system.
        /// </summary>
        public bool IsImmutable
        {
            // The flag counts as set when its bit is present in PropertyFlag.
            get { return (PropertyFlag & (int)ModelProperties.IsImmutable) > 0; }
            set
            {
                if (value == false)
                {
                    // The bit is toggled off only after confirming it is set, so the XOR acts as a
                    // clear and never turns the bit on.
                    if ((PropertyFlag & (int)ModelProperties.IsImmutable) > 0)
                    {
                        PropertyFlag ^= (int)ModelProperties.IsImmutable;
                    }
                }
                else
                {
                    // Setting uses OR, so other bits in PropertyFlag are kept.
                    PropertyFlag |= (int)ModelProperties.IsImmutable;
                }
            }
        }

        /// <summary>
        /// Indicates if the current model is identified as "default" (unchangeable).
        /// </summary>
        public bool IsDefault
        {
            get { return (PropertyFlag & (int)ModelProperties.IsDefault) > 0; }
            set
            {
                if (value == false)
                {
                    // Same clear-only-if-set pattern as IsImmutable, applied to the IsDefault bit.
                    if ((PropertyFlag & (int)ModelProperties.IsDefault) > 0)
                    {
                        PropertyFlag ^= (int)ModelProperties.IsDefault;
                    }
                }
                else
                {
                    PropertyFlag |= (int)ModelProperties.IsDefault;
                }
            }
        }
        /// <summary>XML snippet that describes this components pages</summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "XML")]
        public string PageXML
        {
            get { return _pageXML; }
            set
            {
                _pageXML = value;
            }
        }

        #region Resource Names

        /// <summary>Default Resource Names</summary>
        public List<string> DefaultResourceNames
        {
            get
            {
                // When no names have been stored, a new empty list is returned but not kept, so
                // adding to it has no effect; use AddDefaultResource(string) instead.
                if (_defaultResourceNames != null)
                {
                    return _defaultResourceNames;
                }

                return new List<string>();
            }
            set
            {
                // A null assignment stores an empty list, so after any set the field is non-null.
                _defaultResourceNames = (value == null) ? new List<string>() : value;
            }
        }
        #endregion

        #region Resources

        /// <summary>A List of system resources available for this model</summary>
        public List<FBResource> DefaultResources
        {
            get
            {
                // When the field is null, a temporary empty list is returned and not stored; items
                // added to that list are lost, while AddDefaultResource(FBResource) keeps them.
                if (_defaultResources != null)
                {
                    return _defaultResources;
                }

                return new List<FBResource>();
            }
            set
            {
                _defaultResources = (value == null) ? new List<FBResource>() : value;
            }
        }

        /// <summary>
        /// Gets the resource.
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        /// <returns></returns>
        public FBResource GetResource(string resourceName)
        {
            foreach (FBResource resource in DefaultResources)
            {
                // Names are compared ignoring case, and the first match in list order is returned;
                // the result is null if none matches.
                if (String.Compare(resource.Name, resourceName, true) == 0)
                {
                    return resource;
                }
            }

            return null;
        }

        /// <summary>
        /// Adds the system resource.
        /// </summary>
        /// <param name="modelResource">The system resource.</param>
        public void AddDefaultResource(FBResource modelResource)
        {
            // Creates the list if needed, then removes any equal resource before appending. The
            // resource therefore appears once, at the end of the list.
            if (_defaultResources == null)
            {
                _defaultResources = new List<FBResource>();
            }

            RemoveDefaultResource(modelResource);
            _defaultResources.Add(modelResource);
        }

        /// <summary>
        /// Removes the system resource.
        /// </summary>
        /// <param name="modelResource">The system resource.</param>
        public void RemoveDefaultResource(FBResource modelResource)
        {
            if (_defaultResources == null)
            {
                return;
            }

            _defaultResources.Remove(modelResource);
        }

        /// <summary>
        /// Adds the default resource.
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        public void AddDefaultResource(string resourceName)
        {
            // Records a resource by name only, skipping names already present by exact match.
            // These names are not serialized.
            if (_defaultResourceNames == null)
            {
                _defaultResourceNames = new List<string>();
            }

            if (!_defaultResourceNames.Contains(resourceName))
            {
                _defaultResourceNames.Add(resourceName);
            }
        }

        #endregion
        #endregion

        #region Components

        /// <summary>Component List</summary>
        public List<Component> Components
        {
            get
            {
                // When the field is null, a temporary empty list is returned and not stored;
                // AddComponent is the way to add to a model with no list yet.
                if (_components != null)
                {
                    return _components;
                }

                return new List<Component>();
            }
            set
            {
                _components = (value == null) ? new List<Component>() : value;
            }
        }

        /// <summary>
        /// Adds the specified component.
        /// </summary>
        /// <param name="component">The component.</param>
        public void AddComponent(Component component)
        {
            // Remove-then-add keeps each component at most once, as judged by Component equality,
            // and moves a re-added one to the end.
            if (_components == null)
            {
                _components = new List<Component>();
            }

            RemoveComponent(component);
            _components.Add(component);
        }

        /// <summary>
        /// Removes the specified component.
        /// </summary>
        /// <param name="component">The component.</param>
        public void RemoveComponent(Component component)
        {
            if (_components == null)
            {
                return;
            }

            _components.Remove(component);
        }

        #endregion

        #region Effects

        /// <summary>Effect List</summary>
        public List<Effect> Effects
        {
            get
            {
                // When the field is null, a temporary empty list is returned and not stored;
                // AddEffect creates the real list.
                if (_effects != null)
                {
                    return _effects;
                }

                return new List<Effect>();
            }
            set
            {
                _effects = (value == null) ? new List<Effect>() : value;
            }
        }

        /// <summary>
        /// Adds the specified effect.
        /// </summary>
        /// <param name="effect">The effect.</param>
        public void AddEffect(Effect effect)
        {
            // Remove-then-add keeps each effect at most once and moves a re-added one to the end
            // of the list.
            if (_effects == null)
            {
                _effects = new List<Effect>();
            }

            RemoveEffect(effect);
            _effects.Add(effect);
        }

        /// <summary>
        /// Removes the specified effect.
        /// </summary>
        /// <param name="effect">The effect.</param>
        public void RemoveEffect(Effect effect)
        {
            if (_effects == null)
            {
                return;
            }

            _effects.Remove(effect);
        }

        #endregion

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        ///     <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Two models are equal when their IDs match, whatever their other fields hold; any
            // object that is not a ComponentModel is unequal.
            ComponentModel component = obj as ComponentModel;
            if (component != null)
            {
                return ID.Equals(component.ID);
            }

            return false;
        }
    }
}
