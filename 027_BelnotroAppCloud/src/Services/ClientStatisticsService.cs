/*
 * Sends client statistics to the remote service and retries after transport failures. A
 * certificate problem goes to ServiceManager.HandleException; if that returns true, the call
 * repeats at the same depth. Any other non-fault communication error blacklists the proxy's
 * address and retries with the depth raised by one. Server faults, refused certificate updates and
 * exhausted retries all reach the caller.
 */
using System.ServiceModel;

using Belnotro.AppCloud;
using Belnotro.AppCloud.ClientStatistics;

namespace Belnotro.AppCloud.Services
{
    public class ClientStatisticsService
    {
        /// <summary>
        /// Depths 0 through 25 are tried, so a call makes at most 26 attempts and blacklists 25
        /// addresses before the last error is rethrown.
        /// </summary>
        private const int MaxRecursionDepth = 25;

        public ClientStatisticsResponse LogStatistics(ClientStatisticsRequest request)
        {
            return LogStatistics(request, 0);
        }

        private ClientStatisticsResponse LogStatistics(ClientStatisticsRequest request, int recursionDepth)
        {
            var serviceManager = Instance.ServiceManager;

            using (var proxy = serviceManager.CreateServiceInstance<ClientStatisticsServiceClient, IClientStatisticsService>())
            {
                // The MessageSecurityException catch must stay above the CommunicationException
                // catch, because MessageSecurityException is a subclass of CommunicationException.
                try
                {
                    return proxy.LogStatistics(request);
                }
                catch (System.ServiceModel.Security.MessageSecurityException se)
                {
                    proxy.Close();

                    // handle out of date certificate
                    if (Instance.ServiceManager.HandleException(se))
                    {
                        return LogStatistics(request, recursionDepth);
                    }
                    else
                    {
                        throw se;
                    }
                }
                catch (CommunicationException ex)
                {
                    if (recursionDepth >= MaxRecursionDepth)
                    {
                        throw;
                    }

                    if (ex is FaultException)
                    {
                        throw ex;
                    }

                    proxy.Close();
                    serviceManager.BlacklistAddress<ClientStatisticsServiceClient, IClientStatisticsService>(proxy);
                    return LogStatistics(request, ++recursionDepth);
                }
                finally
                {
                    proxy.Close();
                }
            }
        }
    }
}
