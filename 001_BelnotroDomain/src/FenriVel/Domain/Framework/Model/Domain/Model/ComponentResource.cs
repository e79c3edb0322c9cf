using System;

namespace FenriVel.Domain.Framework.Model.Domain.Model
{
    /// <summary>
    /// A resource carried by a <see cref="Component"/>.
    /// </summary>
    [Serializable]
    public class ComponentResource : FBResource
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentResource"/> class.
        /// </summary>
        public ComponentResource()
        {
        }
    }
}
