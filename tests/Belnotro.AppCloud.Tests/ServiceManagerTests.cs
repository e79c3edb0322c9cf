using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using Belnotro.AppCloud;
using Belnotro.AppCloud.Services;
using Xunit;

namespace Belnotro.AppCloud.Tests
{
    /// <summary>
    /// The first two tests use the one resolution endpoint of app.config, so they stay in one
    /// class (xunit runs a class's tests one after the other).
    /// </summary>
    public class ServiceManagerTests
    {
        /// <summary>
        /// This must equal the resolution endpoint in app.config, because ServiceManager reads its
        /// address from there.
        /// </summary>
        private const string ResolverAddress = "http://127.0.0.1:18427/HostResolution2";

        /// <summary>
        /// Single is required because the host is built from an existing instance. It also lets the
        /// test read Requests on the object that served the calls.
        /// </summary>
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        private class Resolver : IHostResolutionService2
        {
            public readonly List<string> Requests = new List<string>();
            private readonly EndpointRegistration m_endpoint;

            public Resolver(EndpointRegistration endpoint)
            {
                m_endpoint = endpoint;
            }

            public List<EndpointRegistration> GetContractEndpoints(string environment, string contractName, string contractNamespace)
            {
                // Records one "environment|contract|namespace" entry per call, which the first
                // test compares exactly.
                Requests.Add(environment + "|" + contractName + "|" + contractNamespace);
                return new List<EndpointRegistration> { m_endpoint };
            }

            public IAsyncResult BeginGetContractEndpoints(string environment, string contractName, string contractNamespace, AsyncCallback callback, object asyncState) { throw new NotSupportedException(); }
            public List<EndpointRegistration> EndGetContractEndpoints(IAsyncResult result) { throw new NotSupportedException(); }
        }

        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        private class ReferenceData : IItemReferenceDataService
        {
            public List<Group> GetGroups()
            {
                return new List<Group> { new Group { GroupId = 7, Name = "Served", IsActive = true, IsPublic = true } };
            }

            public List<Category> GetCategories() { throw new NotSupportedException(); }
            public IAsyncResult BeginGetCategories(AsyncCallback callback, object asyncState) { throw new NotSupportedException(); }
            public List<Category> EndGetCategories(IAsyncResult result) { throw new NotSupportedException(); }
            public List<Category> GetCategoriesForType(ItemType typeFilter) { throw new NotSupportedException(); }
            public IAsyncResult BeginGetCategoriesForType(ItemType typeFilter, AsyncCallback callback, object asyncState) { throw new NotSupportedException(); }
            public List<Category> EndGetCategoriesForType(IAsyncResult result) { throw new NotSupportedException(); }
            public IAsyncResult BeginGetGroups(AsyncCallback callback, object asyncState) { throw new NotSupportedException(); }
            public List<Group> EndGetGroups(IAsyncResult result) { throw new NotSupportedException(); }
            public List<Keyword> GetKeywords() { throw new NotSupportedException(); }
            public IAsyncResult BeginGetKeywords(AsyncCallback callback, object asyncState) { throw new NotSupportedException(); }
            public List<Keyword> EndGetKeywords(IAsyncResult result) { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Opens a BasicHttpBinding endpoint for one contract. The caller has to Close the host.
        /// </summary>
        private static ServiceHost Host<TContract>(object service, string address)
        {
            var host = new ServiceHost(service);
            host.AddServiceEndpoint(typeof(TContract), new BasicHttpBinding(), address);
            host.Open();
            return host;
        }

        private static int FreePort()
        {
            // Port 0 lets the OS choose an unused port. The listener is stopped so the ServiceHost
            // can bind the same port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static void BuildServiceManager()
        {
            Instance.GetUsernameCredentials = (out string username, out string password) =>
            {
                username = "tester";
                password = "secret";
            };
            Instance.BuildServiceManager();
        }

        [Fact]
        public void ResolvesTheContractsEndpointAndCallsTheResolvedService()
        {
            // The service sits on a port known only through the resolver, so the call can reach it
            // only through the resolved endpoint.
            string serviceAddress = "http://127.0.0.1:" + FreePort() + "/ItemReferenceData";
            var resolver = new Resolver(new EndpointRegistration
            {
                EndpointUri = serviceAddress,
                BindingName = "basicHttpBinding",
                BindingConfiguration = "local",
            });

            var resolverHost = Host<IHostResolutionService2>(resolver, ResolverAddress);
            var serviceHost = Host<IItemReferenceDataService>(new ReferenceData(), serviceAddress);
            try
            {
                BuildServiceManager();
                var groups = Instance.ServiceManager.CreateItemReferenceDataService().GetGroups();

                Assert.Equal("Served", groups.Single().Name);
                // Exactly one resolution request, keyed by PRODUCTION and the contract's name and
                // namespace.
                Assert.Equal(new[] { "PRODUCTION|IItemReferenceDataService|urn:belnotro.net/2008/03/19/web/services" }, resolver.Requests);
            }
            finally
            {
                // Both hosts are closed even if an assertion fails. Otherwise the fixed resolver
                // address would still answer in the fallback test.
                serviceHost.Close();
                resolverHost.Close();
            }
        }

        [Fact]
        public void DataUpdateManagerFallsBackToItsEmbeddedGroupsWhenNoServiceAnswers()
        {
            // Nothing listens at the resolution address now. (A cached copy would be read before
            // the embedded data; only a successful fetch through DataUpdateManager writes one, and
            // no test makes one.)
            var received = new List<string[]>();
            // The handler is also called from a background worker, so the list is locked and the
            // second delivery is signalled through this event.
            var secondDelivery = new ManualResetEvent(false);
            BuildServiceManager();
            Instance.BuildDataManager();
            Instance.DataManager.RegisterHandler<Group>(DataUpdateManager.SubscriptionType.All, groups =>
            {
                lock (received)
                {
                    received.Add(groups.Select(g => g.Name).ToArray());
                    if (received.Count == 2) secondDelivery.Set();
                }
            });

            // The current (embedded) data is handed over at once; the failed fetch hands it over
            // again from the background worker.
            Instance.DataManager.TriggerUpdates();

            // A bound wait, so a fetch that never falls back fails the test instead of hanging it.
            Assert.True(secondDelivery.WaitOne(TimeSpan.FromSeconds(60)), "the failed fetch did not fall back");
            var expected = new[] { "ClientGroupA", "ClientGroupB" };
            // Both deliveries must carry the embedded groups: the one handed over at once and the
            // one after the failed fetch.
            Assert.Equal(expected, received[0]);
            Assert.Equal(expected, received[1]);
        }

        [Fact]
        public void ACutOffCacheIsDeletedAndTheEmbeddedGroupsAreUsed()
        {
            // CacheName is the file name used in the component's isolated storage. The test writes
            // under that same name.
            var updater = new DataUpdaterComponent { Subscription = DataUpdateManager.SubscriptionType.ItemGroup, CacheName = "CutOffGroups" };
            // The store is the component's own (isolated storage is per assembly).
            var store = (IsolatedStorageFile)typeof(DataUpdaterComponent).GetMethod("GetIsolatedStorageFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(updater, null);
            // Unterminated XML, which gives a cache that cannot be read back.
            using (StreamWriter writer = new StreamWriter(new IsolatedStorageFileStream("CutOffGroups", FileMode.Create, store)))
                writer.Write("<ArrayOfGroup xmlns=");

            // An unreadable cache yields the embedded groups, not an exception.
            Assert.Equal(new[] { "ClientGroupA", "ClientGroupB" }, ((Group[])updater.GetCurrentData()).Select(g => g.Name));
            // The unreadable cache file is removed as well.
            Assert.False(store.FileExists("CutOffGroups"));
        }
    }
}
