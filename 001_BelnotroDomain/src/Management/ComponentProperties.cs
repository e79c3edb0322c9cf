using System;

namespace Belnotro.Domain.Management
{
    /// <summary>
    /// Flags can be combined; each value is a separate bit, for example 1 | 4 = 5, an immutable
    /// component shown on the menu.
    /// </summary>
    [Flags]
    public enum ComponentPropertyFlags
    {
        /// <summary>
        /// No special properties
        /// </summary>
        None = 0,

        /// <summary>
        /// The component cannot be changed or deleted
        /// </summary>
        IsImmutable = 1
        ,
        /// <summary>
        /// Is a default Belnotro component
        /// </summary>
        IsDefault = 2,

        /// <summary>
        /// Show on default component menu
        /// </summary>
        IsShownOnMenu = 4
        ,
        /// <summary>
        /// Requires Professional Version
        /// </summary>
        ProVersionRequired = 8
    }
}
