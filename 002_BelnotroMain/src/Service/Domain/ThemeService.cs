#region Namespaces

using System;
using System.Collections.Generic;
using System.IO;

#endregion

namespace Belnotro.Main.Service.Domain
{
    /// <summary>
    /// Knows the theme files (.fth) of the program's Themes folder and of the user's themes
    /// folder. Themes are grouped by the sub-folder they lie in; the group names are the theme
    /// categories the Flybrary offers.
    /// </summary>
    public static class ThemeService
    {
        #region Fields

        private const string ThemeFilePattern = "*.fth";

        private static string sm_themeDirectory;
        private static string sm_userThemesDirectory;
        private static Dictionary<string, List<string>> sm_themes = new Dictionary<string, List<string>>();
        private static bool sm_areLoaded;

        #endregion

        #region Events

        /// <summary>
        /// Raised each time the theme folders have been read.
        /// </summary>
        public static event EventHandler ThemesLoaded;

        #endregion

        #region Properties

        /// <summary>
        /// The program's Themes folder. Setting it reads the theme folders again.
        /// </summary>
        public static string ThemeDirectory
        {
            get { return sm_themeDirectory; }
            set
            {
                sm_themeDirectory = value;
                LoadThemes();
            }
        }

        /// <summary>
        /// The user's own themes folder. Setting it reads the theme folders again.
        /// </summary>
        public static string UserThemesDirectory
        {
            get { return sm_userThemesDirectory; }
            set
            {
                sm_userThemesDirectory = value;
                LoadThemes();
            }
        }

        /// <summary>
        /// The theme files by category (sub-folder name).
        /// </summary>
        public static Dictionary<string, List<string>> Themes
        {
            get { return sm_themes; }
        }

        public static bool AreLoaded
        {
            get { return sm_areLoaded; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Every theme file of both folders, sub-folders included.
        /// </summary>
        internal static List<string> GetThemeFiles()
        {
            List<string> files = new List<string>();
            foreach (string directory in new string[] { sm_themeDirectory, sm_userThemesDirectory })
            {
                if (!String.IsNullOrEmpty(directory) && Directory.Exists(directory))
                {
                    files.AddRange(Directory.GetFiles(directory, ThemeFilePattern, SearchOption.AllDirectories));
                }
            }
            return files;
        }

        private static void LoadThemes()
        {
            Dictionary<string, List<string>> themes = new Dictionary<string, List<string>>(StringComparer.CurrentCultureIgnoreCase);
            foreach (string directory in new string[] { sm_themeDirectory, sm_userThemesDirectory })
            {
                if (String.IsNullOrEmpty(directory) || !Directory.Exists(directory))
                {
                    continue;
                }
                foreach (string categoryDirectory in Directory.GetDirectories(directory))
                {
                    string[] files = Directory.GetFiles(categoryDirectory, ThemeFilePattern, SearchOption.AllDirectories);
                    if (files.Length == 0)
                    {
                        continue;
                    }
                    string category = Path.GetFileName(categoryDirectory);
                    List<string> categoryFiles;
                    if (!themes.TryGetValue(category, out categoryFiles))
                    {
                        categoryFiles = new List<string>();
                        themes.Add(category, categoryFiles);
                    }
                    categoryFiles.AddRange(files);
                }
            }

            sm_themes = themes;
            sm_areLoaded = true;

            if (ThemesLoaded != null)
            {
                ThemesLoaded(null, EventArgs.Empty);
            }
        }

        #endregion
    }
}
