/*
 * Fetches item reference data (categories, categories by type, groups and keywords) through a
 * client from the shared ServiceManager, using one retry scheme in every method. Each public
 * method starts a private overload at depth 0. A FaultException is rethrown untouched. Any other
 * CommunicationException blacklists the client's address and recurses with the depth raised by
 * one. At MaxRecursionDepth the exception is rethrown.
 */
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Security;
using System.Security.Authentication;
using Belnotro.AppCloud.Services;
using Belnotro.ServiceModel;

namespace Belnotro.AppCloud.Services
{
    /// <summary>
    /// Provides services to query and set reference data information for items.
    /// This includes storytypes, modeltypes, and general categories that
    /// items are associated with.
    /// </summary>
    internal class ItemReferenceDataService
    {
        /// <summary>
        /// With the check at &gt;= 25, attempts run at depths 0 through 25, 26 in all.
        /// </summary>
        private const int MaxRecursionDepth = 25;

        public Category[] GetCategories()
        {
            return GetCategories(0);
        }
        private Category[] GetCategories(int recursionDepth)
        {
            ServiceManager manager = Instance.ServiceManager;
            // Gets a cached open client if there is one, otherwise opens one against a
            // non-blacklisted endpoint.
            ItemReferenceDataServiceClient client = manager.CreateServiceInstance<ItemReferenceDataServiceClient, IItemReferenceDataService>();
            try
            {
                return client.GetCategories().ToArray();
            }
            catch (FaultException)
            {
                throw;
            }
            catch (CommunicationException)
            {
                if (recursionDepth >= MaxRecursionDepth)
                {
                    throw;
                }

                // Blacklisting closes this client and makes the next CreateServiceInstance skip
                // its address.
                manager.BlacklistAddress<ItemReferenceDataServiceClient, IItemReferenceDataService>(client);
                // The pre-increment passes the next depth to the recursive call.
                return GetCategories(++recursionDepth);
            }
        }

        public Category[] GetCategoriesForType(ItemType typeFilter)
        {
            return GetCategoriesForType(typeFilter, 0);
        }
        private Category[] GetCategoriesForType(ItemType typeFilter, int recursionDepth)
        {
            ServiceManager manager = Instance.ServiceManager;
            ItemReferenceDataServiceClient client = manager.CreateServiceInstance<ItemReferenceDataServiceClient, IItemReferenceDataService>();
            try
            {
                // typeFilter is passed unchanged on every retry.
                return client.GetCategoriesForType(typeFilter).ToArray();
            }
            catch (FaultException)
            {
                throw;
            }
            catch (CommunicationException)
            {
                if (recursionDepth >= MaxRecursionDepth)
                {
                    throw;
                }

                manager.BlacklistAddress<ItemReferenceDataServiceClient, IItemReferenceDataService>(client);
                return GetCategoriesForType(typeFilter, ++recursionDepth);
            }
        }

        /// <summary>
        /// Gets the available group types from the server
        /// </summary>
        /// <returns></returns>
        public Group[] GetGroups()
        {
            return GetGroups(0);
        }
        private Group[] GetGroups(int recursionDepth)
        {
            ServiceManager manager = Instance.ServiceManager;
            ItemReferenceDataServiceClient client = manager.CreateServiceInstance<ItemReferenceDataServiceClient, IItemReferenceDataService>();
            try
            {
                // FaultException is handled first, so server faults are rethrown without blacklisting the
                // address or retrying.
                return client.GetGroups().ToArray();
            }
            catch (FaultException)
            {
                throw;
            }
            catch (CommunicationException)
            {
                if (recursionDepth >= MaxRecursionDepth)
                {
                    throw;
                }

                manager.BlacklistAddress<ItemReferenceDataServiceClient, IItemReferenceDataService>(client);
                return GetGroups(++recursionDepth);
            }
        }

        /// <summary>
        /// Gets the available keywords from the server
        /// </summary>
        /// <returns></returns>
        public Keyword[] GetKeywords()
        {
            return GetKeywords(0);
        }
        private Keyword[] GetKeywords(int recursionDepth)
        {
            ServiceManager manager = Instance.ServiceManager;
            ItemReferenceDataServiceClient client = manager.CreateServiceInstance<ItemReferenceDataServiceClient, IItemReferenceDataService>();
            try
            {
                return client.GetKeywords().ToArray();
            }
            catch (FaultException)
            {
                throw;
            }
            catch (CommunicationException)
            {
                if (recursionDepth >= MaxRecursionDepth)
                {
                    throw;
                }

                manager.BlacklistAddress<ItemReferenceDataServiceClient, IItemReferenceDataService>(client);
                return GetKeywords(++recursionDepth);
            }
        }
    }
}
