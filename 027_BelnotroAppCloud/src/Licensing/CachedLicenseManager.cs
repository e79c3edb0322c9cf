using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;

namespace Belnotro.AppCloud.Licensing
{
    /// <summary>
    /// Keeps the licenses the licensing service returned, cached on this machine (in the same
    /// machine store as the reference data caches), so that they can be read while offline. It
    /// holds only what UpdateLicense was given: it makes no license of its own.
    /// User licenses are kept one per Username, the Machine license once. With each user license
    /// a salted hash of the password that the service accepted is kept, taken from the
    /// credentials the service calls were made with (Instance.GetUsernameCredentials).
    /// </summary>
    public static class CachedLicenseManager
    {
        private const string CacheName = "Licenses";

        private static readonly object sm_cacheLock = new object();

        /// <summary>
        /// Returns the cached Machine license, or null when none was ever returned.
        /// </summary>
        public static ClientLicense GetMachineLicense()
        {
            foreach (var entry in ReadCache())
            {
                if (entry.License.LicenseType == LicenseType.Machine)
                {
                    return entry.License;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the cached license of the user, or null when the user has none.
        /// </summary>
        public static ClientLicense GetUserLicense(string username)
        {
            var entry = FindUserEntry(ReadCache(), username);
            return (entry != null) ? entry.License : null;
        }

        /// <summary>
        /// Every cached license: the users' and the machine's.
        /// </summary>
        public static IEnumerable<ClientLicense> GetAllLicenses()
        {
            var licenses = new List<ClientLicense>();
            foreach (var entry in ReadCache())
            {
                licenses.Add(entry.License);
            }
            return licenses;
        }

        /// <summary>
        /// Caches a license the service returned, replacing the one held before for the same
        /// user (or the machine). The password hash is renewed when the current credentials are
        /// those of the license's user, and kept otherwise.
        /// </summary>
        public static void UpdateLicense(ClientLicense license)
        {
            if (license == null) throw new ArgumentNullException("license");

            lock (sm_cacheLock)
            {
                var entries = ReadCache();
                CacheEntry entry;
                if (license.LicenseType == LicenseType.Machine)
                {
                    entry = entries.Find(e => e.License.LicenseType == LicenseType.Machine);
                }
                else
                {
                    entry = FindUserEntry(entries, license.Username);
                }

                if (entry == null)
                {
                    entry = new CacheEntry();
                    entries.Add(entry);
                }
                entry.License = license;

                if (license.LicenseType != LicenseType.Machine && Instance.GetUsernameCredentials != null)
                {
                    string username;
                    string password;
                    Instance.GetUsernameCredentials(out username, out password);
                    if (!string.IsNullOrEmpty(password) && username == license.Username)
                    {
                        entry.PasswordSalt = Guid.NewGuid().ToString("N");
                        entry.PasswordHash = HashPassword(entry.PasswordSalt, password);
                    }
                }

                WriteCache(entries);
            }
        }

        /// <summary>
        /// True only when the user has a cached license and the password is the one the service
        /// accepted when that license was cached.
        /// </summary>
        public static bool ValidateUserPassword(string username, string password)
        {
            var entry = FindUserEntry(ReadCache(), username);
            if (entry == null || string.IsNullOrEmpty(entry.PasswordHash) || password == null)
            {
                return false;
            }
            return entry.PasswordHash == HashPassword(entry.PasswordSalt, password);
        }

        #region Private Methods

        private static CacheEntry FindUserEntry(List<CacheEntry> entries, string username)
        {
            return entries.Find(e => e.License.LicenseType != LicenseType.Machine && e.License.Username == username);
        }

        private static string HashPassword(string salt, string password)
        {
            using (var sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(salt + password)));
            }
        }

        private static List<CacheEntry> ReadCache()
        {
            lock (sm_cacheLock)
            {
                var store = IsolatedStorageFile.GetMachineStoreForDomain();
                if (store.GetFileNames(CacheName).Length == 0)
                {
                    return new List<CacheEntry>();
                }

                using (var stream = new IsolatedStorageFileStream(CacheName, FileMode.Open, FileAccess.Read, FileShare.Read, store))
                {
                    var serializer = new DataContractSerializer(typeof(List<CacheEntry>));
                    return (List<CacheEntry>)serializer.ReadObject(stream);
                }
            }
        }

        private static void WriteCache(List<CacheEntry> entries)
        {
            var store = IsolatedStorageFile.GetMachineStoreForDomain();
            using (var stream = new IsolatedStorageFileStream(CacheName, FileMode.Create, FileAccess.Write, FileShare.None, store))
            {
                var serializer = new DataContractSerializer(typeof(List<CacheEntry>));
                serializer.WriteObject(stream, entries);
            }
        }

        #endregion

        [DataContract(Name = "CachedLicense", Namespace = "urn:belnotro.net/2008/06/14/web/licensing/")]
        internal class CacheEntry
        {
            [DataMember]
            public ClientLicense License;

            [DataMember]
            public string PasswordSalt;

            [DataMember]
            public string PasswordHash;
        }
    }
}
