namespace Belnotro.AppCloud.Services {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:belnotro.net/2008/07/30/web/services", ConfigurationName="Belnotro.AppCloud.Services.IUserManagementService")]
    public interface IUserManagementService {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/07/30/web/services/IUserManagementService/RegisterUser", ReplyAction="urn:belnotro.net/2008/07/30/web/services/IUserManagementService/RegisterUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.GeneralFault), Action="urn:belnotro.net/2008/07/30/web/services/IUserManagementService/RegisterUserGeneralF" +
            "aultFault", Name="GeneralFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.ValidationFault), Action="urn:belnotro.net/2008/07/30/web/services/IUserManagementService/RegisterUserValidati" +
            "onFaultFault", Name="ValidationFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        UserRegistrationResponse RegisterUser(UserRegistrationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/07/30/web/services/IUserManagementService/RegisterUser", ReplyAction="urn:belnotro.net/2008/07/30/web/services/IUserManagementService/RegisterUserResponse")]
        System.IAsyncResult BeginRegisterUser(UserRegistrationRequest request, System.AsyncCallback callback, object asyncState);
        
        UserRegistrationResponse EndRegisterUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/07/30/web/services/IUserManagementService/ValidateUsername", ReplyAction="urn:belnotro.net/2008/07/30/web/services/IUserManagementService/ValidateUsernameRespons" +
            "e")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.GeneralFault), Action="urn:belnotro.net/2008/07/30/web/services/IUserManagementService/ValidateUsernameGener" +
            "alFaultFault", Name="GeneralFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        BooleanResponse ValidateUsername(ValidateUsernameMessage request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/07/30/web/services/IUserManagementService/ValidateUsername", ReplyAction="urn:belnotro.net/2008/07/30/web/services/IUserManagementService/ValidateUsernameRespons" +
            "e")]
        System.IAsyncResult BeginValidateUsername(ValidateUsernameMessage request, System.AsyncCallback callback, object asyncState);
        
        BooleanResponse EndValidateUsername(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/07/30/web/services/IUserManagementService/AuthenticateUser", ReplyAction="urn:belnotro.net/2008/07/30/web/services/IUserManagementService/AuthenticateUserRespon" +
            "se")]
        AuthenticateUserResponse AuthenticateUser(AuthenticateUserRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/07/30/web/services/IUserManagementService/AuthenticateUser", ReplyAction="urn:belnotro.net/2008/07/30/web/services/IUserManagementService/AuthenticateUserRespon" +
            "se")]
        System.IAsyncResult BeginAuthenticateUser(AuthenticateUserRequest request, System.AsyncCallback callback, object asyncState);
        
        AuthenticateUserResponse EndAuthenticateUser(System.IAsyncResult result);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UserRegistrationRequest", WrapperNamespace="urn:belnotro.net/2008/07/30/web/services", IsWrapped=true)]
    public partial class UserRegistrationRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/07/30/web/services", Order=0)]
        public Belnotro.AppCloud.UserManagement.UserRegistration Request;
        
        public UserRegistrationRequest() {
        }
        
        public UserRegistrationRequest(Belnotro.AppCloud.UserManagement.UserRegistration Request) {
            this.Request = Request;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UserRegistrationResponse", WrapperNamespace="urn:belnotro.net/2008/07/30/web/services", IsWrapped=true)]
    public partial class UserRegistrationResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:belnotro.net/2008/07/30/web/services")]
        public System.Collections.Generic.List<Belnotro.AppCloud.ValidationItem> ValidationWarnings;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/07/30/web/services", Order=0)]
        public Belnotro.AppCloud.UserManagement.UserRegistration Result;
        
        public UserRegistrationResponse() {
        }
        
        public UserRegistrationResponse(System.Collections.Generic.List<Belnotro.AppCloud.ValidationItem> ValidationWarnings, Belnotro.AppCloud.UserManagement.UserRegistration Result) {
            this.ValidationWarnings = ValidationWarnings;
            this.Result = Result;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ValidateUsernameMessage", WrapperNamespace="urn:belnotro.net/2008/07/30/web/services", IsWrapped=true)]
    public partial class ValidateUsernameMessage {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/07/30/web/services", Order=0)]
        public string Username;
        
        public ValidateUsernameMessage() {
        }
        
        public ValidateUsernameMessage(string Username) {
            this.Username = Username;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="BooleanResponse", WrapperNamespace="urn:belnotro.net/2008/07/30/web/services", IsWrapped=true)]
    public partial class BooleanResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:belnotro.net/2008/07/30/web/services")]
        public System.Collections.Generic.List<Belnotro.AppCloud.ValidationItem> ValidationWarnings;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/07/30/web/services", Order=0)]
        public bool Result;
        
        public BooleanResponse() {
        }
        
        public BooleanResponse(System.Collections.Generic.List<Belnotro.AppCloud.ValidationItem> ValidationWarnings, bool Result) {
            this.ValidationWarnings = ValidationWarnings;
            this.Result = Result;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AuthenticateUser", WrapperNamespace="urn:belnotro.net/2008/07/30/web/services", IsWrapped=true)]
    public partial class AuthenticateUserRequest {
        
        public AuthenticateUserRequest() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AuthenticateUserResponse", WrapperNamespace="urn:belnotro.net/2008/07/30/web/services", IsWrapped=true)]
    public partial class AuthenticateUserResponse {
        
        public AuthenticateUserResponse() {
        }
    }
}
