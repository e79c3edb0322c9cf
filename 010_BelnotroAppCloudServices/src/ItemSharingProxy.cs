#pragma warning disable 1591

namespace Belnotro.AppCloud.Services {
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class ItemShareServiceClient : System.ServiceModel.ClientBase<IItemShareService>, IItemShareService {
        
        private System.ServiceModel.ClientBase<IItemShareService>.BeginOperationDelegate onBeginAddItemInformationDelegate;
        
        private System.ServiceModel.ClientBase<IItemShareService>.EndOperationDelegate onEndAddItemInformationDelegate;

        private System.Threading.SendOrPostCallback onAddItemInformationCompletedDelegate;

        private System.ServiceModel.ClientBase<IItemShareService>.BeginOperationDelegate onBeginUpdateItemInformationDelegate;
        
        private System.ServiceModel.ClientBase<IItemShareService>.EndOperationDelegate onEndUpdateItemInformationDelegate;

        private System.Threading.SendOrPostCallback onUpdateItemInformationCompletedDelegate;

        private System.ServiceModel.ClientBase<IItemShareService>.BeginOperationDelegate onBeginUploadItemInformationDelegate;
        
        private System.ServiceModel.ClientBase<IItemShareService>.EndOperationDelegate onEndUploadItemInformationDelegate;

        private System.Threading.SendOrPostCallback onUploadItemInformationCompletedDelegate;

        private System.ServiceModel.ClientBase<IItemShareService>.BeginOperationDelegate onBeginUploadItemDelegate;

        private System.ServiceModel.ClientBase<IItemShareService>.EndOperationDelegate onEndUploadItemDelegate;

        private System.Threading.SendOrPostCallback onUploadItemCompletedDelegate;

        private System.ServiceModel.ClientBase<IItemShareService>.BeginOperationDelegate onBeginDowloadItemDelegate;

        private System.ServiceModel.ClientBase<IItemShareService>.EndOperationDelegate onEndDowloadItemDelegate;

        private System.Threading.SendOrPostCallback onDowloadItemCompletedDelegate;

        private System.ServiceModel.ClientBase<IItemShareService>.BeginOperationDelegate onBeginGetUserQuotaDelegate;
        
        private System.ServiceModel.ClientBase<IItemShareService>.EndOperationDelegate onEndGetUserQuotaDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserQuotaCompletedDelegate;

        /// <remarks/>
        private System.EventHandler<AddItemInformationCompletedEventArgs> addItemInformationCompleted;

        /// <remarks/>
        private System.EventHandler<UpdateItemInformationCompletedEventArgs> updateItemInformationCompleted;

        /// <remarks/>
        private System.EventHandler<UploadItemInformationCompletedEventArgs> uploadItemInformationCompleted;

        /// <remarks/>
        private System.EventHandler<UploadItemCompletedEventArgs> uploadItemCompleted;

        /// <remarks/>
        private System.EventHandler<DowloadItemCompletedEventArgs> dowloadItemCompleted;

        /// <remarks/>
        private System.EventHandler<GetUserQuotaCompletedEventArgs> getUserQuotaCompleted;

        /// <remarks/>
        public ItemShareServiceClient() {
        }

        /// <remarks/>
        public ItemShareServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        /// <remarks/>
        public ItemShareServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        /// <remarks/>
        public ItemShareServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        /// <remarks/>
        public ItemShareServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        /// <remarks/>
        public event System.EventHandler<AddItemInformationCompletedEventArgs> AddItemInformationCompleted
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.addItemInformationCompleted += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.addItemInformationCompleted -= value;
            }
        }

        /// <remarks/>
        public event System.EventHandler<UpdateItemInformationCompletedEventArgs> UpdateItemInformationCompleted
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.updateItemInformationCompleted += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.updateItemInformationCompleted -= value;
            }
        }

        /// <remarks/>
        public event System.EventHandler<UploadItemInformationCompletedEventArgs> UploadItemInformationCompleted
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.uploadItemInformationCompleted += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.uploadItemInformationCompleted -= value;
            }
        }

        /// <remarks/>
        public event System.EventHandler<UploadItemCompletedEventArgs> UploadItemCompleted
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.uploadItemCompleted += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.uploadItemCompleted -= value;
            }
        }

        /// <remarks/>
        public event System.EventHandler<DowloadItemCompletedEventArgs> DowloadItemCompleted
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.dowloadItemCompleted += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.dowloadItemCompleted -= value;
            }
        }

        /// <remarks/>
        public event System.EventHandler<GetUserQuotaCompletedEventArgs> GetUserQuotaCompleted
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.getUserQuotaCompleted += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.getUserQuotaCompleted -= value;
            }
        }
        
        /// <remarks/>
        public Item AddItemInformation(Item information) {
            return base.Channel.AddItemInformation(information);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddItemInformation(Item information, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddItemInformation(information, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Item EndAddItemInformation(System.IAsyncResult result) {
            return base.Channel.EndAddItemInformation(result);
        }
        
        private System.IAsyncResult OnBeginAddItemInformation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Item information = ((Item)(inValues[0]));
            return this.BeginAddItemInformation(information, callback, asyncState);
        }
        
        private object[] OnEndAddItemInformation(System.IAsyncResult result) {
            Item retVal = this.EndAddItemInformation(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddItemInformationCompleted(object state) {
            if ((this.addItemInformationCompleted != null)) {
                System.ServiceModel.ClientBase<IItemShareService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IItemShareService>.InvokeAsyncCompletedEventArgs)(state));
                this.addItemInformationCompleted(this, new AddItemInformationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void AddItemInformationAsync(Item information) {
            this.AddItemInformationAsync(information, null);
        }
        
        /// <remarks/>
        public void AddItemInformationAsync(Item information, object userState) {
            if ((this.onBeginAddItemInformationDelegate == null)) {
                this.onBeginAddItemInformationDelegate = new System.ServiceModel.ClientBase<IItemShareService>.BeginOperationDelegate(this.OnBeginAddItemInformation);
            }
            if ((this.onEndAddItemInformationDelegate == null)) {
                this.onEndAddItemInformationDelegate = new System.ServiceModel.ClientBase<IItemShareService>.EndOperationDelegate(this.OnEndAddItemInformation);
            }
            if ((this.onAddItemInformationCompletedDelegate == null)) {
                this.onAddItemInformationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddItemInformationCompleted);
            }
            base.InvokeAsync(this.onBeginAddItemInformationDelegate, new object[] {
                        information}, this.onEndAddItemInformationDelegate, this.onAddItemInformationCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public Item UpdateItemInformation(Item information) {
            return base.Channel.UpdateItemInformation(information);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateItemInformation(Item information, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateItemInformation(information, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Item EndUpdateItemInformation(System.IAsyncResult result) {
            return base.Channel.EndUpdateItemInformation(result);
        }
        
        private System.IAsyncResult OnBeginUpdateItemInformation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Item information = ((Item)(inValues[0]));
            return this.BeginUpdateItemInformation(information, callback, asyncState);
        }
        
        private object[] OnEndUpdateItemInformation(System.IAsyncResult result) {
            Item retVal = this.EndUpdateItemInformation(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUpdateItemInformationCompleted(object state) {
            if ((this.updateItemInformationCompleted != null)) {
                System.ServiceModel.ClientBase<IItemShareService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IItemShareService>.InvokeAsyncCompletedEventArgs)(state));
                this.updateItemInformationCompleted(this, new UpdateItemInformationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UpdateItemInformationAsync(Item information) {
            this.UpdateItemInformationAsync(information, null);
        }
        
        /// <remarks/>
        public void UpdateItemInformationAsync(Item information, object userState) {
            if ((this.onBeginUpdateItemInformationDelegate == null)) {
                this.onBeginUpdateItemInformationDelegate = new System.ServiceModel.ClientBase<IItemShareService>.BeginOperationDelegate(this.OnBeginUpdateItemInformation);
            }
            if ((this.onEndUpdateItemInformationDelegate == null)) {
                this.onEndUpdateItemInformationDelegate = new System.ServiceModel.ClientBase<IItemShareService>.EndOperationDelegate(this.OnEndUpdateItemInformation);
            }
            if ((this.onUpdateItemInformationCompletedDelegate == null)) {
                this.onUpdateItemInformationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateItemInformationCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateItemInformationDelegate, new object[] {
                        information}, this.onEndUpdateItemInformationDelegate, this.onUpdateItemInformationCompletedDelegate, userState);
        }

        /// <remarks/>
        public Item UploadItemInformation(Item information) {
            return base.Channel.UploadItemInformation(information);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUploadItemInformation(Item information, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUploadItemInformation(information, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Item EndUploadItemInformation(System.IAsyncResult result) {
            return base.Channel.EndUploadItemInformation(result);
        }
        
        private System.IAsyncResult OnBeginUploadItemInformation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Item information = ((Item)(inValues[0]));
            return this.BeginUploadItemInformation(information, callback, asyncState);
        }
        
        private object[] OnEndUploadItemInformation(System.IAsyncResult result) {
            Item retVal = this.EndUploadItemInformation(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUploadItemInformationCompleted(object state) {
            if ((this.uploadItemInformationCompleted != null)) {
                System.ServiceModel.ClientBase<IItemShareService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IItemShareService>.InvokeAsyncCompletedEventArgs)(state));
                this.uploadItemInformationCompleted(this, new UploadItemInformationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UploadItemInformationAsync(Item information) {
            this.UploadItemInformationAsync(information, null);
        }
        
        /// <remarks/>
        public void UploadItemInformationAsync(Item information, object userState) {
            if ((this.onBeginUploadItemInformationDelegate == null)) {
                this.onBeginUploadItemInformationDelegate = new System.ServiceModel.ClientBase<IItemShareService>.BeginOperationDelegate(this.OnBeginUploadItemInformation);
            }
            if ((this.onEndUploadItemInformationDelegate == null)) {
                this.onEndUploadItemInformationDelegate = new System.ServiceModel.ClientBase<IItemShareService>.EndOperationDelegate(this.OnEndUploadItemInformation);
            }
            if ((this.onUploadItemInformationCompletedDelegate == null)) {
                this.onUploadItemInformationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadItemInformationCompleted);
            }
            base.InvokeAsync(this.onBeginUploadItemInformationDelegate, new object[] {
                        information}, this.onEndUploadItemInformationDelegate, this.onUploadItemInformationCompletedDelegate, userState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ItemMessage IItemShareService.UploadItem(ItemStreamMessage request) {
            return base.Channel.UploadItem(request);
        }
        
        /// <remarks/>
        public Item UploadItem(System.Guid ItemGuid, System.IO.Stream ItemStream, out UserQuotaInfo NewQuotaInfo) {
            ItemStreamMessage inValue = new ItemStreamMessage();
            inValue.ItemGuid = ItemGuid;
            inValue.ItemStream = ItemStream;
            ItemMessage retVal = ((IItemShareService)(this)).UploadItem(inValue);
            NewQuotaInfo = retVal.NewQuotaInfo;
            return retVal.Item;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IItemShareService.BeginUploadItem(ItemStreamMessage request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUploadItem(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUploadItem(System.Guid ItemGuid, System.IO.Stream ItemStream, System.AsyncCallback callback, object asyncState) {
            ItemStreamMessage inValue = new ItemStreamMessage();
            inValue.ItemGuid = ItemGuid;
            inValue.ItemStream = ItemStream;
            return ((IItemShareService)(this)).BeginUploadItem(inValue, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ItemMessage IItemShareService.EndUploadItem(System.IAsyncResult result) {
            return base.Channel.EndUploadItem(result);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Item EndUploadItem(System.IAsyncResult result, out UserQuotaInfo NewQuotaInfo) {
            ItemMessage retVal = ((IItemShareService)(this)).EndUploadItem(result);
            NewQuotaInfo = retVal.NewQuotaInfo;
            return retVal.Item;
        }
        
        private System.IAsyncResult OnBeginUploadItem(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid ItemGuid = ((System.Guid)(inValues[0]));
            System.IO.Stream ItemStream = ((System.IO.Stream)(inValues[1]));
            return this.BeginUploadItem(ItemGuid, ItemStream, callback, asyncState);
        }
        
        private object[] OnEndUploadItem(System.IAsyncResult result) {
            UserQuotaInfo NewQuotaInfo;
            Item retVal = this.EndUploadItem(result, out NewQuotaInfo);
            return new object[] {
                    NewQuotaInfo,
                    retVal};
        }
        
        private void OnUploadItemCompleted(object state) {
            if ((this.uploadItemCompleted != null)) {
                System.ServiceModel.ClientBase<IItemShareService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IItemShareService>.InvokeAsyncCompletedEventArgs)(state));
                this.uploadItemCompleted(this, new UploadItemCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void UploadItemAsync(System.Guid ItemGuid, System.IO.Stream ItemStream) {
            this.UploadItemAsync(ItemGuid, ItemStream, null);
        }
        
        /// <remarks/>
        public void UploadItemAsync(System.Guid ItemGuid, System.IO.Stream ItemStream, object userState) {
            if ((this.onBeginUploadItemDelegate == null)) {
                this.onBeginUploadItemDelegate = new System.ServiceModel.ClientBase<IItemShareService>.BeginOperationDelegate(this.OnBeginUploadItem);
            }
            if ((this.onEndUploadItemDelegate == null)) {
                this.onEndUploadItemDelegate = new System.ServiceModel.ClientBase<IItemShareService>.EndOperationDelegate(this.OnEndUploadItem);
            }
            if ((this.onUploadItemCompletedDelegate == null)) {
                this.onUploadItemCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUploadItemCompleted);
            }
            base.InvokeAsync(this.onBeginUploadItemDelegate, new object[] {
                        ItemGuid,
                        ItemStream}, this.onEndUploadItemDelegate, this.onUploadItemCompletedDelegate, userState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ItemStreamMessage IItemShareService.DowloadItem(ItemMessage request) {
            return base.Channel.DowloadItem(request);
        }
        
        /// <remarks/>
        public System.Guid DowloadItem(Item Item, UserQuotaInfo NewQuotaInfo, out System.IO.Stream ItemStream) {
            ItemMessage inValue = new ItemMessage();
            inValue.Item = Item;
            inValue.NewQuotaInfo = NewQuotaInfo;
            ItemStreamMessage retVal = ((IItemShareService)(this)).DowloadItem(inValue);
            ItemStream = retVal.ItemStream;
            return retVal.ItemGuid;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IItemShareService.BeginDowloadItem(ItemMessage request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDowloadItem(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDowloadItem(Item Item, UserQuotaInfo NewQuotaInfo, System.AsyncCallback callback, object asyncState) {
            ItemMessage inValue = new ItemMessage();
            inValue.Item = Item;
            inValue.NewQuotaInfo = NewQuotaInfo;
            return ((IItemShareService)(this)).BeginDowloadItem(inValue, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ItemStreamMessage IItemShareService.EndDowloadItem(System.IAsyncResult result) {
            return base.Channel.EndDowloadItem(result);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Guid EndDowloadItem(System.IAsyncResult result, out System.IO.Stream ItemStream) {
            ItemStreamMessage retVal = ((IItemShareService)(this)).EndDowloadItem(result);
            ItemStream = retVal.ItemStream;
            return retVal.ItemGuid;
        }
        
        private System.IAsyncResult OnBeginDowloadItem(object[] inValues, System.AsyncCallback callback, object asyncState) {
            Item Item = ((Item)(inValues[0]));
            UserQuotaInfo NewQuotaInfo = ((UserQuotaInfo)(inValues[1]));
            return this.BeginDowloadItem(Item, NewQuotaInfo, callback, asyncState);
        }
        
        private object[] OnEndDowloadItem(System.IAsyncResult result) {
            System.IO.Stream ItemStream;
            System.Guid retVal = this.EndDowloadItem(result, out ItemStream);
            return new object[] {
                    ItemStream,
                    retVal};
        }
        
        private void OnDowloadItemCompleted(object state) {
            if ((this.dowloadItemCompleted != null)) {
                System.ServiceModel.ClientBase<IItemShareService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IItemShareService>.InvokeAsyncCompletedEventArgs)(state));
                this.dowloadItemCompleted(this, new DowloadItemCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void DowloadItemAsync(Item Item, UserQuotaInfo NewQuotaInfo) {
            this.DowloadItemAsync(Item, NewQuotaInfo, null);
        }
        
        /// <remarks/>
        public void DowloadItemAsync(Item Item, UserQuotaInfo NewQuotaInfo, object userState) {
            if ((this.onBeginDowloadItemDelegate == null)) {
                this.onBeginDowloadItemDelegate = new System.ServiceModel.ClientBase<IItemShareService>.BeginOperationDelegate(this.OnBeginDowloadItem);
            }
            if ((this.onEndDowloadItemDelegate == null)) {
                this.onEndDowloadItemDelegate = new System.ServiceModel.ClientBase<IItemShareService>.EndOperationDelegate(this.OnEndDowloadItem);
            }
            if ((this.onDowloadItemCompletedDelegate == null)) {
                this.onDowloadItemCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDowloadItemCompleted);
            }
            base.InvokeAsync(this.onBeginDowloadItemDelegate, new object[] {
                        Item,
                        NewQuotaInfo}, this.onEndDowloadItemDelegate, this.onDowloadItemCompletedDelegate, userState);
        }

        /// <remarks/>
        public UserQuotaInfo GetUserQuota() {
            return base.Channel.GetUserQuota();
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUserQuota(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUserQuota(callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public UserQuotaInfo EndGetUserQuota(System.IAsyncResult result) {
            return base.Channel.EndGetUserQuota(result);
        }
        
        private System.IAsyncResult OnBeginGetUserQuota(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetUserQuota(callback, asyncState);
        }
        
        private object[] OnEndGetUserQuota(System.IAsyncResult result) {
            UserQuotaInfo retVal = this.EndGetUserQuota(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetUserQuotaCompleted(object state) {
            if ((this.getUserQuotaCompleted != null)) {
                System.ServiceModel.ClientBase<IItemShareService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IItemShareService>.InvokeAsyncCompletedEventArgs)(state));
                this.getUserQuotaCompleted(this, new GetUserQuotaCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetUserQuotaAsync() {
            this.GetUserQuotaAsync(null);
        }
        
        /// <remarks/>
        public void GetUserQuotaAsync(object userState) {
            if ((this.onBeginGetUserQuotaDelegate == null)) {
                this.onBeginGetUserQuotaDelegate = new System.ServiceModel.ClientBase<IItemShareService>.BeginOperationDelegate(this.OnBeginGetUserQuota);
            }
            if ((this.onEndGetUserQuotaDelegate == null)) {
                this.onEndGetUserQuotaDelegate = new System.ServiceModel.ClientBase<IItemShareService>.EndOperationDelegate(this.OnEndGetUserQuota);
            }
            if ((this.onGetUserQuotaCompletedDelegate == null)) {
                this.onGetUserQuotaCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserQuotaCompleted);
            }
            base.InvokeAsync(this.onBeginGetUserQuotaDelegate, null, this.onEndGetUserQuotaDelegate, this.onGetUserQuotaCompletedDelegate, userState);
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class AddItemInformationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        /// <remarks/>
        public AddItemInformationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public Item Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Item)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class UpdateItemInformationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        /// <remarks/>
        public UpdateItemInformationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public Item Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Item)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class UploadItemInformationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        /// <remarks/>
        public UploadItemInformationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public Item Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Item)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class UploadItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        /// <remarks/>
        public UploadItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public UserQuotaInfo NewQuotaInfo {
            get {
                this.RaiseExceptionIfNecessary();
                return ((UserQuotaInfo)(this.results[0]));
            }
        }
        
        /// <remarks/>
        public Item Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Item)(this.results[1]));
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class DowloadItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        /// <remarks/>
        public DowloadItemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public System.IO.Stream ItemStream {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.IO.Stream)(this.results[0]));
            }
        }
        
        /// <remarks/>
        public System.Guid Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Guid)(this.results[1]));
            }
        }
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class GetUserQuotaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        /// <remarks/>
        public GetUserQuotaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public UserQuotaInfo Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((UserQuotaInfo)(this.results[0]));
            }
        }
    }
}

#pragma warning restore 1591
