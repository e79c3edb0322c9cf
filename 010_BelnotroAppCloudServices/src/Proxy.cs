namespace Belnotro.AppCloud.Services {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ItemStreamMessage", WrapperNamespace="urn:belnotro.net/2008/03/19/web/services", IsWrapped=true)]
    public partial class ItemStreamMessage {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services")]
        public System.Guid ItemGuid;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services", Order=0)]
        public System.IO.Stream ItemStream;
        
        public ItemStreamMessage() {
        }
        
        public ItemStreamMessage(System.Guid ItemGuid, System.IO.Stream ItemStream) {
            this.ItemGuid = ItemGuid;
            this.ItemStream = ItemStream;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ItemMessage", WrapperNamespace="urn:belnotro.net/2008/03/19/web/services", IsWrapped=true)]
    public partial class ItemMessage {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services", Order=0)]
        public Item Item;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services", Order=1)]
        public UserQuotaInfo NewQuotaInfo;
        
        public ItemMessage() {
        }
        
        public ItemMessage(Item Item, UserQuotaInfo NewQuotaInfo) {
            this.Item = Item;
            this.NewQuotaInfo = NewQuotaInfo;
        }
    }
}
