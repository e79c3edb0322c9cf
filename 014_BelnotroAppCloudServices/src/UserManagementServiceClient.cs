namespace Belnotro.AppCloud.Services {
    // The client of IUserManagementService, written like the generated clients beside it.
    // ServiceManager (027) builds it with the (binding, address) constructor;
    // UserRegistrationService calls RegisterUser and ValidateUsername.
    public class UserManagementServiceClient : System.ServiceModel.ClientBase<IUserManagementService>, IUserManagementService {
        /// <summary>
        /// ClientBase reads the endpoint for IUserManagementService from the application
        /// configuration, and throws if none is configured.
        /// </summary>
        public UserManagementServiceClient() {
        }
        
        /// <summary>
        /// Used when the binding and address come from code, so no configuration entry is needed.
        /// </summary>
        public UserManagementServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// All calls share one channel, which opens on first use. Once a communication error faults
        /// it, every later call on this client fails, so build a new client instead.
        /// </summary>
        public UserRegistrationResponse RegisterUser(UserRegistrationRequest request) {
            return base.Channel.RegisterUser(request);
        }
        
        /// <summary>
        /// Each Begin method pairs with its End method. Pass the IAsyncResult from Begin to End,
        /// which returns the response or rethrows the call's failure. EditorBrowsable(Advanced)
        /// hides these from default member lists.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRegisterUser(UserRegistrationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegisterUser(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public UserRegistrationResponse EndRegisterUser(System.IAsyncResult result) {
            return base.Channel.EndRegisterUser(result);
        }
        
        public BooleanResponse ValidateUsername(ValidateUsernameMessage request) {
            return base.Channel.ValidateUsername(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginValidateUsername(ValidateUsernameMessage request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginValidateUsername(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public BooleanResponse EndValidateUsername(System.IAsyncResult result) {
            return base.Channel.EndValidateUsername(result);
        }
        
        public AuthenticateUserResponse AuthenticateUser(AuthenticateUserRequest request) {
            return base.Channel.AuthenticateUser(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAuthenticateUser(AuthenticateUserRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAuthenticateUser(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public AuthenticateUserResponse EndAuthenticateUser(System.IAsyncResult result) {
            return base.Channel.EndAuthenticateUser(result);
        }
    }
}
