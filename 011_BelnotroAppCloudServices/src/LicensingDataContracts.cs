namespace Belnotro.AppCloud.Licensing {
    using System;
    using System.Runtime.Serialization;

    // The data contracts and faults of the licensing services, written from their users (the
    // messages in ILicenseRetrievalService.cs, SecurityService, SessionOperationService and
    // ApplicationManager), with only the members they use.

    [DataContract(Name="LicenseType", Namespace="urn:belnotro.net/2008/06/14/web/licensing/")]
    public enum LicenseType {
        [EnumMember]
        Trial,
        [EnumMember]
        Standard,
        [EnumMember]
        Paid,
        [EnumMember]
        Pro,
        [EnumMember]
        Machine,
    }

    /// <summary>
    /// Identifies the machine a license request comes from.
    /// </summary>
    [DataContract(Name="ClientMachineInformation", Namespace="urn:belnotro.net/2008/06/14/web/licensing/")]
    public class ClientMachineInformation {
        [DataMember]
        public Guid MachineId { get; set; }
    }

    /// <summary>
    /// A license the service holds for the signed-in user (or, for LicenseType.Machine, for this
    /// machine). Username names the user it belongs to, by which the licenses are cached.
    /// </summary>
    [DataContract(Name="ClientLicense", Namespace="urn:belnotro.net/2008/06/14/web/licensing/")]
    public class ClientLicense {
        [DataMember]
        public string Username { get; set; }

        [DataMember]
        public LicenseType LicenseType { get; set; }

        [DataMember]
        public DateTime ExpirationDate { get; set; }

        [DataMember]
        public Guid MachineId { get; set; }
    }

    [DataContract(Name="OperatingSystemDetail", Namespace="urn:belnotro.net/2008/06/14/web/licensing/")]
    public class OperatingSystemDetail {
    }

    /// <summary>
    /// Raised for a product key of the wrong form; SecurityService.Upgrade raises it itself when
    /// the key fails the local check.
    /// </summary>
    [DataContract(Name="InvalidKeyFault", Namespace="urn:belnotro.net/2008/06/14/web/licensing/")]
    public class InvalidKeyFault : GeneralFault {
    }

    [DataContract(Name="UnregisteredKeyFault", Namespace="urn:belnotro.net/2008/06/14/web/licensing/")]
    public class UnregisteredKeyFault {
    }

    [DataContract(Name="LicenseExceededFault", Namespace="urn:belnotro.net/2008/06/14/web/licensing/")]
    public class LicenseExceededFault {
    }

    [DataContract(Name="ExpiredKeyFault", Namespace="urn:belnotro.net/2008/06/14/web/licensing/")]
    public class ExpiredKeyFault {
    }
}
