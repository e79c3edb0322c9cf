using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Model;


namespace Belnotro.Domain.Management
{
    /// <summary>
    /// Process-wide registry of attribute-object links, reached through static members over a
    /// lazily created single instance. Nothing is locked, so it is meant for use from one thread.
    /// </summary>
    public sealed class AttributeObjectLinkManager
    {
        #region Singleton Variables
        static AttributeObjectLinkManager sm_instance = null;
        static bool sm_isCreated = false;
        #endregion
        /// <summary>
        /// Domain object ids that stand for fixed objects: the story itself is object 1.
        /// </summary>
        public enum SupportedObjects
        {
            System = 1
        }

        #region Link Variables
        List<IAttributeObjectLink> _attributeObjectLinks;
        #endregion
        #region Singleton Interface
        static AttributeObjectLinkManager Instance
        {
            get
            {
                // The constructor sets the created flag, so only one instance is built until
                // Reset.
                if (AttributeObjectLinkManager.sm_isCreated == false)
                    AttributeObjectLinkManager.sm_instance = new AttributeObjectLinkManager();

                return AttributeObjectLinkManager.sm_instance;
            }
        }
        #endregion

        #region Singleton Implementation
        AttributeObjectLinkManager()
        {
            sm_instance = this;
            AttributeObjectLinkManager.sm_isCreated = true;
            _attributeObjectLinks = new List<IAttributeObjectLink>();
        }
        /// <summary>
        /// Discards every registered link by replacing the instance. Does nothing if no instance
        /// was ever created.
        /// </summary>
        public static void Reset()
        {
            if (AttributeObjectLinkManager.sm_instance != null)
            {
                AttributeObjectLinkManager.sm_instance = null;
                AttributeObjectLinkManager.sm_isCreated = false;
                AttributeObjectLinkManager.sm_instance = new AttributeObjectLinkManager();
            }
        }
        #endregion

        #region Managers Interface

        /// <summary>
        /// Returns a read only list of the attribute object links.
        /// </summary>
        public static ReadOnlyCollection<IAttributeObjectLink> AttributeObjectLinks
        {
            get
            {
                return Instance._attributeObjectLinks.AsReadOnly();
            }
        }

        /// <summary>
        /// Adds an attributeObjectLink unless it is already registered.
        /// </summary>
        /// <param name="attributeObjectLink">The attributeObjectLink to add.</param>
        public static void AddAttributeObjectLink(IAttributeObjectLink attributeObjectLink)
        {
            // Duplicates are detected by the link's Equals, so an equal link is not added twice.
            if (Instance._attributeObjectLinks.Contains(attributeObjectLink) == false)
                Instance._attributeObjectLinks.Add(attributeObjectLink);
        }

        /// <summary>
        /// This function removes an attributeObjectLink. It must be called whenever
        /// an attributeObjectLink is deleted from a story.
        /// </summary>
        /// <param name="attributeObjectLink">The attributeObjectLink wished to be removed.</param>
        public static bool RemoveAttributeObjectLink(IAttributeObjectLink attributeObjectLink)
        {
            // Returns false when the link was not registered.
            return Instance._attributeObjectLinks.Remove(attributeObjectLink);
        }

        /// <summary>
        /// This function searches for a esspecific attributeObjectLink.
        /// </summary>
        /// <param name="attributeObjectLinkId">attributeObjectLink's id searched.</param>
        /// <returns>the attributeObjectLink.</returns>
        public static IAttributeObjectLink GetAttributeObjectLink(int attributeObjectLinkId)
        {
            foreach (IAttributeObjectLink attributeObjectLink in Instance._attributeObjectLinks)
                if (attributeObjectLink.AttributeObjectLinkId == attributeObjectLinkId)
                {
                    return attributeObjectLink;
                }

            return null;
        }

