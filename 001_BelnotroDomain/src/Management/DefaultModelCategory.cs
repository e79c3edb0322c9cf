/*
 * Marked obsolete with error set false, so uses only warn; None is the only member.
 */
using System;

namespace Belnotro.Domain.Management
{
    [Obsolete("Set CategoryId on Model Directly", false)]
    public enum DefaultModelCategory
    {
        None = 0,
    }
}
