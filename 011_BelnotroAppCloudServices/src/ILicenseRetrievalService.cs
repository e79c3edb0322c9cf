namespace Belnotro.AppCloud.Services {
    using System.ServiceModel;

    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [MessageContract(WrapperName="RegisterKeyRequest", WrapperNamespace="urn:belnotro.net/2008/03/19/web/services", IsWrapped=true)]
    public class RegisterKeyRequest {
        [MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services", Order=0)]
        public Belnotro.AppCloud.Licensing.OperatingSystemDetail OperatingSystemInformation;
        
        [MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services", Order=1)]
        public string ProductKey;
        
        public RegisterKeyRequest() {
        }
        
        public RegisterKeyRequest(Belnotro.AppCloud.Licensing.OperatingSystemDetail OperatingSystemInformation, string ProductKey) {
            this.OperatingSystemInformation = OperatingSystemInformation;
            this.ProductKey = ProductKey;
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [MessageContract(WrapperName="RegisterKeyResponse", WrapperNamespace="urn:belnotro.net/2008/03/19/web/services", IsWrapped=true)]
    public class RegisterKeyResponse {
        [MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services", Order=0)]
        public System.DateTime ActivationDate;
        
        [MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services", Order=1)]
        public string ProductKey;
        
        [MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services", Order=2)]
        public int RegisteredUserId;
        
        [MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services", Order=3)]
        public int RemainingLicenses;
        
        public RegisterKeyResponse() {
        }
        
        public RegisterKeyResponse(System.DateTime ActivationDate, string ProductKey, int RegisteredUserId, int RemainingLicenses) {
            this.ActivationDate = ActivationDate;
            this.ProductKey = ProductKey;
            this.RegisteredUserId = RegisteredUserId;
            this.RemainingLicenses = RemainingLicenses;
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services", ConfigurationName="Belnotro.AppCloud.Services.ILicensingRegistrationService")]
    public interface ILicensingRegistrationService {
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/03/19/web/services/ILicensingRegistrationService/RegisterKey", ReplyAction="urn:belnotro.net/2008/03/19/web/services/ILicensingRegistrationService/RegisterKeyRe" +
            "sponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.Licensing.InvalidKeyFault), Action="urn:belnotro.net/2008/03/19/web/services/ILicensingRegistrationService/RegisterKeyIn" +
            "validKeyFaultFault", Name="InvalidKeyFault", Namespace="urn:belnotro.net/2008/06/14/web/licensing/")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.Licensing.UnregisteredKeyFault), Action="urn:belnotro.net/2008/03/19/web/services/ILicensingRegistrationService/RegisterKeyUnr" +
            "egisteredKeyFaultFault", Name="UnregisteredKeyFault", Namespace="urn:belnotro.net/2008/06/14/web/licensing/")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.Licensing.LicenseExceededFault), Action="urn:belnotro.net/2008/03/19/web/services/ILicensingRegistrationService/RegisterKeyLic" +
            "enseExceededFaultFault", Name="LicenseExceededFault", Namespace="urn:belnotro.net/2008/06/14/web/licensing/")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.Licensing.ExpiredKeyFault), Action="urn:belnotro.net/2008/03/19/web/services/ILicensingRegistrationService/RegisterKeyExp" +
            "iredKeyFaultFault", Name="ExpiredKeyFault", Namespace="urn:belnotro.net/2008/06/14/web/licensing/")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.GeneralFault), Action="urn:belnotro.net/2008/03/19/web/services/ILicensingRegistrationService/RegisterKeyGen" +
            "eralFaultFault", Name="GeneralFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        RegisterKeyResponse RegisterKey(RegisterKeyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/03/19/web/services/ILicensingRegistrationService/RegisterKey", ReplyAction="urn:belnotro.net/2008/03/19/web/services/ILicensingRegistrationService/RegisterKeyRe" +
            "sponse")]
        System.IAsyncResult BeginRegisterKey(RegisterKeyRequest request, System.AsyncCallback callback, object asyncState);
        
        RegisterKeyResponse EndRegisterKey(System.IAsyncResult result);
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [MessageContract(WrapperName="ValidateKeyRequest", WrapperNamespace="urn:belnotro.net/2008/03/19/web/services", IsWrapped=true)]
    public class ValidateKeyRequest {
        [MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services", Order=0)]
        public string ProductKey;
        
        public ValidateKeyRequest() {
        }
        
        public ValidateKeyRequest(string ProductKey) {
            this.ProductKey = ProductKey;
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [MessageContract(WrapperName="ValidateKeyResponse", WrapperNamespace="urn:belnotro.net/2008/03/19/web/services", IsWrapped=true)]
    public class ValidateKeyResponse {
        [MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services", Order=0)]
        public System.DateTime CancellationDate;
        
        [MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services", Order=1)]
        public int KeyManagerUserId;
        
        [MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services", Order=2)]
        public int MaxUsers;
        
        [MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services", Order=3)]
        public string ProductKey;
        
        [MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services", Order=4)]
        public System.DateTime PurchaseDate;
        
        public ValidateKeyResponse() {
        }
        
        public ValidateKeyResponse(System.DateTime CancellationDate, int KeyManagerUserId, int MaxUsers, string ProductKey, System.DateTime PurchaseDate) {
            this.CancellationDate = CancellationDate;
            this.KeyManagerUserId = KeyManagerUserId;
            this.MaxUsers = MaxUsers;
            this.ProductKey = ProductKey;
            this.PurchaseDate = PurchaseDate;
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services", ConfigurationName="Belnotro.AppCloud.Services.ILicensingValidationService")]
    public interface ILicensingValidationService {
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/03/19/web/services/ILicensingValidationService/ValidateKey", ReplyAction="urn:belnotro.net/2008/03/19/web/services/ILicensingValidationService/ValidateKeyRes" +
            "ponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.Licensing.ExpiredKeyFault), Action="urn:belnotro.net/2008/03/19/web/services/ILicensingValidationService/ValidateKeyEx" +
            "piredKeyFaultFault", Name="ExpiredKeyFault", Namespace="urn:belnotro.net/2008/06/14/web/licensing/")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.Licensing.LicenseExceededFault), Action="urn:belnotro.net/2008/03/19/web/services/ILicensingValidationService/ValidateKeyLi" +
            "censeExceededFaultFault", Name="LicenseExceededFault", Namespace="urn:belnotro.net/2008/06/14/web/licensing/")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.Licensing.InvalidKeyFault), Action="urn:belnotro.net/2008/03/19/web/services/ILicensingValidationService/ValidateKeyIn" +
            "validKeyFaultFault", Name="InvalidKeyFault", Namespace="urn:belnotro.net/2008/06/14/web/licensing/")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.GeneralFault), Action="urn:belnotro.net/2008/03/19/web/services/ILicensingValidationService/ValidateKeyGe" +
            "neralFaultFault", Name="GeneralFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.Licensing.UnregisteredKeyFault), Action="urn:belnotro.net/2008/03/19/web/services/ILicensingValidationService/ValidateKeyUn" +
            "registeredKeyFaultFault", Name="UnregisteredKeyFault", Namespace="urn:belnotro.net/2008/06/14/web/licensing/")]
        ValidateKeyResponse ValidateKey(ValidateKeyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/03/19/web/services/ILicensingValidationService/ValidateKey", ReplyAction="urn:belnotro.net/2008/03/19/web/services/ILicensingValidationService/ValidateKeyRes" +
            "ponse")]
        System.IAsyncResult BeginValidateKey(ValidateKeyRequest request, System.AsyncCallback callback, object asyncState);
        
        ValidateKeyResponse EndValidateKey(System.IAsyncResult result);
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [MessageContract(WrapperName="LicenseRequest", WrapperNamespace="urn:belnotro.net/2008/08/16/web/services", IsWrapped=true)]
    public class LicenseRequest {
        [MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/08/16/web/services", Order=0)]
        public Belnotro.AppCloud.Licensing.ClientMachineInformation Request;
        
        public LicenseRequest() {
        }
        
        public LicenseRequest(Belnotro.AppCloud.Licensing.ClientMachineInformation Request) {
            this.Request = Request;
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [MessageContract(WrapperName="LicenseResponse", WrapperNamespace="urn:belnotro.net/2008/08/16/web/services", IsWrapped=true)]
    public class LicenseResponse {
        
        [MessageHeaderAttribute(Namespace="urn:belnotro.net/2008/08/16/web/services")]
        public System.Collections.Generic.List<ValidationItem> ValidationWarnings;
        
        [MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/08/16/web/services", Order=0)]
        public System.Collections.Generic.List<Belnotro.AppCloud.Licensing.ClientLicense> Result;
        
        public LicenseResponse() {
        }
        
        public LicenseResponse(System.Collections.Generic.List<ValidationItem> ValidationWarnings, System.Collections.Generic.List<Belnotro.AppCloud.Licensing.ClientLicense> Result) {
            this.ValidationWarnings = ValidationWarnings;
            this.Result = Result;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:belnotro.net/2008/08/16/web/services", ConfigurationName="Belnotro.AppCloud.Services.ILicenseRetrievalService")]
    public interface ILicenseRetrievalService {
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/08/16/web/services/ILicenseRetrievalService/GetLicense", ReplyAction="urn:belnotro.net/2008/08/16/web/services/ILicenseRetrievalService/GetLicenseResponse" +
            "")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.GeneralFault), Action="urn:belnotro.net/2008/08/16/web/services/ILicenseRetrievalService/GetLicenseGeneralFaultF" +
            "ault", Name="GeneralFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        LicenseResponse GetLicense(LicenseRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/08/16/web/services/ILicenseRetrievalService/GetLicense", ReplyAction="urn:belnotro.net/2008/08/16/web/services/ILicenseRetrievalService/GetLicenseResponse" +
            "")]
        System.IAsyncResult BeginGetLicense(LicenseRequest request, System.AsyncCallback callback, object asyncState);
        
        LicenseResponse EndGetLicense(System.IAsyncResult result);
    }
}
