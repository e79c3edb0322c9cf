using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Belnotro.Domain.Management;

namespace FenriVel.Domain.Framework.Model.Domain.Model
{
    /// <summary>
    /// An effect can be defined as the most fundamental component of Belnotro (or other storytelling environment).
    /// </summary>
    [Serializable]
    public class Effect : ISerializable
    {
        #region variables

        private Guid _id;
        private License _license;

        private string _author;
        private DateTime _createDate;
        private DateTime _modifyDate;

        private string _classPath;
        private string _name;
        private string _description;
        private string _label;

        private FBResource _logo;
        private FBResource _icon;

        private int _propertyFlag;

        private DefaultEffectCategory _defaultCategory;

        private Version _swfApiVersion;
        private Version _effectVersion;
        private string _controlXML;

        private List<FBResource> _defaultResources;
        private FBResource _effectSWF;

        #endregion

        #region creation

        /// <summary>
        /// The default effect constructor creates a new Guid and sets both the CreateDate and ModifyDate to DateTime.Now.
        /// </summary>
        public Effect()
        {
            _id = Guid.NewGuid();
            // Both dates come from the same DateTime.Now value, so a new effect starts with
            // CreateDate equal to ModifyDate.
            CreateDate = ModifyDate = DateTime.Now;
        }

        /// <summary>
        /// Use this constructor carefully as it allows you to choose the definition Guid and CreateDate of your effect.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="createDate"></param>
        public Effect(Guid id, DateTime createDate)
        {
            // ModifyDate and License are not set here: ModifyDate stays DateTime.MinValue and
            // License stays null.
            _id = id;
            CreateDate = createDate;
        }

        /// <summary>
        /// Used for object serialization, this constructor will allow you to recover your old object. There is no need to call it.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected Effect(SerializationInfo info, StreamingContext context)
        {
            // Fields read without a try block are required, and a stream that lacks any of them
            // throws SerializationException out of this constructor.
            _id = (Guid)info.GetValue("ID", (typeof(Guid)));
            _license = (License) info.GetValue("License", (typeof(License)));

            _author = info.GetString("Author");
            _createDate = info.GetDateTime("CreateDate");
            _modifyDate = info.GetDateTime("ModifyDate");

            _classPath = info.GetString("ClassPath");
            _name = info.GetString("Name");
            _description = info.GetString("Description");
            _label = info.GetString("Label");

            _logo = (FBResource)info.GetValue("Logo", (typeof(FBResource)));
            _icon = (FBResource)info.GetValue("Icon", (typeof(FBResource)));

            // Older saved forms may lack PropertyFlag; when it is missing the flag stays 0, which
            // means no boolean properties are set.
            try
            {
                _propertyFlag = info.GetInt32("PropertyFlag");
            }
            catch (SerializationException)
            {}

            // DefaultCategory has two saved forms. Newer forms store a Guid that is resolved
            // through DefaultCategoryManager, and older forms store the int value of the enum. A
            // missing entry falls back to None.
            try
            {
                // Set before the lookup so that an int which matches no enum member, or a value
                // that is neither a Guid nor an int, leaves the category as None.
                _defaultCategory = DefaultEffectCategory.None;
                try
                {
                    //this is the optimal way of storing the category in new object
                    Guid categoryId = (Guid)info.GetValue("DefaultCategory", (typeof(Guid)));
                    _defaultCategory = DefaultCategoryManager.GetDefaultEffectCategory(categoryId);
                }
                catch (InvalidCastException)
                {
                    //if this hasn't been updated yet, it will be an int
                    object value = info.GetValue("DefaultCategory", (typeof(object)));
                    if (value is Int32)
                    {
                        Int32 categoryType = (Int32)value;
#pragma warning disable 0219
                        // Only defined enum values are accepted. For example, a saved 7 with no
                        // matching member leaves None instead of casting an undefined value.
                        foreach (int index in Enum.GetValues(typeof(DefaultEffectCategory)))
                        {
                            if (index == categoryType)
                            {
                                _defaultCategory = (DefaultEffectCategory) index;
                                break;
                            }
                        }
#pragma warning restore 0219
                    }
                }
            }
            catch (SerializationException)
            {
                _defaultCategory = DefaultEffectCategory.None;
            }

            // An absent or wrongly typed SwfApiVersion falls back to the current API version, not
            // to 0.0.0.0.
            try
            {
                _swfApiVersion = (Version)info.GetValue("SwfApiVersion", (typeof(Version)));
            }
            catch (InvalidCastException)
            {
                _swfApiVersion = DomainConstants.CurrentEffectSwfApiVersion;
            }
            catch (SerializationException)
            {
                _swfApiVersion = DomainConstants.CurrentEffectSwfApiVersion;
            }

            try
            {
                _effectVersion = (Version)info.GetValue("EffectVersion", (typeof(Version)));
            }
            catch (InvalidCastException)
            {
                _effectVersion = new Version(0,0,0,0);
            }
            catch (SerializationException)
            {
                _effectVersion = new Version(0, 0, 0, 0);
            }

            // ControlXML, DefaultResources and EffectSWF are required; a stream without them fails
            // here after all the optional fields were read.
            _controlXML = info.GetString("ControlXML");
            _defaultResources = (List<FBResource>)info.GetValue("DefaultResources", (typeof(List<FBResource>)));
            _effectSWF = (FBResource)info.GetValue("EffectSWF", (typeof(FBResource)));
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the effect.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Saving stamps ModifyDate, so every serialization changes the object itself, and the
            // written ModifyDate is the save time.
            ModifyDate = DateTime.Now;
            info.AddValue("ID", ID);
            info.AddValue("License", License);

            info.AddValue("Author", Author);
            info.AddValue("CreateDate", CreateDate);
            info.AddValue("ModifyDate", ModifyDate);

            info.AddValue("ClassPath", ClassPath);
            info.AddValue("Name", Name);
            info.AddValue("Description", Description);
            info.AddValue("Label", Label);

            info.AddValue("Logo", Logo);
            info.AddValue("Icon", Icon);

            info.AddValue("PropertyFlag", PropertyFlag);

            // The category is always written in the Guid form, so an older int-form effect is
            // upgraded the next time it is saved.
            info.AddValue("DefaultCategory", DefaultCategoryManager.GetDefaultEffectCategoryGuid(DefaultCategory));

            // The properties are written through their getters, so null versions are saved as the
            // defaults that the getters fill in.
            info.AddValue("SwfApiVersion", SwfApiVersion);
            info.AddValue("EffectVersion", EffectVersion);

            info.AddValue("ControlXML", ControlXML);

            // The getter yields an empty list when the field is null, so an empty list is written
            // rather than null.
            info.AddValue("DefaultResources", DefaultResources);

            info.AddValue("EffectSWF", EffectSWF);
        }

