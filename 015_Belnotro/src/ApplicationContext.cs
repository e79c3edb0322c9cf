#region Using Directives

using System;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Security.Principal;

using Belnotro.ContextProviders;

#endregion //Using Directives

namespace Belnotro
{
    /// <summary>
    /// Provides access to application-wide context data through an underlying <see cref="IContextProvider"/>.
    /// </summary>
    public class ApplicationContext : IContextProvider, IDisposable
    {
        #region Data Members

        private static IContextProvider sm_provider;
        IContextProvider m_provider;

        #endregion //Data Members

        #region Static Members and Constructors

        /// <summary>
        /// Returns the current application context, creating a client context when none exists and one is supported.
        /// </summary>
        public static IContextProvider Current
        {
            get
            {
                // The context is created lazily on first read. When ClientContextProvider is not
                // supported, null is returned and every later read retries the check.
                if (sm_provider == null
                    && ClientContextProvider.Supported())
                {
                    sm_provider = new ApplicationContext(new ClientContextProvider());
                }

                return sm_provider;
            }

            // Lets derived types install their own provider in place of the client default.
            // Assigning null makes the next read attempt the client default again.
            protected set
            {
                sm_provider = value;
            }
        }

        #region Constructors

        /// <summary>
        /// Constructs a context using the provided <paramref name="provider"/> to retrieve data.
        /// </summary>
        /// <param name="provider">The <see cref="IContextProvider"/> that will provide 
        /// the requested data.</param>
        protected internal ApplicationContext(IContextProvider provider)
        {
            // The provider is not checked for null. A null provider surfaces as
            // NullReferenceException on the first forwarded call that passes CheckDisposed.
            m_provider = provider;
        }

        #endregion //Constructors

        #endregion //Static Members and Constructors

        #region Public Interface

        #region Context Data

        #region GetContextData

        /// <summary>
        /// Returns a value from the context.
        /// </summary>
        /// <typeparam name="T">
        /// The type of data requested.
        /// </typeparam>
        /// <param name="key">
        /// The key of the value being requested.
        /// </param>
        /// <returns>
        /// The requested value, if it is available in the context, otherwise the requested value,
        /// although never explicitly null, may be assigned null.
        /// </returns>
        protected T GetContextData<T>(string key)
        {
            // Every forwarded member checks disposal first. After Dispose, m_provider is null, so
            // callers get ObjectDisposedException instead of NullReferenceException.
            CheckDisposed();
            return m_provider.GetContextData<T>(key);
        }

        /// <summary>
        /// The interface members are explicit and the class members are protected. Outside code
        /// reaches the data only through an IContextProvider reference, such as the one returned by
        /// Current.
        /// </summary>
        T IContextProvider.GetContextData<T>(string key)
        {
            return GetContextData<T>(key);
        }
        #endregion //GetContextData

        #region AddContextData

        /// <summary>
        /// Adds the <paramref name="value"/> to the context.
        /// </summary>
        /// <param name="key">
        /// The key for the context.
        /// </param>
        /// <param name="value">
        /// The value to be added to the context.  This is typically a custom type,
        /// but can also be of a .NET data type.
        /// </param>
        protected void AddContextData(string key, object value)
        {
            CheckDisposed();
            m_provider.AddContextData(key, value);
        }

        void IContextProvider.AddContextData(string key, object value)
        {
            AddContextData(key, value);
        }
        #endregion //AddContextData

        #region RemoveContextData

        /// <summary>
        /// Removes the context data associated with the provided <paramref name="key"/>
        /// if it exists.  If it does not, it performs no action.
        /// </summary>
        /// <param name="key">
        /// The key value with which the context data to be removed is associated.
        /// </param>
        protected void RemoveContextData(string key)
        {
            CheckDisposed();
            m_provider.RemoveContextData(key);
        }

        void IContextProvider.RemoveContextData(string key)
        {
            RemoveContextData(key);
        }
        #endregion //RemoveContextData

        #endregion //Context Data

        #region Non-Context Data

        #region CurrentPrincipal

        /// <summary>
        /// Retrieves or assigns the <see cref="IPrincipal"/> that this context operates under.
        /// </summary>
        protected IPrincipal CurrentPrincipal
        {
            get 
            {
                CheckDisposed();
                // Principal reads and writes go straight to the provider; nothing is cached in
                // this object.
                return m_provider.CurrentPrincipal; 
            }

            set
            {
                CheckDisposed();
                m_provider.CurrentPrincipal = value;
            }
        }

        IPrincipal IContextProvider.CurrentPrincipal
        {
            get { return CurrentPrincipal; }

            set { CurrentPrincipal = value; }
        }
        #endregion //CurrentPrincipal

        #region OpenConfiguration
        /// <summary>
        /// Opens the configuration settings for this context.
        /// </summary>
        /// <returns>The configuration settings for this context.</returns>
        protected Configuration OpenConfiguration()
        {
            CheckDisposed();
            return m_provider.OpenConfiguration();
        }

