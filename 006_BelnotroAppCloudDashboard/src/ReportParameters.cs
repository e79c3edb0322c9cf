namespace Belnotro.AppCloud.Dashboard {
    using System.Runtime.Serialization;

    // Written from its users: the IAnalyticsReporter operations (007) take it as their parameter
    // and read none of its members.
    [DataContract(Name="ReportParameters", Namespace="urn:belnotro.net/2008/06/02/web/dashboard/")]
    public class ReportParameters {
    }

    // Written from its users: IAnalyticsReporter.ResolveContacts (007) takes a list of them.
    [DataContract(Name="ContactKey", Namespace="urn:belnotro.net/2008/06/02/web/dashboard/")]
    public class ContactKey {
    }
}
