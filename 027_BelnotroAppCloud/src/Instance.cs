/*
 * Static registry for the host's callbacks and the two shared managers. Callers assign the
 * callback fields and then call BuildDataManager and BuildServiceManager. Each Build method copies
 * the delegate references current at that moment into a setup object, so a field reassigned
 * afterwards isn't seen through that object. DataManager and ServiceManager return null until
 * their Build method has run. Every service wrapper reads ServiceManager again on each call.
 */
namespace Belnotro.AppCloud
{
    public static class Instance
    {
        public static OfflineCheck OfflineCheck;
        public static GetUsernameCredentials GetUsernameCredentials;
        public static InvalidCredentials InvalidCredentials;
        public static ReportException ReportException;

        private static DataUpdateManager sm_dataManager;

        public static DataUpdateManager DataManager
        {
            get
            {
                return sm_dataManager;
            }
        }

        public static void BuildDataManager()
        {
            var data = new DataRuntimeSetup();
            data.OfflineCheck = OfflineCheck;
            data.ReportException = ReportException;

            sm_dataManager = new DataUpdateManager(data);
        }


        private static ServiceManager sm_serviceManager;

        public static ServiceManager ServiceManager
        {
            get
            {
                return sm_serviceManager;
            }
        }

        public static void BuildServiceManager()
        {
            var serviceManagerSetup = new ServiceManagerSetup();
            serviceManagerSetup.OfflineCheck = OfflineCheck;
            serviceManagerSetup.ReportException = ReportException;
            serviceManagerSetup.GetUsernameCredentials = GetUsernameCredentials;
            serviceManagerSetup.InvalidCredentials = InvalidCredentials;

            sm_serviceManager = new ServiceManager(serviceManagerSetup);
        }
    }
}
