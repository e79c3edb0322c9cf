namespace Belnotro.AppCloud.Services {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:belnotro.net/2008/05/27/servicemodel/", ConfigurationName="Belnotro.AppCloud.Services.IHostResolutionService2")]
    public interface IHostResolutionService2 {
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/05/27/servicemodel/IHostResolutionService2/GetContrac" +
            "tEndpoints", ReplyAction="urn:belnotro.net/2008/05/27/servicemodel/IHostResolutionService2/Get" +
            "ContractEndpointsResponse")]
        System.Collections.Generic.List<EndpointRegistration> GetContractEndpoints(string environment, string contractName, string contractNamespace);

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/05/27/servicemodel/IHostResolutionService2/GetContrac" +
            "tEndpoints", ReplyAction="urn:belnotro.net/2008/05/27/servicemodel/IHostResolutionService2/Get" +
            "ContractEndpointsResponse")]
        System.IAsyncResult BeginGetContractEndpoints(string environment, string contractName, string contractNamespace, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<EndpointRegistration> EndGetContractEndpoints(System.IAsyncResult result);
    }
}
