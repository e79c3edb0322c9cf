namespace Belnotro.AppCloud.Services {
    using System.ServiceModel;
    using System.Collections.Generic;
    
    
    /// <summary>
    /// ﻿Returns 'reference data' lists such as category, keyword and group for use in.
    ///                 search parameters or general categorization/classification requirements
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services", ConfigurationName="Belnotro.AppCloud.Services.IItemReferenceDataService")]
    public interface IItemReferenceDataService {
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/03/19/web/services/IItemReferenceDataService/GetCategories", ReplyAction="urn:belnotro.net/2008/03/19/web/services/IItemReferenceDataService/GetCategoriesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.GeneralFault), Action="urn:belnotro.net/2008/03/19/web/services/IItemReferenceDataService/GetCategoriesGeneralFaultFault" +
            "", Name="GeneralFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        System.Collections.Generic.List<Category> GetCategories();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/03/19/web/services/IItemReferenceDataService/GetCategories", ReplyAction="urn:belnotro.net/2008/03/19/web/services/IItemReferenceDataService/GetCategoriesResponse")]
        System.IAsyncResult BeginGetCategories(System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Category> EndGetCategories(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/03/19/web/services/IItemReferenceDataService/GetCategoriesF" +
            "orType", ReplyAction="urn:belnotro.net/2008/03/19/web/services/IItemReferenceDataService/GetCategoriesF" +
            "orTypeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.GeneralFault), Action="urn:belnotro.net/2008/03/19/web/services/IItemReferenceDataService/GetCategoriesF" +
            "orTypeGeneralFaultFault", Name="GeneralFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        System.Collections.Generic.List<Category> GetCategoriesForType(ItemType typeFilter);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/03/19/web/services/IItemReferenceDataService/GetCategoriesF" +
            "orType", ReplyAction="urn:belnotro.net/2008/03/19/web/services/IItemReferenceDataService/GetCategoriesF" +
            "orTypeResponse")]
        System.IAsyncResult BeginGetCategoriesForType(ItemType typeFilter, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Category> EndGetCategoriesForType(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/03/19/web/services/IItemReferenceDataService/GetGroups" +
            "", ReplyAction="urn:belnotro.net/2008/03/19/web/services/IItemReferenceDataService/GetGroupsRespon" +
            "se")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.GeneralFault), Action="urn:belnotro.net/2008/03/19/web/services/IItemReferenceDataService/GetGroupsGene" +
            "ralFaultFault", Name="GeneralFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        System.Collections.Generic.List<Group> GetGroups();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/03/19/web/services/IItemReferenceDataService/GetGroups" +
            "", ReplyAction="urn:belnotro.net/2008/03/19/web/services/IItemReferenceDataService/GetGroupsRespon" +
            "se")]
        System.IAsyncResult BeginGetGroups(System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Group> EndGetGroups(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/03/19/web/services/IItemReferenceDataService/GetKeyword" +
            "s", ReplyAction="urn:belnotro.net/2008/03/19/web/services/IItemReferenceDataService/GetKeywordsRe" +
            "sponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.GeneralFault), Action="urn:belnotro.net/2008/03/19/web/services/IItemReferenceDataService/GetKeywordsGen" +
            "eralFaultFault", Name="GeneralFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        System.Collections.Generic.List<Keyword> GetKeywords();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/03/19/web/services/IItemReferenceDataService/GetKeyword" +
            "s", ReplyAction="urn:belnotro.net/2008/03/19/web/services/IItemReferenceDataService/GetKeywordsRe" +
            "sponse")]
        System.IAsyncResult BeginGetKeywords(System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Keyword> EndGetKeywords(System.IAsyncResult result);
    }
}
