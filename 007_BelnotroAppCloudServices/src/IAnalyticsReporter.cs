namespace Belnotro.AppCloud.Services {
    using System.Diagnostics;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System;
    using System.Collections.Generic;
    using System.Xml;



    // A repeat of IAnalyticsReporter in IAnalyticsReporter.2.cs, the copy that is built (it carries
    // the contract's namespace, actions and faults).
#if false
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="AnalyticsReporter.IAnalyticsReporter")]
    public interface IAnalyticsReporter {
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.TotalHitCount> GetTotalHitCounts(Belnotro.AppCloud.Dashboard.ReportParameters parameters);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        System.IAsyncResult BeginGetTotalHitCounts(Belnotro.AppCloud.Dashboard.ReportParameters parameters, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.TotalHitCount> EndGetTotalHitCounts(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.Story> StoryList(Belnotro.AppCloud.Dashboard.ReportParameters parameters);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        System.IAsyncResult BeginStoryList(Belnotro.AppCloud.Dashboard.ReportParameters parameters, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.Story> EndStoryList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryByIPAddress> StoryByIPAddress(Belnotro.AppCloud.Dashboard.ReportParameters parameters);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        System.IAsyncResult BeginStoryByIPAddress(Belnotro.AppCloud.Dashboard.ReportParameters parameters, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryByIPAddress> EndStoryByIPAddress(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryTimeByPage> StoryTimeByPage(Belnotro.AppCloud.Dashboard.ReportParameters parameters);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        System.IAsyncResult BeginStoryTimeByPage(Belnotro.AppCloud.Dashboard.ReportParameters parameters, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryTimeByPage> EndStoryTimeByPage(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryByIPAddressChart> StoryByIPAddressChart(Belnotro.AppCloud.Dashboard.ReportParameters parameters);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        System.IAsyncResult BeginStoryByIPAddressChart(Belnotro.AppCloud.Dashboard.ReportParameters parameters, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryByIPAddressChart> EndStoryByIPAddressChart(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryTimeByPageChart> StoryTimeByPageChart(Belnotro.AppCloud.Dashboard.ReportParameters parameters);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        System.IAsyncResult BeginStoryTimeByPageChart(Belnotro.AppCloud.Dashboard.ReportParameters parameters, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryTimeByPageChart> EndStoryTimeByPageChart(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryTimeByPageChart> StoryTimeByPageViewerChart(Belnotro.AppCloud.Dashboard.ReportParameters parameters);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        System.IAsyncResult BeginStoryTimeByPageViewerChart(Belnotro.AppCloud.Dashboard.ReportParameters parameters, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryTimeByPageChart> EndStoryTimeByPageViewerChart(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.Contact> ResolveContacts(System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.ContactKey> contactKeys, string userScope);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        System.IAsyncResult BeginResolveContacts(System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.ContactKey> contactKeys, string userScope, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.Contact> EndResolveContacts(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.DateTime LastBuildDate();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        System.IAsyncResult BeginLastBuildDate(System.AsyncCallback callback, object asyncState);
        
        System.DateTime EndLastBuildDate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.AverageStoryTimeByPageChart> AverageStoryTimeByPageChart(Belnotro.AppCloud.Dashboard.ReportParameters parameters);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        System.IAsyncResult BeginAverageStoryTimeByPageChart(Belnotro.AppCloud.Dashboard.ReportParameters parameters, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.AverageStoryTimeByPageChart> EndAverageStoryTimeByPageChart(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute()]
        System.Xml.XmlElement ExportFormData(Belnotro.AppCloud.Dashboard.ReportParameters parameters);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true)]
        System.IAsyncResult BeginExportFormData(Belnotro.AppCloud.Dashboard.ReportParameters parameters, System.AsyncCallback callback, object asyncState);
        
        System.Xml.XmlElement EndExportFormData(System.IAsyncResult result);
    }
#endif
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class GetTotalHitCountsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetTotalHitCountsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.TotalHitCount> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.TotalHitCount>)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class StoryListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal StoryListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.Story> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.Story>)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class StoryByIPAddressCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal StoryByIPAddressCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryByIPAddress> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryByIPAddress>)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class StoryTimeByPageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal StoryTimeByPageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryTimeByPage> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryTimeByPage>)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class StoryByIPAddressChartCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal StoryByIPAddressChartCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryByIPAddressChart> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryByIPAddressChart>)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class StoryTimeByPageChartCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal StoryTimeByPageChartCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryTimeByPageChart> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryTimeByPageChart>)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class StoryTimeByPageViewerChartCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal StoryTimeByPageViewerChartCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryTimeByPageChart> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryTimeByPageChart>)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class ResolveContactsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ResolveContactsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.Contact> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.Contact>)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class LastBuildDateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal LastBuildDateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.DateTime Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.DateTime)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class AverageStoryTimeByPageChartCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal AverageStoryTimeByPageChartCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.AverageStoryTimeByPageChart> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.AverageStoryTimeByPageChart>)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public partial class ExportFormDataCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ExportFormDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.Xml.XmlElement Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlElement)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class AnalyticsReporterClient : System.ServiceModel.ClientBase<Belnotro.AppCloud.Services.IAnalyticsReporter>, Belnotro.AppCloud.Services.IAnalyticsReporter {
        
        private BeginOperationDelegate onBeginGetTotalHitCountsDelegate;
        
        private EndOperationDelegate onEndGetTotalHitCountsDelegate;
        
        private System.Threading.SendOrPostCallback onGetTotalHitCountsCompletedDelegate;
        
        private BeginOperationDelegate onBeginStoryListDelegate;
        
        private EndOperationDelegate onEndStoryListDelegate;
        
        private System.Threading.SendOrPostCallback onStoryListCompletedDelegate;
        
        private BeginOperationDelegate onBeginStoryByIPAddressDelegate;
        
        private EndOperationDelegate onEndStoryByIPAddressDelegate;
        
        private System.Threading.SendOrPostCallback onStoryByIPAddressCompletedDelegate;
        
        private BeginOperationDelegate onBeginStoryTimeByPageDelegate;
        
        private EndOperationDelegate onEndStoryTimeByPageDelegate;
        
        private System.Threading.SendOrPostCallback onStoryTimeByPageCompletedDelegate;
        
        private BeginOperationDelegate onBeginStoryByIPAddressChartDelegate;
        
        private EndOperationDelegate onEndStoryByIPAddressChartDelegate;
        
        private System.Threading.SendOrPostCallback onStoryByIPAddressChartCompletedDelegate;
        
        private BeginOperationDelegate onBeginStoryTimeByPageChartDelegate;
        
        private EndOperationDelegate onEndStoryTimeByPageChartDelegate;
        
        private System.Threading.SendOrPostCallback onStoryTimeByPageChartCompletedDelegate;
        
        private BeginOperationDelegate onBeginStoryTimeByPageViewerChartDelegate;
        
        private EndOperationDelegate onEndStoryTimeByPageViewerChartDelegate;
        
        private System.Threading.SendOrPostCallback onStoryTimeByPageViewerChartCompletedDelegate;
        
        private BeginOperationDelegate onBeginResolveContactsDelegate;
        
        private EndOperationDelegate onEndResolveContactsDelegate;
        
        private System.Threading.SendOrPostCallback onResolveContactsCompletedDelegate;
        
        private BeginOperationDelegate onBeginLastBuildDateDelegate;
        
        private EndOperationDelegate onEndLastBuildDateDelegate;
        
        private System.Threading.SendOrPostCallback onLastBuildDateCompletedDelegate;
        
        private BeginOperationDelegate onBeginAverageStoryTimeByPageChartDelegate;
        
        private EndOperationDelegate onEndAverageStoryTimeByPageChartDelegate;
        
        private System.Threading.SendOrPostCallback onAverageStoryTimeByPageChartCompletedDelegate;
        
        private BeginOperationDelegate onBeginExportFormDataDelegate;
        
        private EndOperationDelegate onEndExportFormDataDelegate;
        
        private System.Threading.SendOrPostCallback onExportFormDataCompletedDelegate;
        
        public AnalyticsReporterClient() {
        }
        
        public AnalyticsReporterClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AnalyticsReporterClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AnalyticsReporterClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AnalyticsReporterClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public event System.EventHandler<GetTotalHitCountsCompletedEventArgs> GetTotalHitCountsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<StoryListCompletedEventArgs> StoryListCompleted;
        
        /// <remarks/>
        public event System.EventHandler<StoryByIPAddressCompletedEventArgs> StoryByIPAddressCompleted;
        
        /// <remarks/>
        public event System.EventHandler<StoryTimeByPageCompletedEventArgs> StoryTimeByPageCompleted;
        
        /// <remarks/>
        public event System.EventHandler<StoryByIPAddressChartCompletedEventArgs> StoryByIPAddressChartCompleted;
        
        /// <remarks/>
        public event System.EventHandler<StoryTimeByPageChartCompletedEventArgs> StoryTimeByPageChartCompleted;
        
        /// <remarks/>
        public event System.EventHandler<StoryTimeByPageViewerChartCompletedEventArgs> StoryTimeByPageViewerChartCompleted;
        
        /// <remarks/>
        public event System.EventHandler<ResolveContactsCompletedEventArgs> ResolveContactsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<LastBuildDateCompletedEventArgs> LastBuildDateCompleted;
        
        /// <remarks/>
        public event System.EventHandler<AverageStoryTimeByPageChartCompletedEventArgs> AverageStoryTimeByPageChartCompleted;
        
        /// <remarks/>
        public event System.EventHandler<ExportFormDataCompletedEventArgs> ExportFormDataCompleted;
        
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.TotalHitCount> GetTotalHitCounts(Belnotro.AppCloud.Dashboard.ReportParameters parameters) {
            return base.Channel.GetTotalHitCounts(parameters);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTotalHitCounts(Belnotro.AppCloud.Dashboard.ReportParameters parameters, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTotalHitCounts(parameters, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.TotalHitCount> EndGetTotalHitCounts(System.IAsyncResult result) {
            return base.Channel.EndGetTotalHitCounts(result);
        }
        
        private System.IAsyncResult OnBeginGetTotalHitCounts(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Belnotro.AppCloud.Dashboard.ReportParameters parameters = ((Belnotro.AppCloud.Dashboard.ReportParameters)(inValues[0]));
            return this.BeginGetTotalHitCounts(parameters, callback, asyncState);
        }
        
        private object[] OnEndGetTotalHitCounts(System.IAsyncResult result) {
            System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.TotalHitCount> retVal = this.EndGetTotalHitCounts(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTotalHitCountsCompleted(object state) {
            if ((this.GetTotalHitCountsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetTotalHitCountsCompleted(this, new GetTotalHitCountsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetTotalHitCountsAsync(Belnotro.AppCloud.Dashboard.ReportParameters parameters) {
            this.GetTotalHitCountsAsync(parameters, null);
        }
        
        public void GetTotalHitCountsAsync(Belnotro.AppCloud.Dashboard.ReportParameters parameters, object userState) {
            if ((this.onBeginGetTotalHitCountsDelegate == null)) {
                this.onBeginGetTotalHitCountsDelegate = new BeginOperationDelegate(this.OnBeginGetTotalHitCounts);
            }
            if ((this.onEndGetTotalHitCountsDelegate == null)) {
                this.onEndGetTotalHitCountsDelegate = new EndOperationDelegate(this.OnEndGetTotalHitCounts);
            }
            if ((this.onGetTotalHitCountsCompletedDelegate == null)) {
                this.onGetTotalHitCountsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTotalHitCountsCompleted);
            }
            base.InvokeAsync(this.onBeginGetTotalHitCountsDelegate, new object[] {
                        parameters}, this.onEndGetTotalHitCountsDelegate, this.onGetTotalHitCountsCompletedDelegate, userState);
        }
        
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.Story> StoryList(Belnotro.AppCloud.Dashboard.ReportParameters parameters) {
            return base.Channel.StoryList(parameters);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginStoryList(Belnotro.AppCloud.Dashboard.ReportParameters parameters, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStoryList(parameters, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.Story> EndStoryList(System.IAsyncResult result) {
            return base.Channel.EndStoryList(result);
        }
        
        private System.IAsyncResult OnBeginStoryList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Belnotro.AppCloud.Dashboard.ReportParameters parameters = ((Belnotro.AppCloud.Dashboard.ReportParameters)(inValues[0]));
            return this.BeginStoryList(parameters, callback, asyncState);
        }
        
        private object[] OnEndStoryList(System.IAsyncResult result) {
            System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.Story> retVal = this.EndStoryList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnStoryListCompleted(object state) {
            if ((this.StoryListCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.StoryListCompleted(this, new StoryListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void StoryListAsync(Belnotro.AppCloud.Dashboard.ReportParameters parameters) {
            this.StoryListAsync(parameters, null);
        }
        
        public void StoryListAsync(Belnotro.AppCloud.Dashboard.ReportParameters parameters, object userState) {
            if ((this.onBeginStoryListDelegate == null)) {
                this.onBeginStoryListDelegate = new BeginOperationDelegate(this.OnBeginStoryList);
            }
            if ((this.onEndStoryListDelegate == null)) {
                this.onEndStoryListDelegate = new EndOperationDelegate(this.OnEndStoryList);
            }
            if ((this.onStoryListCompletedDelegate == null)) {
                this.onStoryListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStoryListCompleted);
            }
            base.InvokeAsync(this.onBeginStoryListDelegate, new object[] {
                        parameters}, this.onEndStoryListDelegate, this.onStoryListCompletedDelegate, userState);
        }
        
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryByIPAddress> StoryByIPAddress(Belnotro.AppCloud.Dashboard.ReportParameters parameters) {
            return base.Channel.StoryByIPAddress(parameters);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginStoryByIPAddress(Belnotro.AppCloud.Dashboard.ReportParameters parameters, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStoryByIPAddress(parameters, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryByIPAddress> EndStoryByIPAddress(System.IAsyncResult result) {
            return base.Channel.EndStoryByIPAddress(result);
        }
        
        private System.IAsyncResult OnBeginStoryByIPAddress(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Belnotro.AppCloud.Dashboard.ReportParameters parameters = ((Belnotro.AppCloud.Dashboard.ReportParameters)(inValues[0]));
            return this.BeginStoryByIPAddress(parameters, callback, asyncState);
        }
        
        private object[] OnEndStoryByIPAddress(System.IAsyncResult result) {
            System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryByIPAddress> retVal = this.EndStoryByIPAddress(result);
            return new object[] {
                    retVal};
        }
        
        private void OnStoryByIPAddressCompleted(object state) {
            if ((this.StoryByIPAddressCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.StoryByIPAddressCompleted(this, new StoryByIPAddressCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void StoryByIPAddressAsync(Belnotro.AppCloud.Dashboard.ReportParameters parameters) {
            this.StoryByIPAddressAsync(parameters, null);
        }
        
        public void StoryByIPAddressAsync(Belnotro.AppCloud.Dashboard.ReportParameters parameters, object userState) {
            if ((this.onBeginStoryByIPAddressDelegate == null)) {
                this.onBeginStoryByIPAddressDelegate = new BeginOperationDelegate(this.OnBeginStoryByIPAddress);
            }
            if ((this.onEndStoryByIPAddressDelegate == null)) {
                this.onEndStoryByIPAddressDelegate = new EndOperationDelegate(this.OnEndStoryByIPAddress);
            }
            if ((this.onStoryByIPAddressCompletedDelegate == null)) {
                this.onStoryByIPAddressCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStoryByIPAddressCompleted);
            }
            base.InvokeAsync(this.onBeginStoryByIPAddressDelegate, new object[] {
                        parameters}, this.onEndStoryByIPAddressDelegate, this.onStoryByIPAddressCompletedDelegate, userState);
        }
        
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryTimeByPage> StoryTimeByPage(Belnotro.AppCloud.Dashboard.ReportParameters parameters) {
            return base.Channel.StoryTimeByPage(parameters);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginStoryTimeByPage(Belnotro.AppCloud.Dashboard.ReportParameters parameters, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStoryTimeByPage(parameters, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryTimeByPage> EndStoryTimeByPage(System.IAsyncResult result) {
            return base.Channel.EndStoryTimeByPage(result);
        }
        
        private System.IAsyncResult OnBeginStoryTimeByPage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Belnotro.AppCloud.Dashboard.ReportParameters parameters = ((Belnotro.AppCloud.Dashboard.ReportParameters)(inValues[0]));
            return this.BeginStoryTimeByPage(parameters, callback, asyncState);
        }
        
        private object[] OnEndStoryTimeByPage(System.IAsyncResult result) {
            System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryTimeByPage> retVal = this.EndStoryTimeByPage(result);
            return new object[] {
                    retVal};
        }
        
        private void OnStoryTimeByPageCompleted(object state) {
            if ((this.StoryTimeByPageCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.StoryTimeByPageCompleted(this, new StoryTimeByPageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void StoryTimeByPageAsync(Belnotro.AppCloud.Dashboard.ReportParameters parameters) {
            this.StoryTimeByPageAsync(parameters, null);
        }
        
        public void StoryTimeByPageAsync(Belnotro.AppCloud.Dashboard.ReportParameters parameters, object userState) {
            if ((this.onBeginStoryTimeByPageDelegate == null)) {
                this.onBeginStoryTimeByPageDelegate = new BeginOperationDelegate(this.OnBeginStoryTimeByPage);
            }
            if ((this.onEndStoryTimeByPageDelegate == null)) {
                this.onEndStoryTimeByPageDelegate = new EndOperationDelegate(this.OnEndStoryTimeByPage);
            }
            if ((this.onStoryTimeByPageCompletedDelegate == null)) {
                this.onStoryTimeByPageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStoryTimeByPageCompleted);
            }
            base.InvokeAsync(this.onBeginStoryTimeByPageDelegate, new object[] {
                        parameters}, this.onEndStoryTimeByPageDelegate, this.onStoryTimeByPageCompletedDelegate, userState);
        }
        
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryByIPAddressChart> StoryByIPAddressChart(Belnotro.AppCloud.Dashboard.ReportParameters parameters) {
            return base.Channel.StoryByIPAddressChart(parameters);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginStoryByIPAddressChart(Belnotro.AppCloud.Dashboard.ReportParameters parameters, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStoryByIPAddressChart(parameters, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryByIPAddressChart> EndStoryByIPAddressChart(System.IAsyncResult result) {
            return base.Channel.EndStoryByIPAddressChart(result);
        }
        
        private System.IAsyncResult OnBeginStoryByIPAddressChart(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Belnotro.AppCloud.Dashboard.ReportParameters parameters = ((Belnotro.AppCloud.Dashboard.ReportParameters)(inValues[0]));
            return this.BeginStoryByIPAddressChart(parameters, callback, asyncState);
        }
        
        private object[] OnEndStoryByIPAddressChart(System.IAsyncResult result) {
            System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryByIPAddressChart> retVal = this.EndStoryByIPAddressChart(result);
            return new object[] {
                    retVal};
        }
        
        private void OnStoryByIPAddressChartCompleted(object state) {
            if ((this.StoryByIPAddressChartCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.StoryByIPAddressChartCompleted(this, new StoryByIPAddressChartCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void StoryByIPAddressChartAsync(Belnotro.AppCloud.Dashboard.ReportParameters parameters) {
            this.StoryByIPAddressChartAsync(parameters, null);
        }
        
        public void StoryByIPAddressChartAsync(Belnotro.AppCloud.Dashboard.ReportParameters parameters, object userState) {
            if ((this.onBeginStoryByIPAddressChartDelegate == null)) {
                this.onBeginStoryByIPAddressChartDelegate = new BeginOperationDelegate(this.OnBeginStoryByIPAddressChart);
            }
            if ((this.onEndStoryByIPAddressChartDelegate == null)) {
                this.onEndStoryByIPAddressChartDelegate = new EndOperationDelegate(this.OnEndStoryByIPAddressChart);
            }
            if ((this.onStoryByIPAddressChartCompletedDelegate == null)) {
                this.onStoryByIPAddressChartCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStoryByIPAddressChartCompleted);
            }
            base.InvokeAsync(this.onBeginStoryByIPAddressChartDelegate, new object[] {
                        parameters}, this.onEndStoryByIPAddressChartDelegate, this.onStoryByIPAddressChartCompletedDelegate, userState);
        }
        
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryTimeByPageChart> StoryTimeByPageChart(Belnotro.AppCloud.Dashboard.ReportParameters parameters) {
            return base.Channel.StoryTimeByPageChart(parameters);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginStoryTimeByPageChart(Belnotro.AppCloud.Dashboard.ReportParameters parameters, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStoryTimeByPageChart(parameters, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryTimeByPageChart> EndStoryTimeByPageChart(System.IAsyncResult result) {
            return base.Channel.EndStoryTimeByPageChart(result);
        }
        
        private System.IAsyncResult OnBeginStoryTimeByPageChart(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Belnotro.AppCloud.Dashboard.ReportParameters parameters = ((Belnotro.AppCloud.Dashboard.ReportParameters)(inValues[0]));
            return this.BeginStoryTimeByPageChart(parameters, callback, asyncState);
        }
        
        private object[] OnEndStoryTimeByPageChart(System.IAsyncResult result) {
            System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryTimeByPageChart> retVal = this.EndStoryTimeByPageChart(result);
            return new object[] {
                    retVal};
        }
        
        private void OnStoryTimeByPageChartCompleted(object state) {
            if ((this.StoryTimeByPageChartCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.StoryTimeByPageChartCompleted(this, new StoryTimeByPageChartCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void StoryTimeByPageChartAsync(Belnotro.AppCloud.Dashboard.ReportParameters parameters) {
            this.StoryTimeByPageChartAsync(parameters, null);
        }
        
        public void StoryTimeByPageChartAsync(Belnotro.AppCloud.Dashboard.ReportParameters parameters, object userState) {
            if ((this.onBeginStoryTimeByPageChartDelegate == null)) {
                this.onBeginStoryTimeByPageChartDelegate = new BeginOperationDelegate(this.OnBeginStoryTimeByPageChart);
            }
            if ((this.onEndStoryTimeByPageChartDelegate == null)) {
                this.onEndStoryTimeByPageChartDelegate = new EndOperationDelegate(this.OnEndStoryTimeByPageChart);
            }
            if ((this.onStoryTimeByPageChartCompletedDelegate == null)) {
                this.onStoryTimeByPageChartCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStoryTimeByPageChartCompleted);
            }
            base.InvokeAsync(this.onBeginStoryTimeByPageChartDelegate, new object[] {
                        parameters}, this.onEndStoryTimeByPageChartDelegate, this.onStoryTimeByPageChartCompletedDelegate, userState);
        }
        
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryTimeByPageChart> StoryTimeByPageViewerChart(Belnotro.AppCloud.Dashboard.ReportParameters parameters) {
            return base.Channel.StoryTimeByPageViewerChart(parameters);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginStoryTimeByPageViewerChart(Belnotro.AppCloud.Dashboard.ReportParameters parameters, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStoryTimeByPageViewerChart(parameters, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryTimeByPageChart> EndStoryTimeByPageViewerChart(System.IAsyncResult result) {
            return base.Channel.EndStoryTimeByPageViewerChart(result);
        }
        
        private System.IAsyncResult OnBeginStoryTimeByPageViewerChart(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Belnotro.AppCloud.Dashboard.ReportParameters parameters = ((Belnotro.AppCloud.Dashboard.ReportParameters)(inValues[0]));
            return this.BeginStoryTimeByPageViewerChart(parameters, callback, asyncState);
        }
        
        private object[] OnEndStoryTimeByPageViewerChart(System.IAsyncResult result) {
            System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryTimeByPageChart> retVal = this.EndStoryTimeByPageViewerChart(result);
            return new object[] {
                    retVal};
        }
        
        private void OnStoryTimeByPageViewerChartCompleted(object state) {
            if ((this.StoryTimeByPageViewerChartCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.StoryTimeByPageViewerChartCompleted(this, new StoryTimeByPageViewerChartCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void StoryTimeByPageViewerChartAsync(Belnotro.AppCloud.Dashboard.ReportParameters parameters) {
            this.StoryTimeByPageViewerChartAsync(parameters, null);
        }
        
        public void StoryTimeByPageViewerChartAsync(Belnotro.AppCloud.Dashboard.ReportParameters parameters, object userState) {
            if ((this.onBeginStoryTimeByPageViewerChartDelegate == null)) {
                this.onBeginStoryTimeByPageViewerChartDelegate = new BeginOperationDelegate(this.OnBeginStoryTimeByPageViewerChart);
            }
            if ((this.onEndStoryTimeByPageViewerChartDelegate == null)) {
                this.onEndStoryTimeByPageViewerChartDelegate = new EndOperationDelegate(this.OnEndStoryTimeByPageViewerChart);
            }
            if ((this.onStoryTimeByPageViewerChartCompletedDelegate == null)) {
                this.onStoryTimeByPageViewerChartCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStoryTimeByPageViewerChartCompleted);
            }
            base.InvokeAsync(this.onBeginStoryTimeByPageViewerChartDelegate, new object[] {
                        parameters}, this.onEndStoryTimeByPageViewerChartDelegate, this.onStoryTimeByPageViewerChartCompletedDelegate, userState);
        }
        
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.Contact> ResolveContacts(System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.ContactKey> contactKeys, string userScope) {
            return base.Channel.ResolveContacts(contactKeys, userScope);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginResolveContacts(System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.ContactKey> contactKeys, string userScope, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginResolveContacts(contactKeys, userScope, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.Contact> EndResolveContacts(System.IAsyncResult result) {
            return base.Channel.EndResolveContacts(result);
        }
        
        private System.IAsyncResult OnBeginResolveContacts(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.ContactKey> contactKeys = ((System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.ContactKey>)(inValues[0]));
            string userScope = ((string)(inValues[1]));
            return this.BeginResolveContacts(contactKeys, userScope, callback, asyncState);
        }
        
        private object[] OnEndResolveContacts(System.IAsyncResult result) {
            System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.Contact> retVal = this.EndResolveContacts(result);
            return new object[] {
                    retVal};
        }
        
        private void OnResolveContactsCompleted(object state) {
            if ((this.ResolveContactsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ResolveContactsCompleted(this, new ResolveContactsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ResolveContactsAsync(System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.ContactKey> contactKeys, string userScope) {
            this.ResolveContactsAsync(contactKeys, userScope, null);
        }
        
        public void ResolveContactsAsync(System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.ContactKey> contactKeys, string userScope, object userState) {
            if ((this.onBeginResolveContactsDelegate == null)) {
                this.onBeginResolveContactsDelegate = new BeginOperationDelegate(this.OnBeginResolveContacts);
            }
            if ((this.onEndResolveContactsDelegate == null)) {
                this.onEndResolveContactsDelegate = new EndOperationDelegate(this.OnEndResolveContacts);
            }
            if ((this.onResolveContactsCompletedDelegate == null)) {
                this.onResolveContactsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnResolveContactsCompleted);
            }
            base.InvokeAsync(this.onBeginResolveContactsDelegate, new object[] {
                        contactKeys,
                        userScope}, this.onEndResolveContactsDelegate, this.onResolveContactsCompletedDelegate, userState);
        }
        
        public System.DateTime LastBuildDate() {
            return base.Channel.LastBuildDate();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLastBuildDate(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLastBuildDate(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.DateTime EndLastBuildDate(System.IAsyncResult result) {
            return base.Channel.EndLastBuildDate(result);
        }
        
        private System.IAsyncResult OnBeginLastBuildDate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginLastBuildDate(callback, asyncState);
        }
        
        private object[] OnEndLastBuildDate(System.IAsyncResult result) {
            System.DateTime retVal = this.EndLastBuildDate(result);
            return new object[] {
                    retVal};
        }
        
        private void OnLastBuildDateCompleted(object state) {
            if ((this.LastBuildDateCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.LastBuildDateCompleted(this, new LastBuildDateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LastBuildDateAsync() {
            this.LastBuildDateAsync(null);
        }
        
        public void LastBuildDateAsync(object userState) {
            if ((this.onBeginLastBuildDateDelegate == null)) {
                this.onBeginLastBuildDateDelegate = new BeginOperationDelegate(this.OnBeginLastBuildDate);
            }
            if ((this.onEndLastBuildDateDelegate == null)) {
                this.onEndLastBuildDateDelegate = new EndOperationDelegate(this.OnEndLastBuildDate);
            }
            if ((this.onLastBuildDateCompletedDelegate == null)) {
                this.onLastBuildDateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLastBuildDateCompleted);
            }
            base.InvokeAsync(this.onBeginLastBuildDateDelegate, null, this.onEndLastBuildDateDelegate, this.onLastBuildDateCompletedDelegate, userState);
        }
        
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.AverageStoryTimeByPageChart> AverageStoryTimeByPageChart(Belnotro.AppCloud.Dashboard.ReportParameters parameters) {
            return base.Channel.AverageStoryTimeByPageChart(parameters);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAverageStoryTimeByPageChart(Belnotro.AppCloud.Dashboard.ReportParameters parameters, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAverageStoryTimeByPageChart(parameters, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.AverageStoryTimeByPageChart> EndAverageStoryTimeByPageChart(System.IAsyncResult result) {
            return base.Channel.EndAverageStoryTimeByPageChart(result);
        }
        
        private System.IAsyncResult OnBeginAverageStoryTimeByPageChart(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Belnotro.AppCloud.Dashboard.ReportParameters parameters = ((Belnotro.AppCloud.Dashboard.ReportParameters)(inValues[0]));
            return this.BeginAverageStoryTimeByPageChart(parameters, callback, asyncState);
        }
        
        private object[] OnEndAverageStoryTimeByPageChart(System.IAsyncResult result) {
            System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.AverageStoryTimeByPageChart> retVal = this.EndAverageStoryTimeByPageChart(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAverageStoryTimeByPageChartCompleted(object state) {
            if ((this.AverageStoryTimeByPageChartCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AverageStoryTimeByPageChartCompleted(this, new AverageStoryTimeByPageChartCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AverageStoryTimeByPageChartAsync(Belnotro.AppCloud.Dashboard.ReportParameters parameters) {
            this.AverageStoryTimeByPageChartAsync(parameters, null);
        }
        
        public void AverageStoryTimeByPageChartAsync(Belnotro.AppCloud.Dashboard.ReportParameters parameters, object userState) {
            if ((this.onBeginAverageStoryTimeByPageChartDelegate == null)) {
                this.onBeginAverageStoryTimeByPageChartDelegate = new BeginOperationDelegate(this.OnBeginAverageStoryTimeByPageChart);
            }
            if ((this.onEndAverageStoryTimeByPageChartDelegate == null)) {
                this.onEndAverageStoryTimeByPageChartDelegate = new EndOperationDelegate(this.OnEndAverageStoryTimeByPageChart);
            }
            if ((this.onAverageStoryTimeByPageChartCompletedDelegate == null)) {
                this.onAverageStoryTimeByPageChartCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAverageStoryTimeByPageChartCompleted);
            }
            base.InvokeAsync(this.onBeginAverageStoryTimeByPageChartDelegate, new object[] {
                        parameters}, this.onEndAverageStoryTimeByPageChartDelegate, this.onAverageStoryTimeByPageChartCompletedDelegate, userState);
        }
        
        public System.Xml.XmlElement ExportFormData(Belnotro.AppCloud.Dashboard.ReportParameters parameters) {
            return base.Channel.ExportFormData(parameters);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginExportFormData(Belnotro.AppCloud.Dashboard.ReportParameters parameters, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExportFormData(parameters, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Xml.XmlElement EndExportFormData(System.IAsyncResult result) {
            return base.Channel.EndExportFormData(result);
        }
        
        private System.IAsyncResult OnBeginExportFormData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Belnotro.AppCloud.Dashboard.ReportParameters parameters = ((Belnotro.AppCloud.Dashboard.ReportParameters)(inValues[0]));
            return this.BeginExportFormData(parameters, callback, asyncState);
        }
        
        private object[] OnEndExportFormData(System.IAsyncResult result) {
            System.Xml.XmlElement retVal = this.EndExportFormData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnExportFormDataCompleted(object state) {
            if ((this.ExportFormDataCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ExportFormDataCompleted(this, new ExportFormDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExportFormDataAsync(Belnotro.AppCloud.Dashboard.ReportParameters parameters) {
            this.ExportFormDataAsync(parameters, null);
        }
        
        public void ExportFormDataAsync(Belnotro.AppCloud.Dashboard.ReportParameters parameters, object userState) {
            if ((this.onBeginExportFormDataDelegate == null)) {
                this.onBeginExportFormDataDelegate = new BeginOperationDelegate(this.OnBeginExportFormData);
            }
            if ((this.onEndExportFormDataDelegate == null)) {
                this.onEndExportFormDataDelegate = new EndOperationDelegate(this.OnEndExportFormData);
            }
            if ((this.onExportFormDataCompletedDelegate == null)) {
                this.onExportFormDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExportFormDataCompleted);
            }
            base.InvokeAsync(this.onBeginExportFormDataDelegate, new object[] {
                        parameters}, this.onEndExportFormDataDelegate, this.onExportFormDataCompletedDelegate, userState);
        }
    }
}
