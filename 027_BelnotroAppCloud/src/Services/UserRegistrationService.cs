/*
 * Calls the user management service for username validation and registration. Each operation has a
 * public wrapper and a private worker that retries. The worker rethrows any FaultException at
 * once. For other communication errors it blacklists the address and retries up to depth 25. Once
 * the worker gives up, the wrapper turns the error into a FaultException<GeneralFault> carrying
 * UnableToConnect, so callers only need to handle faults.
 */
using System.ServiceModel;

using Belnotro.AppCloud;
using Belnotro.AppCloud.UserManagement;

namespace Belnotro.AppCloud.Services
{
    public class UserRegistrationService
    {
        private const int MaxRecursionDepth = 25;
        private const string UnableToConnect = "Unable to connect to appservice.example.  Try again in a few minutes.";

        public BooleanResponse ValidateUsername(ValidateUsernameMessage userRequest)
        {
            try
            {
                return ValidateUsername(userRequest, 0);
            }

            catch (CommunicationException ex)
            {
                // Only a typed FaultException<T> passes through unchanged. A plain FaultException
                // has a non-generic type, so it is wrapped again as a GeneralFault.
                if (ex.GetType().IsGenericType && ex is FaultException)
                {
                    throw ex;
                }

                // The fault keeps the original message and exception type name, while Message
                // holds the fixed text shown to the user.
                var error = new GeneralFault();
                error.ExceptionMessage = ex.Message;
                error.ExceptionTypeName = ex.GetType().Name;
                error.Message = UnableToConnect;
                error.ResourceKey = "CommunicationException";
                // The fault code takes its name from ResourceKey, so both read
                // CommunicationException.
                throw new System.ServiceModel.FaultException<GeneralFault>(error, error.Message, new System.ServiceModel.FaultCode(error.ResourceKey));
            }
        }

        private BooleanResponse ValidateUsername(ValidateUsernameMessage userRequest, int recursionDepth)
        {
            var serviceManager = Instance.ServiceManager;
            var m_proxy = serviceManager.CreateServiceInstance<UserManagementServiceClient, IUserManagementService>();

            try
            {
                // Certificate errors arrive as MessageSecurityException, a non-fault
                // CommunicationException, so here they are retried on another address instead of
                // going to HandleException.
                return m_proxy.ValidateUsername(userRequest);
            }
            catch (CommunicationException ex)
            {
                if (ex is FaultException)
                {
                    throw ex;
                }

                // Depths 0 to 25 allow up to 26 attempts; after the last one the error goes to the
                // public wrapper, which converts it.
                if (recursionDepth >= MaxRecursionDepth)
                {
                    throw ex;
                }

                serviceManager.BlacklistAddress<UserManagementServiceClient, IUserManagementService>(m_proxy);
                return ValidateUsername(userRequest, ++recursionDepth);
            }
        }

        public UserRegistrationResponse RegisterUser(UserRegistrationRequest userRequest)
        {
            try
            {
                return RegisterUser(userRequest, 0);
            }
            catch (CommunicationException ex)
            {
                // Same translation as ValidateUsername: only generic faults pass through
                // untouched.
                if (ex.GetType().IsGenericType && ex is FaultException)
                {
                    throw ex;
                }

                var error = new GeneralFault();
                error.ExceptionMessage = ex.Message;
                error.ExceptionTypeName = ex.GetType().Name;
                error.Message = UnableToConnect;
                error.ResourceKey = "CommunicationException";
                throw new System.ServiceModel.FaultException<GeneralFault>(error, error.Message, new System.ServiceModel.FaultCode(error.ResourceKey));
            }
        }

        private UserRegistrationResponse RegisterUser(UserRegistrationRequest userRequest, int recursionDepth)
        {
            var serviceManager = Instance.ServiceManager;
            var m_proxy = serviceManager.CreateServiceInstance<UserManagementServiceClient, IUserManagementService>();

            try
            {
                return m_proxy.RegisterUser(userRequest);
            }
            catch (CommunicationException ex)
            {
                if (ex is FaultException)
                {
                    throw ex;
                }

                if (recursionDepth >= MaxRecursionDepth)
                {
                    throw ex;
                }

                serviceManager.BlacklistAddress<UserManagementServiceClient, IUserManagementService>(m_proxy);
                // The depth rises by one for each failed address; for example, the third attempt
                // runs at depth 2.
                return RegisterUser(userRequest, ++recursionDepth);
            }
        }
    }
}