        /// <summary>
        /// The explicit interface method checks info for null before passing it on, because the
        /// virtual overload does not check it.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            GetObjectData(info, context);
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets this effect's unique identifier. This is a GUID read from DB.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "ID")]
        public Guid ID
        {
            get { return _id; }
        }

        /// <summary>
        /// Generates a new GUID that replaces the old one.  This is used primarily in extending effects on the fly and has some danger associated.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "ID")]
        public Guid NewID()
        {
            // Equals and GetHashCode depend on the ID. Changing it while the effect sits in a hash
            // set or dictionary key makes the effect unreachable there.
            _id = Guid.NewGuid();
            return _id;
        }

        /// <summary>
        /// Gets this effect's license.
        /// </summary>
        public License License
        {
            get { return _license; }
        }

        /// <summary>
        /// Gets or sets the author of this effect as a string.
        /// Usually this is a human readable persons name
        /// but other arbitrary information can be provided as well. 
        /// </summary>
        public string Author
        {
            get { return _author; }
            set { _author = value; }
        }

        /// <summary>
        /// CreateDate is set by the constructor and is read only by interface.
        /// </summary>
        public DateTime CreateDate
        {
            get { return _createDate; }
            private set { _createDate = value; }
        }

        /// <summary>
        /// Gets or sets the modify date of this effect.
        /// Maintained currently by avoidance - it is not
        /// modified automatically when the XML changes 
        /// because the XML is not the primary data structure
        /// tracked by this effect.
        /// </summary>
        public DateTime ModifyDate
        {
            get { return _modifyDate; }
            set { _modifyDate = value; }
        }

        /// <summary>
        /// Gets or sets the effect's class path.
        /// </summary>
        public string ClassPath
        {
            get { return _classPath; }
            set { _classPath = value; }
        }

        /// <summary>
        /// Gets or sets the effect's name.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets this effect's description.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Gets or sets the effect's label.
        /// </summary>
        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }

        /// <summary>
        /// Gets or sets the IModelResource that represents the effect's logo.
        /// </summary>
        public FBResource Logo
        {
            get { return _logo; }
            set { _logo = value; }
        }

        /// <summary>
        /// Gets or sets the IModelResource that represents the effect's icon.
        /// </summary>
        public FBResource Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        /// <summary>
        /// Gets or sets an integer flag that represents all of the effect's boolean
        /// properties.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flag")]
        public int PropertyFlag
        {
            get
            {
                // Negative values are clamped to 0 on both read and write, so a negative flag read
                // back from storage is also corrected.
                if (_propertyFlag < 0) { _propertyFlag = 0; }
                return _propertyFlag;
            }
            set
            {
                if (value < 0) { _propertyFlag = 0; return; }
                _propertyFlag = value;
            }
        }

        /// <summary>
        /// Gets or sets the effect's category.
        /// </summary>
        public DefaultEffectCategory DefaultCategory
        {
            get { return _defaultCategory; }
            set
            {
                // Only negative enum values are mapped to None; non-negative values that are not
                // defined members pass through unchanged.
                if ((int)value < 0)
                {
                    _defaultCategory = DefaultEffectCategory.None;
                    return;
                }
                _defaultCategory = value;
            }
        }

