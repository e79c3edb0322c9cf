namespace Belnotro.AppCloud.Services {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
#pragma warning disable 1591
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ItemSearchServiceClient : System.ServiceModel.ClientBase<IItemSearchService>, IItemSearchService {
        
        public event System.EventHandler<SearchCompletedEventArgs> SearchCompleted;
        
        public event System.EventHandler<GetUserPortalListCompletedEventArgs> GetUserPortalListCompleted;
        
        public event System.EventHandler<GetDemoStoriesCompletedEventArgs> GetDemoStoriesCompleted;
        
        private System.ServiceModel.ClientBase<IItemSearchService>.BeginOperationDelegate onBeginSearchDelegate;
        
        private System.ServiceModel.ClientBase<IItemSearchService>.EndOperationDelegate onEndSearchDelegate;
        
        private System.Threading.SendOrPostCallback onSearchCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IItemSearchService>.BeginOperationDelegate onBeginGetUserPortalListDelegate;
        
        private System.ServiceModel.ClientBase<IItemSearchService>.EndOperationDelegate onEndGetUserPortalListDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserPortalListCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IItemSearchService>.BeginOperationDelegate onBeginGetDemoStoriesDelegate;
        
        private System.ServiceModel.ClientBase<IItemSearchService>.EndOperationDelegate onEndGetDemoStoriesDelegate;
        
        private System.Threading.SendOrPostCallback onGetDemoStoriesCompletedDelegate;
        
        public ItemSearchServiceClient() {
        }
        
        public ItemSearchServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ItemSearchServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ItemSearchServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ItemSearchServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SearchResultOf_Item IItemSearchService.Search(ItemSearchRequest request) {
            return base.Channel.Search(request);
        }
        
        public System.Collections.Generic.List<Item> Search(int CountPerPage, ref int CurrentPageIndex, int TotalResultsAvailable, System.Guid CategoryId, System.Guid GroupId, System.Nullable<ItemType> ItemType, string OrderBy, string Query, System.Collections.Generic.List<System.Guid> StatusIds, out long TotalResults) {
            ItemSearchRequest inValue = new ItemSearchRequest();
            inValue.CountPerPage = CountPerPage;
            inValue.CurrentPageIndex = CurrentPageIndex;
            inValue.TotalResultsAvailable = TotalResultsAvailable;
            inValue.CategoryId = CategoryId;
            inValue.GroupId = GroupId;
            inValue.ItemType = ItemType;
            inValue.OrderBy = OrderBy;
            inValue.Query = Query;
            inValue.StatusIds = StatusIds;
            SearchResultOf_Item retVal = ((IItemSearchService)(this)).Search(inValue);
            CurrentPageIndex = retVal.CurrentPageIndex;
            TotalResults = retVal.TotalResults;
            return retVal.Items;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IItemSearchService.BeginSearch(ItemSearchRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSearch(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSearch(int CountPerPage, int CurrentPageIndex, int TotalResultsAvailable, System.Guid CategoryId, System.Guid GroupId, System.Nullable<ItemType> ItemType, string OrderBy, string Query, System.Collections.Generic.List<System.Guid> StatusIds, System.AsyncCallback callback, object asyncState) {
            ItemSearchRequest inValue = new ItemSearchRequest();
            inValue.CountPerPage = CountPerPage;
            inValue.CurrentPageIndex = CurrentPageIndex;
            inValue.TotalResultsAvailable = TotalResultsAvailable;
            inValue.CategoryId = CategoryId;
            inValue.GroupId = GroupId;
            inValue.ItemType = ItemType;
            inValue.OrderBy = OrderBy;
            inValue.Query = Query;
            inValue.StatusIds = StatusIds;
            return ((IItemSearchService)(this)).BeginSearch(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SearchResultOf_Item IItemSearchService.EndSearch(System.IAsyncResult result) {
            return base.Channel.EndSearch(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndSearch(System.IAsyncResult result, out System.Collections.Generic.List<Item> Items, out long TotalResults) {
            SearchResultOf_Item retVal = ((IItemSearchService)(this)).EndSearch(result);
            Items = retVal.Items;
            TotalResults = retVal.TotalResults;
            return retVal.CurrentPageIndex;
        }

        private System.IAsyncResult OnBeginSearch(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int CountPerPage = ((int)(inValues[0]));
            int CurrentPageIndex = ((int)(inValues[1]));
            int TotalResultsAvailable = ((int)(inValues[2]));
            System.Guid CategoryId = ((System.Guid)(inValues[3]));
            System.Guid GroupId = ((System.Guid)(inValues[4]));
            System.Nullable<ItemType> ItemType = ((System.Nullable<ItemType>)(inValues[5]));
            string OrderBy = ((string)(inValues[6]));
            string Query = ((string)(inValues[7]));
            System.Collections.Generic.List<System.Guid> StatusIds = ((System.Collections.Generic.List<System.Guid>)(inValues[8]));
            return this.BeginSearch(CountPerPage, CurrentPageIndex, TotalResultsAvailable, CategoryId, GroupId, ItemType, OrderBy, Query, StatusIds, callback, asyncState);
        }
        
        private object[] OnEndSearch(System.IAsyncResult result) {
            System.Collections.Generic.List<Item> Items = this.GetDefaultValueForInitialization<System.Collections.Generic.List<Item>>();
            long TotalResults = this.GetDefaultValueForInitialization<long>();
            int CurrentPageIndex = this.EndSearch(result, out Items, out TotalResults);
            return new object[] {
                    Items,
                    TotalResults,
                    CurrentPageIndex};
        }
        
        private void OnSearchCompleted(object state) {
            if ((this.SearchCompleted != null)) {
                System.ServiceModel.ClientBase<IItemSearchService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IItemSearchService>.InvokeAsyncCompletedEventArgs)(state));
                this.SearchCompleted(this, new SearchCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SearchAsync(int CountPerPage, int CurrentPageIndex, int TotalResultsAvailable, System.Guid CategoryId, System.Guid GroupId, System.Nullable<ItemType> ItemType, string OrderBy, string Query, System.Collections.Generic.List<System.Guid> StatusIds) {
            this.SearchAsync(CountPerPage, CurrentPageIndex, TotalResultsAvailable, CategoryId, GroupId, ItemType, OrderBy, Query, StatusIds, null);
        }
        
        public void SearchAsync(int CountPerPage, int CurrentPageIndex, int TotalResultsAvailable, System.Guid CategoryId, System.Guid GroupId, System.Nullable<ItemType> ItemType, string OrderBy, string Query, System.Collections.Generic.List<System.Guid> StatusIds, object userState) {
            if ((this.onBeginSearchDelegate == null)) {
                this.onBeginSearchDelegate = new System.ServiceModel.ClientBase<IItemSearchService>.BeginOperationDelegate(this.OnBeginSearch);
            }
            if ((this.onEndSearchDelegate == null)) {
                this.onEndSearchDelegate = new System.ServiceModel.ClientBase<IItemSearchService>.EndOperationDelegate(this.OnEndSearch);
            }
            if ((this.onSearchCompletedDelegate == null)) {
                this.onSearchCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSearchCompleted);
            }
            base.InvokeAsync(this.onBeginSearchDelegate, new object[] {
                        CountPerPage,
                        CurrentPageIndex,
                        TotalResultsAvailable,
                        CategoryId,
                        GroupId,
                        ItemType,
                        OrderBy,
                        Query,
                        StatusIds}, this.onEndSearchDelegate, this.onSearchCompletedDelegate, userState);
        }
        
        public System.Collections.Generic.List<Group> GetUserPortalList() {
            return base.Channel.GetUserPortalList();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUserPortalList(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserPortalList(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<Group> EndGetUserPortalList(System.IAsyncResult result) {
            return base.Channel.EndGetUserPortalList(result);
        }

        private System.IAsyncResult OnBeginGetUserPortalList(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetUserPortalList(callback, asyncState);
        }
        
        private object[] OnEndGetUserPortalList(System.IAsyncResult result) {
            System.Collections.Generic.List<Group> retVal = this.EndGetUserPortalList(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetUserPortalListCompleted(object state) {
            if ((this.GetUserPortalListCompleted != null)) {
                System.ServiceModel.ClientBase<IItemSearchService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IItemSearchService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUserPortalListCompleted(this, new GetUserPortalListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetUserPortalListAsync() {
            this.GetUserPortalListAsync(null);
        }
        
        public void GetUserPortalListAsync(object userState) {
            if ((this.onBeginGetUserPortalListDelegate == null)) {
                this.onBeginGetUserPortalListDelegate = new System.ServiceModel.ClientBase<IItemSearchService>.BeginOperationDelegate(this.OnBeginGetUserPortalList);
            }
            if ((this.onEndGetUserPortalListDelegate == null)) {
                this.onEndGetUserPortalListDelegate = new System.ServiceModel.ClientBase<IItemSearchService>.EndOperationDelegate(this.OnEndGetUserPortalList);
            }
            if ((this.onGetUserPortalListCompletedDelegate == null)) {
                this.onGetUserPortalListCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserPortalListCompleted);
            }
            base.InvokeAsync(this.onBeginGetUserPortalListDelegate, null, this.onEndGetUserPortalListDelegate, this.onGetUserPortalListCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SearchResultOf_Item IItemSearchService.GetDemoStories(GetDemoStoriesRequest request) {
            return base.Channel.GetDemoStories(request);
        }
        
        public int GetDemoStories(out System.Collections.Generic.List<Item> Items, out long TotalResults) {
            GetDemoStoriesRequest inValue = new GetDemoStoriesRequest();
            SearchResultOf_Item retVal = ((IItemSearchService)(this)).GetDemoStories(inValue);
            Items = retVal.Items;
            TotalResults = retVal.TotalResults;
            return retVal.CurrentPageIndex;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IItemSearchService.BeginGetDemoStories(GetDemoStoriesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDemoStories(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDemoStories(System.AsyncCallback callback, object asyncState) {
            GetDemoStoriesRequest inValue = new GetDemoStoriesRequest();
            return ((IItemSearchService)(this)).BeginGetDemoStories(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SearchResultOf_Item IItemSearchService.EndGetDemoStories(System.IAsyncResult result) {
            return base.Channel.EndGetDemoStories(result);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndGetDemoStories(System.IAsyncResult result, out System.Collections.Generic.List<Item> Items, out long TotalResults) {
            SearchResultOf_Item retVal = ((IItemSearchService)(this)).EndGetDemoStories(result);
            Items = retVal.Items;
            TotalResults = retVal.TotalResults;
            return retVal.CurrentPageIndex;
        }
        
        private System.IAsyncResult OnBeginGetDemoStories(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetDemoStories(callback, asyncState);
        }
        
        private object[] OnEndGetDemoStories(System.IAsyncResult result) {
            System.Collections.Generic.List<Item> Items = this.GetDefaultValueForInitialization<System.Collections.Generic.List<Item>>();
            long TotalResults = this.GetDefaultValueForInitialization<long>();
            int CurrentPageIndex = this.EndGetDemoStories(result, out Items, out TotalResults);
            return new object[] {
                    Items,
                    TotalResults,
                    CurrentPageIndex};
        }
        
        private void OnGetDemoStoriesCompleted(object state) {
            if ((this.GetDemoStoriesCompleted != null)) {
                System.ServiceModel.ClientBase<IItemSearchService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IItemSearchService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDemoStoriesCompleted(this, new GetDemoStoriesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDemoStoriesAsync() {
            this.GetDemoStoriesAsync(null);
        }
        
        public void GetDemoStoriesAsync(object userState) {
            if ((this.onBeginGetDemoStoriesDelegate == null)) {
                this.onBeginGetDemoStoriesDelegate = new System.ServiceModel.ClientBase<IItemSearchService>.BeginOperationDelegate(this.OnBeginGetDemoStories);
            }
            if ((this.onEndGetDemoStoriesDelegate == null)) {
                this.onEndGetDemoStoriesDelegate = new System.ServiceModel.ClientBase<IItemSearchService>.EndOperationDelegate(this.OnEndGetDemoStories);
            }
            if ((this.onGetDemoStoriesCompletedDelegate == null)) {
                this.onGetDemoStoriesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDemoStoriesCompleted);
            }
            base.InvokeAsync(this.onBeginGetDemoStoriesDelegate, null, this.onEndGetDemoStoriesDelegate, this.onGetDemoStoriesCompletedDelegate, userState);
        }
    }
#pragma warning restore 1591
}
