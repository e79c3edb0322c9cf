using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

using Belnotro.Domain;

namespace Belnotro.Main
{
    /// <summary>
    /// Reads product details from this assembly's attributes; when an attribute is absent the
    /// matching value is an empty string rather than null.
    /// </summary>
    internal static class ApplicationInformation
    {
        static readonly DateTime sm_releaseDate = new DateTime(2008, 10, 31);

        /// <summary>
        /// Gets the product name associated with this assembly.
        /// </summary>
        /// <value>The name of the product.</value>
        internal static string ProductName
        {
            get
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                string productName = Application.ProductName;
                // applicationManager is never read in this getter.
                var applicationManager = ApplicationManagerBase.Current;
                string buildType = ApplicationInformation.GetConfiguration(assembly);

                // Only a configuration named Release, in any letter case, shows the bare product
                // name; any other value, including an empty one, is appended.
                if (buildType.Equals("Release", StringComparison.CurrentCultureIgnoreCase))
                {
                    return productName;
                }

                // For example "Belnotro - Debug", or "Belnotro - " when no configuration attribute
                // is present.
                return string.Format("{0} - {1}", productName, buildType);
            }
        }


        /// <summary>
        /// Gets the product name and build number associated with this assembly.
        /// </summary>
        /// <value>The name of the product.</value>
        internal static string ProductNameFull
        {
            get
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                AssemblyName assemblyName = assembly.GetName();
                string productVersion = assemblyName.Version.ToString(4);

                string prodNameFull
                  = string.Format(
                      "{0} (Belnotro Pro Build {1})",
                      ApplicationInformation.ProductName,
                      productVersion);
                return prodNameFull;
            }
        }

        /// <summary>
        /// Gets the product name and release date associated with this assembly.
        /// </summary>
        /// <value>The name of the product.</value>
        internal static string ProductNameAndReleaseDate
        {
            get
            {
                // The release date is shown in the UI culture's year-month pattern, so the text
                // varies with the user's language.
                CultureInfo culture = Thread.CurrentThread.CurrentUICulture;

                Assembly assembly = Assembly.GetExecutingAssembly();
                AssemblyName assemblyName = assembly.GetName();
                string productVersion = assemblyName.Version.ToString(4);

                string prodNameFull
                  = string.Format(
                      "{0} ({1}) - {2}",
                      ApplicationInformation.ProductName,
                      productVersion,
                      ApplicationInformation.sm_releaseDate.ToString("Y", culture));
                return prodNameFull;
            }
        }

        /// <summary>
        /// Gets the copyright associated with this assembly.
        /// </summary>
        /// <value>The copyright.</value>
        internal static string Copyright
        {
            get
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                return ApplicationInformation.GetCopyright(assembly);
            }
        }

        /// <summary>
        /// Gets the build configuration associated with this assembly.
        /// </summary>
        /// <value>The configuration.</value>
        internal static string Configuration
        {
            get
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                return ApplicationInformation.GetConfiguration(assembly);
            }
        }

        /// <summary>
        /// Gets the assembly title.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <returns>Assembly Title</returns>
        private static string GetAssemblyTitle(Assembly assembly)
        {
            object[] attributes = null;

            attributes = assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
            // Only the first attribute is used; with inherit set to false, attributes on base
            // types are not considered.
            if (attributes.Length > 0)
            {
                AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                return titleAttribute.Title;
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the copyright.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <returns>Copyright</returns>
        private static string GetCopyright(Assembly assembly)
        {
            object[] attributes = null;

            attributes = assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            if (attributes.Length > 0)
            {
                AssemblyCopyrightAttribute copyrightAttribute = (AssemblyCopyrightAttribute)attributes[0];
                return copyrightAttribute.Copyright;
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the build configuration.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <returns>Configuration</returns>
        private static string GetConfiguration(Assembly assembly)
        {
            object[] attributes = null;

            attributes = assembly.GetCustomAttributes(typeof(AssemblyConfigurationAttribute), false);
            if (attributes.Length > 0)
            {
                AssemblyConfigurationAttribute configurationAttribute = (AssemblyConfigurationAttribute)attributes[0];
                return configurationAttribute.Configuration;
            }

            return string.Empty;
        }
    }
}
