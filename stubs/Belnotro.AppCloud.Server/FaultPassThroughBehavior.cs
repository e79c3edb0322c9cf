// Stands in for the vendor's cloud service: lets its hosts send a plain FaultException with its
// own code and reason (the licence server's FailedAuthentication), which Mono's dispatcher
// would otherwise turn into an InternalServiceFault.
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Belnotro.AppCloud.Server
{
    internal class FaultPassThroughBehavior : IServiceBehavior, IErrorHandler
    {
        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcherBase dispatcher in serviceHostBase.ChannelDispatchers)
            {
                ((ChannelDispatcher)dispatcher).ErrorHandlers.Add(this);
            }
        }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            var faultException = error as FaultException;
            if (faultException != null && !faultException.GetType().IsGenericType)
            {
                fault = Message.CreateMessage(version, faultException.CreateMessageFault(), faultException.Action);
            }
        }

        public bool HandleError(Exception error)
        {
            return false;
        }

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }
    }
}
