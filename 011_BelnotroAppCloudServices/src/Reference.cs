namespace Belnotro.AppCloud.Services {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class RegisterKeyCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public RegisterKeyCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Belnotro.AppCloud.Services.RegisterKeyResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Belnotro.AppCloud.Services.RegisterKeyResponse)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class LicensingRegistrationServiceClient : System.ServiceModel.ClientBase<Belnotro.AppCloud.Services.ILicensingRegistrationService>, Belnotro.AppCloud.Services.ILicensingRegistrationService {
        private System.ServiceModel.ClientBase<Belnotro.AppCloud.Services.ILicensingRegistrationService>.BeginOperationDelegate onBeginRegisterKeyDelegate;
        private System.ServiceModel.ClientBase<Belnotro.AppCloud.Services.ILicensingRegistrationService>.EndOperationDelegate onEndRegisterKeyDelegate;
        private System.Threading.SendOrPostCallback onRegisterKeyCompletedDelegate;
        public event System.EventHandler<RegisterKeyCompletedEventArgs> RegisterKeyCompleted;
        public LicensingRegistrationServiceClient() {
        }
        
        public LicensingRegistrationServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LicensingRegistrationServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LicensingRegistrationServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LicensingRegistrationServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Belnotro.AppCloud.Services.RegisterKeyResponse RegisterKey(Belnotro.AppCloud.Services.RegisterKeyRequest request) {
            return base.Channel.RegisterKey(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRegisterKey(Belnotro.AppCloud.Services.RegisterKeyRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegisterKey(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Belnotro.AppCloud.Services.RegisterKeyResponse EndRegisterKey(System.IAsyncResult result) {
            return base.Channel.EndRegisterKey(result);
        }
        
        private System.IAsyncResult OnBeginRegisterKey(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Belnotro.AppCloud.Services.RegisterKeyRequest request = ((Belnotro.AppCloud.Services.RegisterKeyRequest)(inValues[0]));
            return this.BeginRegisterKey(request, callback, asyncState);
        }
        
        private object[] OnEndRegisterKey(System.IAsyncResult result) {
            Belnotro.AppCloud.Services.RegisterKeyResponse retVal = this.EndRegisterKey(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRegisterKeyCompleted(object state) {
            if ((this.RegisterKeyCompleted != null)) {
                System.ServiceModel.ClientBase<Belnotro.AppCloud.Services.ILicensingRegistrationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Belnotro.AppCloud.Services.ILicensingRegistrationService>.InvokeAsyncCompletedEventArgs)(state));
                this.RegisterKeyCompleted(this, new RegisterKeyCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RegisterKeyAsync(Belnotro.AppCloud.Services.RegisterKeyRequest request) {
            this.RegisterKeyAsync(request, null);
        }
        
        public void RegisterKeyAsync(Belnotro.AppCloud.Services.RegisterKeyRequest request, object userState) {
            if ((this.onBeginRegisterKeyDelegate == null)) {
                this.onBeginRegisterKeyDelegate = new System.ServiceModel.ClientBase<Belnotro.AppCloud.Services.ILicensingRegistrationService>.BeginOperationDelegate(this.OnBeginRegisterKey);
            }
            if ((this.onEndRegisterKeyDelegate == null)) {
                this.onEndRegisterKeyDelegate = new System.ServiceModel.ClientBase<Belnotro.AppCloud.Services.ILicensingRegistrationService>.EndOperationDelegate(this.OnEndRegisterKey);
            }
            if ((this.onRegisterKeyCompletedDelegate == null)) {
                this.onRegisterKeyCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterKeyCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterKeyDelegate, new object[] {
                        request}, this.onEndRegisterKeyDelegate, this.onRegisterKeyCompletedDelegate, userState);
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class ValidateKeyCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public ValidateKeyCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Belnotro.AppCloud.Services.ValidateKeyResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Belnotro.AppCloud.Services.ValidateKeyResponse)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class LicensingValidationServiceClient : System.ServiceModel.ClientBase<Belnotro.AppCloud.Services.ILicensingValidationService>, Belnotro.AppCloud.Services.ILicensingValidationService {
        private System.ServiceModel.ClientBase<Belnotro.AppCloud.Services.ILicensingValidationService>.BeginOperationDelegate onBeginValidateKeyDelegate;
        private System.ServiceModel.ClientBase<Belnotro.AppCloud.Services.ILicensingValidationService>.EndOperationDelegate onEndValidateKeyDelegate;
        private System.Threading.SendOrPostCallback onValidateKeyCompletedDelegate;
        public event System.EventHandler<ValidateKeyCompletedEventArgs> ValidateKeyCompleted;
        public LicensingValidationServiceClient() {
        }
        
        public LicensingValidationServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LicensingValidationServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LicensingValidationServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LicensingValidationServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public Belnotro.AppCloud.Services.ValidateKeyResponse ValidateKey(Belnotro.AppCloud.Services.ValidateKeyRequest request) {
            return base.Channel.ValidateKey(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginValidateKey(Belnotro.AppCloud.Services.ValidateKeyRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginValidateKey(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Belnotro.AppCloud.Services.ValidateKeyResponse EndValidateKey(System.IAsyncResult result) {
            return base.Channel.EndValidateKey(result);
        }
        
        private System.IAsyncResult OnBeginValidateKey(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Belnotro.AppCloud.Services.ValidateKeyRequest request = ((Belnotro.AppCloud.Services.ValidateKeyRequest)(inValues[0]));
            return this.BeginValidateKey(request, callback, asyncState);
        }
        
        private object[] OnEndValidateKey(System.IAsyncResult result) {
            Belnotro.AppCloud.Services.ValidateKeyResponse retVal = this.EndValidateKey(result);
            return new object[] {
                    retVal};
        }
        
        private void OnValidateKeyCompleted(object state) {
            if ((this.ValidateKeyCompleted != null)) {
                System.ServiceModel.ClientBase<Belnotro.AppCloud.Services.ILicensingValidationService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Belnotro.AppCloud.Services.ILicensingValidationService>.InvokeAsyncCompletedEventArgs)(state));
                this.ValidateKeyCompleted(this, new ValidateKeyCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ValidateKeyAsync(Belnotro.AppCloud.Services.ValidateKeyRequest request) {
            this.ValidateKeyAsync(request, null);
        }
        
        public void ValidateKeyAsync(Belnotro.AppCloud.Services.ValidateKeyRequest request, object userState) {
            if ((this.onBeginValidateKeyDelegate == null)) {
                this.onBeginValidateKeyDelegate = new System.ServiceModel.ClientBase<Belnotro.AppCloud.Services.ILicensingValidationService>.BeginOperationDelegate(this.OnBeginValidateKey);
            }
            if ((this.onEndValidateKeyDelegate == null)) {
                this.onEndValidateKeyDelegate = new System.ServiceModel.ClientBase<Belnotro.AppCloud.Services.ILicensingValidationService>.EndOperationDelegate(this.OnEndValidateKey);
            }
            if ((this.onValidateKeyCompletedDelegate == null)) {
                this.onValidateKeyCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnValidateKeyCompleted);
            }
            base.InvokeAsync(this.onBeginValidateKeyDelegate, new object[] {
                        request}, this.onEndValidateKeyDelegate, this.onValidateKeyCompletedDelegate, userState);
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class GetLicenseCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetLicenseCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Belnotro.AppCloud.Services.LicenseResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Belnotro.AppCloud.Services.LicenseResponse)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public partial class LicenseRetrievalServiceClient : System.ServiceModel.ClientBase<Belnotro.AppCloud.Services.ILicenseRetrievalService>, Belnotro.AppCloud.Services.ILicenseRetrievalService {
        private System.ServiceModel.ClientBase<Belnotro.AppCloud.Services.ILicenseRetrievalService>.BeginOperationDelegate onBeginGetLicenseDelegate;
        private System.ServiceModel.ClientBase<Belnotro.AppCloud.Services.ILicenseRetrievalService>.EndOperationDelegate onEndGetLicenseDelegate;
        private System.Threading.SendOrPostCallback onGetLicenseCompletedDelegate;
        public event System.EventHandler<GetLicenseCompletedEventArgs> GetLicenseCompleted;
        public LicenseRetrievalServiceClient() {
        }
        
        public LicenseRetrievalServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LicenseRetrievalServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LicenseRetrievalServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LicenseRetrievalServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Belnotro.AppCloud.Services.LicenseResponse GetLicense(Belnotro.AppCloud.Services.LicenseRequest request) {
            return base.Channel.GetLicense(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetLicense(Belnotro.AppCloud.Services.LicenseRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetLicense(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Belnotro.AppCloud.Services.LicenseResponse EndGetLicense(System.IAsyncResult result) {
            return base.Channel.EndGetLicense(result);
        }
        
        private System.IAsyncResult OnBeginGetLicense(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Belnotro.AppCloud.Services.LicenseRequest request = ((Belnotro.AppCloud.Services.LicenseRequest)(inValues[0]));
            return this.BeginGetLicense(request, callback, asyncState);
        }
        
        private object[] OnEndGetLicense(System.IAsyncResult result) {
            Belnotro.AppCloud.Services.LicenseResponse retVal = this.EndGetLicense(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetLicenseCompleted(object state) {
            if ((this.GetLicenseCompleted != null)) {
                System.ServiceModel.ClientBase<Belnotro.AppCloud.Services.ILicenseRetrievalService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Belnotro.AppCloud.Services.ILicenseRetrievalService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetLicenseCompleted(this, new GetLicenseCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetLicenseAsync(Belnotro.AppCloud.Services.LicenseRequest request) {
            this.GetLicenseAsync(request, null);
        }
        
        public void GetLicenseAsync(Belnotro.AppCloud.Services.LicenseRequest request, object userState) {
            if ((this.onBeginGetLicenseDelegate == null)) {
                this.onBeginGetLicenseDelegate = new System.ServiceModel.ClientBase<Belnotro.AppCloud.Services.ILicenseRetrievalService>.BeginOperationDelegate(this.OnBeginGetLicense);
            }
            if ((this.onEndGetLicenseDelegate == null)) {
                this.onEndGetLicenseDelegate = new System.ServiceModel.ClientBase<Belnotro.AppCloud.Services.ILicenseRetrievalService>.EndOperationDelegate(this.OnEndGetLicense);
            }
            if ((this.onGetLicenseCompletedDelegate == null)) {
                this.onGetLicenseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetLicenseCompleted);
            }
            base.InvokeAsync(this.onBeginGetLicenseDelegate, new object[] {
                        request}, this.onEndGetLicenseDelegate, this.onGetLicenseCompletedDelegate, userState);
        }
    }
}
