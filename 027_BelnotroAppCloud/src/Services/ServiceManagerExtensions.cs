/*
 * Exposes typed service clients on ServiceManager through extension methods and adapts the upload
 * timeout helper to the item share client. RuntimeHelperService implements IRuntimeHelper
 * explicitly. Only its synchronous GetObjectEmbedCode is served, through a ServiceManager client
 * with blacklist-and-retry; every other member throws NotSupportedException.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Security.Authentication;
using Belnotro.AppCloud.Services;
using Belnotro.ServiceModel;
using System.ServiceModel.Channels;

namespace Belnotro.AppCloud.Services
{
    public static class ServiceManagerExtensions
    {
        /// <summary>
        /// Each factory returns the concrete client as its service interface; clients are cached
        /// per interface by CreateServiceInstance, so repeated calls may return the same open
        /// client.
        /// </summary>
        public static IItemSearchService CreateItemSearchService(this ServiceManager manager)
        {
            return manager.CreateServiceInstance<ItemSearchServiceClient, IItemSearchService>();
        }

        public static IItemReferenceDataService CreateItemReferenceDataService(this ServiceManager manager)
        {
            return manager.CreateServiceInstance<ItemReferenceDataServiceClient, IItemReferenceDataService>();
        }

        public static IItemShareService CreateItemShareService(this ServiceManager manager)
        {
            return manager.CreateServiceInstance<ItemShareServiceClient, IItemShareService>();
        }

        /// <summary>
        /// When you create a service client via this extension
        /// method, the <paramref name="serviceClient"/> must have the
        /// type <code>ItemShareServiceClient</code> or this method will
        /// throw an <code>ArgumentException</code>.
        /// </summary>
        /// <param name="manager">The service manager instance</param>
        /// <param name="serviceClient">The service client (from <code>CreateItemShareService</code>)</param>
        /// <param name="percentPadding">The amount of padding to add into the calculations. This number should be represented by a value between 0 and 1</param>
        /// <param name="requestTime">How long the previous request of <paramref name="dataSample"/> took</param>
        /// <param name="dataSample">The last object requested that is of the same type as the one that will be passed into the next service call</param>
        /// <param name="amountBytesToSend">The total number of bytes that the next service call requires</param>
        public static void IncreaseItemUploadTimeout(this ServiceManager manager, IItemShareService serviceClient, double percentPadding, TimeSpan requestTime, object dataSample, Int64 amountBytesToSend)
        {
            // The interface is cast back to ItemShareServiceClient; any other implementation, or
            // null, gets ArgumentException.
            ItemShareServiceClient client = serviceClient as ItemShareServiceClient;
            if (client == null)
            {
                throw new ArgumentException(string.Format(Properties.Resources.ServiceClientArgumentException, typeof(ItemShareServiceClient)), "serviceClient");
            }

            // Checked here because the timeout calculation calls GetType on the sample.
            if (dataSample == null)
            {
                throw new ArgumentNullException("dataSample");
            }

            // Only OperationTimeout on this client's channel changes.
            manager.SetCalculatedOperationTimeout<ItemShareServiceClient, IItemShareService>(client, percentPadding, requestTime, dataSample, amountBytesToSend);
        }
    }

    public class RuntimeHelperService : IRuntimeHelper
    {
        /// <summary>
        /// Same limit as ItemReferenceDataService: at most 26 attempts.
        /// </summary>
        private const int MaxRecursionDepth = 25;

        #region Interface Implementation
        /// <summary>
        /// Every Begin/End member and every operation other than GetObjectEmbedCode throws
        /// NotSupportedException.
        /// </summary>
        IAsyncResult IRuntimeHelper.BeginGetCrmFormatedUrlForItem(int itemId, int emailMergeSourceId, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        IAsyncResult IRuntimeHelper.BeginGetObjectEmbedCode(string userName, string itemPath, int width, int height, bool model, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        IAsyncResult IRuntimeHelper.BeginGetObjectEmbedCodeById(int itemId, int width, int height, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        IAsyncResult IRuntimeHelper.BeginGetSupportedCrmSystems(AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        IAsyncResult IRuntimeHelper.BeginSendEmail(string from, string to, string subject, string body, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        string IRuntimeHelper.EndGetObjectEmbedCode(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        MassEmailUriResponse IRuntimeHelper.EndGetCrmFormatedUrlForItem(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        MassEmailUriResponse IRuntimeHelper.GetCrmFormatedUrlForItem(int itemId, int emailMergeSourceId)
        {
            throw new NotSupportedException();
        }

        string IRuntimeHelper.EndGetObjectEmbedCodeById(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        System.Collections.Generic.List<EmailMergeSource> IRuntimeHelper.EndGetSupportedCrmSystems(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        bool IRuntimeHelper.EndSendEmail(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        private string GetObjectEmbedCode(string userName, string itemPath, int width, int height, bool model)
        {
            return GetObjectEmbedCode(userName, itemPath, width, height, model, 0);
        }
        /// <summary>
        /// Unlike ItemReferenceDataService, this returns null instead of throwing. A FaultException
        /// or ServiceNotFoundException from the call yields null. Another CommunicationException
        /// blacklists the address and retries, and returns null once depth 25 is reached.
        /// </summary>
        private string GetObjectEmbedCode(string userName, string itemPath, int width, int height, bool model, int recursionDepth)
        {
            ServiceManager manager = Instance.ServiceManager;
            RuntimeHelperClient client = manager.CreateServiceInstance<RuntimeHelperClient, IRuntimeHelper>();
            string response = null;
            try
            {
                response = client.GetObjectEmbedCode(userName, itemPath, width, height, model);
            }
            catch (FaultException)
            { }
            catch (ServiceNotFoundException)
            { }
            catch (CommunicationException)
            {
                if (recursionDepth >= MaxRecursionDepth)
                {
                    return null;
                }

                manager.BlacklistAddress<RuntimeHelperClient, IRuntimeHelper>(client);
                // The recursive result, possibly null, becomes the response.
                response = GetObjectEmbedCode(userName, itemPath, width, height, model, ++recursionDepth);
            }
            return response;
        }

        /// <summary>
        /// Routes to the private overload, which starts at depth 0.
        /// </summary>
        string IRuntimeHelper.GetObjectEmbedCode(string userName, string itemPath, int width, int height, bool model)
        {
            return GetObjectEmbedCode(userName, itemPath, width, height, model);
        }

        string IRuntimeHelper.GetObjectEmbedCodeById(int itemId, int width, int height)
        {
            throw new NotSupportedException();
        }

        System.Collections.Generic.List<EmailMergeSource> IRuntimeHelper.GetSupportedCrmSystems()
        {
            throw new NotSupportedException();
        }

        bool IRuntimeHelper.SendEmail(string from, string to, string subject, string body)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
