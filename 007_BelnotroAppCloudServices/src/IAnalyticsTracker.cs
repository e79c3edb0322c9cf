namespace Belnotro.AppCloud.Services
{    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:belnotro.net/2008/05/19/web/services", ConfigurationName="Belnotro.AppCloud.Services.IAnalyticsTracker")]
    public interface IAnalyticsTracker
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsTracker/GetSessionGuid", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsTracker/GetSessionGuidResponse" +
            "")]
        System.Guid GetSessionGuid(System.Guid courseKey, string referrerPlatformKey, string referrerPlatformData);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsTracker/GetSessionGuid", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsTracker/GetSessionGuidResponse" +
            "")]
        System.IAsyncResult BeginGetSessionGuid(System.Guid courseKey, string referrerPlatformKey, string referrerPlatformData, System.AsyncCallback callback, object asyncState);
        
        System.Guid EndGetSessionGuid(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsTracker/AddSessionParameter", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsTracker/AddSessionParameterResponse")]
        void AddSessionParameter(System.Guid correlationKey, string parameterName, string parameterValue);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsTracker/AddSessionParameter", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsTracker/AddSessionParameterResponse")]
        System.IAsyncResult BeginAddSessionParameter(System.Guid correlationKey, string parameterName, string parameterValue, System.AsyncCallback callback, object asyncState);
        
        void EndAddSessionParameter(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsTracker/PageBegin", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsTracker/PageBeginResponse")]
        void PageBegin(System.Guid correlationKey, string pageKey, string pageTitle, int beginMilliseconds);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsTracker/PageBegin", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsTracker/PageBeginResponse")]
        System.IAsyncResult BeginPageBegin(System.Guid correlationKey, string pageKey, string pageTitle, int beginMilliseconds, System.AsyncCallback callback, object asyncState);
        
        void EndPageBegin(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsTracker/PageEnd", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsTracker/PageEndResponse")]
        void PageEnd(System.Guid correlationKey, string pageKey, string pageTitle, int endMilliseconds);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsTracker/PageEnd", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsTracker/PageEndResponse")]
        System.IAsyncResult BeginPageEnd(System.Guid correlationKey, string pageKey, string pageTitle, int endMilliseconds, System.AsyncCallback callback, object asyncState);
        
        void EndPageEnd(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsTracker/DataSend", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsTracker/DataSendResponse")]
        void DataSend(System.Guid correlationKey, string componentKey, int millseconds, System.Xml.XmlElement componentValue);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsTracker/DataSend", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsTracker/DataSendResponse")]
        System.IAsyncResult BeginDataSend(System.
            Guid correlationKey, string componentKey, int millseconds, System.Xml.XmlElement componentValue, System.AsyncCallback callback, object asyncState);
        
        void EndDataSend(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsTracker/PageBegin2", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsTracker/PageBegin2Response")]
        void PageBegin2(System.Guid correlationKey, string pageHitKey, string pageKey, string pageTitle, int beginMilliseconds);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsTracker/PageBegin2", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsTracker/PageBegin2Response")]
        System.IAsyncResult BeginPageBegin2(System.Guid correlationKey, string pageHitKey, string pageKey, string pageTitle, int beginMilliseconds, System.AsyncCallback callback, object asyncState);
        
        void EndPageBegin2(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsTracker/PageEnd2", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsTracker/PageEnd2Response")]
        void PageEnd2(System.Guid correlationKey, string pageHitKey, int endMilliseconds);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsTracker/PageEnd2", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsTracker/PageEnd2Response")]
        System.IAsyncResult BeginPageEnd2(System.Guid correlationKey, string pageHitKey, int endMilliseconds, System.AsyncCallback callback, object asyncState);
        
        void EndPageEnd2(System.IAsyncResult result);
    }
}
