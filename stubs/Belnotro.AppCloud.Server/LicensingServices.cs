// Stands in for the vendor's cloud service: its licence server (ILicenseRetrievalService,
// ILicensingRegistrationService). It always refuses: no licence is granted, no key is accepted.
using System;
using System.ServiceModel;
using Belnotro.AppCloud.Licensing;
using Belnotro.AppCloud.Services;

namespace Belnotro.AppCloud.Server
{
    /// <summary>
    /// Grants no licence, whatever is asked: every request is answered with the WS-Security
    /// FailedAuthentication fault a licence server sends for credentials it does not accept.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    internal class LicenseRetrievalService : ILicenseRetrievalService
    {
        private const string WsSecurityNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";

        public LicenseResponse GetLicense(LicenseRequest request)
        {
            throw new FaultException(new FaultReason("No licence is granted for these credentials."),
                new FaultCode("FailedAuthentication", WsSecurityNamespace));
        }

        IAsyncResult ILicenseRetrievalService.BeginGetLicense(LicenseRequest request, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        LicenseResponse ILicenseRetrievalService.EndGetLicense(IAsyncResult result)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Accepts no product key: every key is answered with the UnregisteredKeyFault.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    internal class LicensingRegistrationService : ILicensingRegistrationService
    {
        public RegisterKeyResponse RegisterKey(RegisterKeyRequest request)
        {
            throw new FaultException<UnregisteredKeyFault>(new UnregisteredKeyFault(), "The product key is not registered.");
        }

        IAsyncResult ILicensingRegistrationService.BeginRegisterKey(RegisterKeyRequest request, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        RegisterKeyResponse ILicensingRegistrationService.EndRegisterKey(IAsyncResult result)
        {
            throw new NotSupportedException();
        }
    }
}
