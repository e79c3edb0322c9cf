namespace Belnotro.AppCloud.Services {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetContractEndpointsCompletedEventArgs1 : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        public GetContractEndpointsCompletedEventArgs1(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    public class HostResolutionService2Client : System.ServiceModel.ClientBase<IHostResolutionService2>, IHostResolutionService2 {
        
        private System.ServiceModel.ClientBase<IHostResolutionService2>.BeginOperationDelegate onBeginGetContractEndpointsDelegate;
        
        private System.ServiceModel.ClientBase<IHostResolutionService2>.EndOperationDelegate onEndGetContractEndpointsDelegate;
        
        private System.Threading.SendOrPostCallback onGetContractEndpointsCompletedDelegate;
        
        public event System.EventHandler<GetContractEndpointsCompletedEventArgs1> GetContractEndpointsCompleted;

        public HostResolutionService2Client() {
        }
        
        public HostResolutionService2Client(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public HostResolutionService2Client(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public HostResolutionService2Client(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public HostResolutionService2Client(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public System.Collections.Generic.List<EndpointRegistration> GetContractEndpoints(string environment, string contractName, string contractNamespace) {
            return base.Channel.GetContractEndpoints(environment, contractName, contractNamespace);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetContractEndpoints(string environment, string contractName, string contractNamespace, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetContractEndpoints(environment, contractName, contractNamespace, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<EndpointRegistration> EndGetContractEndpoints(System.IAsyncResult result) {
            return base.Channel.EndGetContractEndpoints(result);
        }
        
        private System.IAsyncResult OnBeginGetContractEndpoints(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string environment = ((string)(inValues[0]));
            string contractName = ((string)(inValues[1]));
            string contractNamespace = ((string)(inValues[2]));
            return this.BeginGetContractEndpoints(environment, contractName, contractNamespace, callback, asyncState);
        }
        
        private object[] OnEndGetContractEndpoints(System.IAsyncResult result) {
            System.Collections.Generic.List<EndpointRegistration> retVal = this.EndGetContractEndpoints(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetContractEndpointsCompleted(object state) {
            if ((this.GetContractEndpointsCompleted != null)) {
                System.ServiceModel.ClientBase<IHostResolutionService2>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IHostResolutionService2>.InvokeAsyncCompletedEventArgs)(state));
                this.GetContractEndpointsCompleted(this, new GetContractEndpointsCompletedEventArgs1(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetContractEndpointsAsync(string environment, string contractName, string contractNamespace) {
            this.GetContractEndpointsAsync(environment, contractName, contractNamespace, null);
        }
        
        public void GetContractEndpointsAsync(string environment, string contractName, string contractNamespace, object userState) {
            if ((this.onBeginGetContractEndpointsDelegate == null)) {
                this.onBeginGetContractEndpointsDelegate = new System.ServiceModel.ClientBase<IHostResolutionService2>.BeginOperationDelegate(this.OnBeginGetContractEndpoints);
            }
            if ((this.onEndGetContractEndpointsDelegate == null)) {
                this.onEndGetContractEndpointsDelegate = new System.ServiceModel.ClientBase<IHostResolutionService2>.EndOperationDelegate(this.OnEndGetContractEndpoints);
            }
            if ((this.onGetContractEndpointsCompletedDelegate == null)) {
                this.onGetContractEndpointsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetContractEndpointsCompleted);
            }
            base.InvokeAsync(this.onBeginGetContractEndpointsDelegate, new object[] {
                        environment,
                        contractName,
                        contractNamespace}, this.onEndGetContractEndpointsDelegate, this.onGetContractEndpointsCompletedDelegate, userState);
        }
    }
}
