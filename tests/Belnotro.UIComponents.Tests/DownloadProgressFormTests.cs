using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Belnotro.UIComponents.Dialogs;
using Xunit;

namespace Belnotro.UIComponents.Tests
{
    public class DownloadProgressFormTests
    {
        [Fact]
        public void FailedDownload_ClosesAsCanceled()
        {
            // A port nothing listens on, so the download fails.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            // Stopping the listener frees the port the system picked, so connecting to it is
            // refused.
            probe.Stop();

            string saveTo = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            DownloadProgressForm form = new DownloadProgressForm("http://127.0.0.1:" + port + "/photo.png", saveTo, "photo.png", "Downloading");
            // Canceled is read right after ShowDownload, so the form has closed by the time it
            // returns.
            form.ShowDownload();

            Assert.True(form.Canceled);
            File.Delete(saveTo);
        }
    }
}
