/*
 * Reports whether the internet is reachable: a network interface must be up, and a DNS lookup of
 * the host named in settings must succeed.
 */
using System;
using System.Net.NetworkInformation;
using System.Net;
using System.Diagnostics.CodeAnalysis;

namespace Belnotro.Domain.Management
{
    public static class NetworkService
    {
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "entry")]
        public static Boolean IsInternetConnectionAvailable
        {
            get
            {
                if (NetworkInterface.GetIsNetworkAvailable())
                {
                    try
                    {
                        // The lookup result is never read; only success matters, and any exception
                        // falls through to false.
                        IPHostEntry entry = System.Net.Dns.GetHostEntry(Belnotro.Domain.Properties.Settings.Default.InternetCheckHost);
                        return true;
                    }
                    catch
                    {
                    }
                }
                return false;
            }
        }
    }
}
