using System;

namespace Belnotro.Domain.Interfaces
{
    /// <summary>
    /// Event data for a changed resource.
    /// </summary>
    public class ResourceChangedEventArgs : EventArgs
    {
        private String m_ResourceName;

        /// <summary>
        /// One shared instance with a null ResourceName; because ResourceName has a setter,
        /// changing it on Empty affects every user of Empty.
        /// </summary>
        private static readonly ResourceChangedEventArgs sm_Empty = new ResourceChangedEventArgs();

        /// <summary>
        /// Gets an empty instance.
        /// </summary>
        public static new ResourceChangedEventArgs Empty
        {
            get { return sm_Empty; }
        }

        public ResourceChangedEventArgs()
        {
        }

        /// <summary>
        /// Rejects null, but the parameterless constructor and the setter both allow a null name.
        /// </summary>
        public ResourceChangedEventArgs(String resourceName)
            : this()
        {
            if (resourceName == null)
            {
                throw new ArgumentNullException("resourceName");
            }
            m_ResourceName = resourceName;
        }

        /// <summary>
        /// Gets or sets the name of the resource.
        /// </summary>
        public String ResourceName
        {
            get { return m_ResourceName; }
            set { m_ResourceName = value; }
        }
    }
}
