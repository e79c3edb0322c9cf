namespace Belnotro.AppCloud.Services {
    using System;
    using System.ServiceModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services", ConfigurationName="Belnotro.AppCloud.Services.IItemShareService")]
    public interface IItemShareService {
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.GeneralFault), Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/AddItemInformationGeneral" +
            "FaultFault", Name="GeneralFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/AddItemInformation", ReplyAction="urn:belnotro.net/2008/03/19/web/services/IItemShareService/AddItemInformationRespons" +
            "e")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.QuotaFault), Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/AddItemInformationQuotaF" +
            "aultFault", Name="QuotaFault", Namespace="urn:belnotro.net/2008/03/19/web/")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.ArgumentFault), Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/AddItemInformationArgumentF" +
            "aultFault", Name="ArgumentFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Belnotro.AppCloud.Model))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Belnotro.AppCloud.Component))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Belnotro.AppCloud.Story))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Belnotro.AppCloud.Transition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Belnotro.AppCloud.Effect))]
        Belnotro.AppCloud.Item AddItemInformation(Belnotro.AppCloud.Item information);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/AddItemInformation" +
            "", ReplyAction="urn:belnotro.net/2008/03/19/web/services/IItemShareService/AddItemInformationRespons" +
            "e")]
        System.IAsyncResult BeginAddItemInformation(Belnotro.AppCloud.Item information, System.AsyncCallback callback, object asyncState);
        
        Belnotro.AppCloud.Item EndAddItemInformation(System.IAsyncResult result);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Belnotro.AppCloud.Model))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Belnotro.AppCloud.Component))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Belnotro.AppCloud.Story))]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.GeneralFault), Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/UpdateItemInformationGene" +
            "ralFaultFault", Name="GeneralFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.ArgumentFault), Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/UpdateItemInformationAr" +
            "gumentFaultFault", Name="ArgumentFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Belnotro.AppCloud.Transition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Belnotro.AppCloud.Effect))]
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/UpdateItemInformation", ReplyAction="urn:belnotro.net/2008/03/19/web/services/IItemShareService/UpdateItemInformationRespo" +
            "nse")]
        Belnotro.AppCloud.Item UpdateItemInformation(Belnotro.AppCloud.Item information);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/UpdateItemInformation", ReplyAction="urn:belnotro.net/2008/03/19/web/services/IItemShareService/UpdateItemInformationRespo" +
            "nse")]
        System.IAsyncResult BeginUpdateItemInformation(Belnotro.AppCloud.Item information, System.AsyncCallback callback, object asyncState);
        
        Belnotro.AppCloud.Item EndUpdateItemInformation(System.IAsyncResult result);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Belnotro.AppCloud.Transition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Belnotro.AppCloud.Story))]
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/UploadItemInformatio" +
            "n", ReplyAction="urn:belnotro.net/2008/03/19/web/services/IItemShareService/UploadItemInformationR" +
            "esponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Belnotro.AppCloud.Effect))]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.GeneralFault), Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/UploadItemInformationGenera" +
            "lFaultFault", Name="GeneralFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.ArgumentFault), Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/UploadItemInformationArgume" +
            "ntFaultFault", Name="ArgumentFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.DuplicateItemGuidFault), Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/UploadItemInformationDupl" +
            "icateItemGuidFaultFault", Name="DuplicateItemGuidFault", Namespace="urn:belnotro.net/2008/03/19/web/")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.QuotaFault), Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/UploadItemInformationQuotaF" +
            "aultFault", Name="QuotaFault", Namespace="urn:belnotro.net/2008/03/19/web/")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Belnotro.AppCloud.Component))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Belnotro.AppCloud.Model))]
        Belnotro.AppCloud.Item UploadItemInformation(Belnotro.AppCloud.Item information);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/UploadItemInformatio" +
            "n", ReplyAction="urn:belnotro.net/2008/03/19/web/services/IItemShareService/UploadItemInformationR" +
            "esponse")]
        System.IAsyncResult BeginUploadItemInformation(Belnotro.AppCloud.Item information, System.AsyncCallback callback, object asyncState);
        
        Belnotro.AppCloud.Item EndUploadItemInformation(System.IAsyncResult result);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Belnotro.AppCloud.Model))]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.QuotaFault), Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/UploadItemQuotaFaultFault", Name="QuotaFault", Namespace="urn:belnotro.net/2008/03/19/web/")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.DuplicateItemGuidFault), Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/UploadItemDuplicateItemG" +
            "uidFaultFault", Name="DuplicateItemGuidFault", Namespace="urn:belnotro.net/2008/03/19/web/")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.GeneralFault), Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/UploadItemGeneralFaultFaul" +
            "t", Name="GeneralFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.ArgumentFault), Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/UploadItemArgumentFaultFaul" +
            "t", Name="ArgumentFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Belnotro.AppCloud.Component))]
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/UploadItem", ReplyAction="urn:belnotro.net/2008/03/19/web/services/IItemShareService/UploadItemResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Belnotro.AppCloud.Story))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Belnotro.AppCloud.Transition))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Belnotro.AppCloud.Effect))]
        Belnotro.AppCloud.Services.ItemMessage UploadItem(Belnotro.AppCloud.Services.ItemStreamMessage request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/UploadItem", ReplyAction="urn:belnotro.net/2008/03/19/web/services/IItemShareService/UploadItemResponse")]
        System.IAsyncResult BeginUploadItem(Belnotro.AppCloud.Services.ItemStreamMessage request, System.AsyncCallback callback, object asyncState);
        
        Belnotro.AppCloud.Services.ItemMessage EndUploadItem(System.IAsyncResult result);
        
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Belnotro.AppCloud.Model))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Belnotro.AppCloud.Effect))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Belnotro.AppCloud.Component))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Belnotro.AppCloud.Story))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Belnotro.AppCloud.Transition))]
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/DowloadItem", ReplyAction="urn:belnotro.net/2008/03/19/web/services/IItemShareService/DowloadItemResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.GeneralFault), Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/DowloadItemGeneralFaultFaul" +
            "t", Name="GeneralFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.ArgumentFault), Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/DowloadItemArgumentFaultFaul" +
            "t", Name="ArgumentFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.FileNotFoundFault), Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/DowloadItemFileNotFo" +
            "undFaultFault", Name="FileNotFoundFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        Belnotro.AppCloud.Services.ItemStreamMessage DowloadItem(Belnotro.AppCloud.Services.ItemMessage request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/DowloadItem", ReplyAction="urn:belnotro.net/2008/03/19/web/services/IItemShareService/DowloadItemResponse")]
        System.IAsyncResult BeginDowloadItem(Belnotro.AppCloud.Services.ItemMessage request, System.AsyncCallback callback, object asyncState);
        
        Belnotro.AppCloud.Services.ItemStreamMessage EndDowloadItem(System.IAsyncResult result);
        
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.GeneralFault), Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/GetUserQuotaGeneralF" +
            "aultFault", Name="GeneralFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/GetUserQuota", ReplyAction="urn:belnotro.net/2008/03/19/web/services/IItemShareService/GetUserQuotaResp" +
            "onse")]
        Belnotro.AppCloud.UserQuotaInfo GetUserQuota();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/03/19/web/services/IItemShareService/GetUserQuota", ReplyAction="urn:belnotro.net/2008/03/19/web/services/IItemShareService/GetUserQuotaResp" +
            "onse")]
        System.IAsyncResult BeginGetUserQuota(System.AsyncCallback callback, object asyncState);
        
        Belnotro.AppCloud.UserQuotaInfo EndGetUserQuota(System.IAsyncResult result);
    }
}
