using System;

namespace Belnotro.Domain.Management
{
    /// <summary>
    /// Flags can be combined; IsDefault together with IsImmutable gives 3.
    /// </summary>
    [Flags]
    public enum ModelProperties
    {
        /// <summary>
        /// No special properties
        /// </summary>
        None = 0,

        /// <summary>
        /// The model cannot be changed or deleted
        /// </summary>
        IsImmutable = 1,

        /// <summary>
        /// Is a default Belnotro model
        /// </summary>
        IsDefault = 2,

        /// <summary>
        /// A standard item shipped with Belnotro: default and immutable
        /// </summary>
        Standard = IsImmutable | IsDefault
    }
}
