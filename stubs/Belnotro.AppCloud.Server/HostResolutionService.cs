// Stands in for the vendor's cloud service: its host resolution service (IHostResolutionService2),
// which tells the program (027 ServiceManager) where each contract is hosted.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Belnotro.AppCloud.Services;

namespace Belnotro.AppCloud.Server
{
    /// <summary>
    /// Answers, for a contract name and namespace, the endpoints this server hosts it at, with the
    /// binding name and binding configuration name the client builds its binding from. A contract
    /// that is not hosted gets an empty list; the environment asked for is not looked at, since
    /// the server hosts one.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    internal class HostResolutionService : IHostResolutionService2
    {
        private readonly Dictionary<string, List<EndpointRegistration>> m_endpoints = new Dictionary<string, List<EndpointRegistration>>();

        internal void Register(string contractName, string contractNamespace, EndpointRegistration endpoint)
        {
            lock (m_endpoints)
            {
                List<EndpointRegistration> list;
                if (!m_endpoints.TryGetValue(Key(contractName, contractNamespace), out list))
                {
                    list = new List<EndpointRegistration>();
                    m_endpoints.Add(Key(contractName, contractNamespace), list);
                }
                list.Add(endpoint);
            }
        }

        public List<EndpointRegistration> GetContractEndpoints(string environment, string contractName, string contractNamespace)
        {
            lock (m_endpoints)
            {
                List<EndpointRegistration> list;
                if (m_endpoints.TryGetValue(Key(contractName, contractNamespace), out list))
                {
                    return new List<EndpointRegistration>(list);
                }
            }
            return new List<EndpointRegistration>();
        }

        private static string Key(string contractName, string contractNamespace)
        {
            return contractNamespace + " " + contractName;
        }

        IAsyncResult IHostResolutionService2.BeginGetContractEndpoints(string environment, string contractName, string contractNamespace, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        List<EndpointRegistration> IHostResolutionService2.EndGetContractEndpoints(IAsyncResult result)
        {
            throw new NotSupportedException();
        }
    }
}
