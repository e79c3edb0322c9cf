using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Belnotro.Domain.Management;

namespace FenriVel.Domain.Framework.Model.Domain.Model
{
    /// <summary>
    /// Equality and hashing use only ID, so two components with the same ID count as equal even
    /// when every other field differs.
    /// </summary>
    [Serializable]
    public class Component : ISerializable
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Component"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="createDate">The create date.</param>
        public Component(Guid id, DateTime createDate)
        {
            _id = id;
            CreateDate = createDate;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Component"/> class.
        /// </summary>
        public Component()
        {
            _id = Guid.NewGuid();
            CreateDate = ModifyDate = DateTime.Now;
        }

        #endregion

        #region Serialization

        #region GetObjectData

        /// <summary>
        /// Gets the object data.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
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
            // The category is stored as a Guid; the reading constructor also accepts the older
            // Int32 form.
            info.AddValue("DefaultCategory", DefaultCategoryManager.GetDefaultComponentCategoryGuid(DefaultCategory));
            info.AddValue("SwfApiVersion", SwfApiVersion);
            info.AddValue("ComponentVersion", ComponentVersion);
            info.AddValue("ControlXML", ControlXML);
            info.AddValue("DefaultResources", DefaultResources);
            info.AddValue("ComponentSWF", ComponentSWF);
        } 
        #endregion

        #region ISerializable Members

        /// <summary>
        /// Initializes a new instance of the <see cref="Component"/> class from serialized data.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected Component(SerializationInfo info, StreamingContext context)
        {
            _id = (Guid) info.GetValue("ID", typeof (Guid));
            _license = (License) info.GetValue("License", typeof (License));
            _author = info.GetString("Author");
            _createDate = info.GetDateTime("CreateDate");
            _modifyDate = info.GetDateTime("ModifyDate");
            _classPath = info.GetString("ClassPath");
            _name = info.GetString("Name");
            _description = info.GetString("Description");
            _label = info.GetString("Label");
            _logo = (ComponentResource) info.GetValue("Logo", typeof (ComponentResource));
            _icon = (ComponentResource) info.GetValue("Icon", typeof (ComponentResource));

            // A missing PropertyFlag leaves the field at 0.
            try
            {
                _propertyFlag = info.GetInt32("PropertyFlag");
            }
            catch (SerializationException)
            {
            }

            // Unboxing an Int32 stored under this name as a Guid throws InvalidCastException,
            // which sends the read to the integer branch.
            try
            {
                // new format for Default Category (Guid)
                _defaultCategory = DefaultComponentCategory.None;
                try
                {
                    Guid tempDefaultCategory = (Guid) info.GetValue("DefaultCategory", typeof (Guid));
                    _defaultCategory = DefaultCategoryManager.GetDefaultComponentCategory(tempDefaultCategory);
                }
                catch (InvalidCastException)
                {
                    // old format for Default Category (int)
                    Object tempDefaultCategory = info.GetValue("DefaultCategory", typeof(object));
                    if (tempDefaultCategory is Int32)
                    {
                        Int32 intValue = (Int32)tempDefaultCategory;
                        // An integer that matches no enum member leaves the category as None
                        // instead of casting an undefined value.
                        foreach(Int32 i in Enum.GetValues(typeof(DefaultComponentCategory)))
                        {
                            if (i == intValue)
                            {
                                _defaultCategory = (DefaultComponentCategory)i;
                                break;
                            }
                        }
                    }
                }
            }
            catch (SerializationException)
            {
                _defaultCategory = DefaultComponentCategory.None;
            } // backwards compatibility

            try
            {
                _swfApiVersion = (Version) info.GetValue("SwfApiVersion", typeof (Version));
            }
            catch (InvalidCastException)
            {
                // A missing or wrongly typed value falls back to the current API version.
                _swfApiVersion = DomainConstants.CurrentComponentSwfApiVersion;
            } // backwards compatibility
            catch (SerializationException)
            {
                _swfApiVersion = DomainConstants.CurrentComponentSwfApiVersion;
            }

            try
            {
                _componentVersion = (Version) info.GetValue("ComponentVersion", typeof (Version));
            }
            catch (InvalidCastException)
            {
                // A missing or wrongly typed value reads as 0.0.0.0. This is lower than the
                // getter's default for a null field, which uses the current major version.
                _componentVersion = new Version(0, 0, 0, 0);
            } // backwards compatibility
            catch (SerializationException)
            {
                _componentVersion = new Version(0, 0, 0, 0);
            }

            _controlXML = info.GetString("ControlXML");
            _defaultResources = (List<ComponentResource>) info.GetValue("DefaultResources", typeof (List<ComponentResource>));
            _componentSWF = (ComponentResource) info.GetValue("ComponentSWF", typeof (ComponentResource));
        }

