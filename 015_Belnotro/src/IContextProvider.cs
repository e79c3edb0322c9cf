#region Using Directives

using System;
using System.Configuration;
using System.Globalization;
using System.Security.Principal;

#endregion //Using Directives

namespace Belnotro
{
    /// <summary>
    /// Supplies application-wide context data: keyed values, the principal, the cultures and the
    /// configuration the application runs under.
    /// </summary>
    public interface IContextProvider : IDisposable
    {
        /// <summary>
        /// Returns the value stored under <paramref name="key"/>, or the default of
        /// <typeparamref name="T"/> when none is stored.
        /// </summary>
        T GetContextData<T>(string key);

        /// <summary>
        /// Stores <paramref name="value"/> under <paramref name="key"/>, replacing any value already there.
        /// </summary>
        void AddContextData(string key, object value);

        /// <summary>
        /// Removes the value stored under <paramref name="key"/>, if any.
        /// </summary>
        void RemoveContextData(string key);

        /// <summary>
        /// Gets or sets the principal the context operates under.
        /// </summary>
        IPrincipal CurrentPrincipal { get; set; }

        /// <summary>
        /// Opens the configuration settings for the context.
        /// </summary>
        Configuration OpenConfiguration();

        /// <summary>
        /// Gets or sets the culture used to look up resources.
        /// </summary>
        CultureInfo CurrentUICulture { get; set; }

        /// <summary>
        /// Gets or sets the culture used for formatting.
        /// </summary>
        CultureInfo CurrentCulture { get; set; }
    }
}
