/*
 * Implements Belnotro.IFaultTrackingService by turning each Fault into XML and sending it to the
 * remote tracker. Server faults and ServiceNotFoundException are ignored. Other communication
 * errors blacklist the address and retry, and after depth 25 the method returns quietly, so none
 * of these errors reaches the caller.
 */
using System.ServiceModel;

using Belnotro.AppCloud;
using Belnotro.AppCloud.RemoteFaultTracking;
using Belnotro.ServiceModel;

namespace Belnotro.AppCloud.Services
{
    public class FaultTrackingService : Belnotro.IFaultTrackingService
    {
        private const int MaxRecursionDepth = 25;

        private void RecordFault(System.Xml.XmlElement request)
        {
            RecordFault(request, 0);
        }

        private void RecordFault(System.Xml.XmlElement request, int recursionDepth)
        {
            var serviceManager = Instance.ServiceManager;
            var m_proxy = serviceManager.CreateServiceInstance<FaultTrackingServiceClient, IFaultTrackingService>();

            // FaultException is a CommunicationException, so its empty catch has to come first;
            // otherwise faults would blacklist the address and trigger retries.
            try
            {
                m_proxy.RecordFault(request);
            }
            catch (System.ServiceModel.FaultException)
            {
            }
            catch (ServiceNotFoundException)
            {
            }
            catch (CommunicationException)
            {
                if (recursionDepth >= MaxRecursionDepth)
                {
                    return;
                }

                serviceManager.BlacklistAddress<FaultTrackingServiceClient, IFaultTrackingService>(m_proxy);
                RecordFault(request, ++recursionDepth);
            }
        }

        void Belnotro.IFaultTrackingService.RecordFault(Belnotro.Fault fault)
        {
            var doc = new System.Xml.XmlDocument();
            // Converts the XElement to a string and parses it again to get the XmlElement that the
            // generated client takes.
            doc.LoadXml(fault.ToXElement().ToString());
            RecordFault(doc.DocumentElement);
        }
    }
}