        /// <summary>
        /// Gets the object data.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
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
        #endregion

        #region Members

        private Guid _id;
        private License _license;
        private String _author;
        private DateTime _createDate;
        private DateTime _modifyDate;
        private String _classPath;
        private String _name;
        private String _description;
        private String _label;
        private ComponentResource _logo;
        private ComponentResource _icon;

        [OptionalField]
        private Int32 _propertyFlag;

        [OptionalField]
        private DefaultComponentCategory _defaultCategory;

        [OptionalField]
        private Version _swfApiVersion;

        [OptionalField]
        private Version _componentVersion;

        private String _controlXML;
        private List<ComponentResource> _defaultResources;
        private ComponentResource _componentSWF;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "ID")]
        public Guid ID
        {
            get { return _id; }
        }

        /// <summary>
        /// Replaces this component's identity, so it changes Equals and GetHashCode; do not call it
        /// while the component is a key in a hash-based collection.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "ID")]
        public Guid NewID()
        {
            _id = Guid.NewGuid();
            return _id;
        }

        /// <summary>
        /// Gets the license.
        /// </summary>
        /// <value>The license.</value>
        public License License
        {
            get { return _license; }
        }

        public String Author
        {
            get { return _author; }
            set { _author = value; }
        }

        /// <summary>
        /// Gets the create date.
        /// </summary>
        /// <value>The create date.</value>
        public DateTime CreateDate
        {
            get { return _createDate; }
            private set { _createDate = value; }
        }

        /// <summary>
        /// Gets or sets the modify date.
        /// </summary>
        /// <value>The modify date.</value>
        public DateTime ModifyDate
        {
            get { return _modifyDate; }
            set { _modifyDate = value; }
        }

        /// <summary>
        /// Gets or sets the path of class.
        /// </summary>
        /// <value>The path of class.</value>
        public String ClassPath
        {
            get { return _classPath; }
            set { _classPath = value; }
        }

        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public String Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public String Label
        {
            get { return _label; }
            set { _label = value; }
        }

        /// <summary>
        /// Gets or sets the logo.
        /// </summary>
        /// <value>The logo.</value>
        public ComponentResource Logo
        {
            get { return _logo; }
            set { _logo = value; }
        }

        /// <summary>
        /// Gets or sets the icon.
        /// </summary>
        /// <value>The icon.</value>
        public ComponentResource Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flag")]
        public Int32 PropertyFlag
        {
            // A negative stored value (for example, one that was deserialized) is clamped to 0 on
            // read.
            get
            {
                if (_propertyFlag < 0)
                {
                    _propertyFlag = 0;
                }
                return _propertyFlag;
            }

            set
            {
                // A negative value is stored as 0 and is not rejected.
                if (value < 0)
                {
                    _propertyFlag = 0;
                    return;
                }

                _propertyFlag = value;
            }
        }

        public Boolean IsDefault
        {
            get
            {
                return (PropertyFlag & (Int32)ComponentPropertyFlags.IsDefault) > 0;
            }
            set
            {
                // XOR runs only when the bit is set, so it clears the bit and never sets it.
                // Example: 3 ^ 1 = 2.
                if (!value) 
                {
                    if ((PropertyFlag & (Int32)ComponentPropertyFlags.IsDefault) > 0)
                    {
                        PropertyFlag = PropertyFlag ^ (Int32)ComponentPropertyFlags.IsDefault;
                    }
                } 
                else
                {
                    PropertyFlag = PropertyFlag | (Int32)ComponentPropertyFlags.IsDefault;
                }
            }
        }

        public Boolean ProVersionRequired
        {
            get
            {
                return (PropertyFlag & (Int32)ComponentPropertyFlags.ProVersionRequired) > 0;
            }
            set
            {
                if (!value) 
                {
                    if ((PropertyFlag & (Int32)ComponentPropertyFlags.ProVersionRequired) > 0)
                    {
                        PropertyFlag = PropertyFlag ^ (Int32)ComponentPropertyFlags.ProVersionRequired;
                    }
                } 
                else
                {
                    PropertyFlag = PropertyFlag | (Int32)ComponentPropertyFlags.ProVersionRequired;
                }
            }
        }

        public DefaultComponentCategory DefaultCategory
        {
            get { return _defaultCategory; }
            set
            {
                // Negative enum values are forced to None; positive undefined values pass through
                // unchanged.
                if ((Int32)value < 0)
                {
                    _defaultCategory = DefaultComponentCategory.None;
                    return;
                }

                _defaultCategory = value;
            }
        }

        /// <summary>
        /// Gets or sets the min SWF API version.
        /// </summary>
        /// <value>The min SWF API version.</value>
        public Version SwfApiVersion
        {
            // A null field is lazily set to the current API version, so the getter never returns
            // null.
            get
            {
                if (_swfApiVersion == null)
                {
                    _swfApiVersion = DomainConstants.CurrentComponentSwfApiVersion;
                }
                return _swfApiVersion;
            }
            set
            {
                // The version can only be raised: a null value or one lower than the current value
                // is silently ignored. Example: 2.0 stays 2.0 when 1.5 is assigned.
                if (value != null)
                {
                    if (_swfApiVersion == null)
                    {
                        _swfApiVersion = DomainConstants.CurrentComponentSwfApiVersion;
                    }

                    // If new Api >= Component's current Api Version
                    if (value >= _swfApiVersion)
                    {
                        _swfApiVersion = value;
                    }
                }
            }
        }

        public Version ComponentVersion
        {
            get
            {
                if (_componentVersion == null)
                {
                    _componentVersion = new Version(DomainConstants.CurrentComponentSwfApiVersion.Major, 0, 0, 0);
                }

                return _componentVersion;
            }

            set
            {
                // Like SwfApiVersion, this never goes down, and null is ignored.
                if (value != null)
                {
                    if (_componentVersion == null)
                    {
                        _componentVersion = new Version(DomainConstants.CurrentComponentSwfApiVersion.Major, 0, 0, 0);
                    }

                    // If new version >= Component's current version
                    if (value >= _componentVersion)
                    {
                        _componentVersion = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the control XML.
        /// </summary>
        /// <value>The control XML.</value>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "XML")]
        public String ControlXML
        {
            get { return _controlXML; }
            set { _controlXML = value; }
        }

        /// <summary>
        /// Gets or sets the resources.
        /// </summary>
        /// <value>The resources.</value>
        public List<ComponentResource> DefaultResources
        {
            get
            {
                // When the field is null this returns a new empty list that is not stored, so
                // adding to it has no effect; use AddDefaultResource instead.
                return _defaultResources ?? (new List<ComponentResource>());
            }
            set
            {
                _defaultResources = (value == null) ? new List<ComponentResource>() : value;
            }
        }

        /// <summary>
        /// Gets the resource by name.
        /// </summary>
        /// <param name="resourceName">Name of the resource.</param>
        /// <returns></returns>
        public ComponentResource GetDefaultResource(String resourceName)
        {
            foreach (ComponentResource resource in DefaultResources)
            {
                // Uses a case-sensitive ordinal match; a resource with a null Name throws here.
                if (resource.Name.Equals(resourceName)) return resource;
            }
            return null;
        }

        /// <summary>
        /// Adds the resource to resources.
        /// </summary>
        /// <param name="modelResource">The model resource.</param>
        public void AddDefaultResource(ComponentResource modelResource)
        {
            if (_defaultResources == null)
            {
                _defaultResources = new List<ComponentResource>();
            }

            //Remove the resource if already present.
            RemoveDefaultResource(modelResource);
            _defaultResources.Add(modelResource);
        }

        /// <summary>
        /// Removes the resource from resources.
        /// </summary>
        /// <param name="modelResource">The model resource.</param>
        public void RemoveDefaultResource(ComponentResource modelResource)
        {
            if (_defaultResources == null)
            {
                return;
            }

            _defaultResources.Remove(modelResource);
        }

        /// <summary>
        /// Gets or sets the component SWF.
        /// </summary>
        /// <value>The component SWF.</value>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "SWF")]
        public ComponentResource ComponentSWF
        {
            get { return _componentSWF; }
            set { _componentSWF = value; }
        }
        #endregion

        #region Overrides


        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override String ToString()
        {
            // May return null when Name has not been set.
            return Name;
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            Component component = obj as Component;
            if (component != null)
            {
                return ID.Equals(component.ID);
            }

            return false;
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            return _id.GetHashCode();
        }
        #endregion
    }
}
