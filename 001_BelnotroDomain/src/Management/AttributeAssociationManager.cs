using System;
using Belnotro.Domain.Interfaces;

namespace Belnotro.Domain.Management
{
    /// <summary>
    /// This static class is used to centralize and encapsulate as much knowledge as possible
    /// about AttributeAssociations. Specifically, it helps to resolve any confusion caused
    /// by having various internal classes that represent the same thing but call it a different
    /// name.  For example, an IMeasure is the same thing as a component of type Node that has the
    /// attribute association of "MEASURE".  Mostly for backwards compatibility, this AttributeAssociationManager
    /// is a helpful way of abstracting away some of the actual types associated with an AttributeAssociation.
    /// </summary>
    public static class AttributeAssociationManager
    {
        /// <summary>
        /// Determines if the specified attribute association is the one for a "Story".
        /// </summary>
        public static bool IsProjectAssociation(string attributeAssociation)
        {
            // All checks compare case-insensitively using the current culture; a null association
            // never matches.
            return ("STORY".Equals(attributeAssociation, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Determines if the specified attribute association is the one for a "Node".
        /// </summary>
        public static bool IsNodeAssociation(string attributeAssociation)
        {
            return ("NODE".Equals(attributeAssociation, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Determines if the specified attribute association is the one for a "Measure".
        /// </summary>
        public static bool IsMeasureAssociation(string attributeAssociation)
        {
            return ("MEASURE".Equals(attributeAssociation, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Determines if the specified attribute association is the one for a "Sequence".
        /// </summary>
        public static bool IsSequenceAssociation(string attributeAssociation)
        {
            // The label for a sequence is "CHAPTER", not "SEQUENCE".
            return ("CHAPTER".Equals(attributeAssociation, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Determines if the specified attribute association is the one for an "Edge".
        /// </summary>
        public static bool IsEdgeAssociation(string attributeAssociation)
        {
            // The label for an edge is "CONNECTION".
            return ("CONNECTION".Equals(attributeAssociation, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Determines if the specified attribute association is the one for an "Objective".
        /// </summary>
        public static bool IsObjectiveAssociation(string attributeAssociation)
        {
            return ("OBJECTIVE".Equals(attributeAssociation, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Gets the rule safe attribute association.
        /// </summary>
        /// <param name="attributeAssociation">The attribute association.</param>
        /// <param name="domainItem">The domain item.</param>
        /// <returns></returns>
        public static string GetRuleSafeAssociation(string attributeAssociation, object domainItem)
        {
            // A generic "NODE" association is narrowed to the more specific label when the item is
            // a measure or sequence; other associations pass through unchanged.
            if (IsNodeAssociation(attributeAssociation))
            {
                if (domainItem is IMeasure)
                    return "MEASURE";

                if (domainItem is ISequence)
                    return "CHAPTER";
            }

            return attributeAssociation;
        }

        /// <summary>
        /// Gets the name of the rule.
        /// </summary>
        /// <param name="domainItem">The domain item.</param>
        /// <returns></returns>
        public static string GetRuleAssociation(object domainItem)
        {
            // Order matters when an item implements more than one interface: measure wins over
            // sequence, and so on; returns null for an unrecognised item.
            if (domainItem is IMeasure)
                return "MEASURE";

            if (domainItem is ISequence)
                return "CHAPTER";

            if (domainItem is IEdge)
                return "CONNECTION";

            if (domainItem is IObjective)
                return "OBJECTIVE";

            return null;
        }
    }
}
