namespace Belnotro.AppCloud.Services {
    using System.Diagnostics;
    using System.ServiceModel;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class ItemReferenceDataServiceClient : System.ServiceModel.ClientBase<Belnotro.AppCloud.Services.IItemReferenceDataService>, Belnotro.AppCloud.Services.IItemReferenceDataService {
        
        private BeginOperationDelegate onBeginGetCategoriesDelegate;
        
        private EndOperationDelegate onEndGetCategoriesDelegate;
        
        private System.Threading.SendOrPostCallback onGetCategoriesCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetCategoriesForTypeDelegate;
        
        private EndOperationDelegate onEndGetCategoriesForTypeDelegate;
        
        private System.Threading.SendOrPostCallback onGetCategoriesForTypeCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetGroupsDelegate;
        
        private EndOperationDelegate onEndGetGroupsDelegate;
        
        private System.Threading.SendOrPostCallback onGetGroupsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetKeywordsDelegate;
        
        private EndOperationDelegate onEndGetKeywordsDelegate;
        
        private System.Threading.SendOrPostCallback onGetKeywordsCompletedDelegate;
        
        private System.EventHandler<GetCategoriesCompletedEventArgs> getCategoriesCompletedHandler;

        private System.EventHandler<GetCategoriesForTypeCompletedEventArgs> getCategoriesForTypeCompletedHandler;

        private System.EventHandler<GetGroupsCompletedEventArgs> getGroupsCompletedHandler;

        private System.EventHandler<GetKeywordsCompletedEventArgs> getKeywordsCompletedHandler;

        public ItemReferenceDataServiceClient() {
        }
        
        public ItemReferenceDataServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ItemReferenceDataServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ItemReferenceDataServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ItemReferenceDataServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public event System.EventHandler<GetCategoriesCompletedEventArgs> GetCategoriesCompleted {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.getCategoriesCompletedHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.getCategoriesCompletedHandler -= value;
            }
        }

