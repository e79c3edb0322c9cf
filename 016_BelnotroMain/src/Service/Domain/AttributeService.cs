/*
 * Brings a domain object's attribute links in line with a set of facades in two passes. The first
 * pass walks the object's existing links and, for each, takes the first facade with an equal
 * Attribute and overwrites the link's Value when it differs. The second pass builds a link for
 * each facade whose Attribute has no link yet and adds it through AttributeObjectLinkManager,
 * after pointing the facade's DomainItem at the object.
 */
using System;

using Belnotro.Domain.Facade;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.Main.Model.Domain;

namespace Belnotro.Main.Service.Domain
{
    public static class AttributeService
    {
        #region Update AttributeObjectLinks

        public static void UpdateAttributeObjectLinkRows(object domainObject, params AttributeObjectLinkFacade[] attributeObjectLinkFacades)
        {
            // A null array is ignored, and an empty one changes nothing.
            if (attributeObjectLinkFacades == null)
            {
                return;
            }

            int id = DomainObjectService.GetDomainObjectId(domainObject);
            AttributeObjectLink aol;

            foreach (IAttributeObjectLink aolModified in AttributeObjectLinkManager.GetAttributeObjectLinksByDomainObject(domainObject))
            {
                foreach (AttributeObjectLinkFacade aolFacade in attributeObjectLinkFacades)
                {
                    if (aolFacade.Attribute.Equals(aolModified.Attribute))
                    {
                        // The inner loop stops at the first facade for the attribute, so a later
                        // facade with the same attribute never updates an existing link.
                        if (aolModified.Value.Equals(aolFacade.Value))
                        {
                            break;
                        }
                        else
                        {
                            UpdateAttributeObjectLink(aolModified, aolFacade.Value);
                            break;
                        }
                    }
                }
            }

            bool found;
            foreach (AttributeObjectLinkFacade aolFacade in attributeObjectLinkFacades)
            {
                found = false;
                foreach (IAttributeObjectLink aolModified in AttributeObjectLinkManager.GetAttributeObjectLinksByDomainObject(domainObject))
                {
                    if (aolFacade.Attribute.Equals(aolModified.Attribute))
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    // The facade is changed in place so that the new link built from it belongs to
                    // domainObject.
                    if (aolFacade.DomainItem == null || aolFacade.DomainItem != domainObject)
                    {
                        aolFacade.DomainItem = domainObject;
                    }

                    aol = new AttributeObjectLink(aolFacade.Story, aolFacade);
                    AttributeObjectLinkManager.AddAttributeObjectLink(aol);
                }
            }
        }

        private static void UpdateAttributeObjectLink(IAttributeObjectLink attributeObjectLink, string value)
        {
            attributeObjectLink.Value = value;
        }

        #endregion Update AttributeObjectLinks
    }
}
