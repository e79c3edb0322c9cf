namespace Belnotro.AppCloud.Groups {
    using System.Runtime.Serialization;

    // Written from their users: the IGroupManagerService messages carry lists of them and read
    // none of their members.
    [DataContract(Name="Group", Namespace="urn:belnotro.net/2008/08/05/web/groups/")]
    public class Group {
    }

    [DataContract(Name="GroupUserRole", Namespace="urn:belnotro.net/2008/08/05/web/groups/")]
    public class GroupUserRole {
    }
}
