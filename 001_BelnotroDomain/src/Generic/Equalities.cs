/*
 * Enumerates KeyValue, Key and Value as 0 to 2, with ByValue an alias of Value.
 */
using System.Diagnostics.CodeAnalysis;

namespace Belnotro.Domain.Generic
{
    [SuppressMessage("Microsoft.Naming", "CA1717:OnlyFlagsEnumsShouldHavePluralNames")]
    public enum Equalities
    {
        KeyValue = 0x00,
        Key = 0x01,
        Value = 0x02,

        /// <summary>
        /// Same as Value.
        /// </summary>
        ByValue = Value
    }
}
