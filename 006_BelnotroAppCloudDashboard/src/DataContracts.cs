namespace Belnotro.AppCloud.Dashboard {
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="DataSourceDimensionAxis", Namespace="urn:belnotro.net/2008/06/02/web/dashboard/")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSourceDimensionAxisSet))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSourceDimensionAxisRange))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DataSourceDimensionAttribute))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class DataSourceDimensionAxis : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="DataSourceDimensionAxisSet", Namespace="urn:belnotro.net/2008/06/02/web/dashboard/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class DataSourceDimensionAxisSet : DataSourceDimensionAxis {
        
        private string[] DimensionMemberKeysField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] DimensionMemberKeys {
            get {
                return this.DimensionMemberKeysField;
            }
            set {
                this.DimensionMemberKeysField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="DataSourceDimensionAttribute", Namespace="urn:belnotro.net/2008/06/02/web/dashboard/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class DataSourceDimensionAttribute : DataSourceDimensionAxis {
        
        private string[] AdditionalPropertiesField;

        private string DimensionMemberKeyField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] AdditionalProperties {
            get {
                return this.AdditionalPropertiesField;
            }
            set {
                this.AdditionalPropertiesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DimensionMemberKey {
            get {
                return this.DimensionMemberKeyField;
            }
            set {
                this.DimensionMemberKeyField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="DataSourceDimensionAxisRange", Namespace="urn:belnotro.net/2008/06/02/web/dashboard/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class DataSourceDimensionAxisRange : DataSourceDimensionAxis {
        
        private string BeginDimensionMemberKeyField;
        
        private string EndDimensionMemberKeyField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BeginDimensionMemberKey {
            get {
                return this.BeginDimensionMemberKeyField;
            }
            set {
                this.BeginDimensionMemberKeyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EndDimensionMemberKey {
            get {
                return this.EndDimensionMemberKeyField;
            }
            set {
                this.EndDimensionMemberKeyField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="Contact", Namespace="urn:belnotro.net/2008/06/02/web/dashboard/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class Contact : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string CompanyField;
        
        private string EmailAddressField;
        
        private string FirstNameField;
        
        private bool IsResolvedField;
        
        private string LastNameField;
        
        private string PhoneNumberField;
        
        private string PlatformDataField;
        
        private string PlatformKeyField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Company {
            get {
                return this.CompanyField;
            }
            set {
                this.CompanyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EmailAddress {
            get {
                return this.EmailAddressField;
            }
            set {
                this.EmailAddressField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirstName {
            get {
                return this.FirstNameField;
            }
            set {
                this.FirstNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsResolved {
            get {
                return this.IsResolvedField;
            }
            set {
                this.IsResolvedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastName {
            get {
                return this.LastNameField;
            }
            set {
                this.LastNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PhoneNumber {
            get {
                return this.PhoneNumberField;
            }
            set {
                this.PhoneNumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PlatformData {
            get {
                return this.PlatformDataField;
            }
            set {
                this.PlatformDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PlatformKey {
            get {
                return this.PlatformKeyField;
            }
            set {
                this.PlatformKeyField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="DataSourceInfo", Namespace="urn:belnotro.net/2008/06/02/web/dashboard/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class DataSourceInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string DescriptionField;
        
        private string KeyField;
        
        private string NameField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                this.DescriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Key {
            get {
                return this.KeyField;
            }
            set {
                this.KeyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="TotalHitCount", Namespace="urn:belnotro.net/2008/06/02/web/dashboard/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class TotalHitCount : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.DateTime LoggedDateField;
        
        private string LoggedDateUniqueNameField;
        
        private long SessionCountField;
        
        private long MillisecondsOnPageField;
        
        private double AverageMillisecondsOnPageField;
        
        private int DistinctPageHitCountField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LoggedDate {
            get {
                return this.LoggedDateField;
            }
            set {
                this.LoggedDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LoggedDateUniqueName {
            get {
                return this.LoggedDateUniqueNameField;
            }
            set {
                this.LoggedDateUniqueNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long SessionCount {
            get {
                return this.SessionCountField;
            }
            set {
                this.SessionCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public long MillisecondsOnPage {
            get {
                return this.MillisecondsOnPageField;
            }
            set {
                this.MillisecondsOnPageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public double AverageMillisecondsOnPage {
            get {
                return this.AverageMillisecondsOnPageField;
            }
            set {
                this.AverageMillisecondsOnPageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public int DistinctPageHitCount {
            get {
                return this.DistinctPageHitCountField;
            }
            set {
                this.DistinctPageHitCountField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="Story", Namespace="urn:belnotro.net/2008/06/02/web/dashboard/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class Story : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private long TotalRowCountField;
        
        private string StoryUniqueNameField;
        
        private string StoryNameField;
        
        private System.DateTime CreateDateField;
        
        private string PageCountField;
        
        private string ThumbnailUrlField;
        
        private string PreviewUrlField;
        
        private long MillisecondsOnPageField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long TotalRowCount {
            get {
                return this.TotalRowCountField;
            }
            set {
                this.TotalRowCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string StoryUniqueName {
            get {
                return this.StoryUniqueNameField;
            }
            set {
                this.StoryUniqueNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string StoryName {
            get {
                return this.StoryNameField;
            }
            set {
                this.StoryNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public System.DateTime CreateDate {
            get {
                return this.CreateDateField;
            }
            set {
                this.CreateDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public string PageCount {
            get {
                return this.PageCountField;
            }
            set {
                this.PageCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public string ThumbnailUrl {
            get {
                return this.ThumbnailUrlField;
            }
            set {
                this.ThumbnailUrlField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public string PreviewUrl {
            get {
                return this.PreviewUrlField;
            }
            set {
                this.PreviewUrlField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public long MillisecondsOnPage {
            get {
                return this.MillisecondsOnPageField;
            }
            set {
                this.MillisecondsOnPageField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="StoryByIPAddress", Namespace="urn:belnotro.net/2008/06/02/web/dashboard/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class StoryByIPAddress : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string DisplayNameField;
        
        private int RankingField;
        
        private long TotalRowCountField;
        
        private string StoryUniqueNameField;
        
        private string StoryNameField;
        
        private string PageCountField;
        
        private string ReferrerPlatformKeyField;
        
        private string ReferrerPlatformDataField;
        
        private System.DateTime LoggedDateField;
        
        private string LoggedDateUniqueNameField;
        
        private string IPAddressField;
        
        private string IPAddressUniqueNameField;
        
        private string CityField;
        
        private string ProvinceField;
        
        private string CountryField;
        
        private string PostalCodeField;
        
        private string DMACodeField;
        
        private string CountryAbbreviationField;
        
        private string ProvinceAbbreviationField;
        
        private string CityAbbreviationField;
        
        private long SessionCountField;
        
        private long MillisecondsOnPageField;
        
        private double AverageMillisecondsOnPageField;
        
        private int DistinctPageHitCountField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DisplayName {
            get {
                return this.DisplayNameField;
            }
            set {
                this.DisplayNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Ranking {
            get {
                return this.RankingField;
            }
            set {
                this.RankingField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long TotalRowCount {
            get {
                return this.TotalRowCountField;
            }
            set {
                this.TotalRowCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string StoryUniqueName {
            get {
                return this.StoryUniqueNameField;
            }
            set {
                this.StoryUniqueNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public string StoryName {
            get {
                return this.StoryNameField;
            }
            set {
                this.StoryNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public string PageCount {
            get {
                return this.PageCountField;
            }
            set {
                this.PageCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public string ReferrerPlatformKey {
            get {
                return this.ReferrerPlatformKeyField;
            }
            set {
                this.ReferrerPlatformKeyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public string ReferrerPlatformData {
            get {
                return this.ReferrerPlatformDataField;
            }
            set {
                this.ReferrerPlatformDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public System.DateTime LoggedDate {
            get {
                return this.LoggedDateField;
            }
            set {
                this.LoggedDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public string LoggedDateUniqueName {
            get {
                return this.LoggedDateUniqueNameField;
            }
            set {
                this.LoggedDateUniqueNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public string IPAddress {
            get {
                return this.IPAddressField;
            }
            set {
                this.IPAddressField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        public string IPAddressUniqueName {
            get {
                return this.IPAddressUniqueNameField;
            }
            set {
                this.IPAddressUniqueNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=12)]
        public string City {
            get {
                return this.CityField;
            }
            set {
                this.CityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=13)]
        public string Province {
            get {
                return this.ProvinceField;
            }
            set {
                this.ProvinceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=14)]
        public string Country {
            get {
                return this.CountryField;
            }
            set {
                this.CountryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=15)]
        public string PostalCode {
            get {
                return this.PostalCodeField;
            }
            set {
                this.PostalCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=16)]
        public string DMACode {
            get {
                return this.DMACodeField;
            }
            set {
                this.DMACodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=17)]
        public string CountryAbbreviation {
            get {
                return this.CountryAbbreviationField;
            }
            set {
                this.CountryAbbreviationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=18)]
        public string ProvinceAbbreviation {
            get {
                return this.ProvinceAbbreviationField;
            }
            set {
                this.ProvinceAbbreviationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=19)]
        public string CityAbbreviation {
            get {
                return this.CityAbbreviationField;
            }
            set {
                this.CityAbbreviationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=20)]
        public long SessionCount {
            get {
                return this.SessionCountField;
            }
            set {
                this.SessionCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=21)]
        public long MillisecondsOnPage {
            get {
                return this.MillisecondsOnPageField;
            }
            set {
                this.MillisecondsOnPageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=22)]
        public double AverageMillisecondsOnPage {
            get {
                return this.AverageMillisecondsOnPageField;
            }
            set {
                this.AverageMillisecondsOnPageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=23)]
        public int DistinctPageHitCount {
            get {
                return this.DistinctPageHitCountField;
            }
            set {
                this.DistinctPageHitCountField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="StoryTimeByPage", Namespace="urn:belnotro.net/2008/06/02/web/dashboard/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class StoryTimeByPage : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.TimeSpan TimeOnPageField;
        
        private string StoryUniqueNameField;
        
        private string StoryNameField;
        
        private System.DateTime CreateDateField;
        
        private string IPAddressField;
        
        private string IPAddressUniqueNameField;
        
        private string PageNameField;
        
        private string PageUniqueNameField;
        
        private long PageHitCountField;
        
        private long MillisecondsOnPageField;
        
        private double AverageMillisecondsOnPageField;
        
        private int DistinctPageHitCountField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan TimeOnPage {
            get {
                return this.TimeOnPageField;
            }
            set {
                this.TimeOnPageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string StoryUniqueName {
            get {
                return this.StoryUniqueNameField;
            }
            set {
                this.StoryUniqueNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string StoryName {
            get {
                return this.StoryNameField;
            }
            set {
                this.StoryNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public System.DateTime CreateDate {
            get {
                return this.CreateDateField;
            }
            set {
                this.CreateDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public string IPAddress {
            get {
                return this.IPAddressField;
            }
            set {
                this.IPAddressField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public string IPAddressUniqueName {
            get {
                return this.IPAddressUniqueNameField;
            }
            set {
                this.IPAddressUniqueNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public string PageName {
            get {
                return this.PageNameField;
            }
            set {
                this.PageNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public string PageUniqueName {
            get {
                return this.PageUniqueNameField;
            }
            set {
                this.PageUniqueNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public long PageHitCount {
            get {
                return this.PageHitCountField;
            }
            set {
                this.PageHitCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public long MillisecondsOnPage {
            get {
                return this.MillisecondsOnPageField;
            }
            set {
                this.MillisecondsOnPageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public double AverageMillisecondsOnPage {
            get {
                return this.AverageMillisecondsOnPageField;
            }
            set {
                this.AverageMillisecondsOnPageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        public int DistinctPageHitCount {
            get {
                return this.DistinctPageHitCountField;
            }
            set {
                this.DistinctPageHitCountField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="StoryByIPAddressChart", Namespace="urn:belnotro.net/2008/06/02/web/dashboard/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class StoryByIPAddressChart : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string StoryUniqueNameField;
        
        private string StoryNameField;
        
        private System.DateTime LoggedDateField;
        
        private string LoggedDateUniqueNameField;
        
        private string IPAddressField;
        
        private string IPAddressUniqueNameField;
        
        private long SessionCountField;
        
        private long MillisecondsOnPageField;
        
        private double AverageMillisecondsOnPageField;
        
        private int DistinctPageHitCountField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StoryUniqueName {
            get {
                return this.StoryUniqueNameField;
            }
            set {
                this.StoryUniqueNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string StoryName {
            get {
                return this.StoryNameField;
            }
            set {
                this.StoryNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public System.DateTime LoggedDate {
            get {
                return this.LoggedDateField;
            }
            set {
                this.LoggedDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string LoggedDateUniqueName {
            get {
                return this.LoggedDateUniqueNameField;
            }
            set {
                this.LoggedDateUniqueNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public string IPAddress {
            get {
                return this.IPAddressField;
            }
            set {
                this.IPAddressField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public string IPAddressUniqueName {
            get {
                return this.IPAddressUniqueNameField;
            }
            set {
                this.IPAddressUniqueNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public long SessionCount {
            get {
                return this.SessionCountField;
            }
            set {
                this.SessionCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public long MillisecondsOnPage {
            get {
                return this.MillisecondsOnPageField;
            }
            set {
                this.MillisecondsOnPageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public double AverageMillisecondsOnPage {
            get {
                return this.AverageMillisecondsOnPageField;
            }
            set {
                this.AverageMillisecondsOnPageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public int DistinctPageHitCount {
            get {
                return this.DistinctPageHitCountField;
            }
            set {
                this.DistinctPageHitCountField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="StoryTimeByPageChart", Namespace="urn:belnotro.net/2008/06/02/web/dashboard/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class StoryTimeByPageChart : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int SortOrderField;
        
        private System.TimeSpan TimeOnPageField;
        
        private string StoryUniqueNameField;
        
        private string StoryNameField;
        
        private string IPAddressField;

        private string IPAddressUniqueNameField;
        
        private string PageNameField;
        
        private string PageUniqueNameField;
        
        private long PageHitCountField;
        
        private long MillisecondsOnPageField;
        
        private double AverageMillisecondsOnPageField;
        
        private int DistinctPageHitCountField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SortOrder {
            get {
                return this.SortOrderField;
            }
            set {
                this.SortOrderField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan TimeOnPage {
            get {
                return this.TimeOnPageField;
            }
            set {
                this.TimeOnPageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string StoryUniqueName {
            get {
                return this.StoryUniqueNameField;
            }
            set {
                this.StoryUniqueNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string StoryName {
            get {
                return this.StoryNameField;
            }
            set {
                this.StoryNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public string IPAddress {
            get {
                return this.IPAddressField;
            }
            set {
                this.IPAddressField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public string IPAddressUniqueName {
            get {
                return this.IPAddressUniqueNameField;
            }
            set {
                this.IPAddressUniqueNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public string PageName {
            get {
                return this.PageNameField;
            }
            set {
                this.PageNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public string PageUniqueName {
            get {
                return this.PageUniqueNameField;
            }
            set {
                this.PageUniqueNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public long PageHitCount {
            get {
                return this.PageHitCountField;
            }
            set {
                this.PageHitCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public long MillisecondsOnPage {
            get {
                return this.MillisecondsOnPageField;
            }
            set {
                this.MillisecondsOnPageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public double AverageMillisecondsOnPage {
            get {
                return this.AverageMillisecondsOnPageField;
            }
            set {
                this.AverageMillisecondsOnPageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        public int DistinctPageHitCount {
            get {
                return this.DistinctPageHitCountField;
            }
            set {
                this.DistinctPageHitCountField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Runtime.Serialization.DataContractAttribute(Name="AverageStoryTimeByPageChart", Namespace="urn:belnotro.net/2008/06/02/web/dashboard/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class AverageStoryTimeByPageChart : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string StoryUniqueNameField;
        
        private string StoryNameField;
        
        private string PageNameField;
        
        private string PageUniqueNameField;
        
        private long PageHitCountField;
        
        private long MillisecondsOnPageField;
        
        private double AverageMillisecondsOnPageField;
        
        private int DistinctPageHitCountField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StoryUniqueName {
            get {
                return this.StoryUniqueNameField;
            }
            set {
                this.StoryUniqueNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string StoryName {
            get {
                return this.StoryNameField;
            }
            set {
                this.StoryNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string PageName {
            get {
                return this.PageNameField;
            }
            set {
                this.PageNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string PageUniqueName {
            get {
                return this.PageUniqueNameField;
            }
            set {
                this.PageUniqueNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public long PageHitCount {
            get {
                return this.PageHitCountField;
            }
            set {
                this.PageHitCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public long MillisecondsOnPage {
            get {
                return this.MillisecondsOnPageField;
            }
            set {
                this.MillisecondsOnPageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public double AverageMillisecondsOnPage {
            get {
                return this.AverageMillisecondsOnPageField;
            }
            set {
                this.AverageMillisecondsOnPageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public int DistinctPageHitCount {
            get {
                return this.DistinctPageHitCountField;
            }
            set {
                this.DistinctPageHitCountField = value;
            }
        }
    }
}
