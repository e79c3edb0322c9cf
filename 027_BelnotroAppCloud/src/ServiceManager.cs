/*
 * Resolves service endpoints by contract, opens WCF clients against them in priority order and
 * caches one open client per contract interface. CreateServiceInstance first tries the cache. If
 * no endpoints are held it resolves them through the host resolution service, then walks them
 * until a channel opens, skipping blacklisted addresses. Callers that hit a communication failure
 * call BlacklistAddress, which makes both the cache and later walks skip that address. If every
 * endpoint fails, the endpoint and blacklist lists are dropped and resolution is tried again. The
 * three dictionaries are shared state guarded by locking on the manager itself.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.IO;
using System.Runtime.Serialization;
using Belnotro.ServiceModel;
using Belnotro.ServiceModel.Services;
using Belnotro.AppCloud.Services;
using System.Collections.Generic;

namespace Belnotro.AppCloud
{
    public class ServiceManager
    {
        /// <summary>
        /// Supplies the username credential callback for new clients and the InvalidCredentials
        /// callback used by HandleException.
        /// </summary>
        private ServiceManagerSetup m_setupInformation;
        /// <summary>
        /// Per contract interface, endpoints sorted by GetEndpointPriority; an entry here is added
        /// and removed together with its m_blacklist entry, so a key present here also has a
        /// blacklist.
        /// </summary>
        private Dictionary<Type, List<EndpointRegistration>> m_endpoints = new Dictionary<Type, List<EndpointRegistration>>();
        /// <summary>
        /// At most one open client per contract interface, each with a sliding expiration.
        /// </summary>
        private Dictionary<Type, ClientCacheItem> m_channels = new Dictionary<Type, ClientCacheItem>();
        /// <summary>
        /// Addresses that failed for a contract; consulted both when opening new clients and when
        /// reusing cached ones.
        /// </summary>
        private Dictionary<Type, List<Uri>> m_blacklist = new Dictionary<Type, List<Uri>>();

        internal ServiceManager(ServiceManagerSetup setup)
        {
            m_setupInformation = setup;
        }

        internal TClient CreateServiceInstance<TClient, TInterface>()
            where TClient : ClientBase<TInterface>, new()
            where TInterface : class
        {
            // Stays true only if endpoints were already held on entry. After a failed pass the
            // recursive call finds them removed, resolves fresh ones and runs with retry false, so
            // held endpoints get one fresh resolution before ServiceNotFoundException is thrown.
            bool retry = true;
            TClient serviceClient = GetCachedClient<TClient, TInterface>();
            if (serviceClient != null)
            {
                return serviceClient;
            }

            List<EndpointRegistration> endpoints;
            List<Uri> blacklist;
            // Monitor locks are reentrant, so ResolveServiceEndpoints and GetCachedClient can lock
            // on this again inside this block.
            lock (this)
            {
                if (!m_endpoints.ContainsKey(typeof(TInterface)))
                {
                    retry = false;
                    ResolveServiceEndpoints<TInterface>();
                }
                if (!m_endpoints.ContainsKey(typeof(TInterface)))
                {
                    throw new ApplicationException(string.Format(Properties.Resources.UnableToResolveClientException, typeof(TInterface)));
                }

                endpoints = m_endpoints[typeof(TInterface)];
                // The list references are used after the lock is released; the loop below takes
                // the lock again for each endpoint.
                blacklist = m_blacklist[typeof(TInterface)];
            }

            foreach (var currentEndpoint in endpoints)
            {
                lock (this)
                {
                    //Check cache again within a lock
                    serviceClient = GetCachedClient<TClient, TInterface>();
                    if (serviceClient != null)
                    {
                        return serviceClient;
                    }

                    try
                    {
                        EndpointAddress address;
                        // Binding and address follow the registration's binding name; an
                        // unsupported name throws ArgumentException, which is not caught here.
                        var binding = CreateBindingInstance(currentEndpoint, out address);

                        // continue leaves the lock block and moves to the next endpoint.
                        if (blacklist.Contains(address.Uri))
                            continue;

                        // Uses the ClientBase constructor that takes a binding and an address,
                        // which TClient must provide.
                        serviceClient = (TClient)Activator.CreateInstance(typeof(TClient), binding, address);
                        // Identity-service clients keep the standard credentials behavior; every
                        // other client has it replaced by one fed from
                        // m_setupInformation.GetUsernameCredentials.
                        if (!typeof(IIdentityService).IsAssignableFrom(typeof(TClient)))
                        {
                            serviceClient.Endpoint.Behaviors.Remove<System.ServiceModel.Description.ClientCredentials>();
                            serviceClient.Endpoint.Behaviors.Add(new ClientCredentials(m_setupInformation.GetUsernameCredentials));

                            //Trigger initialization UI
                            serviceClient.DisplayInitializationUI();
                        }
                        
                        IClientChannel channel = serviceClient.InnerChannel;
                        // Opened explicitly with the configured timeout, so an unreachable
                        // endpoint fails here with CommunicationException or TimeoutException and
                        // the loop tries the next one.
                        channel.Open(TimeSpan.FromSeconds(Properties.Settings.Default.ChannelOpenTimeoutSeconds));

                        //track the client in the cache
                        ClientCacheItem cacheItem = new ClientCacheItem();
                        cacheItem.Client = serviceClient;
                        cacheItem.Channel = channel;
                        cacheItem.ClientType = typeof(TClient);
                        cacheItem.InterfaceType = typeof(TInterface);
                        // Expires at now plus the binding's ReceiveTimeout; GetCachedClient
                        // extends this on each hit.
                        cacheItem.ChannelExpiration = DateTime.Now.Add(serviceClient.Endpoint.Binding.ReceiveTimeout);
                        // Added only after the channel has opened.
                        m_channels.Add(typeof(TInterface), cacheItem);

                        //Setup cleanup logic
                        channel.Closing += new EventHandler(channel_ClosingOrFaulted);
                        // Either event drops the cache entry through channel_ClosingOrFaulted.
                        channel.Faulted += new EventHandler(channel_ClosingOrFaulted);

                        return serviceClient;
                    }
                    catch (CommunicationException)
                    {
                        //try the next endpoint in the list
                        continue;
                    }
                    catch (TimeoutException)
                    {
                        //try the next endpoint in the list
                        continue;
                    }
                }
            }

            //None of the endpoints could be opened
            lock (this)
            {
                // Both lists are removed so the next call resolves endpoints afresh.
                if (m_endpoints.ContainsKey(typeof(TInterface)))
                {
                    m_endpoints.Remove(typeof(TInterface));
                    m_blacklist.Remove(typeof(TInterface));
                }
            }

            if (retry)
            {
                //re-resolve the endpoints and try again, this time we should get some (fresh) endpoints
                return CreateServiceInstance<TClient, TInterface>();
            }

            throw new ServiceNotFoundException(string.Format(Properties.Resources.UnableToResolveClientException, typeof(TInterface)));
        }

        /// <summary>
        /// Maps BindingName, case-insensitively, to a binding built from the named configuration in
        /// BindingConfiguration, and sets the matching address from EndpointUri.
        /// </summary>
        private Binding CreateBindingInstance(EndpointRegistration endpoint, out EndpointAddress address)
        {
            Binding rval = null;
            UriBuilder ub = new UriBuilder(endpoint.EndpointUri);

            address = null;

            switch (endpoint.BindingName.ToLower())
            {
                case "basichttpbinding":
                    // Only the basic HTTP binding gets the context-free request element.
                    rval = WithoutCallerContext(new BasicHttpBinding(endpoint.BindingConfiguration));
                    address = new EndpointAddress(ub.Uri);
                    break;
                case "nettcpbinding":
                    rval = new NetTcpBinding(endpoint.BindingConfiguration);
                    // net.tcp addresses carry a fixed expected DNS identity.
                    address = new EndpointAddress(ub.Uri, EndpointIdentity.CreateDnsIdentity("belnotro.example"));
                    break;
                case "basichttpcontextbinding":
                    rval = CreateBasicHttpContextBinding(endpoint.BindingConfiguration);
                    address = new EndpointAddress(ub.Uri);
                    break;
                default:
                    throw new ArgumentException(string.Format(Properties.Resources.UnsupportedBindingException, endpoint.BindingName), "endpoint");
            }

            return rval;
        }

        /// <summary>
        /// The HTTP binding with its requests sent off the caller's synchronization context
        /// (see ContextFreeRequestBindingElement).
        /// </summary>
        private static Binding WithoutCallerContext(Binding binding)
        {
            // Copies the binding's elements into a CustomBinding and puts the extra element first,
            // at the top of the channel stack.
            var custom = new CustomBinding(binding);
            custom.Elements.Insert(0, new ContextFreeRequestBindingElement());
            return custom;
        }

        /// <summary>
        /// Kept out of CreateBindingInstance: Mono's System.ServiceModel has no
        /// BasicHttpContextBinding, so the type may only be loaded when this binding is asked for.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Binding CreateBasicHttpContextBinding(string configurationName)
        {
            return new BasicHttpContextBinding(configurationName);
        }

        /// <summary>
        /// Returns the cached client for TInterface, or null in four cases: there is none; its
        /// address is blacklisted; its channel is not open (both of these remove the entry); or it
        /// has expired (it is closed first).
        /// </summary>
        private TClient GetCachedClient<TClient, TInterface>()
            where TClient : ClientBase<TInterface>, new()
            where TInterface : class
        {
            TClient client = null;
            lock (this)
            {
                if (m_channels.ContainsKey(typeof(TInterface)))
                {
                    ClientCacheItem entry = m_channels[typeof(TInterface)];
                    List<Uri> blacklist = m_blacklist[typeof(TInterface)];
                    client = (TClient)entry.Client;
                    // A blacklisted cached client is removed without being closed; so is one
                    // closed or faulted by its caller (Mono raises no Closing event for it).
                    if (blacklist.Contains(client.Endpoint.Address.Uri) || entry.Channel.State != CommunicationState.Opened)
                    {
                        //skip the cache
                        m_channels.Remove(typeof(TInterface));
                        return null;
                    }

                    // A hit slides the expiry: with a ten-minute ReceiveTimeout, a hit nine
                    // minutes after opening pushes expiry to nineteen minutes after opening.
                    if (DateTime.Now < entry.ChannelExpiration)
                    {
                        //update it
                        entry.ChannelExpiration = DateTime.Now.Add(client.Endpoint.Binding.ReceiveTimeout);
                    }
                    else
                    {
                        //try to clean up the old client
                        try
                        {
                            // A CommunicationException from Close is ignored; returning null makes
                            // CreateServiceInstance open a new client.
                            client.Close();
                        }
                        catch (CommunicationException)
                        { }

                        client = null;
                    }
                }
            }
            return client;
        }

        /// <summary>
        /// Removes the cache entry holding the sender's channel. The break ends the loop right
        /// after the removal, since enumerating a Dictionary after changing it would throw.
        /// </summary>
        private void channel_ClosingOrFaulted(object sender, EventArgs e)
        {
            //because this is run at a later time than the caller
            //it won't be cleaned up nicely - which is OK
            lock (this)
            {
                IClientChannel channel = (IClientChannel)sender;
                foreach (KeyValuePair<Type, ClientCacheItem> kvp in m_channels)
                {
                    if (kvp.Value.Channel == channel)
                    {
                        m_channels.Remove(kvp.Key);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Queries the resolution service once per contract interface; the check inside the lock
        /// stops concurrent callers from resolving twice.
        /// </summary>
        private void ResolveServiceEndpoints<TInterface>()
        {
            lock (this)
            {
                if (m_endpoints.ContainsKey(typeof(TInterface)))
                {
                    return;
                }

                HostResolutionService2Client resolutionService = new HostResolutionService2Client();
                // The resolution client also gets the context-free request element.
                resolutionService.Endpoint.Binding = WithoutCallerContext(resolutionService.Endpoint.Binding);
                try
                {
                    // The contract's name and namespace come from its ServiceContractAttribute;
                    // without that attribute resolution throws.
                    System.ServiceModel.ServiceContractAttribute attribute = (System.ServiceModel.ServiceContractAttribute)
                        Attribute.GetCustomAttribute(typeof(TInterface), typeof(System.ServiceModel.ServiceContractAttribute));

                    if (attribute == null)
                    {
                        throw new Exception(Properties.Resources.UnableToLocateServiceContractException);
                    }

                    // Asks for PRODUCTION endpoints by contract name and namespace, using the
                    // interface type name when the attribute sets no name.
                    List<EndpointRegistration> endpoints = resolutionService.GetContractEndpoints("PRODUCTION", attribute.Name ?? typeof(TInterface).Name, attribute.Namespace);
                    // Ascending priority: https, net.tcp and ftp endpoints score 2, 1 and 10 and
                    // end up in the order net.tcp, https, ftp.
                    endpoints.Sort((ep1, ep2) =>
                    {
                        return GetEndpointPriority(ep1).CompareTo(GetEndpointPriority(ep2));
                    });

                    m_endpoints.Add(typeof(TInterface), endpoints);
                    // Each newly resolved contract starts with an empty blacklist.
                    m_blacklist.Add(typeof(TInterface), new List<Uri>());
                }
                finally
                {
                    // The resolution client is closed whether or not the lookup succeeded.
                    resolutionService.Close();
                }
            }
        }

        /// <summary>
        /// Higher priority protocols (like net.tcp) will be preferred over lower priority protocols.
        /// </summary>
        /// <param name="endpoint"></param>
        /// <returns></returns>
        private static int GetEndpointPriority(EndpointRegistration endpoint)
        {
            Uri endpointUri = new Uri(endpoint.EndpointUri);

            // Uri reports schemes in lowercase, so these exact comparisons match; lower numbers
            // sort first.
            switch (endpointUri.Scheme)
            {
                case "net.tcp":
                    return 1;
                case "http":
                case "https":
                    return 2;
            }

            return 10; //worst possible protocol type (we don't support it)
        }

        /// <summary>
        /// Sets the operation timeout of the client from the time that the transfer of
        /// <paramref name="dataSample"/> took, scaled to the amount of bytes that will be sent.
        /// </summary>
        /// <typeparam name="TInterface">The interface type</typeparam>
        /// <typeparam name="TClient">The client proxy type</typeparam>
        /// <param name="client">The service client to update</param>
        /// <param name="percentPadding">The amount of padding to add to the speed calculations as a percentage: 0.0 = no padding, 0.9 = 90% of the calculated time</param>
        /// <param name="requestTime">The amount of time that the request of <paramref name="dataSample"/> took</param>
        /// <param name="dataSample">The data object that represented the data</param>
        /// <param name="amountBytesToSend">The amount of bytes that total app will be sending</param>
        internal void SetCalculatedOperationTimeout<TClient, TInterface>(TClient client, double percentPadding, TimeSpan requestTime, object dataSample, long amountBytesToSend)
            where TClient : ClientBase<TInterface>
            where TInterface : class
        {
            // Serializes the sample to measure its size, divides requestTime by it to get ticks
            // per byte (integer division), pads the byte count and multiplies. Example: 2 s
            // (20,000,000 ticks) for a 1,000-byte sample gives 20,000 ticks per byte; 50,000 bytes
            // with 0.5 padding become 75,000, so OperationTimeout is 1,500,000,000 ticks, 150 s.
            using (MemoryStream stream = new MemoryStream())
            {
                DataContractSerializer serializer = new DataContractSerializer(dataSample.GetType());
                long ticks = 0;

                //use the serializer to get the total number of bytes we've sent that equals requestTime
                serializer.WriteObject(stream, dataSample);
                ticks = requestTime.Ticks / stream.Length;

                //apply the padding
                amountBytesToSend += (long)(amountBytesToSend * percentPadding);
                
                // Only this client's channel timeout changes.
                client.InnerChannel.OperationTimeout = TimeSpan.FromTicks(amountBytesToSend * ticks);
            }
        }

        /// <summary>
        /// Returns true and fills a resource message and title for recognized failures; otherwise
        /// returns false with both strings empty. FaultException&lt;ExceptionDetail&gt; is matched
        /// on the server exception's type name in Detail.Type, and anything unmatched falls through
        /// to the innermost-exception check.
        /// </summary>
        public bool GetHelpForException(CommunicationException ex, out string helpMessage, out string title)
        {
            Exception exception = ex;
            helpMessage = string.Empty;
            title = string.Empty;

            //Discover the type of fault
            if (ex is FaultException<ExceptionDetail>)
            {
                var details = (FaultException<ExceptionDetail>)ex;
                // Both quota type names share one message and title.
                if (details.Detail.Type == "Belnotro.Web.QuotaException")
                {
                    helpMessage = Properties.Resources.QuotaExceededHelpMessage;
                    title = Properties.Resources.QuotaExceededHelpTitle;
                    return true;
                }
                else if (details.Detail.Type == "System.ServiceModel.QuotaExceededException")
                {
                    helpMessage = Properties.Resources.QuotaExceededHelpMessage;
                    title = Properties.Resources.QuotaExceededHelpTitle;
                    return true;
                }
                else if (details.Detail.Type == "Belnotro.Web.Licensing.ExpiredKeyException")
                {
                    // The licensing cases share InvalidKeyTitle and differ only in message.
                    helpMessage = Properties.Resources.ExpiredKeyException;
                    title = Properties.Resources.InvalidKeyTitle;
                    return true;
                }
                else if (details.Detail.Type == "Belnotro.Web.Licensing.InvalidKeyException")
                {
                    helpMessage = Properties.Resources.InvalidKeyException;
                    title = Properties.Resources.InvalidKeyTitle;
                    return true;
                }
                else if (details.Detail.Type == "Belnotro.Web.Licensing.LicenseExceededException")
                {
                    helpMessage = Properties.Resources.LicenseExceededException;
                    title = Properties.Resources.InvalidKeyTitle;
                    return true;
                }
                else if (details.Detail.Type == "Belnotro.Web.Licensing.UnregisteredKeyException")
                {
                    helpMessage = Properties.Resources.UnregisteredKeyException;
                    title = Properties.Resources.InvalidKeyTitle;
                    return true;
                }
            }

            //Detect other types of communication exception faults
            exception = ex;
            // Follows InnerException to the end of the chain, so only the innermost exception is
            // tested, wherever an AuthenticationException sits.
            while (exception.InnerException != null)
            {
                exception = exception.InnerException;
            }

            if (exception is System.Security.Authentication.AuthenticationException)
            {
                helpMessage = Properties.Resources.CertificateValidationHelpMessage;
                title = Properties.Resources.CertificateValidationHelpTitle;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Records the client's address under TInterface and then closes the client; later
        /// CreateServiceInstance and GetCachedClient calls skip that address until the contract's
        /// lists are dropped and resolved again.
        /// </summary>
        internal void BlacklistAddress<TClient, TInterface>(TClient client)
            where TClient : ClientBase<TInterface>
            where TInterface: class
        {
            lock (this)
            {
                List<Uri> blacklist = m_blacklist[typeof(TInterface)];
                blacklist.Add(client.Endpoint.Address.Uri);
            }

            client.Close();
        }

        /// <summary>
        /// Returns true only for a FailedAuthentication fault whose InvalidCredentials callback, if
        /// set, asks for a retry. An InvalidSecurity fault throws ClockSkewException, and every
        /// other case returns false.
        /// </summary>
        internal bool HandleException(System.ServiceModel.Security.MessageSecurityException msex)
        {
            bool retry = false;
            if (msex.InnerException is FaultException)
            {
                FaultException fex = (FaultException)msex.InnerException;
                // Only faults whose code is in this namespace are examined.
                if (fex.Code.Namespace == "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd")
                {
                    if (fex.Code.Name == "FailedAuthentication")
                    {
                        //the credentials used were incorrect
                        if (m_setupInformation.InvalidCredentials != null)
                        {
                            retry = m_setupInformation.InvalidCredentials(InvalidCredentialsReason.IncorrectCredentials);
                        }
                    }
                    else if (fex.Code.Name == "InvalidSecurity")
                    {
                        //the user's clock is out of sync
                        throw new ClockSkewException("Your computer clock needs synchronization.");
                    }
                }
            }

            return retry;
        }

        /// <summary>
        /// Cache record for one open client; ChannelExpiration is local time taken from
        /// DateTime.Now.
        /// </summary>
        private class ClientCacheItem
        {
            internal Type InterfaceType;
            internal Type ClientType;
            internal IClientChannel Channel;
            internal Object Client;
            internal DateTime ChannelExpiration;
        }
    }    
}
