/*
 * Keeps one process-wide list of attributes behind static methods. Instance creates that list on
 * first use, and Reset swaps in an empty one. Add puts attributes in and skips any the list
 * already contains. The lookups scan the list in insertion order: by association string, by
 * numeric ID, or by association plus name. The six public Get...Links methods each pass one of the
 * string constants to a shared filter, so an attribute is found by them only if its association
 * equals that constant, ignoring case.
 */
namespace Belnotro.Domain.Management
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    using Belnotro.Domain.Interfaces;

    public sealed class AttributeManager
    {
        public const string StoryAttribute = "STORY";

        public const string NodeAttribute = "NODE";

        public const string PageAttribute = "MEASURE";

        public const string ChapterAttribute = "CHAPTER";

        public const string ConnectionAttribute = "CONNECTION";

        public const string ObjectiveAttribute = "OBJECTIVE";

        /// <summary>
        /// Instance of the singleton Attribute Manager.
        /// </summary>
        static AttributeManager sm_instance;

        /// <summary>
        /// True when singleton is created; false otherwise.
        /// </summary>
        static bool sm_isCreated;

        /// <summary>
        /// Internal list of attributes that are managed so queries can be used.
        /// </summary>
        List<IAttribute> _attributes;

        /// <returns>Instance of the singleton Attribute Manager.</returns>
        static AttributeManager Instance
        {
            get
            {
                // The constructor itself sets sm_isCreated and sm_instance, so this branch runs
                // once and later calls return the stored object.
                if (!sm_isCreated)
                {
                    sm_instance = new AttributeManager();
                }
                return sm_instance;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        AttributeManager()
        {
            // set singleton fields
            sm_instance = this;
            // Setting the flag here rather than in Instance means every construction, including
            // the one in Reset, marks the singleton as created.
            sm_isCreated = true;

            _attributes = new List<IAttribute>();
        }

        /// <summary>
        /// Resets the singleton.
        /// </summary>
        public static void Reset()
        {
            // If no manager was ever created this does nothing; the next Instance access still
            // builds a fresh, empty one.
            if (sm_instance != null)
            {
                sm_instance = null;
                sm_isCreated = false;
                // The new manager starts with an empty list, so attributes added earlier are
                // dropped. Collections returned earlier by Attributes keep wrapping the old list.
                sm_instance = new AttributeManager();
            }
        }

        /// <summary>
        /// Read-only accessor.
        /// </summary>
        public static ReadOnlyCollection<IAttribute> Attributes
        {
            get
            {
                // The wrapper stays tied to the live list, so later Add calls show through it
                // until Reset replaces the list.
                return Instance._attributes.AsReadOnly();
            }
        }

        /// <summary>
        /// Add an Attribute to be managed.
        /// </summary>
        /// <param name="attribute">The attribute to add.</param>
        public static void Add(IAttribute attribute)
        {
            // Contains uses the attribute type's equality, so adding the same object twice keeps a
            // single entry.
            if (!Instance._attributes.Contains(attribute))
            {
                Instance._attributes.Add(attribute);
            }
        }

        public static IAttribute[] GetProjectAssociationAttributeProjectLinks()
        {
            return GetAssociationAssociationAttributeProjectLinks(StoryAttribute);
        }

        public static IAttribute[] GetNodeAssociationAttributeProjectLinks()
        {
            return GetAssociationAssociationAttributeProjectLinks(NodeAttribute);
        }

        public static IAttribute[] GetMeasureAssociationAttributeProjectLinks()
        {
            return GetAssociationAssociationAttributeProjectLinks(PageAttribute);
        }

        public static IAttribute[] GetSequenceAssociationAttributeProjectLinks()
        {
            return GetAssociationAssociationAttributeProjectLinks(ChapterAttribute);
        }

        public static IAttribute[] GetEdgeAssociationAttributeProjectLinks()
        {
            return GetAssociationAssociationAttributeProjectLinks(ConnectionAttribute);
        }

        public static IAttribute[] GetObjectiveAssociationAttributeProjectLinks()
        {
            return GetAssociationAssociationAttributeProjectLinks(ObjectiveAttribute);
        }

        static IAttribute[] GetAssociationAssociationAttributeProjectLinks(string associationType)
        {
            List<IAttribute> results = new List<IAttribute>();

            foreach (IAttribute attribute in Instance._attributes)
            {
                // Matching ignores case under the current culture, so an association of "node"
                // matches NodeAttribute.
                if (attribute.Association.Equals(associationType, StringComparison.CurrentCultureIgnoreCase))
                {
                    results.Add(attribute);
                }
            }

            // A new array is built on each call; it is empty, not null, when nothing matches.
            return results.ToArray();
        }

        public static IAttribute GetAttribute(int attributeId)
        {
            foreach (IAttribute attribute in Instance._attributes)
            {
                // Returns the first match in insertion order, or null after the loop if there is
                // none.
                if (attribute.AttributeId == attributeId)
                {
                    return attribute;
                }
            }
            return null;
        }

        public static IAttribute GetAttribute(string association, string name)
        {
            foreach (IAttribute att in Instance._attributes)
            {
                // Unlike the association filter, both comparisons here are ordinal and
                // case-sensitive, so "node" does not match "NODE".
                if (att.Association.Equals(association) && att.Name.Equals(name))
                {
                    return att;
                }
            }
            return null;
        }
    }
}
