using System;

namespace Belnotro.Domain.Management
{
    /// <summary>
    /// Knows the names of the attribute types, the way AttributeAssociationManager knows the
    /// association names. All checks ignore case; a null type never matches.
    /// </summary>
    public static class AttributeTypeManager
    {
        /// <summary>
        /// Determines if the specified attribute type holds a true/false value.
        /// </summary>
        public static bool IsBooleanType(string attributeType)
        {
            return ("BOOLEAN".Equals(attributeType, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Determines if the specified attribute type holds one of a list of values.
        /// </summary>
        public static bool IsArrayType(string attributeType)
        {
            return ("ARRAY".Equals(attributeType, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Determines if the specified attribute type holds text.
        /// </summary>
        public static bool IsStringType(string attributeType)
        {
            return ("STRING".Equals(attributeType, StringComparison.CurrentCultureIgnoreCase));
        }
    }
}