        public event System.EventHandler<GetCategoriesForTypeCompletedEventArgs> GetCategoriesForTypeCompleted {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.getCategoriesForTypeCompletedHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.getCategoriesForTypeCompletedHandler -= value;
            }
        }

        public event System.EventHandler<GetGroupsCompletedEventArgs> GetGroupsCompleted {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.getGroupsCompletedHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.getGroupsCompletedHandler -= value;
            }
        }

        public event System.EventHandler<GetKeywordsCompletedEventArgs> GetKeywordsCompleted {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.getKeywordsCompletedHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.getKeywordsCompletedHandler -= value;
            }
        }
        
        public System.Collections.Generic.List<Category> GetCategories() {
            return base.Channel.GetCategories();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCategories(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCategories(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<Category> EndGetCategories(System.IAsyncResult result) {
            return base.Channel.EndGetCategories(result);
        }
        
        private System.IAsyncResult OnBeginGetCategories(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetCategories(callback, asyncState);
        }
        
        private object[] OnEndGetCategories(System.IAsyncResult result) {
            System.Collections.Generic.List<Category> retVal = this.EndGetCategories(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetCategoriesCompleted(object state) {
            if ((this.getCategoriesCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.getCategoriesCompletedHandler(this, new GetCategoriesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCategoriesAsync() {
            this.GetCategoriesAsync(null);
        }
        
        public void GetCategoriesAsync(object userState) {
            if ((this.onBeginGetCategoriesDelegate == null)) {
                this.onBeginGetCategoriesDelegate = new BeginOperationDelegate(this.OnBeginGetCategories);
            }
            if ((this.onEndGetCategoriesDelegate == null)) {
                this.onEndGetCategoriesDelegate = new EndOperationDelegate(this.OnEndGetCategories);
            }
            if ((this.onGetCategoriesCompletedDelegate == null)) {
                this.onGetCategoriesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCategoriesCompleted);
            }
            base.InvokeAsync(this.onBeginGetCategoriesDelegate, null, this.onEndGetCategoriesDelegate, this.onGetCategoriesCompletedDelegate, userState);
        }
        
        public System.Collections.Generic.List<Category> GetCategoriesForType(ItemType typeFilter) {
            return base.Channel.GetCategoriesForType(typeFilter);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCategoriesForType(ItemType typeFilter, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCategoriesForType(typeFilter, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<Category> EndGetCategoriesForType(System.IAsyncResult result) {
            return base.Channel.EndGetCategoriesForType(result);
        }
        
        private System.IAsyncResult OnBeginGetCategoriesForType(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ItemType typeFilter = ((ItemType)(inValues[0]));
            return this.BeginGetCategoriesForType(typeFilter, callback, asyncState);
        }
        
        private object[] OnEndGetCategoriesForType(System.IAsyncResult result) {
            System.Collections.Generic.List<Category> retVal = this.EndGetCategoriesForType(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetCategoriesForTypeCompleted(object state) {
            if ((this.getCategoriesForTypeCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.getCategoriesForTypeCompletedHandler(this, new GetCategoriesForTypeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCategoriesForTypeAsync(ItemType typeFilter) {
            this.GetCategoriesForTypeAsync(typeFilter, null);
        }
        
        public void GetCategoriesForTypeAsync(ItemType typeFilter, object userState) {
            if ((this.onBeginGetCategoriesForTypeDelegate == null)) {
                this.onBeginGetCategoriesForTypeDelegate = new BeginOperationDelegate(this.OnBeginGetCategoriesForType);
            }
            if ((this.onEndGetCategoriesForTypeDelegate == null)) {
                this.onEndGetCategoriesForTypeDelegate = new EndOperationDelegate(this.OnEndGetCategoriesForType);
            }
            if ((this.onGetCategoriesForTypeCompletedDelegate == null)) {
                this.onGetCategoriesForTypeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCategoriesForTypeCompleted);
            }
            base.InvokeAsync(this.onBeginGetCategoriesForTypeDelegate, new object[] {
                        typeFilter}, this.onEndGetCategoriesForTypeDelegate, this.onGetCategoriesForTypeCompletedDelegate, userState);
        }
        
        public System.Collections.Generic.List<Group> GetGroups() {
            return base.Channel.GetGroups();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetGroups(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetGroups(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<Group> EndGetGroups(System.IAsyncResult result) {
            return base.Channel.EndGetGroups(result);
        }
        
        private System.IAsyncResult OnBeginGetGroups(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetGroups(callback, asyncState);
        }
        
        private object[] OnEndGetGroups(System.IAsyncResult result) {
            System.Collections.Generic.List<Group> retVal = this.EndGetGroups(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetGroupsCompleted(object state) {
            if ((this.getGroupsCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.getGroupsCompletedHandler(this, new GetGroupsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetGroupsAsync() {
            this.GetGroupsAsync(null);
        }
        
        public void GetGroupsAsync(object userState) {
            if ((this.onBeginGetGroupsDelegate == null)) {
                this.onBeginGetGroupsDelegate = new BeginOperationDelegate(this.OnBeginGetGroups);
            }
            if ((this.onEndGetGroupsDelegate == null)) {
                this.onEndGetGroupsDelegate = new EndOperationDelegate(this.OnEndGetGroups);
            }
            if ((this.onGetGroupsCompletedDelegate == null)) {
                this.onGetGroupsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetGroupsCompleted);
            }
            base.InvokeAsync(this.onBeginGetGroupsDelegate, null, this.onEndGetGroupsDelegate, this.onGetGroupsCompletedDelegate, userState);
        }
        
        public System.Collections.Generic.List<Keyword> GetKeywords() {
            return base.Channel.GetKeywords();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetKeywords(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetKeywords(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<Keyword> EndGetKeywords(System.IAsyncResult result) {
            return base.Channel.EndGetKeywords(result);
        }
        
        private System.IAsyncResult OnBeginGetKeywords(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetKeywords(callback, asyncState);
        }
        
        private object[] OnEndGetKeywords(System.IAsyncResult result) {
            System.Collections.Generic.List<Keyword> retVal = this.EndGetKeywords(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetKeywordsCompleted(object state) {
            if ((this.getKeywordsCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.getKeywordsCompletedHandler(this, new GetKeywordsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetKeywordsAsync() {
            this.GetKeywordsAsync(null);
        }
        
        public void GetKeywordsAsync(object userState) {
            if ((this.onBeginGetKeywordsDelegate == null)) {
                this.onBeginGetKeywordsDelegate = new BeginOperationDelegate(this.OnBeginGetKeywords);
            }
            if ((this.onEndGetKeywordsDelegate == null)) {
                this.onEndGetKeywordsDelegate = new EndOperationDelegate(this.OnEndGetKeywords);
            }
            if ((this.onGetKeywordsCompletedDelegate == null)) {
                this.onGetKeywordsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetKeywordsCompleted);
            }
            base.InvokeAsync(this.onBeginGetKeywordsDelegate, null, this.onEndGetKeywordsDelegate, this.onGetKeywordsCompletedDelegate, userState);
        }
    }
}

namespace Belnotro.AppCloud.Services {
    using System.Diagnostics;
    using System.ServiceModel;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ItemSearchRequest", WrapperNamespace="urn:belnotro.net/2008/03/19/web/services", IsWrapped=true)]
    public class ItemSearchRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services")]
        public int CountPerPage;

        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services")]
        public int CurrentPageIndex;

        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services")]
        public int TotalResultsAvailable;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services", Order=0)]
        public System.Guid CategoryId;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services", Order=1)]
        public System.Guid GroupId;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services", Order=2)]
        public System.Nullable<ItemType> ItemType;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services", Order=3)]
        public string OrderBy;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services", Order=4)]
        public string Query;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services", Order=5)]
        public System.Collections.Generic.List<System.Guid> StatusIds;
        
        public ItemSearchRequest() {
        }
        
        public ItemSearchRequest(int CountPerPage, int CurrentPageIndex, int TotalResultsAvailable, System.Guid CategoryId, System.Guid GroupId, System.Nullable<ItemType> ItemType, string OrderBy, string Query, System.Collections.Generic.List<System.Guid> StatusIds) {
            this.CountPerPage = CountPerPage;
            this.CurrentPageIndex = CurrentPageIndex;
            this.TotalResultsAvailable = TotalResultsAvailable;
            this.CategoryId = CategoryId;
            this.GroupId = GroupId;
            this.ItemType = ItemType;
            this.OrderBy = OrderBy;
            this.Query = Query;
            this.StatusIds = StatusIds;
        }
    }
}

namespace Belnotro.AppCloud.Services {
    using System.Diagnostics;
    using System.ServiceModel;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SearchResultOf_Item", WrapperNamespace="urn:belnotro.net/2008/03/19/web/services", IsWrapped=true)]
    public class SearchResultOf_Item {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services")]
        public int CurrentPageIndex;

        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services")]
        public System.Collections.Generic.List<Item> Items;

        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services")]
        public long TotalResults;
        
        public SearchResultOf_Item() {
        }
        
        public SearchResultOf_Item(int CurrentPageIndex, System.Collections.Generic.List<Item> Items, long TotalResults) {
            this.CurrentPageIndex = CurrentPageIndex;
            this.Items = Items;
            this.TotalResults = TotalResults;
        }
    }
}

namespace Belnotro.AppCloud.Services {
    using System.Diagnostics;
    using System.ServiceModel;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetDemoStoriesRequest {
        
        public GetDemoStoriesRequest() {
        }
    }
}

namespace Belnotro.AppCloud.Services {
    using System.Diagnostics;
    using System.ServiceModel;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetCategoriesForTypeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetCategoriesForTypeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.Generic.List<Category> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Category>)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetGroupsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetGroupsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.Generic.List<Group> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Group>)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetKeywordsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetKeywordsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.Generic.List<Keyword> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Keyword>)(this.results[0]));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class SearchCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public SearchCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.Generic.List<Item> Items {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Item>)(this.results[0]));
            }
        }
        
        public long TotalResults {
            get {
                this.RaiseExceptionIfNecessary();
                return ((long)(this.results[1]));
            }
        }

        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[2]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class GetUserPortalListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetUserPortalListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.Generic.List<Group> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Group>)(this.results[0]));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class GetDemoStoriesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetDemoStoriesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.Generic.List<Item> Items {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.Generic.List<Item>)(this.results[0]));
            }
        }
        
        public long TotalResults {
            get {
                this.RaiseExceptionIfNecessary();
                return ((long)(this.results[1]));
            }
        }

        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[2]));
            }
        }
    }
}
