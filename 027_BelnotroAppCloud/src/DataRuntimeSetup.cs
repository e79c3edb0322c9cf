/*
 * Callback bundle handed to DataUpdateManager's constructor. Instance.BuildDataManager sets only
 * the offline check and the exception reporter, so the three refresh delegates stay null.
 */
namespace Belnotro.AppCloud
{
    public class DataRuntimeSetup
    {
        public OfflineCheck OfflineCheck;
        public ReportException ReportException;

        public DataRefreshDelegate<Category> ModelCategoriesRefreshed;
        public DataRefreshDelegate<Category> StoryCategoriesRefreshed;
        public DataRefreshDelegate<Group> GroupsRefreshed;
    }
}
