namespace Belnotro.ContextProviders
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Security.Principal;
    using System.Threading;

    /// <summary>
    /// Keeps context data in a per-instance dictionary that is locked on every access. Principal
    /// and cultures are not stored here; they are read from and written to the calling thread.
    /// </summary>
    internal sealed class ClientContextProvider : IContextProvider, IDisposable
    {
        #region Constructor / Destructors
        /// <summary>Initializes a new instance of the <see cref="ClientContextProvider"/> class.
        /// </summary>
        internal ClientContextProvider()
        {
            m_cache = new Dictionary<string, object>();
        }

        /// <summary>Gets a value indicating whether this provider is supported.</summary>
        /// <returns>A boolean.</returns>
        internal static bool Supported()
        {
            // No platform check is made; this provider always reports itself as usable.
            return true;
        }

        #endregion

        #region IContextProvider Members

        T IContextProvider.GetContextData<T>(string key)
        {
            CheckDisposed();

            lock (m_cache)
            {
                if (m_cache.ContainsKey(key))
                {
                    // A stored value of another type throws InvalidCastException. A missing key
                    // gives default(T), so a stored null or zero looks the same as absence. A null
                    // key throws ArgumentNullException.
                    return (T)m_cache[key];
                }
            }

            // Default value
            return default(T);
        }

        void IContextProvider.AddContextData(string key, object value)
        {
            CheckDisposed();

            lock (m_cache)
            {
                // An existing value is replaced without being disposed; only values still held at
                // Dispose are disposed.
                if (m_cache.ContainsKey(key))
                {
                    m_cache.Remove(key);
                }

                m_cache.Add(key, value);
            }
        }

        void IContextProvider.RemoveContextData(string key)
        {
            CheckDisposed();

            lock (m_cache)
            {
                // The removed value is not disposed.
                if (m_cache.ContainsKey(key))
                {
                    m_cache.Remove(key);
                }
            }
        }

        IPrincipal IContextProvider.CurrentPrincipal
        {
            get
            {
                CheckDisposed();
                // Applies to the calling thread only; other threads keep their own principal.
                return Thread.CurrentPrincipal;
            }
            set
            {
                CheckDisposed();
                Thread.CurrentPrincipal = value;
            }
        }

        Configuration IContextProvider.OpenConfiguration()
        {
            CheckDisposed();

            // Opens the configuration file of the running executable, not a per-user file.
            return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        }

        CultureInfo IContextProvider.CurrentUICulture
        {
            get
            {
                CheckDisposed();
                // Per thread: setting a culture here does not change other threads.
                return Thread.CurrentThread.CurrentUICulture;
            }
            set
            {
                CheckDisposed();
                Thread.CurrentThread.CurrentUICulture = value;
            }
        }

        CultureInfo IContextProvider.CurrentCulture
        {
            get
            {
                CheckDisposed();
                return Thread.CurrentThread.CurrentCulture;
            }
            set
            {
                CheckDisposed();
                Thread.CurrentThread.CurrentCulture = value;
            }
        }

        #endregion

        #region Private Contexts

        private Dictionary<string, object> m_cache;

        #endregion

        #region IDisposable Members

        private readonly object m_disposeLock = new object();

        /// <summary>
        /// Check to see if the object has been disposed. If it has been disposed then 
        /// throw an exception.
        /// </summary>
        /// <exception cref="ObjectDisposedException">Occurs if the object is already disposed.</exception>
        private void CheckDisposed()
        {
            lock (m_disposeLock)
            {
                if (Disposed)
                {
                    throw new ObjectDisposedException("ClientContextProvider", "Object is already disposed");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the object is already disposed. Wraps it in a 
        /// thread safe call
        /// </summary>
        /// <value><c>true</c> if disposed; otherwise, <c>false</c>.</value>
        private bool Disposed
        {
            get
            {
                bool isDisposed;
                lock (m_disposeLock)
                {
                    isDisposed = m_isDisposed;
                }

                return isDisposed;
            }
        }

        private bool m_isDisposed = false;

        /// <summary>
        /// Disposes off the resources held by this object.
        /// </summary>
        /// <param name="disposing">True indicates Dispose has been called, False indicates Finalize</param>
        private void Dispose(bool disposing)
        {
            lock (m_disposeLock)
            {
                if (!m_isDisposed)
                {
                    ReleaseUnmanagedResources();
                    // The finalizer path skips this, so cached values are not disposed when the
                    // provider is only finalized.
                    if (disposing)
                    {
                        ReleaseManagedResources();
                    }

                    m_isDisposed = true;
                }
            }
        }

        /// <summary>
        /// This method is called to dispose off this object's resources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This method is the designated set of instructions that Disposes the object's
        /// unmanaged resources.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "For future use.")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")]
        private void ReleaseUnmanagedResources()
        {
        }

        /// <summary>
        /// This method is the designated set of instructions that Disposes the object's
        /// managed resources.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")]
        private void ReleaseManagedResources()
        {
            try
            {
                // m_disposeLock is already held when m_cache is locked here. Other members release
                // m_disposeLock before locking m_cache, so the two locks are never taken in the
                // opposite order.
                lock (m_cache)
                {
                    // Every cached IDisposable value is disposed before the dictionary is dropped.
                    // After that, members throw ObjectDisposedException from CheckDisposed before
                    // touching m_cache.
                    foreach (object value in m_cache.Values)
                    {
                        IDisposable disposable = value as IDisposable;
                        if (disposable != null)
                        {
                            disposable.Dispose();
                        }
                    }
                }

                m_cache = null;
            }
            catch
            {
                // Don't throw anything during Dispose
            }
        }

        ~ClientContextProvider()
        {
            // Get rid of the unmanaged resources when garbase collector collects this reference.
            Dispose(false);
        }

        #endregion
    }
}
