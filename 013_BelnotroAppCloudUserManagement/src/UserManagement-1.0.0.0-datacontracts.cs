namespace Belnotro.AppCloud.UserManagement {
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    
    
    [DebuggerStepThrough()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name="UserRegistration", Namespace="urn:belnotro.net/2008/07/30/web/services/")]
    public class UserRegistration : object, IExtensibleDataObject {
        
        private ExtensionDataObject extensionDataField;
        
        private System.DateTime CreateDateField;
        
        private string EmailAddressField;
        
        private string FirstNameField;
        
        private string LastNameField;
        
        private string PasswordField;
        
        private int TimeZoneField;
        
        private string UsageReasonField;
        
        private System.Guid UserGuidField;
        
        private int UserIdField;
        
        private string UserNameField;
        
        private string ValidationCodeField;
        
        public ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMemberAttribute()]
        public System.DateTime CreateDate {
            get {
                return this.CreateDateField;
            }
            set {
                this.CreateDateField = value;
            }
        }
        
        [DataMemberAttribute()]
        public string EmailAddress {
            get {
                return this.EmailAddressField;
            }
            set {
                this.EmailAddressField = value;
            }
        }
        
        [DataMemberAttribute()]
        public string FirstName {
            get {
                return this.FirstNameField;
            }
            set {
                this.FirstNameField = value;
            }
        }
        
        [DataMemberAttribute()]
        public string LastName {
            get {
                return this.LastNameField;
            }
            set {
                this.LastNameField = value;
            }
        }
        
        [DataMemberAttribute()]
        public string Password {
            get {
                return this.PasswordField;
            }
            set {
                this.PasswordField = value;
            }
        }
        
        [DataMemberAttribute()]
        public int TimeZone {
            get {
                return this.TimeZoneField;
            }
            set {
                this.TimeZoneField = value;
            }
        }
        
        [DataMemberAttribute()]
        public string UsageReason {
            get {
                return this.UsageReasonField;
            }
            set {
                this.UsageReasonField = value;
            }
        }
        
        [DataMemberAttribute()]
        public System.Guid UserGuid {
            get {
                return this.UserGuidField;
            }
            set {
                this.UserGuidField = value;
            }
        }
        
        [DataMemberAttribute()]
        public int UserId {
            get {
                return this.UserIdField;
            }
            set {
                this.UserIdField = value;
            }
        }
        
        [DataMemberAttribute()]
        public string UserName {
            get {
                return this.UserNameField;
            }
            set {
                this.UserNameField = value;
            }
        }
        
        [DataMemberAttribute()]
        public string ValidationCode {
            get {
                return this.ValidationCodeField;
            }
            set {
                this.ValidationCodeField = value;
            }
        }
    }
}
