namespace Belnotro.AppCloud.Services {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:belnotro.net/2008/04/22/servicemodel/", ConfigurationName="Belnotro.AppCloud.Services.IHostRegistrationService")]
    public interface IHostRegistrationService {
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/04/22/servicemodel/IHostRegistrationService/RefreshHo" +
            "st", ReplyAction="urn:belnotro.net/2008/04/22/servicemodel/IHostRegistrationService/RefreshHos" +
            "tResponse")]
        void RefreshHost(System.Guid hostRegistrationGuid);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/04/22/servicemodel/IHostRegistrationService/RefreshHo" +
            "st", ReplyAction="urn:belnotro.net/2008/04/22/servicemodel/IHostRegistrationService/RefreshHos" +
            "tResponse")]
        System.IAsyncResult BeginRefreshHost(System.Guid hostRegistrationGuid, System.AsyncCallback callback, object asyncState);
        
        void EndRefreshHost(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/04/22/servicemodel/IHostRegistrationService/RegisterHos" +
            "t", ReplyAction="urn:belnotro.net/2008/04/22/servicemodel/IHostRegistrationService/RegisterHos" +
            "tResponse")]
        System.Guid RegisterHost(HostRegistration host);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/04/22/servicemodel/IHostRegistrationService/RegisterHos" +
            "t", ReplyAction="urn:belnotro.net/2008/04/22/servicemodel/IHostRegistrationService/RegisterHos" +
            "tResponse")]
        System.IAsyncResult BeginRegisterHost(HostRegistration host, System.AsyncCallback callback, object asyncState);
        
        System.Guid EndRegisterHost(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/04/22/servicemodel/IHostRegistrationService/UnregisterH" +
            "ost", ReplyAction="urn:belnotro.net/2008/04/22/servicemodel/IHostRegistrationService/Unregister" +
            "HostResponse")]
        void UnregisterHost(System.Guid hostRegistrationGuid);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/04/22/servicemodel/IHostRegistrationService/UnregisterH" +
            "ost", ReplyAction="urn:belnotro.net/2008/04/22/servicemodel/IHostRegistrationService/Unregister" +
            "HostResponse")]
        System.IAsyncResult BeginUnregisterHost(System.Guid hostRegistrationGuid, System.AsyncCallback callback, object asyncState);
        
        void EndUnregisterHost(System.IAsyncResult result);
    }
}
