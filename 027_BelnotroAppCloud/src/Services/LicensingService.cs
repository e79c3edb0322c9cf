/*
 * Client side of three licensing operations. Each one retries on another address after a non-fault
 * communication error, with at most 5 retries, so 6 attempts per call. RegisterKey closes its
 * proxy in a finally block. GetLicense is the only one that routes certificate errors through
 * ServiceManager.HandleException, and it can return null.
 */
using System.ServiceModel;
using System.ServiceModel.Security;
using Belnotro.AppCloud;
using Belnotro.AppCloud.Licensing;
namespace Belnotro.AppCloud.Services
{
    public class LicensingService
    {
        /// <summary>
        /// This is lower than the other services' 25: depths 0 to 5 give six attempts and five
        /// blacklisted addresses before the error is rethrown.
        /// </summary>
        private const int MaxRecursionDepth = 5;

        public RegisterKeyResponse RegisterKey(RegisterKeyRequest registerKeyRequest)
        {
            return RegisterKey(registerKeyRequest, 0);
        }

        private RegisterKeyResponse RegisterKey(RegisterKeyRequest registerKeyRequest, int recursionDepth)
        {
            var serviceManager = Instance.ServiceManager;
            var m_proxy = serviceManager.CreateServiceInstance<LicensingRegistrationServiceClient, ILicensingRegistrationService>();

            try
            {
                return m_proxy.RegisterKey(registerKeyRequest);
            }
            catch (CommunicationException ex)
            {
                // Server faults are rethrown before the depth check, so they are never retried.
                if (ex is FaultException)
                {
                    throw ex;
                }

                if (recursionDepth >= MaxRecursionDepth)
                {
                    throw;
                }

                // The address is blacklisted while the proxy is still open; the retry then builds
                // a new proxy from ServiceManager.
                serviceManager.BlacklistAddress<LicensingRegistrationServiceClient, ILicensingRegistrationService>(m_proxy);
                m_proxy.Close();
                return RegisterKey(registerKeyRequest, ++recursionDepth);
            }
            finally
            {
                m_proxy.Close();
            }
        }

        public ValidateKeyResponse ValidateKey(ValidateKeyRequest validateKeyRequest)
        {
            return ValidateKey(validateKeyRequest, 0);
        }

        private ValidateKeyResponse ValidateKey(ValidateKeyRequest validateKeyRequest, int recursionDepth)
        {
            var serviceManager = Instance.ServiceManager;
            var m_proxy = serviceManager.CreateServiceInstance<LicensingValidationServiceClient, ILicensingValidationService>();

            try
            {
                // Any non-fault CommunicationException, certificate errors included, is treated as
                // a bad address and retried.
                return m_proxy.ValidateKey(validateKeyRequest);
            }
            catch (CommunicationException ex)
            {
                if (ex is FaultException)
                {
                    throw ex;
                }

                if (recursionDepth >= MaxRecursionDepth)
                {
                    throw;
                }

                serviceManager.BlacklistAddress<LicensingValidationServiceClient, ILicensingValidationService>(m_proxy);
                return ValidateKey(validateKeyRequest, ++recursionDepth);
            }
        }

        public LicenseResponse GetLicense(LicenseRequest request)
        {
            return GetLicense(request, 0);
        }

        private LicenseResponse GetLicense(LicenseRequest request, int recursionDepth)
        {
            var serviceManager = Instance.ServiceManager;
            var m_proxy = serviceManager.CreateServiceInstance<LicenseRetrievalServiceClient, ILicenseRetrievalService>();

            try
            {
                var response = m_proxy.GetLicense(request);
                m_proxy.Close();
                return response;
            }
            catch (MessageSecurityException se)
            {
                // handle out of date certificate
                if (Instance.ServiceManager.HandleException(se))
                {
                    // Retries at the same depth, so accepted certificate updates don't use up
                    // MaxRecursionDepth.
                    return GetLicense(request, recursionDepth);
                }
                else
                {
                    // User does not wish to update the certificate, return null; the calling code should take appropriate action.
                    return null;
                }
            }
            catch (CommunicationException ex)
            {
                // Unlike RegisterKey, the depth check runs before the fault check. At depth 5 a
                // fault is still rethrown unchanged, so the result is the same.
                if (recursionDepth >= MaxRecursionDepth)
                {
                    throw;
                }

                if (ex is FaultException)
                {
                    throw ex;
                }

                // Any other communication failure marks this address as bad and tries again with
                // the depth plus one; for example, depth 2 becomes 3.
                serviceManager.BlacklistAddress<LicenseRetrievalServiceClient, ILicenseRetrievalService>(m_proxy);
                return GetLicense(request, ++recursionDepth);
            }
        }
    }
}
