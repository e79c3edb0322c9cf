/*
 * Calls the remote item search, with the same retry policy for Search and GetDemoStories. Each
 * attempt creates a new proxy from Instance.ServiceManager. Server faults pass straight through to
 * the caller. A certificate problem is retried at the same depth when
 * ServiceManager.HandleException accepts it. Other communication failures blacklist the proxy's
 * address and recurse with the depth plus one. The finally block closes the proxy on every exit,
 * including after a recursive retry has returned.
 */
using System.ServiceModel;

using Belnotro.AppCloud;
namespace Belnotro.AppCloud.Services
{
    public class ItemSearchService
    {
        /// <summary>
        /// Retries stop once depth reaches 25, so each call makes at most 26 attempts before the
        /// last error is rethrown.
        /// </summary>
        private const int MaxRecursionDepth = 25;

        public SearchResultOf_Item Search(ItemSearchRequest request)
        {
            return Search(request, 0);
        }

        private SearchResultOf_Item Search(ItemSearchRequest request, int recursionDepth)
        {
            var serviceManager = Instance.ServiceManager;
            var m_proxy = serviceManager.CreateServiceInstance<ItemSearchServiceClient, IItemSearchService>();

            try
            {
                return ((IItemSearchService)m_proxy).Search(request);
            }
            catch (FaultException)
            {
                // This catch comes first because FaultException and MessageSecurityException both
                // derive from CommunicationException; a fault means the server answered, so it
                // isn't retried.
                throw;
            }
            catch (System.ServiceModel.Security.MessageSecurityException se)
            {
                // handle out of date certificate
                if (Instance.ServiceManager.HandleException(se))
                {
                    // The depth stays the same here, so certificate retries don't count toward
                    // MaxRecursionDepth.
                    return Search(request, recursionDepth);
                }
                else
                {
                    throw se;
                }
            }
            catch (CommunicationException)
            {
                if (recursionDepth >= MaxRecursionDepth)
                {
                    throw;
                }

                m_proxy.Close();
                serviceManager.BlacklistAddress<ItemSearchServiceClient, IItemSearchService>(m_proxy);
                return Search(request, ++recursionDepth);
            }
            finally
            {
                m_proxy.Close();
            }
        }


        public SearchResultOf_Item GetDemoStories()
        {
            return GetDemoStories(0);
        }

        private SearchResultOf_Item GetDemoStories(int recursionDepth)
        {
            var serviceManager = Instance.ServiceManager;
            var m_proxy = serviceManager.CreateServiceInstance<ItemSearchServiceClient, IItemSearchService>();

            try
            {
                // Same flow as Search; the only input is an empty GetDemoStoriesRequest.
                return ((IItemSearchService)m_proxy).GetDemoStories(new GetDemoStoriesRequest());
            }
            catch (FaultException)
            {
                throw;
            }
            catch (System.ServiceModel.Security.MessageSecurityException se)
            {
                // handle out of date certificate
                if (Instance.ServiceManager.HandleException(se))
                {
                    return GetDemoStories(recursionDepth);
                }
                else
                {
                    throw se;
                }
            }
            catch (CommunicationException)
            {
                if (recursionDepth >= MaxRecursionDepth)
                {
                    throw;
                }

                m_proxy.Close();
                serviceManager.BlacklistAddress<ItemSearchServiceClient, IItemSearchService>(m_proxy);
                return GetDemoStories(++recursionDepth);
            }
            finally
            {
                m_proxy.Close();
            }
        }
    }
}
