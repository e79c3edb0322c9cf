namespace Belnotro.AppCloud.Services {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:belnotro.net/2008/06/26/servicemodel/", ConfigurationName="Belnotro.AppCloud.Services.IApplicationStartupTrackerService")]
    public interface IApplicationStartupTrackerService {
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/06/26/servicemodel/IApplicationStartupTrackerService/LogAppl" +
            "icationStartup", IsOneWay=true)]
        void LogApplicationStartup();

        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/06/26/servicemodel/IApplicationStartupTrackerService/LogAppl" +
            "icationStartup", IsOneWay=true)]
        System.IAsyncResult BeginLogApplicationStartup(System.AsyncCallback callback, object asyncState);
        
        void EndLogApplicationStartup(System.IAsyncResult result);
    }
}
