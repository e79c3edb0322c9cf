namespace Belnotro.AppCloud.Groups {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    using System.CodeDom.Compiler;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [MessageContractAttribute(WrapperName="GroupUserRoleListRequest", WrapperNamespace="urn:belnotro.net/2008/08/05/web/services/groups", IsWrapped=true)]
    public class GroupUserRoleListRequest {
        
        [MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/08/05/web/services/groups", Order=0)]
        public System.Collections.Generic.List<Belnotro.AppCloud.Groups.GroupUserRole> Request;
        
        public GroupUserRoleListRequest() {
        }
        
        public GroupUserRoleListRequest(System.Collections.Generic.List<Belnotro.AppCloud.Groups.GroupUserRole> Request) {
            this.Request = Request;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [MessageContractAttribute(WrapperName="GroupUserRoleListResponse", WrapperNamespace="urn:belnotro.net/2008/08/05/web/services/groups", IsWrapped=true)]
    public class GroupUserRoleListResponse {
        
        [MessageHeaderAttribute(Namespace="urn:belnotro.net/2008/08/05/web/services/groups")]
        public System.Collections.Generic.List<Belnotro.AppCloud.ValidationItem> ValidationWarnings;
        
        [MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/08/05/web/services/groups", Order=0)]
        public System.Collections.Generic.List<Belnotro.AppCloud.Groups.GroupUserRole> Result;
        
        public GroupUserRoleListResponse() {
        }
        
        public GroupUserRoleListResponse(System.Collections.Generic.List<Belnotro.AppCloud.ValidationItem> ValidationWarnings, System.Collections.Generic.List<Belnotro.AppCloud.Groups.GroupUserRole> Result) {
            this.ValidationWarnings = ValidationWarnings;
            this.Result = Result;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [MessageContractAttribute(WrapperName="GroupListRequest", WrapperNamespace="urn:belnotro.net/2008/08/05/web/services/groups", IsWrapped=true)]
    public class GroupListRequest {
        
        [MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/08/05/web/services/groups", Order=0)]
        public System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group> Request;
        
        public GroupListRequest() {
        }
        
        public GroupListRequest(System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group> Request) {
            this.Request = Request;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [MessageContractAttribute(WrapperName="GroupListResponse", WrapperNamespace="urn:belnotro.net/2008/08/05/web/services/groups", IsWrapped=true)]
    public class GroupListResponse {
        
        [MessageHeaderAttribute(Namespace="urn:belnotro.net/2008/08/05/web/services/groups")]
        public System.Collections.Generic.List<Belnotro.AppCloud.ValidationItem> ValidationWarnings;
        
        [MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/08/05/web/services/groups", Order=0)]
        public System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group> Result;
        
        public GroupListResponse() {
        }
        
        public GroupListResponse(System.Collections.Generic.List<Belnotro.AppCloud.ValidationItem> ValidationWarnings, System.Collections.Generic.List<Belnotro.AppCloud.Groups.Group> Result) {
            this.ValidationWarnings = ValidationWarnings;
            this.Result = Result;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [MessageContractAttribute(IsWrapped=false)]
    public class GetUserGroupsRequest {
        
        public GetUserGroupsRequest() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [MessageContractAttribute(WrapperName="BooleanResponse", WrapperNamespace="urn:belnotro.net/2008/08/05/web/services/groups", IsWrapped=true)]
    public class BooleanResponse {
        
        [MessageHeaderAttribute(Namespace="urn:belnotro.net/2008/08/05/web/services/groups")]
        public System.Collections.Generic.List<Belnotro.AppCloud.ValidationItem> ValidationWarnings;
        
        [MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/08/05/web/services/groups", Order=0)]
        public bool Result;
        
        public BooleanResponse() {
        }
        
        public BooleanResponse(System.Collections.Generic.List<Belnotro.AppCloud.ValidationItem> ValidationWarnings, bool Result) {
            this.ValidationWarnings = ValidationWarnings;
            this.Result = Result;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:belnotro.net/2008/08/05/web/services/groups", ConfigurationName="IGroupManagerService")]
    public interface IGroupManagerService {
        
        // CODEGEN: Generating message contract since the operation AddUsers is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/AddUsers", ReplyAction="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/AddUser" +
            "sResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.GeneralFault), Action="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/AddUsersGeneralFau" +
            "ltFault", Name="GeneralFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        Belnotro.AppCloud.Groups.GroupUserRoleListResponse AddUsers(Belnotro.AppCloud.Groups.GroupUserRoleListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/AddUsers", ReplyAction="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/AddUsersResponse")]
        System.IAsyncResult BeginAddUsers(Belnotro.AppCloud.Groups.GroupUserRoleListRequest request, System.AsyncCallback callback, object asyncState);
        
        Belnotro.AppCloud.Groups.GroupUserRoleListResponse EndAddUsers(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since the operation CreateGroups is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/CreateGroups", ReplyAction="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/Create" +
            "GroupsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.GeneralFault), Action="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/CreateGroupsG" +
            "eneralFaultFault", Name="GeneralFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        Belnotro.AppCloud.Groups.GroupListResponse CreateGroups(Belnotro.AppCloud.Groups.GroupListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/CreateGroup" +
            "s", ReplyAction="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/C" +
            "reateGroupsResponse")]
        System.IAsyncResult BeginCreateGroups(Belnotro.AppCloud.Groups.GroupListRequest request, System.AsyncCallback callback, object asyncState);
        
        Belnotro.AppCloud.Groups.GroupListResponse EndCreateGroups(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since the operation GetUserGroups is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/GetUserGroups"+
            "", ReplyAction="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/GetU" +
            "serGroupsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.GeneralFault), Action="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/GetUserGroups" +
            "GeneralFaultFault", Name="GeneralFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        Belnotro.AppCloud.Groups.GroupListResponse GetUserGroups(Belnotro.AppCloud.Groups.GetUserGroupsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/GetUserGrou" +
            "ps", ReplyAction="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/G" +
            "etUserGroupsResponse")]
        System.IAsyncResult BeginGetUserGroups(Belnotro.AppCloud.Groups.GetUserGroupsRequest request, System.AsyncCallback callback, object asyncState);
        
        Belnotro.AppCloud.Groups.GroupListResponse EndGetUserGroups(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since the operation RemoveGroups is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/RemoveGroups", ReplyAction="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/Remove" +
            "GroupsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.GeneralFault), Action="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/RemoveGroupsG" +
            "eneralFaultFault", Name="GeneralFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        Belnotro.AppCloud.Groups.BooleanResponse RemoveGroups(Belnotro.AppCloud.Groups.GroupListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/RemoveGroup" +
            "s", ReplyAction="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/R" +
            "emoveGroupsResponse")]
        System.IAsyncResult BeginRemoveGroups(Belnotro.AppCloud.Groups.GroupListRequest request, System.AsyncCallback callback, object asyncState);
        
        Belnotro.AppCloud.Groups.BooleanResponse EndRemoveGroups(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since the operation RemoveUsers is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/RemoveUsers", ReplyAction="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/Remove" +
            "UsersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.GeneralFault), Action="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/RemoveUsersGe" +
            "neralFaultFault", Name="GeneralFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        Belnotro.AppCloud.Groups.BooleanResponse RemoveUsers(Belnotro.AppCloud.Groups.GroupUserRoleListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/RemoveUser" +
            "s", ReplyAction="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/R" +
            "emoveUsersResponse")]
        System.IAsyncResult BeginRemoveUsers(Belnotro.AppCloud.Groups.GroupUserRoleListRequest request, System.AsyncCallback callback, object asyncState);
        
        Belnotro.AppCloud.Groups.BooleanResponse EndRemoveUsers(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since the operation UpdateGroups is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/UpdateGroups", ReplyAction="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/Update" +
            "GroupsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.GeneralFault), Action="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/UpdateGroupsG" +
            "eneralFaultFault", Name="GeneralFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        Belnotro.AppCloud.Groups.GroupListResponse UpdateGroups(Belnotro.AppCloud.Groups.GroupListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/UpdateGroup" +
            "s", ReplyAction="urn:belnotro.net/2008/08/05/web/services/groups/IGroupManagerService/U" +
            "pdateGroupsResponse")]
        System.IAsyncResult BeginUpdateGroups(Belnotro.AppCloud.Groups.GroupListRequest request, System.AsyncCallback callback, object asyncState);
        
        Belnotro.AppCloud.Groups.GroupListResponse EndUpdateGroups(System.IAsyncResult result);
    }
}
