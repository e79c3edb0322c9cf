namespace Belnotro.AppCloud {
    using System.Runtime.Serialization;

    // The fault details and validation warnings the cloud services share (the contracts in 004,
    // 009, 010, 011 and 014 name them). Written from their users, with only the members they use.

    /// <summary>
    /// Detail of a service failure. UserRegistrationService (027) fills one in itself when the
    /// service cannot be reached.
    /// </summary>
    [DataContract(Name="GeneralFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
    public class GeneralFault {
        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string ExceptionMessage { get; set; }

        [DataMember]
        public string ExceptionTypeName { get; set; }

        [DataMember]
        public string ResourceKey { get; set; }
    }

    [DataContract(Name="ArgumentFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
    public class ArgumentFault {
    }

    [DataContract(Name="ValidationFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
    public class ValidationFault {
    }

    [DataContract(Name="FileNotFoundFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
    public class FileNotFoundFault {
    }

    /// <summary>
    /// One warning of the ValidationWarnings header that the service responses carry.
    /// </summary>
    [DataContract(Name="ValidationItem", Namespace="urn:belnotro.net/2008/06/23/web/")]
    public class ValidationItem {
    }
}
