namespace Belnotro.AppCloud.Groups.Proxy
{
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class GroupManagerServiceClient : System.ServiceModel.ClientBase<IGroupManagerService>, IGroupManagerService
        {
        
        private BeginOperationDelegate onBeginAddUsersDelegate;
        
        private EndOperationDelegate onEndAddUsersDelegate;
        
        private System.Threading.SendOrPostCallback onAddUsersCompletedDelegate;
        
        private BeginOperationDelegate onBeginCreateGroupsDelegate;
        
        private EndOperationDelegate onEndCreateGroupsDelegate;
        
        private System.Threading.SendOrPostCallback onCreateGroupsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetUserGroupsDelegate;
        
        private EndOperationDelegate onEndGetUserGroupsDelegate;
        
        private System.Threading.SendOrPostCallback onGetUserGroupsCompletedDelegate;
        
        private BeginOperationDelegate onBeginRemoveGroupsDelegate;
        
        private EndOperationDelegate onEndRemoveGroupsDelegate;
        
        private System.Threading.SendOrPostCallback onRemoveGroupsCompletedDelegate;
        
        private BeginOperationDelegate onBeginRemoveUsersDelegate;
        
        private EndOperationDelegate onEndRemoveUsersDelegate;
        
        private System.Threading.SendOrPostCallback onRemoveUsersCompletedDelegate;
        
        private BeginOperationDelegate onBeginUpdateGroupsDelegate;
        
        private EndOperationDelegate onEndUpdateGroupsDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateGroupsCompletedDelegate;

        /// <remarks/>
        public event System.EventHandler<AddUsersCompletedEventArgs> AddUsersCompleted;
        /// <remarks/>
        public event System.EventHandler<CreateGroupsCompletedEventArgs> CreateGroupsCompleted;
        /// <remarks/>
        public event System.EventHandler<GetUserGroupsCompletedEventArgs> GetUserGroupsCompleted;
        /// <remarks/>
        public event System.EventHandler<RemoveGroupsCompletedEventArgs> RemoveGroupsCompleted;
        /// <remarks/>
        public event System.EventHandler<RemoveUsersCompletedEventArgs> RemoveUsersCompleted;
        /// <remarks/>
        public event System.EventHandler<UpdateGroupsCompletedEventArgs> UpdateGroupsCompleted;

        /// <remarks/>
        public GroupManagerServiceClient()
        {
        }

        /// <remarks/>
        public GroupManagerServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }

        /// <remarks/>
        public GroupManagerServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        /// <remarks/>
        public GroupManagerServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        /// <remarks/>
        public GroupManagerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GroupUserRoleListResponse IGroupManagerService.AddUsers(GroupUserRoleListRequest request)
        {
            return base.Channel.AddUsers(request);
        }

