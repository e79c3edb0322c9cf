using System;

namespace Belnotro.Domain.Management
{
    /// <summary>
    /// Flags; IsDisabled uses a high bit kept apart from the low ones.
    /// </summary>
    [Flags]
    public enum ModelCategoryProperties
    {
        None         = 0,
        IsImmutable  = 1,
        IsDefault    = 2,
        IsDisabled   = 0x40000000
    }
}
