using System;

namespace Belnotro.Domain.Management
{
    /// <summary>
    /// Flags can be combined; matches ComponentPropertyFlags without the professional-version bit.
    /// </summary>
    [Flags]
    public enum EffectProperties
    {
        /// <summary>
        /// No special properties
        /// </summary>
        None = 0,

        /// <summary>
        /// The effect cannot be changed or deleted
        /// </summary>
        IsImmutable = 1
        ,
        /// <summary>
        /// Is a default Belnotro effect
        /// </summary>
        IsDefault = 2,

        /// <summary>
        /// Show on default component menu
        /// </summary>
        IsShownOnMenu = 4,

        /// <summary>
        /// An effect shipped with Belnotro: default and immutable
        /// </summary>
        Factory = IsImmutable | IsDefault,

        /// <summary>
        /// A factory effect that is also shown on the menu
        /// </summary>
        FactoryShared = Factory | IsShownOnMenu
    }
}
