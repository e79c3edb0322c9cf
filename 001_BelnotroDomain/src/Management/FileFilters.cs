using System;
using System.Collections.Generic;
using System.Configuration;

namespace Belnotro.Domain.Management {

    /// <summary>
    /// FileFilters class.
    /// </summary>
    public static class FileFilters {

        /// <summary>
        /// Gets the file filter strings from a filter.
        /// </summary>
        /// <param name="fileFilter">The filter.</param>
        /// <returns></returns>
        public static string Values(FileFilter fileFilter) {
            string output;
            // The enum member's name is used as the settings key. A name with no matching setting
            // returns an empty string.
            if(Filters.TryGetValue(Enum.GetName(typeof(FileFilter), fileFilter), out output)) {
                return output;
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the file filter strings from a name.
        /// </summary>
        /// <param name="fileFilterName">Name of the filter.</param>
        /// <returns></returns>
        public static string Values(string fileFilterName) {
            string output;
            if(Filters.TryGetValue(fileFilterName, out output)) {
                return output;
            }
            // An unknown name returns the enum name "AllFiles" itself, not the filter string
            // stored under it. This is different from the enum overload, which returns an empty
            // string.
            return Enum.GetName(typeof(FileFilter), FileFilter.AllFiles);
        }

        /// <summary>
        /// Gets the filters.
        /// </summary>
        /// <value>The filters.</value>
        private static Dictionary<string, string> Filters {
            get {
                // The dictionary is filled on first use from the settings' default values, not
                // from any user-scoped values. It is never rebuilt, and nothing guards it against
                // two threads filling it at the same moment.
                if(_filters == null) {
                    _filters = new Dictionary<string, string>();
                    string name = null;
                    string value = null;
                    foreach(SettingsProperty sp in Properties.ResourceFilter.Default.Properties) {
                        name = sp.Name as string;
                        value = sp.DefaultValue as string;
                        // Settings whose default value is not a string are skipped. Settings names
                        // are unique, so Add should not meet a duplicate key.
                        if(name != null && value != null) {
                            _filters.Add(name, value);
                        }
                    }
                }
                return _filters;
            }
        }

        /// <summary>
        /// The filters
        /// </summary>
        private static Dictionary<string, string> _filters;
    }
}