        Configuration IContextProvider.OpenConfiguration()
        {
            return OpenConfiguration();
        }
        #endregion //OpenConfiguration

        #region Culture Info
        /// <summary>
        /// Retrieves or assigns the <see cref="CultureInfo"/> used for 
        /// retrieving resource strings.
        /// </summary>
        /// <value>
        /// The <see cref="CultureInfo"/> used to identify which 
        /// resource strings to retrieve for globalized applications.
        /// </value>
        /// <remarks>
        /// For example, this would be the string returned from a 
        /// resource assembly for the current culture, such as 
        /// "en-US", "fr-FR", or "ja-jp".
        /// </remarks>
        protected CultureInfo CurrentUICulture
        {
            get 
            {
                CheckDisposed();
                // Both culture properties are held by the provider, so a change made through one
                // context is seen by any other context sharing that provider.
                return m_provider.CurrentUICulture; 
            }
            set 
            {
                CheckDisposed();
                m_provider.CurrentUICulture = value;
            }
        }

        CultureInfo IContextProvider.CurrentUICulture
        {
            get { return CurrentUICulture; }

            set { CurrentUICulture = value; }
        }

        /// <summary>
        /// Gets or sets the culture for the current thread.
        /// </summary>
        protected CultureInfo CurrentCulture
        {
            get 
            {
                CheckDisposed();
                return m_provider.CurrentCulture; 
            }
            set 
            {
                CheckDisposed();
                m_provider.CurrentCulture = value; 
            }
        }

        CultureInfo IContextProvider.CurrentCulture
        {
            get { return CurrentCulture; }

            set { CurrentCulture = value; }
        }
        #endregion //Culture Info

        #endregion //Non-Context Data

        #endregion //Public Interface

        #region IDisposable Members

        #region Dispose Control

        private bool m_isDisposed = false;

        /// <summary>
        /// Occurs when an attempt is made to perform an operation on a disposed object.
        /// </summary>
        protected void CheckDisposed()
        {
            // The nested lock taken by Disposed is re-entrant on the same thread, so this check
            // cannot deadlock itself.
            lock (m_disposeLock)
            {
                if (Disposed)
                    throw new ObjectDisposedException("ApplicationContext", "Object is already disposed");
            }
        }

        /// <summary>
        /// This is called by the Dispose() and Finalize() methods.  Protected overrides should clean up resources first and then call the base.
        /// </summary>
        /// <param name="disposing">
        /// True if is called from Dispose()
        /// False if it is called from Finalize()
        /// </param>
        ~ApplicationContext()
        {
            // Passing false skips ReleaseManagedResources, so a finalized context never disposes
            // its wrapped provider or clears the static Current.
            Dispose(false);
        }

        /// <summary>
        /// Check to see if the object has been disposed.
        /// </summary>
        protected bool Disposed
        {
            get
            {
                lock (m_disposeLock)
                    return m_isDisposed;
            }
        }

        private void Dispose(bool disposing)
        {
            lock (m_disposeLock)
            {
                // A second Dispose does nothing, so the provider is disposed at most once through
                // this object.
                if (!m_isDisposed)
                {
                    // Cleanup unmanaged resources
                    ReleaseUnmanagedResources();

                    // Release managed resources.
                    if (disposing)
                        ReleaseManagedResources();

                    // Set only after the release steps. ReleaseManagedResources swallows its own
                    // exceptions, so a call with disposing true always reaches this line unless an
                    // override throws.
                    m_isDisposed = true;
                }
            }
        }

        #endregion //Dispose Control

        #region Dispose Pattern

        //This code added to correctly implement the disposable pattern.
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            //Tell the GC to ignore the disposal since Dispose has already completed it.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Provided to clean up Unmanaged resources.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")] 
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "For future use.")]
        protected virtual void ReleaseUnmanagedResources()
        {
        }

        /// <summary>
        /// Provided to clean up Managed resources.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't Throw Exceptions during dispose.")] 
        protected virtual void ReleaseManagedResources()
        {
            // Exceptions from the provider's Dispose are swallowed. In that case m_provider stays
            // set and the static provider is not cleared, because the reset below is skipped.
            try
            {
                //lock m_provider during dilsposal.  Default the sm_provider as the lock object when it is defined.
                lock (sm_provider != null ? sm_provider : m_disposeLock)
                {
                    // The lock target is the static provider when one is set, otherwise this
                    // instance's own lock. Afterwards the static is cleared, when it holds this
                    // instance, so the next read of Current can build a fresh client context.
                    m_provider.Dispose();
                    m_provider = null;
                }

                //reset back to null to allow capture of the client AppDomain context.
                if (ReferenceEquals(sm_provider, this))
                    sm_provider = null;
            }
            catch
            {
                // Cannot throw an exception in the dispose
                // because this method can be called from the
                // destructor
            }
        }

        #endregion //Dispose Pattern

        /// <summary>
        /// For internal use only.
        /// </summary>
        private object m_disposeLock = new object();

        #endregion //IDisposable Members
    }
}
