namespace Belnotro.AppCloud.Services {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetContractEndpointsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        public GetContractEndpointsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.Generic.List<EndpointRegistration> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<EndpointRegistration>)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class HostResolutionServiceClient : System.ServiceModel.ClientBase<IHostResolutionService>, IHostResolutionService {
        
        private System.ServiceModel.ClientBase<IHostResolutionService>.BeginOperationDelegate onBeginGetContractEndpointsDelegate;
        
        private System.ServiceModel.ClientBase<IHostResolutionService>.EndOperationDelegate onEndGetContractEndpointsDelegate;
        
        private System.Threading.SendOrPostCallback onGetContractEndpointsCompletedDelegate;
        
        public event System.EventHandler<GetContractEndpointsCompletedEventArgs> GetContractEndpointsCompleted;

        public HostResolutionServiceClient() {
        }

        public HostResolutionServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public HostResolutionServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public HostResolutionServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public HostResolutionServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public System.Collections.Generic.List<EndpointRegistration> GetContractEndpoints(string contractName, string contractNamespace) {
            return base.Channel.GetContractEndpoints(contractName, contractNamespace);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetContractEndpoints(string contractName, string contractNamespace, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetContractEndpoints(contractName, contractNamespace, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<EndpointRegistration> EndGetContractEndpoints(System.IAsyncResult result) {
            return base.Channel.EndGetContractEndpoints(result);
        }
        
        private System.IAsyncResult OnBeginGetContractEndpoints(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string contractName = ((string)(inValues[0]));
            string contractNamespace = ((string)(inValues[1]));
            return this.BeginGetContractEndpoints(contractName, contractNamespace, callback, asyncState);
        }
        
        private object[] OnEndGetContractEndpoints(System.IAsyncResult result) {
            System.Collections.Generic.List<EndpointRegistration> retVal = this.EndGetContractEndpoints(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetContractEndpointsCompleted(object state) {
            if ((this.GetContractEndpointsCompleted != null)) {
                System.ServiceModel.ClientBase<IHostResolutionService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IHostResolutionService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetContractEndpointsCompleted(this, new GetContractEndpointsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetContractEndpointsAsync(string contractName, string contractNamespace) {
            this.GetContractEndpointsAsync(contractName, contractNamespace, null);
        }
        
        public void GetContractEndpointsAsync(string contractName, string contractNamespace, object userState) {
            if ((this.onBeginGetContractEndpointsDelegate == null)) {
                this.onBeginGetContractEndpointsDelegate = new System.ServiceModel.ClientBase<IHostResolutionService>.BeginOperationDelegate(this.OnBeginGetContractEndpoints);
            }
            if ((this.onEndGetContractEndpointsDelegate == null)) {
                this.onEndGetContractEndpointsDelegate = new System.ServiceModel.ClientBase<IHostResolutionService>.EndOperationDelegate(this.OnEndGetContractEndpoints);
            }
            if ((this.onGetContractEndpointsCompletedDelegate == null)) {
                this.onGetContractEndpointsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetContractEndpointsCompleted);
            }
            base.InvokeAsync(this.onBeginGetContractEndpointsDelegate, new object[] {
                        contractName,
                        contractNamespace}, this.onEndGetContractEndpointsDelegate, this.onGetContractEndpointsCompletedDelegate, userState);
        }
    }
}
