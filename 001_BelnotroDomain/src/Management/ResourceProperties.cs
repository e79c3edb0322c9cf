using System;

namespace Belnotro.Domain.Management
{
    /// <summary>
    /// Flags enum so more bits can be combined later.
    /// </summary>
    [Flags]
    public enum ResourceProperties
    {
        /// <summary>
        /// No special properties
        /// </summary>
        None = 0,

        /// <summary>
        /// The resource cannot be changed or deleted
        /// </summary>
        IsImmutable = 1
    }
}