        /// <remarks/>
        public System.Collections.Generic.List<Belnotro.AppCloud.ValidationItem> AddUsers(System.Collections.Generic.List<Belnotro.AppCloud.Groups.GroupUserRole> Request, out System.Collections.Generic.List<Belnotro.AppCloud.Groups.GroupUserRole> Result)
        {
            GroupUserRoleListRequest request = new GroupUserRoleListRequest();
            request.Request = Request;
            GroupUserRoleListResponse retVal = ((IGroupManagerService)(this)).AddUsers(request);
            Result = retVal.Result;
            return retVal.ValidationWarnings;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IGroupManagerService.BeginAddUsers(GroupUserRoleListRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginAddUsers(request, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddUsers(System.Collections.Generic.List<Belnotro.AppCloud.Groups.GroupUserRole> Request, System.AsyncCallback callback, object asyncState)
        {
            GroupUserRoleListRequest inValue = new GroupUserRoleListRequest();
            inValue.Request = Request;
            return ((IGroupManagerService)(this)).BeginAddUsers(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GroupUserRoleListResponse IGroupManagerService.EndAddUsers(System.IAsyncResult result)
        {
            return base.Channel.EndAddUsers(result);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<Belnotro.AppCloud.ValidationItem> EndAddUsers(System.IAsyncResult result, out System.Collections.Generic.List<Belnotro.AppCloud.Groups.GroupUserRole> Result1)
        {
            GroupUserRoleListResponse retVal = ((IGroupManagerService)(this)).EndAddUsers(result);
            Result1 = retVal.Result;
            return retVal.ValidationWarnings;
        }

        private System.IAsyncResult OnBeginAddUsers(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            System.Collections.Generic.List<Belnotro.AppCloud.Groups.GroupUserRole> Request = ((System.Collections.Generic.List<Belnotro.AppCloud.Groups.GroupUserRole>)(inValues[0]));
            return this.BeginAddUsers(Request, callback, asyncState);
        }

        private object[] OnEndAddUsers(System.IAsyncResult result)
        {
            System.Collections.Generic.List<Belnotro.AppCloud.Groups.GroupUserRole> Result1 = this.GetDefaultValueForInitialization<System.Collections.Generic.List<Belnotro.AppCloud.Groups.GroupUserRole>>();
            System.Collections.Generic.List<Belnotro.AppCloud.ValidationItem> retVal = this.EndAddUsers(result, out Result1);
            return new object[] {
                    Result1,
                    retVal};
        }

        private void OnAddUsersCompleted(object state)
        {
            if ((this.AddUsersCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddUsersCompleted(this, new AddUsersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void AddUsersAsync(System.Collections.Generic.List<Belnotro.AppCloud.Groups.GroupUserRole> Request)
        {
            this.AddUsersAsync(Request, null);
        }

        /// <remarks/>
        public void AddUsersAsync(System.Collections.Generic.List<Belnotro.AppCloud.Groups.GroupUserRole> Request, object userState)
        {
            if ((this.onBeginAddUsersDelegate == null))
            {
                this.onBeginAddUsersDelegate = new BeginOperationDelegate(this.OnBeginAddUsers);
            }
            if ((this.onEndAddUsersDelegate == null))
            {
                this.onEndAddUsersDelegate = new EndOperationDelegate(this.OnEndAddUsers);
            }
            if ((this.onAddUsersCompletedDelegate == null))
            {
                this.onAddUsersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddUsersCompleted);
            }
            base.InvokeAsync(this.onBeginAddUsersDelegate, new object[] {
                        Request}, this.onEndAddUsersDelegate, this.onAddUsersCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GroupListResponse IGroupManagerService.CreateGroups(GroupListRequest request)
        {
            return base.Channel.CreateGroups(request);
        }

        /// <remarks/>
        public System.Collections.Generic.List<Belnotro.AppCloud.ValidationItem> CreateGroups(System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group> Request, out System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group> Result)
        {
            GroupListRequest request = new GroupListRequest();
            request.Request = Request;
            GroupListResponse retVal = ((IGroupManagerService)(this)).CreateGroups(request);
            Result = retVal.Result;
            return retVal.ValidationWarnings;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IGroupManagerService.BeginCreateGroups(GroupListRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCreateGroups(request, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateGroups(System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group> Request, System.AsyncCallback callback, object asyncState)
        {
            GroupListRequest inValue = new GroupListRequest();
            inValue.Request = Request;
            return ((IGroupManagerService)(this)).BeginCreateGroups(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GroupListResponse IGroupManagerService.EndCreateGroups(System.IAsyncResult result)
        {
            return base.Channel.EndCreateGroups(result);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<Belnotro.AppCloud.ValidationItem> EndCreateGroups(System.IAsyncResult result, out System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group> Result1)
        {
            GroupListResponse retVal = ((IGroupManagerService)(this)).EndCreateGroups(result);
            Result1 = retVal.Result;
            return retVal.ValidationWarnings;
        }

        private System.IAsyncResult OnBeginCreateGroups(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group> Request = ((System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group>)(inValues[0]));
            return this.BeginCreateGroups(Request, callback, asyncState);
        }

        private object[] OnEndCreateGroups(System.IAsyncResult result)
        {
            System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group> Result1 = this.GetDefaultValueForInitialization<System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group>>();
            System.Collections.Generic.List<Belnotro.AppCloud.ValidationItem> retVal = this.EndCreateGroups(result, out Result1);
            return new object[] {
                    Result1,
                    retVal};
        }

        private void OnCreateGroupsCompleted(object state)
        {
            if ((this.CreateGroupsCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CreateGroupsCompleted(this, new CreateGroupsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void CreateGroupsAsync(System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group> Request)
        {
            this.CreateGroupsAsync(Request, null);
        }

        /// <remarks/>
        public void CreateGroupsAsync(System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group> Request, object userState)
        {
            if ((this.onBeginCreateGroupsDelegate == null))
            {
                this.onBeginCreateGroupsDelegate = new BeginOperationDelegate(this.OnBeginCreateGroups);
            }
            if ((this.onEndCreateGroupsDelegate == null))
            {
                this.onEndCreateGroupsDelegate = new EndOperationDelegate(this.OnEndCreateGroups);
            }
            if ((this.onCreateGroupsCompletedDelegate == null))
            {
                this.onCreateGroupsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateGroupsCompleted);
            }
            base.InvokeAsync(this.onBeginCreateGroupsDelegate, new object[] {
                        Request}, this.onEndCreateGroupsDelegate, this.onCreateGroupsCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GroupListResponse IGroupManagerService.GetUserGroups(GetUserGroupsRequest request)
        {
            return base.Channel.GetUserGroups(request);
        }

        /// <remarks/>
        public System.Collections.Generic.List<Belnotro.AppCloud.ValidationItem> GetUserGroups(out System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group> Result)
        {
            GetUserGroupsRequest request = new GetUserGroupsRequest();
            GroupListResponse retVal = ((IGroupManagerService)(this)).GetUserGroups(request);
            Result = retVal.Result;
            return retVal.ValidationWarnings;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IGroupManagerService.BeginGetUserGroups(GetUserGroupsRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetUserGroups(request, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUserGroups(System.AsyncCallback callback, object asyncState)
        {
            GetUserGroupsRequest inValue = new GetUserGroupsRequest();
            return ((IGroupManagerService)(this)).BeginGetUserGroups(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GroupListResponse IGroupManagerService.EndGetUserGroups(System.IAsyncResult result)
        {
            return base.Channel.EndGetUserGroups(result);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<Belnotro.AppCloud.ValidationItem> EndGetUserGroups(System.IAsyncResult result, out System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group> Result1)
        {
            GroupListResponse retVal = ((IGroupManagerService)(this)).EndGetUserGroups(result);
            Result1 = retVal.Result;
            return retVal.ValidationWarnings;
        }

        private System.IAsyncResult OnBeginGetUserGroups(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginGetUserGroups(callback, asyncState);
        }

        private object[] OnEndGetUserGroups(System.IAsyncResult result)
        {
            System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group> Result1 = this.GetDefaultValueForInitialization<System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group>>();
            System.Collections.Generic.List<Belnotro.AppCloud.ValidationItem> retVal = this.EndGetUserGroups(result, out Result1);
            return new object[] {
                    Result1,
                    retVal};
        }

        private void OnGetUserGroupsCompleted(object state)
        {
            if ((this.GetUserGroupsCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetUserGroupsCompleted(this, new GetUserGroupsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetUserGroupsAsync()
        {
            this.GetUserGroupsAsync(null);
        }

        /// <remarks/>
        public void GetUserGroupsAsync(object userState)
        {
            if ((this.onBeginGetUserGroupsDelegate == null))
            {
                this.onBeginGetUserGroupsDelegate = new BeginOperationDelegate(this.OnBeginGetUserGroups);
            }
            if ((this.onEndGetUserGroupsDelegate == null))
            {
                this.onEndGetUserGroupsDelegate = new EndOperationDelegate(this.OnEndGetUserGroups);
            }
            if ((this.onGetUserGroupsCompletedDelegate == null))
            {
                this.onGetUserGroupsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUserGroupsCompleted);
            }
            base.InvokeAsync(this.onBeginGetUserGroupsDelegate, null, this.onEndGetUserGroupsDelegate, this.onGetUserGroupsCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BooleanResponse IGroupManagerService.RemoveGroups(GroupListRequest request)
        {
            return base.Channel.RemoveGroups(request);
        }

        /// <remarks/>
        public System.Collections.Generic.List<Belnotro.AppCloud.ValidationItem> RemoveGroups(System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group> Request, out bool Result)
        {
            GroupListRequest request = new GroupListRequest();
            request.Request = Request;
            BooleanResponse retVal = ((IGroupManagerService)(this)).RemoveGroups(request);
            Result = retVal.Result;
            return retVal.ValidationWarnings;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IGroupManagerService.BeginRemoveGroups(GroupListRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginRemoveGroups(request, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRemoveGroups(System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group> Request, System.AsyncCallback callback, object asyncState)
        {
            GroupListRequest inValue = new GroupListRequest();
            inValue.Request = Request;
            return ((IGroupManagerService)(this)).BeginRemoveGroups(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BooleanResponse IGroupManagerService.EndRemoveGroups(System.IAsyncResult result)
        {
            return base.Channel.EndRemoveGroups(result);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<Belnotro.AppCloud.ValidationItem> EndRemoveGroups(System.IAsyncResult result, out bool Result1)
        {
            BooleanResponse retVal = ((IGroupManagerService)(this)).EndRemoveGroups(result);
            Result1 = retVal.Result;
            return retVal.ValidationWarnings;
        }

        private System.IAsyncResult OnBeginRemoveGroups(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group> Request = ((System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group>)(inValues[0]));
            return this.BeginRemoveGroups(Request, callback, asyncState);
        }

        private object[] OnEndRemoveGroups(System.IAsyncResult result)
        {
            bool Result1 = this.GetDefaultValueForInitialization<bool>();
            System.Collections.Generic.List<Belnotro.AppCloud.ValidationItem> retVal = this.EndRemoveGroups(result, out Result1);
            return new object[] {
                    Result1,
                    retVal};
        }

        private void OnRemoveGroupsCompleted(object state)
        {
            if ((this.RemoveGroupsCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RemoveGroupsCompleted(this, new RemoveGroupsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void RemoveGroupsAsync(System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group> Request)
        {
            this.RemoveGroupsAsync(Request, null);
        }

        /// <remarks/>
        public void RemoveGroupsAsync(System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group> Request, object userState)
        {
            if ((this.onBeginRemoveGroupsDelegate == null))
            {
                this.onBeginRemoveGroupsDelegate = new BeginOperationDelegate(this.OnBeginRemoveGroups);
            }
            if ((this.onEndRemoveGroupsDelegate == null))
            {
                this.onEndRemoveGroupsDelegate = new EndOperationDelegate(this.OnEndRemoveGroups);
            }
            if ((this.onRemoveGroupsCompletedDelegate == null))
            {
                this.onRemoveGroupsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveGroupsCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveGroupsDelegate, new object[] {
                        Request}, this.onEndRemoveGroupsDelegate, this.onRemoveGroupsCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BooleanResponse IGroupManagerService.RemoveUsers(GroupUserRoleListRequest request)
        {
            return base.Channel.RemoveUsers(request);
        }

        /// <remarks/>
        public System.Collections.Generic.List<Belnotro.AppCloud.ValidationItem> RemoveUsers(System.Collections.Generic.List<Belnotro.AppCloud.Groups.GroupUserRole> Request, out bool Result)
        {
            GroupUserRoleListRequest request = new GroupUserRoleListRequest();
            request.Request = Request;
            BooleanResponse retVal = ((IGroupManagerService)(this)).RemoveUsers(request);
            Result = retVal.Result;
            return retVal.ValidationWarnings;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IGroupManagerService.BeginRemoveUsers(GroupUserRoleListRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginRemoveUsers(request, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRemoveUsers(System.Collections.Generic.List<Belnotro.AppCloud.Groups.GroupUserRole> Request, System.AsyncCallback callback, object asyncState)
        {
            GroupUserRoleListRequest inValue = new GroupUserRoleListRequest();
            inValue.Request = Request;
            return ((IGroupManagerService)(this)).BeginRemoveUsers(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BooleanResponse IGroupManagerService.EndRemoveUsers(System.IAsyncResult result)
        {
            return base.Channel.EndRemoveUsers(result);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<Belnotro.AppCloud.ValidationItem> EndRemoveUsers(System.IAsyncResult result, out bool Result1)
        {
            BooleanResponse retVal = ((IGroupManagerService)(this)).EndRemoveUsers(result);
            Result1 = retVal.Result;
            return retVal.ValidationWarnings;
        }

        private System.IAsyncResult OnBeginRemoveUsers(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            System.Collections.Generic.List<Belnotro.AppCloud.Groups.GroupUserRole> Request = ((System.Collections.Generic.List<Belnotro.AppCloud.Groups.GroupUserRole>)(inValues[0]));
            return this.BeginRemoveUsers(Request, callback, asyncState);
        }

        private object[] OnEndRemoveUsers(System.IAsyncResult result)
        {
            bool Result1 = this.GetDefaultValueForInitialization<bool>();
            System.Collections.Generic.List<Belnotro.AppCloud.ValidationItem> retVal = this.EndRemoveUsers(result, out Result1);
            return new object[] {
                    Result1,
                    retVal};
        }

        private void OnRemoveUsersCompleted(object state)
        {
            if ((this.RemoveUsersCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RemoveUsersCompleted(this, new RemoveUsersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void RemoveUsersAsync(System.Collections.Generic.List<Belnotro.AppCloud.Groups.GroupUserRole> Request)
        {
            this.RemoveUsersAsync(Request, null);
        }

        /// <remarks/>
        public void RemoveUsersAsync(System.Collections.Generic.List<Belnotro.AppCloud.Groups.GroupUserRole> Request, object userState)
        {
            if ((this.onBeginRemoveUsersDelegate == null))
            {
                this.onBeginRemoveUsersDelegate = new BeginOperationDelegate(this.OnBeginRemoveUsers);
            }
            if ((this.onEndRemoveUsersDelegate == null))
            {
                this.onEndRemoveUsersDelegate = new EndOperationDelegate(this.OnEndRemoveUsers);
            }
            if ((this.onRemoveUsersCompletedDelegate == null))
            {
                this.onRemoveUsersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveUsersCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveUsersDelegate, new object[] {
                        Request}, this.onEndRemoveUsersDelegate, this.onRemoveUsersCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GroupListResponse IGroupManagerService.UpdateGroups(GroupListRequest request)
        {
            return base.Channel.UpdateGroups(request);
        }

        /// <remarks/>
        public System.Collections.Generic.List<Belnotro.AppCloud.ValidationItem> UpdateGroups(System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group> Request, out System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group> Result)
        {
            GroupListRequest request = new GroupListRequest();
            request.Request = Request;
            GroupListResponse retVal = ((IGroupManagerService)(this)).UpdateGroups(request);
            Result = retVal.Result;
            return retVal.ValidationWarnings;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IGroupManagerService.BeginUpdateGroups(GroupListRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginUpdateGroups(request, callback, asyncState);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateGroups(System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group> Request, System.AsyncCallback callback, object asyncState)
        {
            GroupListRequest inValue = new GroupListRequest();
            inValue.Request = Request;
            return ((IGroupManagerService)(this)).BeginUpdateGroups(inValue, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GroupListResponse IGroupManagerService.EndUpdateGroups(System.IAsyncResult result)
        {
            return base.Channel.EndUpdateGroups(result);
        }

        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Collections.Generic.List<Belnotro.AppCloud.ValidationItem> EndUpdateGroups(System.IAsyncResult result, out System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group> Result1)
        {
            GroupListResponse retVal = ((IGroupManagerService)(this)).EndUpdateGroups(result);
            Result1 = retVal.Result;
            return retVal.ValidationWarnings;
        }

        private System.IAsyncResult OnBeginUpdateGroups(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group> Request = ((System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group>)(inValues[0]));
            return this.BeginUpdateGroups(Request, callback, asyncState);
        }

        private object[] OnEndUpdateGroups(System.IAsyncResult result)
        {
            System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group> Result1 = this.GetDefaultValueForInitialization<System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group>>();
            System.Collections.Generic.List<Belnotro.AppCloud.ValidationItem> retVal = this.EndUpdateGroups(result, out Result1);
            return new object[] {
                    Result1,
                    retVal};
        }

        private void OnUpdateGroupsCompleted(object state)
        {
            if ((this.UpdateGroupsCompleted != null))
            {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdateGroupsCompleted(this, new UpdateGroupsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void UpdateGroupsAsync(System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group> Request)
        {
            this.UpdateGroupsAsync(Request, null);
        }

        /// <remarks/>
        public void UpdateGroupsAsync(System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group> Request, object userState)
        {
            if ((this.onBeginUpdateGroupsDelegate == null))
            {
                this.onBeginUpdateGroupsDelegate = new BeginOperationDelegate(this.OnBeginUpdateGroups);
            }
            if ((this.onEndUpdateGroupsDelegate == null))
            {
                this.onEndUpdateGroupsDelegate = new EndOperationDelegate(this.OnEndUpdateGroups);
            }
            if ((this.onUpdateGroupsCompletedDelegate == null))
            {
                this.onUpdateGroupsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateGroupsCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateGroupsDelegate, new object[] {
                        Request}, this.onEndUpdateGroupsDelegate, this.onUpdateGroupsCompletedDelegate, userState);
        }
    }
}
