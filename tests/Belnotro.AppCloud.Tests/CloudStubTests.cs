using System;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Belnotro.AppCloud;
using Belnotro.AppCloud.Licensing;
using Belnotro.AppCloud.Services;
using Xunit;

// The cloud stub of CloudStubTests and the resolver of ServiceManagerTests listen at the one
// resolution address of app.config, and ServiceManagerTests also needs it silent: the classes run
// one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Belnotro.AppCloud.Tests
{
    /// <summary>
    /// The program's service wrappers (027) against the cloud stub (stubs/Belnotro.AppCloud.Server),
    /// started as a process at the resolution address of app.config.
    /// </summary>
    public class CloudStubTests : IClassFixture<CloudStubTests.CloudStub>
    {
        /// <summary>
        /// Runs the stub with an empty data folder of its own for the tests of the class.
        /// </summary>
        public class CloudStub : IDisposable
        {
            private const string BaseAddress = "http://127.0.0.1:18427/";
            private readonly Process m_process;

            public readonly string DataFolder = Path.Combine(Path.GetTempPath(), "cloud-stub-" + Guid.NewGuid().ToString("N"));

            public CloudStub()
            {
                // The stub's output beside this one: <repo>/tests/<this>/bin/<configuration>/<framework>/.
                var output = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
                string repository = output.Parent.Parent.Parent.Parent.Parent.FullName;
                string exe = Path.Combine(repository, "stubs", "Belnotro.AppCloud.Server", "bin", output.Parent.Name, output.Name, "Belnotro.AppCloud.Server.exe");

                Directory.CreateDirectory(DataFolder);
                m_process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --base " + BaseAddress + " --data \"" + DataFolder + "\"")
                {
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                });

                // It prints its resolution endpoint once every service is open.
                Task<string> started = Task.Run(() =>
                {
                    string line;
                    while ((line = m_process.StandardOutput.ReadLine()) != null)
                    {
                        if (line.StartsWith("Host resolution endpoint: "))
                            return line;
                    }
                    return null;
                });
                if (!started.Wait(TimeSpan.FromSeconds(60)) || started.Result == null)
                {
                    string error = m_process.HasExited ? m_process.StandardError.ReadToEnd() : "no answer";
                    Dispose();
                    throw new InvalidOperationException("The cloud stub did not start: " + error);
                }
                // Its further output is read on, so it never blocks on a full pipe.
                Task.Run(() => m_process.StandardOutput.ReadToEnd());
                Task.Run(() => m_process.StandardError.ReadToEnd());

                Instance.GetUsernameCredentials = (out string username, out string password) =>
                {
                    username = "tester";
                    password = "secret";
                };
                Instance.BuildServiceManager();
            }

            public void Dispose()
            {
                if (!m_process.HasExited)
                    m_process.Kill();
                m_process.WaitForExit();
                m_process.Dispose();
                Directory.Delete(DataFolder, true);
            }
        }

        private readonly CloudStub m_stub;

        public CloudStubTests(CloudStub stub)
        {
            m_stub = stub;
        }

        [Fact]
        public void UploadedItemIsFoundBySearchAndDownloadedBackByteForByte()
        {
            var content = new byte[200000];
            new Random(18).NextBytes(content);

            // As TemplateItem.SendToCommunity shares a template: its information, then its file.
            IItemShareService share = Instance.ServiceManager.CreateItemShareService();
            var information = new Model
            {
                ItemGuid = Guid.NewGuid(),
                ItemType = ItemType.Model,
                Name = "Harbour tour",
                Status = 1,
                Description = "A walk along the quay",
                FileSize = content.Length,
                KeywordText = "lighthouse boats",
            };
            information = (Model)share.UploadItemInformation(information);
            share.UploadItem(new ItemStreamMessage(information.ItemGuid, new MemoryStream(content)));

            // As SearcherBelnotro searches for templates, one search after another.
            Func<string, Item> search = query => Assert.Single(new ItemSearchService().Search(new ItemSearchRequest
            {
                ItemType = ItemType.Template,
                Query = query,
                OrderBy = "Name",
                CountPerPage = 10,
                CurrentPageIndex = 0,
            }).Items);

            Assert.Equal(information.ItemGuid, search("quay").ItemGuid);
            Item item = search("LIGHTHOUSE");
            Assert.Equal(information.ItemGuid, item.ItemGuid);
            Assert.Equal(content.Length, item.FileSize);

            // As StoryFileManager.DownloadStory downloads an item.
            ItemStreamMessage download = Instance.ServiceManager.CreateItemShareService()
                .DowloadItem(new ItemMessage { Item = new Item { ItemGuid = item.ItemGuid } });
            var received = new MemoryStream();
            using (download.ItemStream)
                download.ItemStream.CopyTo(received);
            Assert.Equal(content, received.ToArray());
        }

        [Fact]
        public void ShareAfterTheStubHasClosedItsIdleConnectionsEnds()
        {
            // Startup's calls: the start-up log (one-way), then behind the login the reference data.
            new ApplicationStartupTrackerService().LogApplicationStartUp();
            Instance.BuildDataManager();
            var fetched = new CountdownEvent(3);
            Instance.DataManager.RegisterHandler<Category>(DataUpdateManager.SubscriptionType.Remote, data => { });
            Instance.DataManager.RegisterHandler<Category>(DataUpdateManager.SubscriptionType.Story, data => { });
            Instance.DataManager.RegisterHandler<Group>(DataUpdateManager.SubscriptionType.All, data => { });
            for (int type = 0; type < 3; type++)
                Instance.DataManager.GetUpdater((DataUpdateManager.SubscriptionType)type).RunWorkerCompleted += delegate { fetched.Signal(); };
            Instance.DataManager.TriggerUpdates();
            Assert.True(fetched.Wait(TimeSpan.FromSeconds(30)));

            // A share at once, then two after the stub has closed the idle connections (Mono's
            // HttpListener closes a kept-alive connection after 15 idle seconds).
            ShareOnWeb("Story 0");
            for (int share = 1; share <= 2; share++)
            {
                Thread.Sleep(TimeSpan.FromSeconds(20));
                ShareOnWeb("Story " + share);
            }
        }

        /// <summary>
        /// Shares as CommunityPublishForm.ShareOnWeb does, on a thread that waits as the main window's
        /// does: its WindowsFormsSynchronizationContext runs nothing while a call blocks the thread.
        /// </summary>
        private static void ShareOnWeb(string name)
        {
            Exception error = null;
            var window = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                try
                {
                    IItemShareService share = Instance.ServiceManager.CreateItemShareService();
                    var story = (Story)share.UploadItemInformation(new Story { Name = name, ItemType = ItemType.Story, Status = 1, FileSize = 1000 });
                    share.UploadItem(new ItemStreamMessage(story.ItemGuid, new MemoryStream(new byte[1000])));
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            }) { IsBackground = true };
            window.SetApartmentState(ApartmentState.STA);
            window.Start();

            Assert.True(window.Join(TimeSpan.FromSeconds(20)), name + " was not shared within 20 s");
            Assert.Null(error);
        }

        [Fact]
        public void GetLicenseIsRefused()
        {
            var request = new LicenseRequest(new ClientMachineInformation { MachineId = Guid.NewGuid() });

            FaultException refusal = Assert.ThrowsAny<FaultException>(() => new LicensingService().GetLicense(request));

            Assert.Equal("FailedAuthentication", refusal.Code.Name);
        }

        [Fact]
        public void RecordedFaultArrivesInTheStubsFaultsFolder()
        {
            // What FaultTracking.LogException hands the service set at start (BelnotroMain); the
            // system information it adds first comes from WMI, which Mono lacks.
            string marker = "Fault " + Guid.NewGuid().ToString("N");
            var fault = new Fault(new InvalidOperationException(marker));

            ((Belnotro.IFaultTrackingService)new FaultTrackingService()).RecordFault(fault);

            string faults = Path.Combine(m_stub.DataFolder, "received", "faults");
            string file = Assert.Single(Directory.GetFiles(faults));
            string recorded = File.ReadAllText(file);
            Assert.Contains("ErrorId=\"" + fault.ErrorId + "\"", recorded);
            Assert.Contains("Message=\"" + marker + "\"", recorded);
        }
    }
}
