/*
 * Groups the delegate callbacks handed to ServiceManager, which reads GetUsernameCredentials and
 * InvalidCredentials.
 */
namespace Belnotro.AppCloud
{
    public class ServiceManagerSetup
    {
        public OfflineCheck OfflineCheck;
        public ReportException ReportException;
        public GetUsernameCredentials GetUsernameCredentials;
        public InvalidCredentials InvalidCredentials;
    }
}
