namespace Belnotro.AppCloud.RemoteFaultTracking {
    using System.Runtime.Serialization;
    using System.ServiceModel;

    // Written from their users, IFaultTrackingService and IRemoteFaultTrackingService (012), which
    // read none of their members.

    [DataContract(Name="ExceptionNotRecordedFault", Namespace="urn:faulttracking.example/2008/06/23/web/services/")]
    public class ExceptionNotRecordedFault {
    }

    /// <summary>
    /// Name and Namespace identify the type on the wire, not the class name. Changing either stops
    /// it matching the service, while the class itself can be renamed.
    /// </summary>
    [DataContract(Name="RemoteException", Namespace="urn:faulttracking.example/2008/06/23/web/services/")]
    public class RemoteException {
    }

    [DataContract(Name="FaultSearchParameters", Namespace="urn:faulttracking.example/2008/06/23/web/services/")]
    public class FaultSearchParameters {
    }

    /// <summary>
    /// IsWrapped puts the body inside one element named by WrapperName in WrapperNamespace. Both
    /// names must match the service.
    /// </summary>
    [MessageContract(WrapperName="RecordExceptionRequest", WrapperNamespace="urn:faulttracking.example/2008/06/23/web/services", IsWrapped=true)]
    public class RecordExceptionRequest {
    }

    [MessageContract(WrapperName="RecordExceptionResponse", WrapperNamespace="urn:faulttracking.example/2008/06/23/web/services", IsWrapped=true)]
    public class RecordExceptionResponse {
    }
}
