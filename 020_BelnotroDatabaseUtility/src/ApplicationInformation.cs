/*
 * Reads descriptive attributes and the version from the assembly that holds this code and turns
 * them into display strings. Each public property fetches the executing assembly afresh and hands
 * it to a private helper. The attribute helpers take the first attribute of the requested type,
 * ignore inherited ones, and return an empty string when none is present. ProductName joins
 * product and configuration, and ProductNameFull appends the four-part version to that.
 */
using System;
using System.Reflection;

namespace Belnotro.Database.Utility
{
    internal static class ApplicationInformation
    {
        /// <summary>
        /// Joins the product and configuration attributes with a dash. For example, product "Tool"
        /// and configuration "Release" give "Tool - Release"; with neither attribute present the
        /// result is " - ".
        /// </summary>
        internal static string ProductName
        {
            get
            {
                Assembly a = Assembly.GetExecutingAssembly();
                string pName = GetProductName(a);
                string pConfig = GetConfiguration(a);
                return string.Format("{0} - {1}", pName, pConfig);
            }
        }

        internal static string ProductNameFull
        {
            get
            {
                Assembly a = Assembly.GetExecutingAssembly();
                AssemblyName assemblyName = a.GetName();
                string ver = assemblyName.Version.ToString(4);
                return string.Format("{0} (Build {1})", ProductName, ver);
            }
        }

        internal static string Copyright
        {
            get
            {
                Assembly a = Assembly.GetExecutingAssembly();
                return GetCopyright(a);
            }
        }

        internal static string Version
        {
            get
            {
                Assembly a = Assembly.GetExecutingAssembly();
                return GetVersion(a);
            }
        }

        internal static string Configuration
        {
            get
            {
                Assembly a = Assembly.GetExecutingAssembly();
                return GetConfiguration(a);
            }
        }

        private static string GetProductName(Assembly assembly)
        {
            object[] attributes = null;
            attributes = assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false);

            if (attributes.Length > 0)
            {
                AssemblyProductAttribute a = (AssemblyProductAttribute)attributes[0];
                return a.Product;
            }
            else
                return string.Empty;
        }

        private static string GetAssemblyTitle(Assembly assembly)
        {
            object[] attributes = null;
            attributes = assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);

            if (attributes.Length > 0)
            {
                AssemblyTitleAttribute a = (AssemblyTitleAttribute)attributes[0];
                return a.Title;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Uses the parameterless Version.ToString, which prints only the fields the version
        /// defines, unlike the four-field form in ProductNameFull.
        /// </summary>
        private static string GetVersion(Assembly assembly)
        {
            return assembly.GetName().Version.ToString();
        }

        private static string GetCopyright(Assembly assembly)
        {
            object[] attributes = null;
            attributes = assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);

            if (attributes.Length > 0)
            {
                AssemblyCopyrightAttribute a = (AssemblyCopyrightAttribute)attributes[0];
                return a.Copyright;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Program's header shows this value; an assembly without the configuration attribute
        /// yields an empty string here.
        /// </summary>
        private static string GetConfiguration(Assembly assembly)
        {
            object[] attributes = null;
            attributes = assembly.GetCustomAttributes(typeof(AssemblyConfigurationAttribute), false);

            if (attributes.Length > 0)
            {
                AssemblyConfigurationAttribute a = (AssemblyConfigurationAttribute)attributes[0];
                return a.Configuration;
            }
            else
                return string.Empty;
        }
    }
}
