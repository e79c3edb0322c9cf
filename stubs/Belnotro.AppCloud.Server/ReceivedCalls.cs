// Stands in for the vendor's cloud service: where its fault tracking, client statistics and
// start-up tracking services keep what they receive (a file per call).
using System;
using System.IO;
using System.Threading;

namespace Belnotro.AppCloud.Server
{
    /// <summary>
    /// Writes each received call as one XML file under received/&lt;service&gt;/, named by the UTC
    /// time of arrival and a running number.
    /// </summary>
    internal class ReceivedCalls
    {
        private readonly string m_folder;
        private int m_count;

        internal ReceivedCalls(string folder)
        {
            m_folder = folder;
        }

        internal string Save(string service, Action<Stream> write)
        {
            string folder = Path.Combine(m_folder, service);
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, string.Format("{0:yyyyMMdd-HHmmss-fff}-{1:D4}.xml", DateTime.UtcNow, Interlocked.Increment(ref m_count)));
            using (Stream stream = File.Create(path))
            {
                write(stream);
            }
            Console.WriteLine("Received " + service + ": " + path);
            return path;
        }
    }
}
