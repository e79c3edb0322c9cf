/*
 * Sends one startup notification to the remote tracker. Any exception is swallowed, including a
 * NullReferenceException when ServiceManager hasn't been built yet.
 */
namespace Belnotro.AppCloud.Services
{
    using System;

    public class ApplicationStartupTrackerService
    {
        public void LogApplicationStartUp()
        {
            try
            {
                using (var proxy = Instance.ServiceManager.CreateServiceInstance<ApplicationStartupTrackerServiceClient, IApplicationStartupTrackerService>())
                {
                    proxy.LogApplicationStartup();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
