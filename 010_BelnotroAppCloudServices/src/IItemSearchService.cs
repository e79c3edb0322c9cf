namespace Belnotro.AppCloud.Services {
    using System.ServiceModel;
    using System.Collections.Generic;
    
    
    /// <summary>
    /// ﻿Provides services for searching and displaying items
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:belnotro.net/2008/03/19/web/services", ConfigurationName="Belnotro.AppCloud.Services.IItemSearchService")]
    public interface IItemSearchService {
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/03/19/web/services/IItemSearchService/Search", ReplyAction="urn:belnotro.net/2008/03/19/web/services/IItemSearchService/SearchRespons" +
            "e")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.GeneralFault), Action="urn:belnotro.net/2008/03/19/web/services/IItemSearchService/SearchGeneralFa" +
            "ultFault", Name="GeneralFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        SearchResultOf_Item Search(ItemSearchRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/03/19/web/services/IItemSearchService/Search", ReplyAction="urn:belnotro.net/2008/03/19/web/services/IItemSearchService/SearchRespons" +
            "e")]
        System.IAsyncResult BeginSearch(ItemSearchRequest request, System.AsyncCallback callback, object asyncState);
        
        SearchResultOf_Item EndSearch(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/03/19/web/services/IItemSearchService/GetUserPortalL" +
            "ist", ReplyAction="urn:belnotro.net/2008/03/19/web/services/IItemSearchService/GetUserPortalList" +
            "Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.GeneralFault), Action="urn:belnotro.net/2008/03/19/web/services/IItemSearchService/GetUserPortalL" +
            "istGeneralFaultFault", Name="GeneralFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        System.Collections.Generic.List<Group> GetUserPortalList();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/03/19/web/services/IItemSearchService/GetUserPortalL" +
            "ist", ReplyAction="urn:belnotro.net/2008/03/19/web/services/IItemSearchService/GetUserPortalList" +
            "Response")]
        System.IAsyncResult BeginGetUserPortalList(System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Group> EndGetUserPortalList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/03/19/web/services/IItemSearchService/GetDemoStories" +
            "", ReplyAction="urn:belnotro.net/2008/03/19/web/services/IItemSearchService/GetDemoStoriesRes" +
            "ponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.GeneralFault), Action="urn:belnotro.net/2008/03/19/web/services/IItemSearchService/GetDemoStoriesGen" +
            "eralFaultFault", Name="GeneralFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        SearchResultOf_Item GetDemoStories(GetDemoStoriesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/03/19/web/services/IItemSearchService/GetDemoStories" +
            "", ReplyAction="urn:belnotro.net/2008/03/19/web/services/IItemSearchService/GetDemoStoriesRes" +
            "ponse")]
        System.IAsyncResult BeginGetDemoStories(GetDemoStoriesRequest request, System.AsyncCallback callback, object asyncState);
        
        SearchResultOf_Item EndGetDemoStories(System.IAsyncResult result);
    }
}