        /// <summary>
        /// Gets or sets the SwfApiVersion.
        /// </summary>
        public Version SwfApiVersion
        {
            get
            {
                // The null check fills the field on first read, so a getter call can change the
                // object state.
                if (_swfApiVersion == null)
                {
                    //shouldn't really happen...should always be valid
                    _swfApiVersion = DomainConstants.CurrentEffectSwfApiVersion;
                }
                return _swfApiVersion;
            }
            set
            {
                // A null value is ignored, and lowering the version is silently rejected. For
                // example, with 2.0 stored, setting 1.5 keeps 2.0.
                if (value != null)
                {
                    // The current API version acts as the minimum when nothing is stored yet, so a
                    // value below it is rejected even on the first set.
                    if (_swfApiVersion == null)
                    {
                        _swfApiVersion = DomainConstants.CurrentEffectSwfApiVersion;
                    }
                    if (value >= _swfApiVersion)
                    {
                        //can only set it to a larger value, otherwise its backwards compatibility is broken
                        _swfApiVersion = value;
                    }
                }
                //remember, when you set this guy, you may be changing the effect behaviour
            }
        }

        /// <summary>
        /// Gets or sets the EffectVersion.
        /// </summary>
        public Version EffectVersion
        {
            get
            {
                if (_effectVersion == null)
                {
                    _effectVersion = new Version(string.Format("{0}.0.0.0", DomainConstants.CurrentEffectSwfApiVersion.Major));
                }
                return _effectVersion;
            }
            set
            {
                if (value != null)
                {
                    if (_effectVersion == null)
                    {
                        // When nothing is stored yet, the first assignment must be at least
                        // Major.0.0.0 of the current API version.
                        _effectVersion = new Version(string.Format("{0}.0.0.0", DomainConstants.CurrentEffectSwfApiVersion.Major));
                    }
                    // Versions only grow; a smaller or null value leaves the stored version as it
                    // is.
                    if (value >= _effectVersion)
                    {
                        //can only set it to a larger value, otherwise its backwards compatibility is broken
                        _effectVersion = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the effect's UI specification XML.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "XML")]
        public string ControlXML
        {
            get { return _controlXML; }
            set { _controlXML = value; }
        }

        /// <summary>
        /// Gets or sets the effect's default resources.
        /// </summary>
        public List<FBResource> DefaultResources
        {
            get
            {
                // When the field is null, a fresh list is returned and not stored, so items added
                // to it are lost. Use AddDefaultResource to add items.
                if (_defaultResources == null)
                {
                    return new List<FBResource>();
                }
                return _defaultResources;
            }
            set
            {
                _defaultResources = (value == null ? new List<FBResource>() : value);
            }
        }

        /// <summary>
        /// Gets the default resource with the given name.  If it doesn't exist in the effect, it will return a null.
        /// </summary>
        /// <param name="resourceName"></param>
        /// <returns></returns>
        public FBResource GetDefaultResource(string resourceName)
        {
            foreach (FBResource resource in DefaultResources)
            {
                // The comparison is case-sensitive and ordinal, and the first match wins. A
                // resource with a null Name throws here.
                if (resource.Name.Equals(resourceName))
                {
                    return resource;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds a default resource to the effect.
        /// If the resource is already there, it uses the new version no prob.
        /// </summary>
        public void AddDefaultResource(FBResource modelResource)
        {
            if (_defaultResources == null)
            {
                _defaultResources = new List<FBResource>();
            }

            // The remove goes through the resource's own Equals. Only a resource that compares
            // equal is replaced; one that merely has the same name is kept as a duplicate.
            RemoveDefaultResource(modelResource);
            _defaultResources.Add(modelResource);
        }

        /// <summary>
        /// Removes the default resource from the effect.
        /// </summary>
        public void RemoveDefaultResource(FBResource modelResource)
        {
            if (_defaultResources == null)
            {
                return;
            }

            _defaultResources.Remove(modelResource);
        }

        /// <summary>
        /// Gets or sets the effect's SWF resource.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "SWF")]
        public FBResource EffectSWF
        {
            get { return _effectSWF; }
            set { _effectSWF = value; }
        }

        #endregion

        #region helper methods

        /// <summary>
        /// Returns this effect's label.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Can return null when no label is set.
            return Label;
        }

        /// <summary>
        /// Checks for effect equality.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            Effect objEffect = obj as Effect;
            if (objEffect!=null)
            {
                // Equality is by ID only, so two effects with the same ID but different content
                // are equal.
                return this.ID.Equals(objEffect.ID);
            }
            return false;
        }

        /// <summary>
        /// Gets the instance's hashcode value.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Uses the same ID as Equals, which keeps hashing consistent with equality.
            return _id.GetHashCode();
        }

        #endregion
    }
}
