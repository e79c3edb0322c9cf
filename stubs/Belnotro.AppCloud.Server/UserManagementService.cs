// Stands in for the vendor's cloud service: its sign-in service (IUserManagementService), as a
// plain stand-in that registers the names given and says whether a name is free.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Belnotro.AppCloud.Services;
using Belnotro.AppCloud.UserManagement;

namespace Belnotro.AppCloud.Server
{
    /// <summary>
    /// Registered names are kept in users.txt, one a line, in the order they were registered; names
    /// compare without regard to case. No password is kept.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    internal class UserManagementService : IUserManagementService
    {
        private readonly string m_usersFile;

        internal UserManagementService(string usersFile)
        {
            m_usersFile = usersFile;
        }

        /// <summary>
        /// Registers the name given and answers the registration with its user id (its line in
        /// users.txt), a new user guid and the time; a name that is empty or taken is refused with
        /// a ValidationFault.
        /// </summary>
        public UserRegistrationResponse RegisterUser(UserRegistrationRequest request)
        {
            UserRegistration registration = request.Request;
            lock (this)
            {
                List<string> names = ReadNames();
                if (registration == null || string.IsNullOrEmpty(registration.UserName) || IsTaken(names, registration.UserName))
                {
                    throw new FaultException<ValidationFault>(new ValidationFault(), "The user name is empty or already taken.");
                }

                Directory.CreateDirectory(Path.GetDirectoryName(m_usersFile));
                File.AppendAllText(m_usersFile, registration.UserName + Environment.NewLine);

                registration.UserId = names.Count + 1;
                registration.UserGuid = Guid.NewGuid();
                registration.CreateDate = DateTime.UtcNow;
                registration.Password = null;
            }
            return new UserRegistrationResponse(null, registration);
        }

        /// <summary>
        /// True when the name can be registered: it is not empty and nobody has registered it.
        /// </summary>
        public BooleanResponse ValidateUsername(ValidateUsernameMessage request)
        {
            lock (this)
            {
                bool free = !string.IsNullOrEmpty(request.Username) && !IsTaken(ReadNames(), request.Username);
                return new BooleanResponse(null, free);
            }
        }

        private List<string> ReadNames()
        {
            return File.Exists(m_usersFile) ? File.ReadAllLines(m_usersFile).Where(n => n.Length > 0).ToList() : new List<string>();
        }

        private static bool IsTaken(List<string> names, string name)
        {
            return names.Any(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
        }

        AuthenticateUserResponse IUserManagementService.AuthenticateUser(AuthenticateUserRequest request)
        {
            throw new NotSupportedException();
        }

        IAsyncResult IUserManagementService.BeginRegisterUser(UserRegistrationRequest request, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        UserRegistrationResponse IUserManagementService.EndRegisterUser(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        IAsyncResult IUserManagementService.BeginValidateUsername(ValidateUsernameMessage request, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        BooleanResponse IUserManagementService.EndValidateUsername(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        IAsyncResult IUserManagementService.BeginAuthenticateUser(AuthenticateUserRequest request, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        AuthenticateUserResponse IUserManagementService.EndAuthenticateUser(IAsyncResult result)
        {
            throw new NotSupportedException();
        }
    }
}
