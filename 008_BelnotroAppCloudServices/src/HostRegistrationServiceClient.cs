namespace Belnotro.AppCloud.Services {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class RegisterHostCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        public RegisterHostCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Guid Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Guid)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class HostRegistrationServiceClient : System.ServiceModel.ClientBase<IHostRegistrationService>, IHostRegistrationService {
        
        private System.ServiceModel.ClientBase<IHostRegistrationService>.BeginOperationDelegate onBeginRefreshHostDelegate;
        
        private System.ServiceModel.ClientBase<IHostRegistrationService>.EndOperationDelegate onEndRefreshHostDelegate;
        
        private System.Threading.SendOrPostCallback onRefreshHostCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IHostRegistrationService>.BeginOperationDelegate onBeginRegisterHostDelegate;
        
        private System.ServiceModel.ClientBase<IHostRegistrationService>.EndOperationDelegate onEndRegisterHostDelegate;
        
        private System.Threading.SendOrPostCallback onRegisterHostCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IHostRegistrationService>.BeginOperationDelegate onBeginUnregisterHostDelegate;
        
        private System.ServiceModel.ClientBase<IHostRegistrationService>.EndOperationDelegate onEndUnregisterHostDelegate;
        
        private System.Threading.SendOrPostCallback onUnregisterHostCompletedDelegate;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RefreshHostCompleted;
        
        public event System.EventHandler<RegisterHostCompletedEventArgs> RegisterHostCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> UnregisterHostCompleted;

        public HostRegistrationServiceClient() {
        }
        
        public HostRegistrationServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public HostRegistrationServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public HostRegistrationServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public HostRegistrationServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public void RefreshHost(System.Guid hostRegistrationGuid) {
            base.Channel.RefreshHost(hostRegistrationGuid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRefreshHost(System.Guid hostRegistrationGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRefreshHost(hostRegistrationGuid, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRefreshHost(System.IAsyncResult result) {
            base.Channel.EndRefreshHost(result);
        }
        
        private System.IAsyncResult OnBeginRefreshHost(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid hostRegistrationGuid = ((System.Guid)(inValues[0]));
            return this.BeginRefreshHost(hostRegistrationGuid, callback, asyncState);
        }
        
        private object[] OnEndRefreshHost(System.IAsyncResult result) {
            this.EndRefreshHost(result);
            return null;
        }
        
        private void OnRefreshHostCompleted(object state) {
            if ((this.RefreshHostCompleted != null)) {
                System.ServiceModel.ClientBase<IHostRegistrationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IHostRegistrationService>.InvokeAsyncCompletedEventArgs)(state));
                this.RefreshHostCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RefreshHostAsync(System.Guid hostRegistrationGuid) {
            this.RefreshHostAsync(hostRegistrationGuid, null);
        }
        
        public void RefreshHostAsync(System.Guid hostRegistrationGuid, object userState) {
            if ((this.onBeginRefreshHostDelegate == null)) {
                this.onBeginRefreshHostDelegate = new System.ServiceModel.ClientBase<IHostRegistrationService>.BeginOperationDelegate(this.OnBeginRefreshHost);
            }
            if ((this.onEndRefreshHostDelegate == null)) {
                this.onEndRefreshHostDelegate = new System.ServiceModel.ClientBase<IHostRegistrationService>.EndOperationDelegate(this.OnEndRefreshHost);
            }
            if ((this.onRefreshHostCompletedDelegate == null)) {
                this.onRefreshHostCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRefreshHostCompleted);
            }
            base.InvokeAsync(this.onBeginRefreshHostDelegate, new object[] {
                        hostRegistrationGuid}, this.onEndRefreshHostDelegate, this.onRefreshHostCompletedDelegate, userState);
        }
        
        public System.Guid RegisterHost(HostRegistration host) {
            return base.Channel.RegisterHost(host);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRegisterHost(HostRegistration host, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegisterHost(host, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Guid EndRegisterHost(System.IAsyncResult result) {
            return base.Channel.EndRegisterHost(result);
        }
        
        private System.IAsyncResult OnBeginRegisterHost(object[] inValues, System.AsyncCallback callback, object asyncState) {
            HostRegistration host = ((HostRegistration)(inValues[0]));
            return this.BeginRegisterHost(host, callback, asyncState);
        }
        
        private object[] OnEndRegisterHost(System.IAsyncResult result) {
            System.Guid retVal = this.EndRegisterHost(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRegisterHostCompleted(object state) {
            if ((this.RegisterHostCompleted != null)) {
                System.ServiceModel.ClientBase<IHostRegistrationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IHostRegistrationService>.InvokeAsyncCompletedEventArgs)(state));
                this.RegisterHostCompleted(this, new RegisterHostCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RegisterHostAsync(HostRegistration host) {
            this.RegisterHostAsync(host, null);
        }
        
        public void RegisterHostAsync(HostRegistration host, object userState) {
            if ((this.onBeginRegisterHostDelegate == null)) {
                this.onBeginRegisterHostDelegate = new System.ServiceModel.ClientBase<IHostRegistrationService>.BeginOperationDelegate(this.OnBeginRegisterHost);
            }
            if ((this.onEndRegisterHostDelegate == null)) {
                this.onEndRegisterHostDelegate = new System.ServiceModel.ClientBase<IHostRegistrationService>.EndOperationDelegate(this.OnEndRegisterHost);
            }
            if ((this.onRegisterHostCompletedDelegate == null)) {
                this.onRegisterHostCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterHostCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterHostDelegate, new object[] {
                        host}, this.onEndRegisterHostDelegate, this.onRegisterHostCompletedDelegate, userState);
        }
        
        public void UnregisterHost(System.Guid hostRegistrationGuid) {
            base.Channel.UnregisterHost(hostRegistrationGuid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUnregisterHost(System.Guid hostRegistrationGuid, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUnregisterHost(hostRegistrationGuid, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndUnregisterHost(System.IAsyncResult result) {
            base.Channel.EndUnregisterHost(result);
        }
        
        private System.IAsyncResult OnBeginUnregisterHost(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid hostRegistrationGuid = ((System.Guid)(inValues[0]));
            return this.BeginUnregisterHost(hostRegistrationGuid, callback, asyncState);
        }
        
        private object[] OnEndUnregisterHost(System.IAsyncResult result) {
            this.EndUnregisterHost(result);
            return null;
        }
        
        private void OnUnregisterHostCompleted(object state) {
            if ((this.UnregisterHostCompleted != null)) {
                System.ServiceModel.ClientBase<IHostRegistrationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IHostRegistrationService>.InvokeAsyncCompletedEventArgs)(state));
                this.UnregisterHostCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UnregisterHostAsync(System.Guid hostRegistrationGuid) {
            this.UnregisterHostAsync(hostRegistrationGuid, null);
        }
        
        public void UnregisterHostAsync(System.Guid hostRegistrationGuid, object userState) {
            if ((this.onBeginUnregisterHostDelegate == null)) {
                this.onBeginUnregisterHostDelegate = new System.ServiceModel.ClientBase<IHostRegistrationService>.BeginOperationDelegate(this.OnBeginUnregisterHost);
            }
            if ((this.onEndUnregisterHostDelegate == null)) {
                this.onEndUnregisterHostDelegate = new System.ServiceModel.ClientBase<IHostRegistrationService>.EndOperationDelegate(this.OnEndUnregisterHost);
            }
            if ((this.onUnregisterHostCompletedDelegate == null)) {
                this.onUnregisterHostCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUnregisterHostCompleted);
            }
            base.InvokeAsync(this.onBeginUnregisterHostDelegate, new object[] {
                        hostRegistrationGuid}, this.onEndUnregisterHostDelegate, this.onUnregisterHostCompletedDelegate, userState);
        }
    }
}
