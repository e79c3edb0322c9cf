namespace Belnotro.AppCloud {
    using System;
    using System.Runtime.Serialization;

    // The data contracts of the item search, reference data and share services, written from their
    // users (the proxies, 027, 029 and the main program), with only the members they use.

    [DataContract(Name="ItemType", Namespace="urn:belnotro.net/2008/03/19/web/")]
    public enum ItemType {
        [EnumMember]
        Model,
        [EnumMember]
        Story,
        [EnumMember]
        Template,
    }

    /// <summary>
    /// A community item: a listing from a search, or the information sent before an upload.
    /// </summary>
    [DataContract(Name="Item", Namespace="urn:belnotro.net/2008/03/19/web/")]
    [KnownType(typeof(Model)), KnownType(typeof(Component)), KnownType(typeof(Story)), KnownType(typeof(Transition)), KnownType(typeof(Effect))]
    public class Item {
        [DataMember]
        public Guid ItemGuid { get; set; }

        [DataMember]
        public ItemType ItemType { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public int Status { get; set; }

        [DataMember]
        public Guid CategoryGuid { get; set; }

        [DataMember]
        public int FileSize { get; set; }

        [DataMember]
        public string KeywordText { get; set; }

        [DataMember]
        public DateTime CreateDate { get; set; }

        [DataMember]
        public double AverageRating { get; set; }

        [DataMember]
        public User UploadedByUser { get; set; }

        [DataMember]
        public ItemDisplayConfiguration DisplayConfiguration { get; set; }
    }

    [DataContract(Name="Model", Namespace="urn:belnotro.net/2008/03/19/web/")]
    public class Model : Item {
    }

    [DataContract(Name="Component", Namespace="urn:belnotro.net/2008/03/19/web/")]
    public class Component : Item {
    }

    [DataContract(Name="Story", Namespace="urn:belnotro.net/2008/03/19/web/")]
    public class Story : Item {
    }

    [DataContract(Name="Transition", Namespace="urn:belnotro.net/2008/03/19/web/")]
    public class Transition : Item {
    }

    [DataContract(Name="Effect", Namespace="urn:belnotro.net/2008/03/19/web/")]
    public class Effect : Item {
    }

    /// <summary>
    /// The user who uploaded an item.
    /// </summary>
    [DataContract(Name="User", Namespace="urn:belnotro.net/2008/03/19/web/")]
    public class User {
        [DataMember]
        public string Username { get; set; }
    }

    /// <summary>
    /// Where an item's images, preview and download are found.
    /// </summary>
    [DataContract(Name="ItemDisplayConfiguration", Namespace="urn:belnotro.net/2008/03/19/web/")]
    public class ItemDisplayConfiguration {
        [DataMember]
        public Uri ImageUrl { get; set; }

        [DataMember]
        public Uri LargeImageUrl { get; set; }

        [DataMember]
        public Uri PreviewUrl { get; set; }

        [DataMember]
        public Uri DownloadUrl { get; set; }
    }

    /// <summary>
    /// A model or story category; the main program keeps the active ones with a ClientGuid.
    /// </summary>
    [DataContract(Name="Category", Namespace="urn:belnotro.net/2008/03/19/web/")]
    public class Category {
        [DataMember]
        public Guid? ClientGuid { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public ItemType ItemType { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        // Combo boxes of the main program list categories by this text.
        public override string ToString() {
            return Name;
        }
    }

    /// <summary>
    /// A group (search location) items are shared in.
    /// </summary>
    [DataContract(Name="Group", Namespace="urn:belnotro.net/2008/03/19/web/")]
    public class Group {
        [DataMember]
        public int GroupId { get; set; }

        [DataMember]
        public Guid? ClientGuid { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public bool IsPublic { get; set; }

        // Combo boxes of the main program list groups by this text.
        public override string ToString() {
            return Name;
        }
    }

    [DataContract(Name="Keyword", Namespace="urn:belnotro.net/2008/03/19/web/")]
    public class Keyword {
    }

    [DataContract(Name="UserQuotaInfo", Namespace="urn:belnotro.net/2008/03/19/web/")]
    public class UserQuotaInfo {
    }

    [DataContract(Name="QuotaFault", Namespace="urn:belnotro.net/2008/03/19/web/")]
    public class QuotaFault {
    }

    [DataContract(Name="DuplicateItemGuidFault", Namespace="urn:belnotro.net/2008/03/19/web/")]
    public class DuplicateItemGuidFault {
    }
}
