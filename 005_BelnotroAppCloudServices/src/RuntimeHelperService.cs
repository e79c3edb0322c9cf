#pragma warning disable 1591

namespace Belnotro.AppCloud.Services {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SendEmailCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public SendEmailCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetObjectEmbedCodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetObjectEmbedCodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetObjectEmbedCodeByIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetObjectEmbedCodeByIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetSupportedCrmSystemsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetSupportedCrmSystemsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Collections.Generic.List<EmailMergeSource> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<EmailMergeSource>)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetCrmFormatedUrlForItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetCrmFormatedUrlForItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public MassEmailUriResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((MassEmailUriResponse)(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class RuntimeHelperClient : System.ServiceModel.ClientBase<IRuntimeHelper>, IRuntimeHelper {
        
        private BeginOperationDelegate onBeginSendEmailDelegate;
        
        private EndOperationDelegate onEndSendEmailDelegate;

        private System.Threading.SendOrPostCallback onSendEmailCompletedDelegate;

        private BeginOperationDelegate onBeginGetObjectEmbedCodeDelegate;

        private EndOperationDelegate onEndGetObjectEmbedCodeDelegate;

        private System.Threading.SendOrPostCallback onGetObjectEmbedCodeCompletedDelegate;

        private BeginOperationDelegate onBeginGetObjectEmbedCodeByIdDelegate;

        private EndOperationDelegate onEndGetObjectEmbedCodeByIdDelegate;

        private System.Threading.SendOrPostCallback onGetObjectEmbedCodeByIdCompletedDelegate;

        private BeginOperationDelegate onBeginGetSupportedCrmSystemsDelegate;

        private EndOperationDelegate onEndGetSupportedCrmSystemsDelegate;

        private System.Threading.SendOrPostCallback onGetSupportedCrmSystemsCompletedDelegate;

        private BeginOperationDelegate onBeginGetCrmFormatedUrlForItemDelegate;

        private EndOperationDelegate onEndGetCrmFormatedUrlForItemDelegate;

        private System.Threading.SendOrPostCallback onGetCrmFormatedUrlForItemCompletedDelegate;

        /// <remarks/>
        public event System.EventHandler<SendEmailCompletedEventArgs> SendEmailCompleted;

        /// <remarks/>
        public event System.EventHandler<GetObjectEmbedCodeCompletedEventArgs> GetObjectEmbedCodeCompleted;

        /// <remarks/>
        public event System.EventHandler<GetObjectEmbedCodeByIdCompletedEventArgs> GetObjectEmbedCodeByIdCompleted;

        /// <remarks/>
        public event System.EventHandler<GetSupportedCrmSystemsCompletedEventArgs> GetSupportedCrmSystemsCompleted;

        /// <remarks/>
        public event System.EventHandler<GetCrmFormatedUrlForItemCompletedEventArgs> GetCrmFormatedUrlForItemCompleted;

        /// <remarks/>
        public RuntimeHelperClient() {
        }
        
        /// <remarks/>
        public RuntimeHelperClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public RuntimeHelperClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public RuntimeHelperClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public RuntimeHelperClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        /// <remarks/>
        public bool SendEmail(string from, string to, string subject, string body) {
            return this.Channel.SendEmail(from, to, subject, body);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginSendEmail(string from, string to, string subject, string body, System.AsyncCallback callback, object asyncState) {
			return this.Channel.BeginSendEmail(from, to, subject, body, callback, asyncState);
		}

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool EndSendEmail(System.IAsyncResult result) {
			return this.Channel.EndSendEmail(result);
		}

		private System.IAsyncResult OnBeginSendEmail(object[] inValues, System.AsyncCallback callback, object asyncState) {
			string from = ((string)(inValues[0]));
			string to = ((string)(inValues[1]));
			string subject = ((string)(inValues[2]));
			string body = ((string)(inValues[3]));
			return this.BeginSendEmail(from, to, subject, body, callback, asyncState);
		}
        
        private object[] OnEndSendEmail(System.IAsyncResult result) {
			bool retVal = this.EndSendEmail(result);
			return new object[] {
					retVal};
		}
        
        private void OnSendEmailCompleted(object state) {
            if ((this.SendEmailCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SendEmailCompleted(this, new SendEmailCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void SendEmailAsync(string from, string to, string subject, string body) {
            this.SendEmailAsync(from, to, subject, body, null);
        }

        /// <remarks/>
        public void SendEmailAsync(string from, string to, string subject, string body, object userState) {
            if ((this.onBeginSendEmailDelegate == null)) {
                this.onBeginSendEmailDelegate = new BeginOperationDelegate(this.OnBeginSendEmail);
            }
            if ((this.onEndSendEmailDelegate == null)) {
                this.onEndSendEmailDelegate = new EndOperationDelegate(this.OnEndSendEmail);
            }
            if ((this.onSendEmailCompletedDelegate == null)) {
                this.onSendEmailCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendEmailCompleted);
            }
            base.InvokeAsync(this.onBeginSendEmailDelegate, new object[] {
                        from,
                        to,
                        subject,
                        body}, this.onEndSendEmailDelegate, this.onSendEmailCompletedDelegate, userState);
        }

        /// <remarks/>
        public string GetObjectEmbedCode(string userName, string itemPath, int width, int height, bool model) {
            return this.Channel.GetObjectEmbedCode(userName, itemPath, width, height, model);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginGetObjectEmbedCode(string userName, string itemPath, int width, int height, bool model, System.AsyncCallback callback, object asyncState) {
			return this.Channel.BeginGetObjectEmbedCode(userName, itemPath, width, height, model, callback, asyncState);
		}

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string EndGetObjectEmbedCode(System.IAsyncResult result) {
			return this.Channel.EndGetObjectEmbedCode(result);
		}

		private System.IAsyncResult OnBeginGetObjectEmbedCode(object[] inValues, System.AsyncCallback callback, object asyncState) {
			string userName = ((string)(inValues[0]));
			string itemPath = ((string)(inValues[1]));
			int width = ((int)(inValues[2]));
			int height = ((int)(inValues[3]));
			bool model = ((bool)(inValues[4]));
			return this.BeginGetObjectEmbedCode(userName, itemPath, width, height, model, callback, asyncState);
		}
        
        private object[] OnEndGetObjectEmbedCode(System.IAsyncResult result) {
			string retVal = this.EndGetObjectEmbedCode(result);
			return new object[] {
					retVal};
		}
        
        private void OnGetObjectEmbedCodeCompleted(object state) {
            if ((this.GetObjectEmbedCodeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetObjectEmbedCodeCompleted(this, new GetObjectEmbedCodeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetObjectEmbedCodeAsync(string userName, string itemPath, int width, int height, bool model) {
            this.GetObjectEmbedCodeAsync(userName, itemPath, width, height, model, null);
        }

        /// <remarks/>
        public void GetObjectEmbedCodeAsync(string userName, string itemPath, int width, int height, bool model, object userState) {
            if ((this.onBeginGetObjectEmbedCodeDelegate == null)) {
                this.onBeginGetObjectEmbedCodeDelegate = new BeginOperationDelegate(this.OnBeginGetObjectEmbedCode);
            }
            if ((this.onEndGetObjectEmbedCodeDelegate == null)) {
                this.onEndGetObjectEmbedCodeDelegate = new EndOperationDelegate(this.OnEndGetObjectEmbedCode);
            }
            if ((this.onGetObjectEmbedCodeCompletedDelegate == null)) {
                this.onGetObjectEmbedCodeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetObjectEmbedCodeCompleted);
            }
            base.InvokeAsync(this.onBeginGetObjectEmbedCodeDelegate, new object[] {
                        userName,
                        itemPath,
                        width,
                        height,
                        model}, this.onEndGetObjectEmbedCodeDelegate, this.onGetObjectEmbedCodeCompletedDelegate, userState);
        }

        /// <remarks/>
        public string GetObjectEmbedCodeById(int itemId, int width, int height) {
            return this.Channel.GetObjectEmbedCodeById(itemId, width, height);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginGetObjectEmbedCodeById(int itemId, int width, int height, System.AsyncCallback callback, object asyncState) {
			return this.Channel.BeginGetObjectEmbedCodeById(itemId, width, height, callback, asyncState);
		}

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public string EndGetObjectEmbedCodeById(System.IAsyncResult result) {
			return this.Channel.EndGetObjectEmbedCodeById(result);
		}

		private System.IAsyncResult OnBeginGetObjectEmbedCodeById(object[] inValues, System.AsyncCallback callback, object asyncState) {
			int itemId = ((int)(inValues[0]));
			int width = ((int)(inValues[1]));
			int height = ((int)(inValues[2]));
			return this.BeginGetObjectEmbedCodeById(itemId, width, height, callback, asyncState);
		}
        
        private object[] OnEndGetObjectEmbedCodeById(System.IAsyncResult result) {
			string retVal = this.EndGetObjectEmbedCodeById(result);
			return new object[] {
					retVal};
		}
        
        private void OnGetObjectEmbedCodeByIdCompleted(object state) {
            if ((this.GetObjectEmbedCodeByIdCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetObjectEmbedCodeByIdCompleted(this, new GetObjectEmbedCodeByIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetObjectEmbedCodeByIdAsync(int itemId, int width, int height) {
            this.GetObjectEmbedCodeByIdAsync(itemId, width, height, null);
        }

        /// <remarks/>
        public void GetObjectEmbedCodeByIdAsync(int itemId, int width, int height, object userState) {
            if ((this.onBeginGetObjectEmbedCodeByIdDelegate == null)) {
                this.onBeginGetObjectEmbedCodeByIdDelegate = new BeginOperationDelegate(this.OnBeginGetObjectEmbedCodeById);
            }
            if ((this.onEndGetObjectEmbedCodeByIdDelegate == null)) {
                this.onEndGetObjectEmbedCodeByIdDelegate = new EndOperationDelegate(this.OnEndGetObjectEmbedCodeById);
            }
            if ((this.onGetObjectEmbedCodeByIdCompletedDelegate == null)) {
                this.onGetObjectEmbedCodeByIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetObjectEmbedCodeByIdCompleted);
            }
            base.InvokeAsync(this.onBeginGetObjectEmbedCodeByIdDelegate, new object[] {
                        itemId,
                        width,
                        height}, this.onEndGetObjectEmbedCodeByIdDelegate, this.onGetObjectEmbedCodeByIdCompletedDelegate, userState);
        }

        /// <remarks/>
        public System.Collections.Generic.List<EmailMergeSource> GetSupportedCrmSystems() {
            return this.Channel.GetSupportedCrmSystems();
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginGetSupportedCrmSystems(System.AsyncCallback callback, object asyncState) {
			return this.Channel.BeginGetSupportedCrmSystems(callback, asyncState);
		}

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.Collections.Generic.List<EmailMergeSource> EndGetSupportedCrmSystems(System.IAsyncResult result) {
			return this.Channel.EndGetSupportedCrmSystems(result);
		}

		private System.IAsyncResult OnBeginGetSupportedCrmSystems(object[] inValues, System.AsyncCallback callback, object asyncState) {
			return this.BeginGetSupportedCrmSystems(callback, asyncState);
		}
        
        private object[] OnEndGetSupportedCrmSystems(System.IAsyncResult result) {
			System.Collections.Generic.List<EmailMergeSource> retVal = this.EndGetSupportedCrmSystems(result);
			return new object[] {
					retVal};
		}
        
        private void OnGetSupportedCrmSystemsCompleted(object state) {
            if ((this.GetSupportedCrmSystemsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetSupportedCrmSystemsCompleted(this, new GetSupportedCrmSystemsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetSupportedCrmSystemsAsync() {
            this.GetSupportedCrmSystemsAsync(null);
        }

        /// <remarks/>
        public void GetSupportedCrmSystemsAsync(object userState) {
            if ((this.onBeginGetSupportedCrmSystemsDelegate == null)) {
                this.onBeginGetSupportedCrmSystemsDelegate = new BeginOperationDelegate(this.OnBeginGetSupportedCrmSystems);
            }
            if ((this.onEndGetSupportedCrmSystemsDelegate == null)) {
                this.onEndGetSupportedCrmSystemsDelegate = new EndOperationDelegate(this.OnEndGetSupportedCrmSystems);
            }
            if ((this.onGetSupportedCrmSystemsCompletedDelegate == null)) {
                this.onGetSupportedCrmSystemsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSupportedCrmSystemsCompleted);
            }
            base.InvokeAsync(this.onBeginGetSupportedCrmSystemsDelegate, null, this.onEndGetSupportedCrmSystemsDelegate, this.onGetSupportedCrmSystemsCompletedDelegate, userState);
        }

        /// <remarks/>
        public MassEmailUriResponse GetCrmFormatedUrlForItem(int itemId, int emailMergeSourceId) {
            return this.Channel.GetCrmFormatedUrlForItem(itemId, emailMergeSourceId);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public System.IAsyncResult BeginGetCrmFormatedUrlForItem(int itemId, int emailMergeSourceId, System.AsyncCallback callback, object asyncState) {
			return this.Channel.BeginGetCrmFormatedUrlForItem(itemId, emailMergeSourceId, callback, asyncState);
		}

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
		public MassEmailUriResponse EndGetCrmFormatedUrlForItem(System.IAsyncResult result) {
			return this.Channel.EndGetCrmFormatedUrlForItem(result);
		}

		private System.IAsyncResult OnBeginGetCrmFormatedUrlForItem(object[] inValues, System.AsyncCallback callback, object asyncState) {
			int itemId = ((int)(inValues[0]));
			int emailMergeSourceId = ((int)(inValues[1]));
			return this.BeginGetCrmFormatedUrlForItem(itemId, emailMergeSourceId, callback, asyncState);
		}
        
        private object[] OnEndGetCrmFormatedUrlForItem(System.IAsyncResult result) {
			MassEmailUriResponse retVal = this.EndGetCrmFormatedUrlForItem(result);
			return new object[] {
					retVal};
		}
        
        private void OnGetCrmFormatedUrlForItemCompleted(object state) {
            if ((this.GetCrmFormatedUrlForItemCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetCrmFormatedUrlForItemCompleted(this, new GetCrmFormatedUrlForItemCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetCrmFormatedUrlForItemAsync(int itemId, int emailMergeSourceId) {
            this.GetCrmFormatedUrlForItemAsync(itemId, emailMergeSourceId, null);
        }

        /// <remarks/>
        public void GetCrmFormatedUrlForItemAsync(int itemId, int emailMergeSourceId, object userState) {
            if ((this.onBeginGetCrmFormatedUrlForItemDelegate == null)) {
                this.onBeginGetCrmFormatedUrlForItemDelegate = new BeginOperationDelegate(this.OnBeginGetCrmFormatedUrlForItem);
            }
            if ((this.onEndGetCrmFormatedUrlForItemDelegate == null)) {
                this.onEndGetCrmFormatedUrlForItemDelegate = new EndOperationDelegate(this.OnEndGetCrmFormatedUrlForItem);
            }
            if ((this.onGetCrmFormatedUrlForItemCompletedDelegate == null)) {
                this.onGetCrmFormatedUrlForItemCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCrmFormatedUrlForItemCompleted);
            }
            base.InvokeAsync(this.onBeginGetCrmFormatedUrlForItemDelegate, new object[] {
                        itemId,
                        emailMergeSourceId}, this.onEndGetCrmFormatedUrlForItemDelegate, this.onGetCrmFormatedUrlForItemCompletedDelegate, userState);
        }
    }
}
#pragma warning restore 1591
