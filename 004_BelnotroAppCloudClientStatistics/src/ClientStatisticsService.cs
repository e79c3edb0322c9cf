namespace Belnotro.AppCloud.ClientStatistics {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    using System.Collections.Generic;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [MessageContractAttribute(WrapperName="ClientStatisticsRequest", WrapperNamespace="urn:belnotro.example/2008/08/16/web/services/clientstatistics", IsWrapped=true)]
    [DebuggerStepThroughAttribute()]
    public class ClientStatisticsRequest {
        
        [MessageBodyMemberAttribute(Namespace="urn:belnotro.example/2008/08/16/web/services/clientstatistics", Order=0)]
        public global::Belnotro.AppCloud.ClientStatistics.MachineTrackLog Request;
        
        public ClientStatisticsRequest() {
        }
        
        public ClientStatisticsRequest(global::Belnotro.AppCloud.ClientStatistics.MachineTrackLog Request) {
            this.Request = Request;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [MessageContractAttribute(WrapperName="ClientStatisticsResponse", WrapperNamespace="urn:belnotro.example/2008/08/16/web/services/clientstatistics", IsWrapped=true)]
    [DebuggerStepThroughAttribute()]
    public class ClientStatisticsResponse {
        
        [MessageHeaderAttribute(Namespace="urn:belnotro.example/2008/08/16/web/services/clientstatistics")]
        public global::System.Collections.Generic.List<global::Belnotro.AppCloud.ValidationItem> ValidationWarnings;
        
        [MessageBodyMemberAttribute(Namespace="urn:belnotro.example/2008/08/16/web/services/clientstatistics", Order=0)]
        public global::Belnotro.AppCloud.ClientStatistics.MachineTrackLog Result;
        
        public ClientStatisticsResponse() {
        }
        
        public ClientStatisticsResponse(global::System.Collections.Generic.List<global::Belnotro.AppCloud.ValidationItem> ValidationWarnings, global::Belnotro.AppCloud.ClientStatistics.MachineTrackLog Result) {
            this.ValidationWarnings = ValidationWarnings;
            this.Result = Result;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [ServiceContractAttribute(Namespace="urn:belnotro.example/2008/08/16/web/services/clientstatistics", ConfigurationName="IClientStatisticsService")]
    public interface IClientStatisticsService {
        
        [OperationContractAttribute(Action="urn:belnotro.example/2008/08/16/web/services/clientstatistics/IClientStatisticsService/L" +
            "ogStatistics", ReplyAction="urn:belnotro.example/2008/08/16/web/services/clientstatistics/IClientStatisticsService/L" +
            "ogStatisticsResponse")]
        global::Belnotro.AppCloud.ClientStatistics.ClientStatisticsResponse LogStatistics(global::Belnotro.AppCloud.ClientStatistics.ClientStatisticsRequest request);
        
        [OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.example/2008/08/16/web/services/clientstatistics/IClientStatisticsService/L" +
            "ogStatistics", ReplyAction="urn:belnotro.example/2008/08/16/web/services/clientstatistics/IClientStatisticsService/L" +
            "ogStatisticsResponse")]
        System.IAsyncResult BeginLogStatistics(global::Belnotro.AppCloud.ClientStatistics.ClientStatisticsRequest request, System.AsyncCallback callback, object asyncState);
        
        global::Belnotro.AppCloud.ClientStatistics.ClientStatisticsResponse EndLogStatistics(System.IAsyncResult result);
    }
}