        /// <summary>
        /// Returns the attribute object links the given domain object has.
        /// <seealso cref="AttributeObjectLinkManager.AttributeObjectLinks"/>
        /// </summary>
        /// <param name="domainItem">the domain object to search</param>
        /// <returns>the attribute object links</returns>
        public static IAttributeObjectLink[] GetAttributeObjectLinksByDomainObject(object domainItem)
        {
            // A null domain object yields an empty array rather than an exception.
            List<IAttributeObjectLink> resultList = new List<IAttributeObjectLink>();
            if (domainItem != null)
            {
                foreach (IAttributeObjectLink attributeObjectLink in Instance._attributeObjectLinks)
                    if (domainItem.Equals(attributeObjectLink.DomainObject))
                    {
                        resultList.Add(attributeObjectLink);
                    }


            }
            return resultList.ToArray();
        }

        /// <summary>
        /// Returns all the attribute object links whose related attribute is the given one
        /// </summary>
        /// <param name="attribute">the attribute to find out in attribute object links</param>
        /// <returns>related attribute object links</returns>
        public static ReadOnlyCollection<IAttributeObjectLink> GetAttributeObjectLinksByAttribute(IAttribute attribute)
        {
            List<IAttributeObjectLink> resultList = new List<IAttributeObjectLink>();
            // A null attribute yields an empty collection.
            if (attribute != null)
            {
                foreach (IAttributeObjectLink attributeObjectLink in Instance._attributeObjectLinks)
                    if (attribute.AttributeId == attributeObjectLink.AttributeId)
                    {
                        resultList.Add(attributeObjectLink);
                    }
            }
            return resultList.AsReadOnly();
        }

        // checks whether some object links to the given attribute
        public static bool IsAttributeBound(IAttribute attribute)
        {
            return AttributeObjectLinkManager.GetAttributeObjectLinksByAttribute(attribute).Count > 0;
        }

        /// <summary>
        /// Checks if an attribute is already associated with an object by their ids.
        /// </summary>
        /// <param name="objectId">object's id.</param>
        /// <param name="attribute">attribute.</param>
        /// <returns>If it is associated.</returns>
        public static bool IsAssociated(int objectId, IAttribute attribute)
        {
            // A null attribute throws here, unlike the lookups by attribute above.
            return AttributeObjectLinkManager.IsAssociated(objectId, attribute.AttributeId);
        }

        /// <summary>
        /// Checks if an attribute is already associated with an object by their ids.
        /// </summary>
        /// <param name="objectId">object's id.</param>
        /// <param name="attributeId">attribute's id.</param>
        /// <returns>If it is associated.</returns>
        public static bool IsAssociated(int objectId, int attributeId)
        {
            IAttributeObjectLink attributeObjectLink = GetAttributeObjectLink(objectId, attributeId);
            return attributeObjectLink != null;
        }

        /// <summary>
        /// Returns the attribute object link given a certain object identifier and
        /// an attribute.
        /// </summary>
        public static IAttributeObjectLink GetAttributeObjectLink(int objectId, IAttribute attribute)
        {
            return AttributeObjectLinkManager.GetAttributeObjectLink(objectId, attribute.AttributeId);
        }

        /// <summary>
        /// Returns the attribute object link given a certain object identifier and
        /// an attribute identifer.
        /// </summary>
        public static IAttributeObjectLink GetAttributeObjectLink(int objectId, int attributeId)
        {
            // Returns the first link matching both ids; later duplicates are never returned.
            foreach (IAttributeObjectLink attributeObjectLink in Instance._attributeObjectLinks)
                if (attributeObjectLink.DomainObjectId == objectId && attributeObjectLink.AttributeId == attributeId)
                {
                    return attributeObjectLink;
                }

            return null;
        }

        /// <summary>
        /// Returns the attribute object link given a certain object identifier and
        /// an attribute name.
        /// </summary>
        public static IAttributeObjectLink GetAttributeObjectLink(int objectId, string attributeName)
        {
            foreach (IAttributeObjectLink attributeObjectLink in Instance._attributeObjectLinks)
                if (attributeObjectLink.DomainObjectId == objectId && attributeObjectLink.Attribute.Name.Equals(attributeName))
                {
                    return attributeObjectLink;
                }

            return null;
        }

        #endregion
    }
}
