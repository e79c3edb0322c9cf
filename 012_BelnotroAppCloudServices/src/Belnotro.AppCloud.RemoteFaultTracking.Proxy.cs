namespace Belnotro.AppCloud.Services {
    using System.ServiceModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class RecordExceptionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public RecordExceptionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public Belnotro.AppCloud.RemoteFaultTracking.RecordExceptionResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Belnotro.AppCloud.RemoteFaultTracking.RecordExceptionResponse)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class RemoteFaultTrackingServiceClient : System.ServiceModel.ClientBase<IRemoteFaultTrackingService>, IRemoteFaultTrackingService {
        
        private System.ServiceModel.ClientBase<IRemoteFaultTrackingService>.BeginOperationDelegate onBeginRecordExceptionDelegate;
        
        private System.ServiceModel.ClientBase<IRemoteFaultTrackingService>.EndOperationDelegate onEndRecordExceptionDelegate;
        
        private System.Threading.SendOrPostCallback onRecordExceptionCompletedDelegate;
        
        public RemoteFaultTrackingServiceClient() {
        }
        
        public RemoteFaultTrackingServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public RemoteFaultTrackingServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RemoteFaultTrackingServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RemoteFaultTrackingServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<RecordExceptionCompletedEventArgs> RecordExceptionCompleted;
        
        public Belnotro.AppCloud.RemoteFaultTracking.RecordExceptionResponse RecordException(Belnotro.AppCloud.RemoteFaultTracking.RecordExceptionRequest request) {
            return base.Channel.RecordException(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRecordException(Belnotro.AppCloud.RemoteFaultTracking.RecordExceptionRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRecordException(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Belnotro.AppCloud.RemoteFaultTracking.RecordExceptionResponse EndRecordException(System.IAsyncResult result) {
            return base.Channel.EndRecordException(result);
        }
        
        private System.IAsyncResult OnBeginRecordException(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Belnotro.AppCloud.RemoteFaultTracking.RecordExceptionRequest request = ((Belnotro.AppCloud.RemoteFaultTracking.RecordExceptionRequest)(inValues[0]));
            return this.BeginRecordException(request, callback, asyncState);
        }
        
        private object[] OnEndRecordException(System.IAsyncResult result) {
            Belnotro.AppCloud.RemoteFaultTracking.RecordExceptionResponse retVal = this.EndRecordException(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRecordExceptionCompleted(object state) {
            if ((this.RecordExceptionCompleted != null)) {
                System.ServiceModel.ClientBase<IRemoteFaultTrackingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IRemoteFaultTrackingService>.InvokeAsyncCompletedEventArgs)(state));
                this.RecordExceptionCompleted(this, new RecordExceptionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RecordExceptionAsync(Belnotro.AppCloud.RemoteFaultTracking.RecordExceptionRequest request) {
            this.RecordExceptionAsync(request, null);
        }
        
        public void RecordExceptionAsync(Belnotro.AppCloud.RemoteFaultTracking.RecordExceptionRequest request, object userState) {
            if ((this.onBeginRecordExceptionDelegate == null)) {
                this.onBeginRecordExceptionDelegate = new System.ServiceModel.ClientBase<IRemoteFaultTrackingService>.BeginOperationDelegate(this.OnBeginRecordException);
            }
            if ((this.onEndRecordExceptionDelegate == null)) {
                this.onEndRecordExceptionDelegate = new System.ServiceModel.ClientBase<IRemoteFaultTrackingService>.EndOperationDelegate(this.OnEndRecordException);
            }
            if ((this.onRecordExceptionCompletedDelegate == null)) {
                this.onRecordExceptionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRecordExceptionCompleted);
            }
            base.InvokeAsync(this.onBeginRecordExceptionDelegate, new object[] {
                        request}, this.onEndRecordExceptionDelegate, this.onRecordExceptionCompletedDelegate, userState);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class RecordFaultCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public RecordFaultCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Xml.XmlElement Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlElement)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SearchFaultsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public SearchFaultsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public System.Collections.Generic.List<Belnotro.AppCloud.RemoteFaultTracking.RemoteException> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Belnotro.AppCloud.RemoteFaultTracking.RemoteException>)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class DiscoverSearchParametersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public DiscoverSearchParametersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public Belnotro.AppCloud.RemoteFaultTracking.FaultSearchParameters Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Belnotro.AppCloud.RemoteFaultTracking.FaultSearchParameters)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class FaultTrackingServiceClient : System.ServiceModel.ClientBase<IFaultTrackingService>, IFaultTrackingService {
        
        private System.ServiceModel.ClientBase<IFaultTrackingService>.BeginOperationDelegate onBeginRecordFaultDelegate;
        
        private System.ServiceModel.ClientBase<IFaultTrackingService>.EndOperationDelegate onEndRecordFaultDelegate;
        
        private System.Threading.SendOrPostCallback onRecordFaultCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IFaultTrackingService>.BeginOperationDelegate onBeginSearchFaultsDelegate;
        
        private System.ServiceModel.ClientBase<IFaultTrackingService>.EndOperationDelegate onEndSearchFaultsDelegate;
        
        private System.Threading.SendOrPostCallback onSearchFaultsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IFaultTrackingService>.BeginOperationDelegate onBeginDiscoverSearchParametersDelegate;
        
        private System.ServiceModel.ClientBase<IFaultTrackingService>.EndOperationDelegate onEndDiscoverSearchParametersDelegate;
        
        private System.Threading.SendOrPostCallback onDiscoverSearchParametersCompletedDelegate;
        
        public FaultTrackingServiceClient() {
        }
        
        public FaultTrackingServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public FaultTrackingServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public FaultTrackingServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public FaultTrackingServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<RecordFaultCompletedEventArgs> RecordFaultCompleted;
        
        public event System.EventHandler<SearchFaultsCompletedEventArgs> SearchFaultsCompleted;
        
        public event System.EventHandler<DiscoverSearchParametersCompletedEventArgs> DiscoverSearchParametersCompleted;
        
        public System.Xml.XmlElement RecordFault(System.Xml.XmlElement element) {
            return base.Channel.RecordFault(element);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRecordFault(System.Xml.XmlElement element, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRecordFault(element, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Xml.XmlElement EndRecordFault(System.IAsyncResult result) {
            return base.Channel.EndRecordFault(result);
        }
        
        private System.IAsyncResult OnBeginRecordFault(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Xml.XmlElement element = ((System.Xml.XmlElement)(inValues[0]));
            return this.BeginRecordFault(element, callback, asyncState);
        }
        
        private object[] OnEndRecordFault(System.IAsyncResult result) {
            System.Xml.XmlElement retVal = this.EndRecordFault(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRecordFaultCompleted(object state) {
            if ((this.RecordFaultCompleted != null)) {
                System.ServiceModel.ClientBase<IFaultTrackingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IFaultTrackingService>.InvokeAsyncCompletedEventArgs)(state));
                this.RecordFaultCompleted(this, new RecordFaultCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RecordFaultAsync(System.Xml.XmlElement element) {
            this.RecordFaultAsync(element, null);
        }
        
        public void RecordFaultAsync(System.Xml.XmlElement element, object userState) {
            if ((this.onBeginRecordFaultDelegate == null)) {
                this.onBeginRecordFaultDelegate = new System.ServiceModel.ClientBase<IFaultTrackingService>.BeginOperationDelegate(this.OnBeginRecordFault);
            }
            if ((this.onEndRecordFaultDelegate == null)) {
                this.onEndRecordFaultDelegate = new System.ServiceModel.ClientBase<IFaultTrackingService>.EndOperationDelegate(this.OnEndRecordFault);
            }
            if ((this.onRecordFaultCompletedDelegate == null)) {
                this.onRecordFaultCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRecordFaultCompleted);
            }
            base.InvokeAsync(this.onBeginRecordFaultDelegate, new object[] {
                        element}, this.onEndRecordFaultDelegate, this.onRecordFaultCompletedDelegate, userState);
        }
        
        public System.Collections.Generic.List<Belnotro.AppCloud.RemoteFaultTracking.RemoteException> SearchFaults(Belnotro.AppCloud.RemoteFaultTracking.FaultSearchParameters query) {
            return base.Channel.SearchFaults(query);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSearchFaults(Belnotro.AppCloud.RemoteFaultTracking.FaultSearchParameters query, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSearchFaults(query, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<Belnotro.AppCloud.RemoteFaultTracking.RemoteException> EndSearchFaults(System.IAsyncResult result) {
            return base.Channel.EndSearchFaults(result);
        }
        
        private System.IAsyncResult OnBeginSearchFaults(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Belnotro.AppCloud.RemoteFaultTracking.FaultSearchParameters query = ((Belnotro.AppCloud.RemoteFaultTracking.FaultSearchParameters)(inValues[0]));
            return this.BeginSearchFaults(query, callback, asyncState);
        }
        
        private object[] OnEndSearchFaults(System.IAsyncResult result) {
            System.Collections.Generic.List<Belnotro.AppCloud.RemoteFaultTracking.RemoteException> retVal = this.EndSearchFaults(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSearchFaultsCompleted(object state) {
            if ((this.SearchFaultsCompleted != null)) {
                System.ServiceModel.ClientBase<IFaultTrackingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IFaultTrackingService>.InvokeAsyncCompletedEventArgs)(state));
                this.SearchFaultsCompleted(this, new SearchFaultsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SearchFaultsAsync(Belnotro.AppCloud.RemoteFaultTracking.FaultSearchParameters query) {
            this.SearchFaultsAsync(query, null);
        }
        
        public void SearchFaultsAsync(Belnotro.AppCloud.RemoteFaultTracking.FaultSearchParameters query, object userState) {
            if ((this.onBeginSearchFaultsDelegate == null)) {
                this.onBeginSearchFaultsDelegate = new System.ServiceModel.ClientBase<IFaultTrackingService>.BeginOperationDelegate(this.OnBeginSearchFaults);
            }
            if ((this.onEndSearchFaultsDelegate == null)) {
                this.onEndSearchFaultsDelegate = new System.ServiceModel.ClientBase<IFaultTrackingService>.EndOperationDelegate(this.OnEndSearchFaults);
            }
            if ((this.onSearchFaultsCompletedDelegate == null)) {
                this.onSearchFaultsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSearchFaultsCompleted);
            }
            base.InvokeAsync(this.onBeginSearchFaultsDelegate, new object[] {
                        query}, this.onEndSearchFaultsDelegate, this.onSearchFaultsCompletedDelegate, userState);
        }
        
        public Belnotro.AppCloud.RemoteFaultTracking.FaultSearchParameters DiscoverSearchParameters() {
            return base.Channel.DiscoverSearchParameters();
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDiscoverSearchParameters(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDiscoverSearchParameters(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Belnotro.AppCloud.RemoteFaultTracking.FaultSearchParameters EndDiscoverSearchParameters(System.IAsyncResult result) {
            return base.Channel.EndDiscoverSearchParameters(result);
        }
        
        private System.IAsyncResult OnBeginDiscoverSearchParameters(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginDiscoverSearchParameters(callback, asyncState);
        }
        
        private object[] OnEndDiscoverSearchParameters(System.IAsyncResult result) {
            Belnotro.AppCloud.RemoteFaultTracking.FaultSearchParameters retVal = this.EndDiscoverSearchParameters(result);
            return new object[] {
                    retVal};
        }
        
        private void OnDiscoverSearchParametersCompleted(object state) {
            if ((this.DiscoverSearchParametersCompleted != null)) {
                System.ServiceModel.ClientBase<IFaultTrackingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IFaultTrackingService>.InvokeAsyncCompletedEventArgs)(state));
                this.DiscoverSearchParametersCompleted(this, new DiscoverSearchParametersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DiscoverSearchParametersAsync() {
            this.DiscoverSearchParametersAsync(null);
        }
        
        public void DiscoverSearchParametersAsync(object userState) {
            if ((this.onBeginDiscoverSearchParametersDelegate == null)) {
                this.onBeginDiscoverSearchParametersDelegate = new System.ServiceModel.ClientBase<IFaultTrackingService>.BeginOperationDelegate(this.OnBeginDiscoverSearchParameters);
            }
            if ((this.onEndDiscoverSearchParametersDelegate == null)) {
                this.onEndDiscoverSearchParametersDelegate = new System.ServiceModel.ClientBase<IFaultTrackingService>.EndOperationDelegate(this.OnEndDiscoverSearchParameters);
            }
            if ((this.onDiscoverSearchParametersCompletedDelegate == null)) {
                this.onDiscoverSearchParametersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDiscoverSearchParametersCompleted);
            }
            base.InvokeAsync(this.onBeginDiscoverSearchParametersDelegate, null, this.onEndDiscoverSearchParametersDelegate, this.onDiscoverSearchParametersCompletedDelegate, userState);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:faulttracking.example/2008/06/30/web/services", ConfigurationName="Belnotro.AppCloud.Services.IFaultTrackingService")]
    public interface IFaultTrackingService {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:faulttracking.example/2008/06/30/web/services/IFaultTrackingService/RecordFault", ReplyAction="urn:faulttracking.example/2008/06/30/web/services/IFaultTrackingService/RecordFaultResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.RemoteFaultTracking.ExceptionNotRecordedFault), Action="urn:faulttracking.example/2008/06/30/web/services/IFaultTrackingService/RecordFaultExceptionNotReco" +
            "rdedFaultFault", Name="ExceptionNotRecordedFault", Namespace="urn:faulttracking.example/2008/06/23/web/services/")]
        System.Xml.XmlElement RecordFault(System.Xml.XmlElement element);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:faulttracking.example/2008/06/30/web/services/IFaultTrackingService/RecordFault", ReplyAction="urn:faulttracking.example/2008/06/30/web/services/IFaultTrackingService/RecordFaultResponse")]
        System.IAsyncResult BeginRecordFault(System.Xml.XmlElement element, System.AsyncCallback callback, object asyncState);
        
        System.Xml.XmlElement EndRecordFault(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:faulttracking.example/2008/06/30/web/services/IFaultTrackingService/SearchFaults", ReplyAction="urn:faulttracking.example/2008/06/30/web/services/IFaultTrackingService/SearchFaultsResponse" +
            "")]
        System.Collections.Generic.List<Belnotro.AppCloud.RemoteFaultTracking.RemoteException> SearchFaults(Belnotro.AppCloud.RemoteFaultTracking.FaultSearchParameters query);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:faulttracking.example/2008/06/30/web/services/IFaultTrackingService/SearchFaults", ReplyAction="urn:faulttracking.example/2008/06/30/web/services/IFaultTrackingService/SearchFaultsResponse" +
            "")]
        System.IAsyncResult BeginSearchFaults(Belnotro.AppCloud.RemoteFaultTracking.FaultSearchParameters query, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Belnotro.AppCloud.RemoteFaultTracking.RemoteException> EndSearchFaults(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:faulttracking.example/2008/06/30/web/services/IFaultTrackingService/DiscoverSearchPara" +
            "meters", ReplyAction="urn:faulttracking.example/2008/06/30/web/services/IFaultTrackingService/DiscoverSearchPara" +
            "metersResponse")]
        Belnotro.AppCloud.RemoteFaultTracking.FaultSearchParameters DiscoverSearchParameters();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:faulttracking.example/2008/06/30/web/services/IFaultTrackingService/DiscoverSearchPara" +
            "meters", ReplyAction="urn:faulttracking.example/2008/06/30/web/services/IFaultTrackingService/DiscoverSearchPara" +
            "metersResponse")]
        System.IAsyncResult BeginDiscoverSearchParameters(System.AsyncCallback callback, object asyncState);
        
        Belnotro.AppCloud.RemoteFaultTracking.FaultSearchParameters EndDiscoverSearchParameters(System.IAsyncResult result);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:faulttracking.example/2008/06/23/web/services", ConfigurationName="Belnotro.AppCloud.Services.IRemoteFaultTrackingService")]
    public interface IRemoteFaultTrackingService {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:faulttracking.example/2008/06/23/web/services/IRemoteFaultTrackingService/RecordEx" +
            "ception", ReplyAction="urn:faulttracking.example/2008/06/23/web/services/IRemoteFaultTrackingService/RecordEx" +
            "ceptionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.RemoteFaultTracking.ExceptionNotRecordedFault), Action="urn:faulttracking.example/2008/06/23/web/services/IRemoteFaultTrackingService/RecordEx" +
            "ceptionExceptionNotRecordedFaultFault", Name="ExceptionNotRecordedFault", Namespace="urn:faulttracking.example/2008/06/23/web/services/")]
        Belnotro.AppCloud.RemoteFaultTracking.RecordExceptionResponse RecordException(Belnotro.AppCloud.RemoteFaultTracking.RecordExceptionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:faulttracking.example/2008/06/23/web/services/IRemoteFaultTrackingService/RecordEx" +
            "ception", ReplyAction="urn:faulttracking.example/2008/06/23/web/services/IRemoteFaultTrackingService/RecordEx" +
            "ceptionResponse")]
        System.IAsyncResult BeginRecordException(Belnotro.AppCloud.RemoteFaultTracking.RecordExceptionRequest request, System.AsyncCallback callback, object asyncState);
        
        Belnotro.AppCloud.RemoteFaultTracking.RecordExceptionResponse EndRecordException(System.IAsyncResult result);
    }
}
