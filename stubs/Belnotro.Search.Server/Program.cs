// Stands in for the web search services Belnotro.Search calls, which cannot be had: the console
// program that serves a folder of media files on 127.0.0.1 (see SearchServer).
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using Mono.Unix;
using Mono.Unix.Native;

namespace Belnotro.Search.Server
{
    /// <summary>
    /// Usage: Belnotro.Search.Server.exe [--port 8750] [--media folder]. Runs until Enter,
    /// SIGINT/SIGTERM or kill.
    /// </summary>
    internal static class Program
    {
        private const int DefaultPort = 8750;

        private static int Main(string[] args)
        {
            string portSetting = ConfigurationManager.AppSettings["Port"];
            string mediaFolder = ConfigurationManager.AppSettings["MediaFolder"];

            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length)
                {
                    portSetting = args[++i];
                }
                else if (args[i] == "--media" && i + 1 < args.Length)
                {
                    mediaFolder = args[++i];
                }
                else
                {
                    Console.Error.WriteLine("Usage: Belnotro.Search.Server.exe [--port 8750] [--media folder]");
                    return 2;
                }
            }

            int port;
            if (!int.TryParse(portSetting, NumberStyles.Integer, CultureInfo.InvariantCulture, out port))
            {
                port = DefaultPort;
            }
            if (string.IsNullOrEmpty(mediaFolder))
            {
                mediaFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "media");
            }
            mediaFolder = Path.GetFullPath(mediaFolder);
            Directory.CreateDirectory(mediaFolder);

            using (SearchServer server = new SearchServer(mediaFolder, port))
            {
                server.Start();
                Console.WriteLine("Search server: " + server.BaseAddress);
                Console.WriteLine("Media folder: " + mediaFolder);
                Console.WriteLine("Press Enter to stop.");
                WaitForStop();
            }
            return 0;
        }

        /// <summary>
        /// Returns on Enter. When there is no console input, waits for SIGINT or SIGTERM instead.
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
