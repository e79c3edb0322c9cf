// Stands in for the vendor's cloud service: its fault tracking (IFaultTrackingService), client
// statistics (IClientStatisticsService) and start-up tracking (IApplicationStartupTrackerService)
// services, which keep what they receive, a file per call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Text;
using System.Xml;
using Belnotro.AppCloud.ClientStatistics;
using Belnotro.AppCloud.RemoteFaultTracking;
using Belnotro.AppCloud.Services;

namespace Belnotro.AppCloud.Server
{
    /// <summary>
    /// Keeps each fault report (the program's &lt;error&gt; element) as it arrived, and answers with
    /// an element naming the file it was kept in.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    internal class FaultTrackingService : IFaultTrackingService
    {
        private readonly ReceivedCalls m_received;

        internal FaultTrackingService(ReceivedCalls received)
        {
            m_received = received;
        }

        public XmlElement RecordFault(XmlElement element)
        {
            string path = m_received.Save("faults", stream =>
            {
                using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) }))
                {
                    element.WriteTo(writer);
                }
            });

            var document = new XmlDocument();
            XmlElement answer = document.CreateElement("faultRecorded");
            answer.SetAttribute("file", Path.GetFileName(path));
            return answer;
        }

        IAsyncResult IFaultTrackingService.BeginRecordFault(XmlElement element, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        XmlElement IFaultTrackingService.EndRecordFault(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        List<RemoteException> IFaultTrackingService.SearchFaults(FaultSearchParameters query)
        {
            throw new NotSupportedException();
        }

        IAsyncResult IFaultTrackingService.BeginSearchFaults(FaultSearchParameters query, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        List<RemoteException> IFaultTrackingService.EndSearchFaults(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        FaultSearchParameters IFaultTrackingService.DiscoverSearchParameters()
        {
            throw new NotSupportedException();
        }

        IAsyncResult IFaultTrackingService.BeginDiscoverSearchParameters(AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        FaultSearchParameters IFaultTrackingService.EndDiscoverSearchParameters(IAsyncResult result)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Keeps each machine track log the program reports at exit, and answers with the log it kept.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    internal class ClientStatisticsService : IClientStatisticsService
    {
        private readonly ReceivedCalls m_received;

        internal ClientStatisticsService(ReceivedCalls received)
        {
            m_received = received;
        }

        public ClientStatisticsResponse LogStatistics(ClientStatisticsRequest request)
        {
            m_received.Save("statistics", stream =>
            {
                using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) }))
                {
                    new DataContractSerializer(typeof(MachineTrackLog)).WriteObject(writer, request.Request);
                }
            });
            return new ClientStatisticsResponse(null, request.Request);
        }

        IAsyncResult IClientStatisticsService.BeginLogStatistics(ClientStatisticsRequest request, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        ClientStatisticsResponse IClientStatisticsService.EndLogStatistics(IAsyncResult result)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Keeps one file, with the time of the call, per start of the program.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    internal class ApplicationStartupTrackerService : IApplicationStartupTrackerService
    {
        private readonly ReceivedCalls m_received;

        internal ApplicationStartupTrackerService(ReceivedCalls received)
        {
            m_received = received;
        }

        public void LogApplicationStartup()
        {
            m_received.Save("startups", stream =>
            {
                using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) }))
                {
                    writer.WriteStartElement("applicationStartup");
                    writer.WriteAttributeString("time", XmlConvert.ToString(DateTime.UtcNow, XmlDateTimeSerializationMode.Utc));
                    writer.WriteEndElement();
                }
            });
        }

        IAsyncResult IApplicationStartupTrackerService.BeginLogApplicationStartup(AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        void IApplicationStartupTrackerService.EndLogApplicationStartup(IAsyncResult result)
        {
            throw new NotSupportedException();
        }
    }
}
