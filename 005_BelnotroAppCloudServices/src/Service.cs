namespace Belnotro.AppCloud.Services {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/Belnotro.Web", Name="EmailMergeSource")]
    public class EmailMergeSource : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int EmailSourceIdField;
        
        private string SourceDisplayNameField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int EmailSourceId {
            get {
                return this.EmailSourceIdField;
            }
            set {
                this.EmailSourceIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SourceDisplayName {
            get {
                return this.SourceDisplayNameField;
            }
            set {
                this.SourceDisplayNameField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/Belnotro.Web", Name="MassEmailUriResponse")]
    public class MassEmailUriResponse : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private bool IsEditibleField;
        
        private string UriField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsEditible {
            get {
                return this.IsEditibleField;
            }
            set {
                this.IsEditibleField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Uri {
            get {
                return this.UriField;
            }
            set {
                this.UriField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:belnotro.net/2008/05/19/web/services", ConfigurationName="Belnotro.AppCloud.Services.IRuntimeHelper")]
    public interface IRuntimeHelper {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/05/19/web/services/IRuntimeHelper/SendEmail", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IRuntimeHelper/SendEmailResponse")]
        bool SendEmail(string from, string to, string subject, string body);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/05/19/web/services/IRuntimeHelper/SendEmail", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IRuntimeHelper/SendEmailResponse")]
        System.IAsyncResult BeginSendEmail(string from, string to, string subject, string body, System.AsyncCallback callback, object asyncState);
        
        bool EndSendEmail(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/05/19/web/services/IRuntimeHelper/GetObjectEmbedCode", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IRuntimeHelper/GetObjectEmbedCodeResponse" +
            "")]
        string GetObjectEmbedCode(string userName, string itemPath, int width, int height, bool model);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/05/19/web/services/IRuntimeHelper/GetObjectEmbedCode", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IRuntimeHelper/GetObjectEmbedCodeResponse" +
            "")]
        System.IAsyncResult BeginGetObjectEmbedCode(string userName, string itemPath, int width, int height, bool model, System.AsyncCallback callback, object asyncState);
        
        string EndGetObjectEmbedCode(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/05/19/web/services/IRuntimeHelper/GetObjectEmbedCodeById", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IRuntimeHelper/GetObjectEmbedCodeByIdResponse" +
            "")]
        string GetObjectEmbedCodeById(int itemId, int width, int height);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/05/19/web/services/IRuntimeHelper/GetObjectEmbedCodeById", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IRuntimeHelper/GetObjectEmbedCodeByIdResponse" +
            "")]
        System.IAsyncResult BeginGetObjectEmbedCodeById(int itemId, int width, int height, System.AsyncCallback callback, object asyncState);
        
        string EndGetObjectEmbedCodeById(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/05/19/web/services/IRuntimeHelper/GetSupportedCrmSystems", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IRuntimeHelper/GetSupportedCrmSystemsResponse" +
            "")]
        System.Collections.Generic.List<Belnotro.AppCloud.Services.EmailMergeSource> GetSupportedCrmSystems();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/05/19/web/services/IRuntimeHelper/GetSupportedCrmSystems", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IRuntimeHelper/GetSupportedCrmSystemsResponse" +
            "")]
        System.IAsyncResult BeginGetSupportedCrmSystems(System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Belnotro.AppCloud.Services.EmailMergeSource> EndGetSupportedCrmSystems(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/05/19/web/services/IRuntimeHelper/GetCrmFormatedUrlForItem", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IRuntimeHelper/GetCrmFormatedUrlForItemResponse" +
            "")]
        Belnotro.AppCloud.Services.MassEmailUriResponse GetCrmFormatedUrlForItem(int itemId, int emailMergeSourceId);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/05/19/web/services/IRuntimeHelper/GetCrmFormatedUrlForItem", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IRuntimeHelper/GetCrmFormatedUrlForItemResponse" +
            "")]
        System.IAsyncResult BeginGetCrmFormatedUrlForItem(int itemId, int emailMergeSourceId, System.AsyncCallback callback, object asyncState);
        
        Belnotro.AppCloud.Services.MassEmailUriResponse EndGetCrmFormatedUrlForItem(System.IAsyncResult result);
    }
}
