// Stands in for the vendor's cloud service, which cannot be had: the console program that hosts,
// on this machine, the contracts the program calls (host resolution, licensing, user registration,
// item search/share/reference data, fault tracking, client statistics and start-up tracking).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.ServiceModel;
using Mono.Unix;
using Mono.Unix.Native;
using Belnotro.AppCloud.ClientStatistics;
using Belnotro.AppCloud.Services;

namespace Belnotro.AppCloud.Server
{
    /// <summary>
    /// Starts one ServiceHost per contract under the base address, registers each endpoint with the
    /// host resolution service, prints the resolution endpoint and runs until Enter, SIGINT/SIGTERM or kill.
    /// Usage: Belnotro.AppCloud.Server.exe [--base http://127.0.0.1:8731/] [--data folder]
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// The basicHttpBinding configuration every endpoint is hosted with; the resolution answers
        /// name it, so the program's app.config must hold a binding of this name.
        /// </summary>
        internal const string BindingConfigurationName = "BelnotroAppCloud";

        internal const string BindingName = "basicHttpBinding";

        private const string DefaultBaseAddress = "http://127.0.0.1:8731/";

        private static int Main(string[] args)
        {
            string baseAddress = ConfigurationManager.AppSettings["BaseAddress"];
            string dataFolder = ConfigurationManager.AppSettings["DataFolder"];

            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--base" && i + 1 < args.Length)
                {
                    baseAddress = args[++i];
                }
                else if (args[i] == "--data" && i + 1 < args.Length)
                {
                    dataFolder = args[++i];
                }
                else
                {
                    Console.Error.WriteLine("Usage: Belnotro.AppCloud.Server.exe [--base http://127.0.0.1:8731/] [--data folder]");
                    return 2;
                }
            }

            if (string.IsNullOrEmpty(baseAddress))
            {
                baseAddress = DefaultBaseAddress;
            }
            if (!baseAddress.EndsWith("/"))
            {
                baseAddress += "/";
            }
            if (string.IsNullOrEmpty(dataFolder))
            {
                dataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            }
            dataFolder = Path.GetFullPath(dataFolder);

            var items = new ItemStore(Path.Combine(dataFolder, "items"), Path.Combine(dataFolder, "demo-stories.txt"));
            var received = new ReceivedCalls(Path.Combine(dataFolder, "received"));
            // The categories and groups are the data folder's, copied there from beside the exe
            // at the first start, so that each data folder's can be edited on its own.
            string referenceData = Path.Combine(dataFolder, "reference-data.xml");
            if (!File.Exists(referenceData))
            {
                Directory.CreateDirectory(dataFolder);
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "reference-data.xml"), referenceData);
            }
            var resolution = new HostResolutionService();

            var hosts = new List<ServiceHost>();
            try
            {
                Open(hosts, resolution, resolution, typeof(IHostResolutionService2), baseAddress + "HostResolution2");
                Open(hosts, resolution, new ApplicationStartupTrackerService(received), typeof(IApplicationStartupTrackerService), baseAddress + "ApplicationStartupTracker");
                Open(hosts, resolution, new LicenseRetrievalService(), typeof(ILicenseRetrievalService), baseAddress + "LicenseRetrieval");
                Open(hosts, resolution, new LicensingRegistrationService(), typeof(ILicensingRegistrationService), baseAddress + "LicensingRegistration");
                Open(hosts, resolution, new UserManagementService(Path.Combine(dataFolder, "users.txt")), typeof(IUserManagementService), baseAddress + "UserManagement");
                Open(hosts, resolution, new ClientStatisticsService(received), typeof(IClientStatisticsService), baseAddress + "ClientStatistics");
                Open(hosts, resolution, new FaultTrackingService(received), typeof(IFaultTrackingService), baseAddress + "FaultTracking");
                Open(hosts, resolution, new ItemSearchService(items), typeof(IItemSearchService), baseAddress + "ItemSearch");
                Open(hosts, resolution, new ItemShareService(items), typeof(IItemShareService), baseAddress + "ItemShare");
                Open(hosts, resolution, new ItemReferenceDataService(referenceData), typeof(IItemReferenceDataService), baseAddress + "ItemReferenceData");

                Console.WriteLine("Host resolution endpoint: " + baseAddress + "HostResolution2");
                Console.WriteLine("Data folder: " + dataFolder);
                Console.WriteLine("Press Enter to stop.");

                WaitForStop();
            }
            finally
            {
                foreach (ServiceHost host in hosts)
                {
                    try
                    {
                        host.Close();
                    }
                    catch (CommunicationException)
                    {
                        host.Abort();
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Hosts the singleton service at the address over the named binding and registers the
        /// endpoint for its contract with the resolution service.
        /// </summary>
        private static void Open(List<ServiceHost> hosts, HostResolutionService resolution, object service, Type contract, string address)
        {
            var host = new ServiceHost(service);
            var endpoint = host.AddServiceEndpoint(contract, new BasicHttpBinding(BindingConfigurationName), address);
            OperationKnownTypesBehavior.Apply(endpoint);
            host.Description.Behaviors.Add(new FaultPassThroughBehavior());
            host.Open();
            hosts.Add(host);

            resolution.Register(endpoint.Contract.Name, endpoint.Contract.Namespace, new EndpointRegistration
            {
                EndpointUri = address,
                BindingName = BindingName,
                BindingConfiguration = BindingConfigurationName
            });
        }

        /// <summary>
        /// Returns on Enter. When there is no console input (stdin closed or at its end), waits for
        /// SIGINT or SIGTERM instead, so the hosts are closed before the process ends.
        /// </summary>
        private static void WaitForStop()
        {
            string line = null;
            try
            {
                line = Console.ReadLine();
            }
            catch (IOException)
            {
            }

            if (line == null)
            {
                UnixSignal.WaitAny(new[] { new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM) });
            }
        }
    }
}
