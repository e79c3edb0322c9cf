namespace Belnotro.AppCloud.Services {
    using System;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:belnotro.net/2008/05/19/web/services", ConfigurationName="Belnotro.AppCloud.Services.IAnalyticsReporter")]
    public interface IAnalyticsReporter {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/GetTotalHitCounts", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/GetTotalHitCountsResp" +
            "onse")]
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.TotalHitCount> GetTotalHitCounts(Belnotro.AppCloud.Dashboard.ReportParameters parameters);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/GetTotalHitCounts", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/GetTotalHitCountsResp" +
            "onse")]
        System.IAsyncResult BeginGetTotalHitCounts(Belnotro.AppCloud.Dashboard.ReportParameters parameters, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.TotalHitCount> EndGetTotalHitCounts(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/StoryList", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/StoryListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.ArgumentFault), Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/StoryListArgumentFaultFa" +
            "ult", Name="ArgumentFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.Story> StoryList(Belnotro.AppCloud.Dashboard.ReportParameters parameters);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/StoryList", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/StoryListResponse")]
        System.IAsyncResult BeginStoryList(Belnotro.AppCloud.Dashboard.ReportParameters parameters, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.Story> EndStoryList(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/StoryByIPAddress", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/StoryByIPAddressResp" +
            "onse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Belnotro.AppCloud.ArgumentFault), Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/StoryByIPAddressArgume" +
            "ntFaultFault", Name="ArgumentFault", Namespace="urn:belnotro.net/2008/06/23/web/")]
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryByIPAddress> StoryByIPAddress(Belnotro.AppCloud.Dashboard.ReportParameters parameters);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/StoryByIPAddress", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/StoryByIPAddressResp" +
            "onse")]
        System.IAsyncResult BeginStoryByIPAddress(Belnotro.AppCloud.Dashboard.ReportParameters parameters, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryByIPAddress> EndStoryByIPAddress(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/StoryTimeByPage", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/StoryTimeByPageResp" +
            "onse")]
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryTimeByPage> StoryTimeByPage(Belnotro.AppCloud.Dashboard.ReportParameters parameters);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/StoryTimeByPage", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/StoryTimeByPageResp" +
            "onse")]
        System.IAsyncResult BeginStoryTimeByPage(Belnotro.AppCloud.Dashboard.ReportParameters parameters, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryTimeByPage> EndStoryTimeByPage(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/StoryByIPAddressChart", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/StoryByIPAddressCha" +
            "rtResponse")]
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryByIPAddressChart> StoryByIPAddressChart(Belnotro.AppCloud.Dashboard.ReportParameters parameters);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/StoryByIPAddressChart", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/StoryByIPAddressCha" +
            "rtResponse")]
        System.IAsyncResult BeginStoryByIPAddressChart(Belnotro.AppCloud.Dashboard.ReportParameters parameters, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryByIPAddressChart> EndStoryByIPAddressChart(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/StoryTimeByPageChart", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/StoryTimeByPageChart" +
            "Response")]
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryTimeByPageChart> StoryTimeByPageChart(Belnotro.AppCloud.Dashboard.ReportParameters parameters);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/StoryTimeByPageChart", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/StoryTimeByPageChart" +
            "Response")]
        System.IAsyncResult BeginStoryTimeByPageChart(Belnotro.AppCloud.Dashboard.ReportParameters parameters, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryTimeByPageChart> EndStoryTimeByPageChart(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/StoryTimeByPageViewerChart", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/StoryTimeByPageView" +
            "erChartResponse")]
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryTimeByPageChart> StoryTimeByPageViewerChart(Belnotro.AppCloud.Dashboard.ReportParameters parameters);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/StoryTimeByPageViewerChart", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/StoryTimeByPageView" +
            "erChartResponse")]
        System.IAsyncResult BeginStoryTimeByPageViewerChart(Belnotro.AppCloud.Dashboard.ReportParameters parameters, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.StoryTimeByPageChart> EndStoryTimeByPageViewerChart(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/ResolveContacts", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/ResolveContactsRespon" +
            "se")]
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.Contact> ResolveContacts(System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.ContactKey> contactKeys, string userScope);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/ResolveContacts", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/ResolveContactsRespon" +
            "se")]
        System.IAsyncResult BeginResolveContacts(System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.ContactKey> contactKeys, string userScope, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.Contact> EndResolveContacts(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/LastBuildDate", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/LastBuildDateResponse")]
        System.DateTime LastBuildDate();
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/LastBuildDate", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/LastBuildDateResponse")]
        System.IAsyncResult BeginLastBuildDate(System.AsyncCallback callback, object asyncState);
        
        System.DateTime EndLastBuildDate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/AverageStoryTimeByPageChart", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/AverageStoryTimeByPageC" +
            "hartResponse")]
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.AverageStoryTimeByPageChart> AverageStoryTimeByPageChart(Belnotro.AppCloud.Dashboard.ReportParameters parameters);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/AverageStoryTimeByPageChart", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/AverageStoryTimeByPageC" +
            "hartResponse")]
        System.IAsyncResult BeginAverageStoryTimeByPageChart(Belnotro.AppCloud.Dashboard.ReportParameters parameters, System.AsyncCallback callback, object asyncState);
        
        System.Collections.Generic.List<Belnotro.AppCloud.Dashboard.AverageStoryTimeByPageChart> EndAverageStoryTimeByPageChart(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/ExportFormData", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/ExportFormDataRespons" +
            "e")]
        System.Xml.XmlElement ExportFormData(Belnotro.AppCloud.Dashboard.ReportParameters parameters);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/ExportFormData", ReplyAction="urn:belnotro.net/2008/05/19/web/services/IAnalyticsReporter/ExportFormDataRespons" +
            "e")]
        System.IAsyncResult BeginExportFormData(Belnotro.AppCloud.Dashboard.ReportParameters parameters, System.AsyncCallback callback, object asyncState);
        
        System.Xml.XmlElement EndExportFormData(System.IAsyncResult result);
    }
}
