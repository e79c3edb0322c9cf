namespace Belnotro.AppCloud.Services {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:belnotro.net/2008/04/22/servicemodel/", ConfigurationName="Belnotro.AppCloud.Services.IHostResolutionService")]
    public interface IHostResolutionService {
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/04/22/servicemodel/IHostResolutionService/GetContractE" +
            "ndpoints", ReplyAction="urn:belnotro.net/2008/04/22/servicemodel/IHostResolutionService/GetCont" +
            "ractEndpointsResponse")]
        System.Collections.Generic.List<EndpointRegistration> GetContractEndpoints(string contractName, string contractNamespace);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/04/22/servicemodel/IHostResolutionService/GetContractE" +
            "ndpoints", ReplyAction="urn:belnotro.net/2008/04/22/servicemodel/IHostResolutionService/GetCont" +
            "ractEndpointsResponse")]
        System.IAsyncResult BeginGetContractEndpoints(string contractName, string contractNamespace, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<EndpointRegistration> EndGetContractEndpoints(System.IAsyncResult result);
    }
}
