namespace Belnotro.AppCloud.Services {
    using System.CodeDom.Compiler;
    using System.ServiceModel;
    
    
    [GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ApplicationStartupTrackerServiceClient : System.ServiceModel.ClientBase<IApplicationStartupTrackerService>, IApplicationStartupTrackerService {
        
        private BeginOperationDelegate onBeginLogApplicationStartupDelegate;
        
        private EndOperationDelegate onEndLogApplicationStartupDelegate;
        
        private System.Threading.SendOrPostCallback onLogApplicationStartupCompletedDelegate;
        
        public ApplicationStartupTrackerServiceClient() {
        }
        
        public ApplicationStartupTrackerServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ApplicationStartupTrackerServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ApplicationStartupTrackerServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ApplicationStartupTrackerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> LogApplicationStartupCompleted;
        
        public void LogApplicationStartup() {
            base.Channel.LogApplicationStartup();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLogApplicationStartup(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLogApplicationStartup(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndLogApplicationStartup(System.IAsyncResult result) {
            base.Channel.EndLogApplicationStartup(result);
        }
        
        private System.IAsyncResult OnBeginLogApplicationStartup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginLogApplicationStartup(callback, asyncState);
        }
        
        private object[] OnEndLogApplicationStartup(System.IAsyncResult result) {
            this.EndLogApplicationStartup(result);
            return null;
        }
        
        private void OnLogApplicationStartupCompleted(object state) {
            if ((this.LogApplicationStartupCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.LogApplicationStartupCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LogApplicationStartupAsync() {
            this.LogApplicationStartupAsync(null);
        }
        
        public void LogApplicationStartupAsync(object userState) {
            if ((this.onBeginLogApplicationStartupDelegate == null)) {
                this.onBeginLogApplicationStartupDelegate = new BeginOperationDelegate(this.OnBeginLogApplicationStartup);
            }
            if ((this.onEndLogApplicationStartupDelegate == null)) {
                this.onEndLogApplicationStartupDelegate = new EndOperationDelegate(this.OnEndLogApplicationStartup);
            }
            if ((this.onLogApplicationStartupCompletedDelegate == null)) {
                this.onLogApplicationStartupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLogApplicationStartupCompleted);
            }
            base.InvokeAsync(this.onBeginLogApplicationStartupDelegate, null, this.onEndLogApplicationStartupDelegate, this.onLogApplicationStartupCompletedDelegate, userState);
        }
    }
}
