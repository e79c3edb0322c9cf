/*
 * Combinable flags for component categories; IsImmutable with IsDisabled gives 0x40000001.
 */
using System;

namespace Belnotro.Domain.Management
{
    [Flags]
    public enum ComponentCategoryProperties
    {
        None         = 0,
        IsImmutable  = 1,
        IsDisabled   = 0x40000000
    }
}
