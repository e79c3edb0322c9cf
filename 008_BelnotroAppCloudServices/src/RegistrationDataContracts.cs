namespace Belnotro.AppCloud.Services {
    using System.Runtime.Serialization;

    /// <summary>
    /// One address a contract is served at, as the host resolution services return it.
    /// ServiceManager (027) builds the client's binding from BindingName (basicHttpBinding,
    /// netTcpBinding or basicHttpContextBinding) and the named BindingConfiguration of the
    /// application configuration.
    /// </summary>
    [DataContract(Name="EndpointRegistration", Namespace="urn:belnotro.net/2008/04/22/servicemodel/")]
    public class EndpointRegistration {
        [DataMember]
        public string EndpointUri { get; set; }

        [DataMember]
        public string BindingName { get; set; }

        [DataMember]
        public string BindingConfiguration { get; set; }
    }

    // Written from its user, IHostRegistrationService.RegisterHost, which reads none of its members.
    [DataContract(Name="HostRegistration", Namespace="urn:belnotro.net/2008/04/22/servicemodel/")]
    public class HostRegistration {
    }
}
