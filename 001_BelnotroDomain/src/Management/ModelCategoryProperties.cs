/*
 * Combinable category flags; for example, IsImmutable together with IsDefault gives 3.
 */
using System;

namespace FenriVel.Domain.Framework.Model.Domain.Model
{
    [Flags]
    public enum CategoryPropertyFlags
    {
        None         = 0,
        IsImmutable  = 1,
        IsDefault    = 2,
        IsDisabled   = 0x40000000
    }
}
