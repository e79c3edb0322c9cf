namespace Belnotro.AppCloud.Services {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetSessionGuidCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetSessionGuidCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
    
    // Repeats of GetTotalHitCountsCompletedEventArgs and StoryListCompletedEventArgs in
    // IAnalyticsReporter.cs, the copies that are built.
#if false
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetTotalHitCountsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetTotalHitCountsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.TotalHitCount> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.TotalHitCount>)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class StoryListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public StoryListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.Story> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.Story>)(this.results[0]));
            }
        }
    }
#endif
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class AnalyticsTrackerClient : System.ServiceModel.ClientBase<IAnalyticsTracker>, IAnalyticsTracker {
        
        private System.ServiceModel.ClientBase<IAnalyticsTracker>.BeginOperationDelegate onBeginGetSessionGuidDelegate;
        
        private System.ServiceModel.ClientBase<IAnalyticsTracker>.EndOperationDelegate onEndGetSessionGuidDelegate;
        
        private System.Threading.SendOrPostCallback onGetSessionGuidCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAnalyticsTracker>.BeginOperationDelegate onBeginAddSessionParameterDelegate;
        
        private System.ServiceModel.ClientBase<IAnalyticsTracker>.EndOperationDelegate onEndAddSessionParameterDelegate;
        
        private System.Threading.SendOrPostCallback onAddSessionParameterCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAnalyticsTracker>.BeginOperationDelegate onBeginPageBeginDelegate;
        
        private System.ServiceModel.ClientBase<IAnalyticsTracker>.EndOperationDelegate onEndPageBeginDelegate;
        
        private System.Threading.SendOrPostCallback onPageBeginCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAnalyticsTracker>.BeginOperationDelegate onBeginPageEndDelegate;
        
        private System.ServiceModel.ClientBase<IAnalyticsTracker>.EndOperationDelegate onEndPageEndDelegate;
        
        private System.Threading.SendOrPostCallback onPageEndCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAnalyticsTracker>.BeginOperationDelegate onBeginDataSendDelegate;
        
        private System.ServiceModel.ClientBase<IAnalyticsTracker>.EndOperationDelegate onEndDataSendDelegate;
        
        private System.Threading.SendOrPostCallback onDataSendCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAnalyticsTracker>.BeginOperationDelegate onBeginPageBegin2Delegate;
        
        private System.ServiceModel.ClientBase<IAnalyticsTracker>.EndOperationDelegate onEndPageBegin2Delegate;
        
        private System.Threading.SendOrPostCallback onPageBegin2CompletedDelegate;
        
        private System.ServiceModel.ClientBase<IAnalyticsTracker>.BeginOperationDelegate onBeginPageEnd2Delegate;
        
        private System.ServiceModel.ClientBase<IAnalyticsTracker>.EndOperationDelegate onEndPageEnd2Delegate;
        
        private System.Threading.SendOrPostCallback onPageEnd2CompletedDelegate;
        
        public AnalyticsTrackerClient() {
        }
        
        public AnalyticsTrackerClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AnalyticsTrackerClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AnalyticsTrackerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AnalyticsTrackerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<GetSessionGuidCompletedEventArgs> GetSessionGuidCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> AddSessionParameterCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PageBeginCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PageEndCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DataSendCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PageBegin2Completed;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PageEnd2Completed;
        
        public System.Guid GetSessionGuid(System.Guid courseKey, string referrerPlatformKey, string referrerPlatformData) {
            return base.Channel.GetSessionGuid(courseKey, referrerPlatformKey, referrerPlatformData);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSessionGuid(System.Guid courseKey, string referrerPlatformKey, string referrerPlatformData, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSessionGuid(courseKey, referrerPlatformKey, referrerPlatformData, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Guid EndGetSessionGuid(System.IAsyncResult result) {
            return base.Channel.EndGetSessionGuid(result);
        }
        
        private System.IAsyncResult OnBeginGetSessionGuid(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid courseKey = ((System.Guid)(inValues[0]));
            string referrerPlatformKey = ((string)(inValues[1]));
            string referrerPlatformData = ((string)(inValues[2]));
            return this.BeginGetSessionGuid(courseKey, referrerPlatformKey, referrerPlatformData, callback, asyncState);
        }
        
        private object[] OnEndGetSessionGuid(System.IAsyncResult result) {
            System.Guid retVal = this.EndGetSessionGuid(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSessionGuidCompleted(object state) {
            if ((this.GetSessionGuidCompleted != null)) {
                System.ServiceModel.ClientBase<IAnalyticsTracker>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IAnalyticsTracker>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSessionGuidCompleted(this, new GetSessionGuidCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSessionGuidAsync(System.Guid courseKey, string referrerPlatformKey, string referrerPlatformData) {
            this.GetSessionGuidAsync(courseKey, referrerPlatformKey, referrerPlatformData, null);
        }
        
        public void GetSessionGuidAsync(System.Guid courseKey, string referrerPlatformKey, string referrerPlatformData, object userState) {
            if ((this.onBeginGetSessionGuidDelegate == null)) {
                this.onBeginGetSessionGuidDelegate = new System.ServiceModel.ClientBase<IAnalyticsTracker>.BeginOperationDelegate(this.OnBeginGetSessionGuid);
            }
            if ((this.onEndGetSessionGuidDelegate == null)) {
                this.onEndGetSessionGuidDelegate = new System.ServiceModel.ClientBase<IAnalyticsTracker>.EndOperationDelegate(this.OnEndGetSessionGuid);
            }
            if ((this.onGetSessionGuidCompletedDelegate == null)) {
                this.onGetSessionGuidCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSessionGuidCompleted);
            }
            base.InvokeAsync(this.onBeginGetSessionGuidDelegate, new object[] {
                        courseKey,
                        referrerPlatformKey,
                        referrerPlatformData}, this.onEndGetSessionGuidDelegate, this.onGetSessionGuidCompletedDelegate, userState);
        }
        
        public void AddSessionParameter(System.Guid correlationKey, string parameterName, string parameterValue) {
            base.Channel.AddSessionParameter(correlationKey, parameterName, parameterValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddSessionParameter(System.Guid correlationKey, string parameterName, string parameterValue, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddSessionParameter(correlationKey, parameterName, parameterValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndAddSessionParameter(System.IAsyncResult result) {
            base.Channel.EndAddSessionParameter(result);
        }
        
        private System.IAsyncResult OnBeginAddSessionParameter(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid correlationKey = ((System.Guid)(inValues[0]));
            string parameterName = ((string)(inValues[1]));
            string parameterValue = ((string)(inValues[2]));
            return this.BeginAddSessionParameter(correlationKey, parameterName, parameterValue, callback, asyncState);
        }
        
        private object[] OnEndAddSessionParameter(System.IAsyncResult result) {
            this.EndAddSessionParameter(result);
            return null;
        }
        
        private void OnAddSessionParameterCompleted(object state) {
            if ((this.AddSessionParameterCompleted != null)) {
                System.ServiceModel.ClientBase<IAnalyticsTracker>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IAnalyticsTracker>.InvokeAsyncCompletedEventArgs)(state));
                this.AddSessionParameterCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddSessionParameterAsync(System.Guid correlationKey, string parameterName, string parameterValue) {
            this.AddSessionParameterAsync(correlationKey, parameterName, parameterValue, null);
        }
        
        public void AddSessionParameterAsync(System.Guid correlationKey, string parameterName, string parameterValue, object userState) {
            if ((this.onBeginAddSessionParameterDelegate == null)) {
                this.onBeginAddSessionParameterDelegate = new System.ServiceModel.ClientBase<IAnalyticsTracker>.BeginOperationDelegate(this.OnBeginAddSessionParameter);
            }
            if ((this.onEndAddSessionParameterDelegate == null)) {
                this.onEndAddSessionParameterDelegate = new System.ServiceModel.ClientBase<IAnalyticsTracker>.EndOperationDelegate(this.OnEndAddSessionParameter);
            }
            if ((this.onAddSessionParameterCompletedDelegate == null)) {
                this.onAddSessionParameterCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddSessionParameterCompleted);
            }
            base.InvokeAsync(this.onBeginAddSessionParameterDelegate, new object[] {
                        correlationKey,
                        parameterName,
                        parameterValue}, this.onEndAddSessionParameterDelegate, this.onAddSessionParameterCompletedDelegate, userState);
        }

        public void PageBegin(System.Guid correlationKey, string pageKey, string pageTitle, int beginMilliseconds) {
            base.Channel.PageBegin(correlationKey, pageKey, pageTitle, beginMilliseconds);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPageBegin(System.Guid correlationKey, string pageKey, string pageTitle, int beginMilliseconds, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPageBegin(correlationKey, pageKey, pageTitle, beginMilliseconds, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndPageBegin(System.IAsyncResult result) {
            base.Channel.EndPageBegin(result);
        }
        
        private System.IAsyncResult OnBeginPageBegin(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid correlationKey = ((System.Guid)(inValues[0]));
            string pageKey = ((string)(inValues[1]));
            string pageTitle = ((string)(inValues[2]));
            int beginMilliseconds = ((int)(inValues[3]));
            return this.BeginPageBegin(correlationKey, pageKey, pageTitle, beginMilliseconds, callback, asyncState);
        }
        
        private object[] OnEndPageBegin(System.IAsyncResult result) {
            this.EndPageBegin(result);
            return null;
        }
        
        private void OnPageBeginCompleted(object state) {
            if ((this.PageBeginCompleted != null)) {
                System.ServiceModel.ClientBase<IAnalyticsTracker>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IAnalyticsTracker>.InvokeAsyncCompletedEventArgs)(state));
                this.PageBeginCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PageBeginAsync(System.Guid correlationKey, string pageKey, string pageTitle, int beginMilliseconds) {
            this.PageBeginAsync(correlationKey, pageKey, pageTitle, beginMilliseconds, null);
        }
        
        public void PageBeginAsync(System.Guid correlationKey, string pageKey, string pageTitle, int beginMilliseconds, object userState) {
            if ((this.onBeginPageBeginDelegate == null)) {
                this.onBeginPageBeginDelegate = new System.ServiceModel.ClientBase<IAnalyticsTracker>.BeginOperationDelegate(this.OnBeginPageBegin);
            }
            if ((this.onEndPageBeginDelegate == null)) {
                this.onEndPageBeginDelegate = new System.ServiceModel.ClientBase<IAnalyticsTracker>.EndOperationDelegate(this.OnEndPageBegin);
            }
            if ((this.onPageBeginCompletedDelegate == null)) {
                this.onPageBeginCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPageBeginCompleted);
            }
            base.InvokeAsync(this.onBeginPageBeginDelegate, new object[] {
                        correlationKey,
                        pageKey,
                        pageTitle,
                        beginMilliseconds}, this.onEndPageBeginDelegate, this.onPageBeginCompletedDelegate, userState);
        }
        
        public void PageEnd(System.Guid correlationKey, string pageKey, string pageTitle, int endMilliseconds) {
            base.Channel.PageEnd(correlationKey, pageKey, pageTitle, endMilliseconds);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPageEnd(System.Guid correlationKey, string pageKey, string pageTitle, int endMilliseconds, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPageEnd(correlationKey, pageKey, pageTitle, endMilliseconds, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndPageEnd(System.IAsyncResult result) {
            base.Channel.EndPageEnd(result);
        }
        
        private System.IAsyncResult OnBeginPageEnd(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid correlationKey = ((System.Guid)(inValues[0]));
            string pageKey = ((string)(inValues[1]));
            string pageTitle = ((string)(inValues[2]));
            int endMilliseconds = ((int)(inValues[3]));
            return this.BeginPageEnd(correlationKey, pageKey, pageTitle, endMilliseconds, callback, asyncState);
        }
        
        private object[] OnEndPageEnd(System.IAsyncResult result) {
            this.EndPageEnd(result);
            return null;
        }
        
        private void OnPageEndCompleted(object state) {
            if ((this.PageEndCompleted != null)) {
                System.ServiceModel.ClientBase<IAnalyticsTracker>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IAnalyticsTracker>.InvokeAsyncCompletedEventArgs)(state));
                this.PageEndCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PageEndAsync(System.Guid correlationKey, string pageKey, string pageTitle, int endMilliseconds) {
            this.PageEndAsync(correlationKey, pageKey, pageTitle, endMilliseconds, null);
        }
        
        public void PageEndAsync(System.Guid correlationKey, string pageKey, string pageTitle, int endMilliseconds, object userState) {
            if ((this.onBeginPageEndDelegate == null)) {
                this.onBeginPageEndDelegate = new System.ServiceModel.ClientBase<IAnalyticsTracker>.BeginOperationDelegate(this.OnBeginPageEnd);
            }
            if ((this.onEndPageEndDelegate == null)) {
                this.onEndPageEndDelegate = new System.ServiceModel.ClientBase<IAnalyticsTracker>.EndOperationDelegate(this.OnEndPageEnd);
            }
            if ((this.onPageEndCompletedDelegate == null)) {
                this.onPageEndCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPageEndCompleted);
            }
            base.InvokeAsync(this.onBeginPageEndDelegate, new object[] {
                        correlationKey,
                        pageKey,
                        pageTitle,
                        endMilliseconds}, this.onEndPageEndDelegate, this.onPageEndCompletedDelegate, userState);
        }
        
        public void DataSend(System.Guid correlationKey, string componentKey, int millseconds, System.Xml.XmlElement componentValue) {
            base.Channel.DataSend(correlationKey, componentKey, millseconds, componentValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDataSend(System.Guid correlationKey, string componentKey, int millseconds, System.Xml.XmlElement componentValue, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDataSend(correlationKey, componentKey, millseconds, componentValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDataSend(System.IAsyncResult result) {
            base.Channel.EndDataSend(result);
        }
        
        private System.IAsyncResult OnBeginDataSend(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid correlationKey = ((System.Guid)(inValues[0]));
            string componentKey = ((string)(inValues[1]));
            int millseconds = ((int)(inValues[2]));
            System.Xml.XmlElement componentValue = ((System.Xml.XmlElement)(inValues[3]));
            return this.BeginDataSend(correlationKey, componentKey, millseconds, componentValue, callback, asyncState);
        }
        
        private object[] OnEndDataSend(System.IAsyncResult result) {
            this.EndDataSend(result);
            return null;
        }
        
        private void OnDataSendCompleted(object state) {
            if ((this.DataSendCompleted != null)) {
                System.ServiceModel.ClientBase<IAnalyticsTracker>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IAnalyticsTracker>.InvokeAsyncCompletedEventArgs)(state));
                this.DataSendCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DataSendAsync(System.Guid correlationKey, string componentKey, int millseconds, System.Xml.XmlElement componentValue) {
            this.DataSendAsync(correlationKey, componentKey, millseconds, componentValue, null);
        }
        
        public void DataSendAsync(System.Guid correlationKey, string componentKey, int millseconds, System.Xml.XmlElement componentValue, object userState) {
            if ((this.onBeginDataSendDelegate == null)) {
                this.onBeginDataSendDelegate = new System.ServiceModel.ClientBase<IAnalyticsTracker>.BeginOperationDelegate(this.OnBeginDataSend);
            }
            if ((this.onEndDataSendDelegate == null)) {
                this.onEndDataSendDelegate = new System.ServiceModel.ClientBase<IAnalyticsTracker>.EndOperationDelegate(this.OnEndDataSend);
            }
            if ((this.onDataSendCompletedDelegate == null)) {
                this.onDataSendCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDataSendCompleted);
            }
            base.InvokeAsync(this.onBeginDataSendDelegate, new object[] {
                        correlationKey,
                        componentKey,
                        millseconds,
                        componentValue}, this.onEndDataSendDelegate, this.onDataSendCompletedDelegate, userState);
        }
        
        public void PageBegin2(System.Guid correlationKey, string pageHitKey, string pageKey, string pageTitle, int beginMilliseconds) {
            base.Channel.PageBegin2(correlationKey, pageHitKey, pageKey, pageTitle, beginMilliseconds);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPageBegin2(System.Guid correlationKey, string pageHitKey, string pageKey, string pageTitle, int beginMilliseconds, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPageBegin2(correlationKey, pageHitKey, pageKey, pageTitle, beginMilliseconds, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndPageBegin2(System.IAsyncResult result) {
            base.Channel.EndPageBegin2(result);
        }
        
        private System.IAsyncResult OnBeginPageBegin2(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid correlationKey = ((System.Guid)(inValues[0]));
            string pageHitKey = ((string)(inValues[1]));
            string pageKey = ((string)(inValues[2]));
            string pageTitle = ((string)(inValues[3]));
            int beginMilliseconds = ((int)(inValues[4]));
            return this.BeginPageBegin2(correlationKey, pageHitKey, pageKey, pageTitle, beginMilliseconds, callback, asyncState);
        }
        
        private object[] OnEndPageBegin2(System.IAsyncResult result) {
            this.EndPageBegin2(result);
            return null;
        }
        
        private void OnPageBegin2Completed(object state) {
            if ((this.PageBegin2Completed != null)) {
                System.ServiceModel.ClientBase<IAnalyticsTracker>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IAnalyticsTracker>.InvokeAsyncCompletedEventArgs)(state));
                this.PageBegin2Completed(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PageBegin2Async(System.Guid correlationKey, string pageHitKey, string pageKey, string pageTitle, int beginMilliseconds) {
            this.PageBegin2Async(correlationKey, pageHitKey, pageKey, pageTitle, beginMilliseconds, null);
        }
        
        public void PageBegin2Async(System.Guid correlationKey, string pageHitKey, string pageKey, string pageTitle, int beginMilliseconds, object userState) {
            if ((this.onBeginPageBegin2Delegate == null)) {
                this.onBeginPageBegin2Delegate = new System.ServiceModel.ClientBase<IAnalyticsTracker>.BeginOperationDelegate(this.OnBeginPageBegin2);
            }
            if ((this.onEndPageBegin2Delegate == null)) {
                this.onEndPageBegin2Delegate = new System.ServiceModel.ClientBase<IAnalyticsTracker>.EndOperationDelegate(this.OnEndPageBegin2);
            }
            if ((this.onPageBegin2CompletedDelegate == null)) {
                this.onPageBegin2CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPageBegin2Completed);
            }
            base.InvokeAsync(this.onBeginPageBegin2Delegate, new object[] {
                        correlationKey,
                        pageHitKey,
                        pageKey,
                        pageTitle,
                        beginMilliseconds}, this.onEndPageBegin2Delegate, this.onPageBegin2CompletedDelegate, userState);
        }
        
        public void PageEnd2(System.Guid correlationKey, string pageHitKey, int endMilliseconds) {
            base.Channel.PageEnd2(correlationKey, pageHitKey, endMilliseconds);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginPageEnd2(System.Guid correlationKey, string pageHitKey, int endMilliseconds, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPageEnd2(correlationKey, pageHitKey, endMilliseconds, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndPageEnd2(System.IAsyncResult result) {
            base.Channel.EndPageEnd2(result);
        }
        
        private System.IAsyncResult OnBeginPageEnd2(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid correlationKey = ((System.Guid)(inValues[0]));
            string pageHitKey = ((string)(inValues[1]));
            int endMilliseconds = ((int)(inValues[2]));
            return this.BeginPageEnd2(correlationKey, pageHitKey, endMilliseconds, callback, asyncState);
        }
        
        private object[] OnEndPageEnd2(System.IAsyncResult result) {
            this.EndPageEnd2(result);
            return null;
        }
        
        private void OnPageEnd2Completed(object state) {
            if ((this.PageEnd2Completed != null)) {
                System.ServiceModel.ClientBase<IAnalyticsTracker>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IAnalyticsTracker>.InvokeAsyncCompletedEventArgs)(state));
                this.PageEnd2Completed(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PageEnd2Async(System.Guid correlationKey, string pageHitKey, int endMilliseconds) {
            this.PageEnd2Async(correlationKey, pageHitKey, endMilliseconds, null);
        }
        
        public void PageEnd2Async(System.Guid correlationKey, string pageHitKey, int endMilliseconds, object userState) {
            if ((this.onBeginPageEnd2Delegate == null)) {
                this.onBeginPageEnd2Delegate = new System.ServiceModel.ClientBase<IAnalyticsTracker>.BeginOperationDelegate(this.OnBeginPageEnd2);
            }
            if ((this.onEndPageEnd2Delegate == null)) {
                this.onEndPageEnd2Delegate = new System.ServiceModel.ClientBase<IAnalyticsTracker>.EndOperationDelegate(this.OnEndPageEnd2);
            }
            if ((this.onPageEnd2CompletedDelegate == null)) {
                this.onPageEnd2CompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPageEnd2Completed);
            }
            base.InvokeAsync(this.onBeginPageEnd2Delegate, new object[] {
                        correlationKey,
                        pageHitKey,
                        endMilliseconds}, this.onEndPageEnd2Delegate, this.onPageEnd2CompletedDelegate, userState);
        }
    }
}
