namespace Belnotro.AppCloud.ClientStatistics {
    // The client of IClientStatisticsService, written like the generated clients of the other
    // services. ServiceManager (027) builds it with the (binding, address) constructor;
    // ClientStatisticsService calls LogStatistics.
    public class ClientStatisticsServiceClient : System.ServiceModel.ClientBase<IClientStatisticsService>, IClientStatisticsService {
        /// <summary>
        /// ClientBase reads the endpoint for IClientStatisticsService from the application
        /// configuration, and throws if none is configured.
        /// </summary>
        public ClientStatisticsServiceClient() {
        }
        
        /// <summary>
        /// This constructor needs no configuration entry, because the caller supplies the binding
        /// and the address.
        /// </summary>
        public ClientStatisticsServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public ClientStatisticsResponse LogStatistics(ClientStatisticsRequest request) {
            return base.Channel.LogStatistics(request);
        }
        
        /// <summary>
        /// Pass the IAsyncResult from BeginLogStatistics to EndLogStatistics to get the response,
        /// or to rethrow the call's failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLogStatistics(ClientStatisticsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLogStatistics(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ClientStatisticsResponse EndLogStatistics(System.IAsyncResult result) {
            return base.Channel.EndLogStatistics(result);
        }
    }
}
