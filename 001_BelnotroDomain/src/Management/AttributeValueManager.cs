using System;
using Belnotro.Utils;

namespace Belnotro.Domain.Management
{
    /// <summary>
    /// Deals with different attribute values and automatic conversions depending on context.
    /// </summary>
    public static class AttributeValueManager
    {
        #region Xml import helpers

        /// <summary>
        /// Looks at a value of the given AttributeType and returns it in a state in which XmlSerialization is comprehensible.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="attributeType"></param>
        /// <returns></returns>
        public static string GetXmlReadableValue(string value, string attributeType)
        {
            if (AttributeTypeManager.IsBooleanType(attributeType) && StringUtils.isValidString(value))
            {
                // The check is case-insensitive, and a matched value is returned with its original
                // casing, for example "TRUE" stays "TRUE".
                if (String.Compare(value, Boolean.TrueString, StringComparison.InvariantCultureIgnoreCase) == 0 ||
                    String.Compare(value, Boolean.FalseString, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    return value;
                }
                // The non-short-circuit | evaluates every comparison; the result is the same as
                // with ||. Any other non-empty text, for example "no" or "2", becomes False.
                if (value.Equals("YES", StringComparison.InvariantCultureIgnoreCase) |
                      value.Equals("ON", StringComparison.InvariantCultureIgnoreCase) |
                      value.Equals("1", StringComparison.InvariantCultureIgnoreCase))
                {
                    return Boolean.TrueString;
                }
                return Boolean.FalseString;
            }

            // Array and string values are returned unchanged whether or not they are valid, just
            // like every other type.
            if (AttributeTypeManager.IsArrayType(attributeType) || AttributeTypeManager.IsStringType(attributeType))
            {
                if (StringUtils.isValidString(value))
                {
                    return value;
                }
            }

            return value;
        }

        #endregion
    }
}
