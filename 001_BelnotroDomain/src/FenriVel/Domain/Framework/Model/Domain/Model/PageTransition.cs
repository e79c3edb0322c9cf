using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Belnotro.Domain.Management;

namespace FenriVel.Domain.Framework.Model.Domain.Model
{
    /// <summary>
    /// A page transition: the animation the runtime plays between two pages. Stored like an
    /// effect, with its SWF, icon, control XML and default resources.
    /// </summary>
    [Serializable]
    public class PageTransition : ISerializable
    {
        #region variables

        private Guid _id;

        private string _classPath;
        private string _name;
        private string _label;

        private FBResource _icon;

        private Version _pageTransitionVersion;
        private string _controlXML;

        private List<FBResource> _defaultResources;
        private FBResource _pageTransitionSWF;

        #endregion

        #region creation

        /// <summary>
        /// Creates a page transition with a new Guid.
        /// </summary>
        public PageTransition()
        {
            _id = Guid.NewGuid();
        }

        /// <summary>
        /// Used for object serialization.
        /// </summary>
        protected PageTransition(SerializationInfo info, StreamingContext context)
        {
            _id = (Guid)info.GetValue("ID", (typeof(Guid)));

            _classPath = info.GetString("ClassPath");
            _name = info.GetString("Name");
            _label = info.GetString("Label");

            _icon = (FBResource)info.GetValue("Icon", (typeof(FBResource)));

            _pageTransitionVersion = (Version)info.GetValue("PageTransitionVersion", (typeof(Version)));

            _controlXML = info.GetString("ControlXML");
            _defaultResources = (List<FBResource>)info.GetValue("DefaultResources", (typeof(List<FBResource>)));
            _pageTransitionSWF = (FBResource)info.GetValue("PageTransitionSWF", (typeof(FBResource)));
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the page transition.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ID", ID);

            info.AddValue("ClassPath", ClassPath);
            info.AddValue("Name", Name);
            info.AddValue("Label", Label);

            info.AddValue("Icon", Icon);

            info.AddValue("PageTransitionVersion", PageTransitionVersion);

            info.AddValue("ControlXML", ControlXML);
            info.AddValue("DefaultResources", DefaultResources);
            info.AddValue("PageTransitionSWF", PageTransitionSWF);
        }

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
        /// Gets this page transition's unique identifier.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "ID")]
        public Guid ID
        {
            get { return _id; }
        }

        /// <summary>
        /// Gets or sets the class path; its dots become the folder of the SWF in the runtime.
        /// </summary>
        public string ClassPath
        {
            get { return _classPath; }
            set { _classPath = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }

        public FBResource Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        /// <summary>
        /// Gets the page transition version; a missing version reads as the current one.
        /// </summary>
        public Version PageTransitionVersion
        {
            get
            {
                if (_pageTransitionVersion == null)
                {
                    _pageTransitionVersion = DomainConstants.CurrentPageTransitionVersion;
                }
                return _pageTransitionVersion;
            }
        }

        /// <summary>
        /// Gets or sets the page transition's UI specification XML.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "XML")]
        public string ControlXML
        {
            get { return _controlXML; }
            set { _controlXML = value; }
        }

        /// <summary>
        /// Gets or sets the default resources; null is stored as an empty list.
        /// </summary>
        public List<FBResource> DefaultResources
        {
            get
            {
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

        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "SWF")]
        public FBResource PageTransitionSWF
        {
            get { return _pageTransitionSWF; }
            set { _pageTransitionSWF = value; }
        }

        #endregion
    }
}
