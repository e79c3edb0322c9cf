#pragma warning disable 1591

namespace Belnotro.AppCloud.ClientStatistics {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MachineTrackLog", Namespace="urn:belnotro.net/2008/08/18/web/clientstatistics/")]
    public class MachineTrackLog : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int MachineTrackLogIdField;
        
        private int ValidLicensedUserCountField;
        
        private int ExpiredLicensedUserCountField;
        
        private int ValidTrialUserCountField;
        
        private int ExpiredTralUserCountField;
        
        private System.DateTime CreateDateField;
        
        private int TimezoneOffsetField;
        
        private System.Guid RowGuidField;
        
        private Binary RowVersionField;
        
        private System.Guid CommunityClientMachineIdField;
        
        private SessionTrackLog[] SessionTrackLogsField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MachineTrackLogId {
            get {
                return this.MachineTrackLogIdField;
            }
            set {
                this.MachineTrackLogIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ValidLicensedUserCount {
            get {
                return this.ValidLicensedUserCountField;
            }
            set {
                this.ValidLicensedUserCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int ExpiredLicensedUserCount {
            get {
                return this.ExpiredLicensedUserCountField;
            }
            set {
                this.ExpiredLicensedUserCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public int ValidTrialUserCount {
            get {
                return this.ValidTrialUserCountField;
            }
            set {
                this.ValidTrialUserCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public int ExpiredTralUserCount {
            get {
                return this.ExpiredTralUserCountField;
            }
            set {
                this.ExpiredTralUserCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public System.DateTime CreateDate {
            get {
                return this.CreateDateField;
            }
            set {
                this.CreateDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public int TimezoneOffset {
            get {
                return this.TimezoneOffsetField;
            }
            set {
                this.TimezoneOffsetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public System.Guid RowGuid {
            get {
                return this.RowGuidField;
            }
            set {
                this.RowGuidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public Binary RowVersion {
            get {
                return this.RowVersionField;
            }
            set {
                this.RowVersionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public System.Guid CommunityClientMachineId {
            get {
                return this.CommunityClientMachineIdField;
            }
            set {
                this.CommunityClientMachineIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public SessionTrackLog[] SessionTrackLogs {
            get {
                return this.SessionTrackLogsField;
            }
            set {
                this.SessionTrackLogsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Binary", Namespace="http://schemas.datacontract.org/2004/07/System.Data.Linq")]
    public class Binary : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private byte[] BytesField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Bytes {
            get {
                return this.BytesField;
            }
            set {
                this.BytesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SessionTrackLog", Namespace="urn:belnotro.net/2008/08/18/web/clientstatistics/")]
    public class SessionTrackLog : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int SessionTrackLogIdField;
        
        private int MachineTrackLogIdField;
        
        private System.DateTime StartTimeField;
        
        private int DurationField;
        
        private int NewUserRegistrationCountField;
        
        private int ExistingUserRegistrationCountField;
        
        private int TrialUserUpgradedCountField;
        
        private System.DateTime CreateDateField;
        
        private int TimezoneOffsetField;
        
        private System.Guid RowGuidField;
        
        private Binary RowVersionField;
        
        private UserSessionTrackLog[] UserSessionTrackLogsField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SessionTrackLogId {
            get {
                return this.SessionTrackLogIdField;
            }
            set {
                this.SessionTrackLogIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int MachineTrackLogId {
            get {
                return this.MachineTrackLogIdField;
            }
            set {
                this.MachineTrackLogIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public System.DateTime StartTime {
            get {
                return this.StartTimeField;
            }
            set {
                this.StartTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public int Duration {
            get {
                return this.DurationField;
            }
            set {
                this.DurationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public int NewUserRegistrationCount {
            get {
                return this.NewUserRegistrationCountField;
            }
            set {
                this.NewUserRegistrationCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public int ExistingUserRegistrationCount {
            get {
                return this.ExistingUserRegistrationCountField;
            }
            set {
                this.ExistingUserRegistrationCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public int TrialUserUpgradedCount {
            get {
                return this.TrialUserUpgradedCountField;
            }
            set {
                this.TrialUserUpgradedCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public System.DateTime CreateDate {
            get {
                return this.CreateDateField;
            }
            set {
                this.CreateDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public int TimezoneOffset {
            get {
                return this.TimezoneOffsetField;
            }
            set {
                this.TimezoneOffsetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public System.Guid RowGuid {
            get {
                return this.RowGuidField;
            }
            set {
                this.RowGuidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public Binary RowVersion {
            get {
                return this.RowVersionField;
            }
            set {
                this.RowVersionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public UserSessionTrackLog[] UserSessionTrackLogs {
            get {
                return this.UserSessionTrackLogsField;
            }
            set {
                this.UserSessionTrackLogsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserSessionTrackLog", Namespace="urn:belnotro.net/2008/08/18/web/clientstatistics/")]
    public class UserSessionTrackLog : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int UserSessionTrackLogIdField;
        
        private int SessionTrackLogIdField;
        
        private string UsernameField;
        
        private System.DateTime StartTimeField;
        
        private int DurationField;
        
        private bool IsTrialSessionField;
        
        private System.DateTime CreateDateField;
        
        private int TimezoneOffsetField;
        
        private System.Guid RowGuidField;
        
        private Binary RowVersionField;
        
        private UserSessionMetricTrackLog[] UserSessionMetricTrackLogsField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserSessionTrackLogId {
            get {
                return this.UserSessionTrackLogIdField;
            }
            set {
                this.UserSessionTrackLogIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int SessionTrackLogId {
            get {
                return this.SessionTrackLogIdField;
            }
            set {
                this.SessionTrackLogIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string Username {
            get {
                return this.UsernameField;
            }
            set {
                this.UsernameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public System.DateTime StartTime {
            get {
                return this.StartTimeField;
            }
            set {
                this.StartTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public int Duration {
            get {
                return this.DurationField;
            }
            set {
                this.DurationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public bool IsTrialSession {
            get {
                return this.IsTrialSessionField;
            }
            set {
                this.IsTrialSessionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public System.DateTime CreateDate {
            get {
                return this.CreateDateField;
            }
            set {
                this.CreateDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public int TimezoneOffset {
            get {
                return this.TimezoneOffsetField;
            }
            set {
                this.TimezoneOffsetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public System.Guid RowGuid {
            get {
                return this.RowGuidField;
            }
            set {
                this.RowGuidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public Binary RowVersion {
            get {
                return this.RowVersionField;
            }
            set {
                this.RowVersionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public UserSessionMetricTrackLog[] UserSessionMetricTrackLogs {
            get {
                return this.UserSessionMetricTrackLogsField;
            }
            set {
                this.UserSessionMetricTrackLogsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserSessionMetricTrackLog", Namespace="urn:belnotro.net/2008/08/18/web/clientstatistics/")]
    public class UserSessionMetricTrackLog : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string MetricTypeKeyField;
        
        private int UserSessionMetricTrackLogIdField;
        
        private int UserSessionTrackLogIdField;
        
        private int MetricTypeIdField;
        
        private int CountValueField;
        
        private System.DateTime CreateDateField;
        
        private int TimezoneOffsetField;
        
        private System.Guid RowGuidField;
        
        private Binary RowVersionField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MetricTypeKey {
            get {
                return this.MetricTypeKeyField;
            }
            set {
                this.MetricTypeKeyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserSessionMetricTrackLogId {
            get {
                return this.UserSessionMetricTrackLogIdField;
            }
            set {
                this.UserSessionMetricTrackLogIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserSessionTrackLogId {
            get {
                return this.UserSessionTrackLogIdField;
            }
            set {
                this.UserSessionTrackLogIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public int MetricTypeId {
            get {
                return this.MetricTypeIdField;
            }
            set {
                this.MetricTypeIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public int CountValue {
            get {
                return this.CountValueField;
            }
            set {
                this.CountValueField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public System.DateTime CreateDate {
            get {
                return this.CreateDateField;
            }
            set {
                this.CreateDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public int TimezoneOffset {
            get {
                return this.TimezoneOffsetField;
            }
            set {
                this.TimezoneOffsetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public System.Guid RowGuid {
            get {
                return this.RowGuidField;
            }
            set {
                this.RowGuidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public Binary RowVersion {
            get {
                return this.RowVersionField;
            }
            set {
                this.RowVersionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MetricType", Namespace="urn:belnotro.net/2008/08/18/web/clientstatistics/")]
    public class MetricType : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int MetricTypeIdField;
        
        private string MetricTypeKeyField;
        
        private string MetricTypeNameField;
        
        private string MetricTypeDescriptionField;
        
        private System.DateTime CreateDateField;
        
        private int TimezoneOffsetField;
        
        private System.Guid RowGuidField;
        
        private Binary RowVersionField;
        
        private UserSessionMetricTrackLog[] UserSessionMetricTrackLogsField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MetricTypeId {
            get {
                return this.MetricTypeIdField;
            }
            set {
                this.MetricTypeIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MetricTypeKey {
            get {
                return this.MetricTypeKeyField;
            }
            set {
                this.MetricTypeKeyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MetricTypeName {
            get {
                return this.MetricTypeNameField;
            }
            set {
                this.MetricTypeNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public string MetricTypeDescription {
            get {
                return this.MetricTypeDescriptionField;
            }
            set {
                this.MetricTypeDescriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public System.DateTime CreateDate {
            get {
                return this.CreateDateField;
            }
            set {
                this.CreateDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public int TimezoneOffset {
            get {
                return this.TimezoneOffsetField;
            }
            set {
                this.TimezoneOffsetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public System.Guid RowGuid {
            get {
                return this.RowGuidField;
            }
            set {
                this.RowGuidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public Binary RowVersion {
            get {
                return this.RowVersionField;
            }
            set {
                this.RowVersionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public UserSessionMetricTrackLog[] UserSessionMetricTrackLogs {
            get {
                return this.UserSessionMetricTrackLogsField;
            }
            set {
                this.UserSessionMetricTrackLogsField = value;
            }
        }
    }
}

#pragma warning restore 1591
