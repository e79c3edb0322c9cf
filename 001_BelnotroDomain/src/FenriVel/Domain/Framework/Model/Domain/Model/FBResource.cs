using System;

namespace FenriVel.Domain.Framework.Model.Domain.Model
{
    /// <summary>
    /// A file carried by a component, effect, page transition or model: its path and its bytes.
    /// Two resources are equal when their names are equal, ignoring case.
    /// </summary>
    [Serializable]
    public class FBResource
    {
        #region Members

        private String _fullyQualifiedPath;
        private Boolean _linkToFullQualifiedPathIfAvailable;
        private Byte[] _resource;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FBResource"/> class.
        /// </summary>
        public FBResource()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FBResource"/> class.
        /// </summary>
        /// <param name="fullyQualifiedPath">The path (or name) of the resource file.</param>
        /// <param name="resource">The content of the resource file.</param>
        public FBResource(String fullyQualifiedPath, Byte[] resource)
        {
            _fullyQualifiedPath = fullyQualifiedPath;
            _resource = resource;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the path the resource was taken from.
        /// </summary>
        public String FullyQualifiedPath
        {
            get { return _fullyQualifiedPath; }
            set { _fullyQualifiedPath = value; }
        }

        /// <summary>
        /// Gets or sets whether the file at FullyQualifiedPath is used in place of the stored bytes
        /// when it exists.
        /// </summary>
        public Boolean LinkToFullQualifiedPathIfAvailable
        {
            get { return _linkToFullQualifiedPathIfAvailable; }
            set { _linkToFullQualifiedPathIfAvailable = value; }
        }

        /// <summary>
        /// Gets or sets the content of the resource.
        /// </summary>
        public Byte[] Resource
        {
            get { return _resource; }
            set { _resource = value; }
        }

        /// <summary>
        /// Gets the file name part of FullyQualifiedPath; either slash separates folders.
        /// </summary>
        public String Name
        {
            get
            {
                if (_fullyQualifiedPath == null)
                {
                    return null;
                }
                return _fullyQualifiedPath.Substring(_fullyQualifiedPath.LastIndexOfAny(new[] { '\\', '/' }) + 1);
            }
        }

        #endregion

        #region Overrides

        public override String ToString()
        {
            return Name;
        }

        public override bool Equals(object obj)
        {
            FBResource resource = obj as FBResource;
            if (resource == null)
            {
                return false;
            }
            return String.Equals(Name, resource.Name, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return Name == null ? 0 : Name.ToLowerInvariant().GetHashCode();
        }

        #endregion
    }
}
