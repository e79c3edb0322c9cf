using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Linq;
using Belnotro.Domain.Management;
using Belnotro.Main.Service.Domain;
using Belnotro.ThemeEditor;

namespace Belnotro.Main.Management.Domain
{
    /// <summary>
    /// The theme of the current story. An applied theme's files are kept with the story's files
    /// under "skins" (Theme.xml, Preview.jpg and the theme's images), so they are saved in the
    /// story package and come back when it is opened.
    /// </summary>
    public static class ThemeManager
    {
        #region Fields

        private const string SkinsFolder = "skins";
        private const string ThemeXmlName = "Theme.xml";
        private const string PreviewName = "Preview.jpg";

        private static StoryTheme sm_currentTheme;
        private static Image sm_background;
        private static Image sm_scaledBackground;

        #endregion

        /// <summary>
        /// What was read of the theme belongs to the story it was read from.
        /// </summary>
        static ThemeManager()
        {
            StoryFileManager.StoryChanged += delegate { ResetTheme(); };
        }

        #region Events

        /// <summary>
        /// Raised when a theme is applied to the story or removed from it.
        /// </summary>
        public static event EventHandler ThemeChanged;

        #endregion

        #region Properties

        /// <summary>
        /// The applied theme; its Preview is null when the story has no theme.
        /// </summary>
        public static StoryTheme CurrentTheme
        {
            get
            {
                if (sm_currentTheme == null)
                {
                    sm_currentTheme = new StoryTheme(LoadImage(SkinPath(PreviewName)));
                }
                return sm_currentTheme;
            }
        }

        /// <summary>
        /// The font family the theme sets for all text, or null when there is none.
        /// </summary>
        public static string MasterFont
        {
            get
            {
                XElement masterFont = GetThemeElement("MasterFont");
                if (masterFont == null)
                {
                    return null;
                }
                string font = (string)masterFont.Attribute("Font");
                return String.IsNullOrEmpty(font) ? null : font;
            }
        }

        /// <summary>
        /// The theme's page background: its background image, else its background colour; plain
        /// white when the story has no theme.
        /// </summary>
        public static Image ThemeBackground
        {
            get
            {
                if (sm_background == null)
                {
                    sm_background = LoadBackground();
                }
                return sm_background;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The theme background drawn at the given size. The last size asked for is kept.
        /// </summary>
        public static Image GetScaledBackground(int width, int height)
        {
            if (sm_scaledBackground == null || sm_scaledBackground.Width != width || sm_scaledBackground.Height != height)
            {
                Bitmap scaled = new Bitmap(Math.Max(width, 1), Math.Max(height, 1));
                using (Graphics g = Graphics.FromImage(scaled))
                {
                    g.DrawImage(ThemeBackground, new Rectangle(0, 0, scaled.Width, scaled.Height));
                }
                if (sm_scaledBackground != null)
                {
                    sm_scaledBackground.Dispose();
                }
                sm_scaledBackground = scaled;
            }
            return sm_scaledBackground;
        }

        /// <summary>
        /// Applies the theme whose file name (without extension) is themeName, replacing the
        /// story's theme. An unknown name changes nothing.
        /// </summary>
        public static void EnableTheme(string themeName)
        {
            string themeFile = null;
            foreach (string file in ThemeService.GetThemeFiles())
            {
                if (Path.GetFileNameWithoutExtension(file).Equals(themeName, StringComparison.CurrentCultureIgnoreCase))
                {
                    themeFile = file;
                    break;
                }
            }
            if (themeFile == null)
            {
                return;
            }

            ThemeZip theme = ThemeSaver.LoadTheme(themeFile);
            if (theme.ThemeXML == null)
            {
                return;
            }

            MemoryStorage.Current.DeletePath(SkinsFolder);
            MemoryStorage.Current[SkinPath(ThemeXmlName)] = new BinaryReference(theme.ThemeXML);
            using (MemoryStream preview = new MemoryStream())
            {
                theme.Preview.Save(preview, System.Drawing.Imaging.ImageFormat.Jpeg);
                MemoryStorage.Current[SkinPath(PreviewName)] = new BinaryReference(preview.ToArray());
            }
            foreach (KeyValuePair<string, byte[]> file in theme.Files)
            {
                if (file.Value != null)
                {
                    MemoryStorage.Current[SkinPath(file.Key)] = new BinaryReference(file.Value);
                }
            }

            OnThemeChanged();
        }

        /// <summary>
        /// Removes the theme from the story.
        /// </summary>
        public static void ClearTheme()
        {
            MemoryStorage.Current.DeletePath(SkinsFolder);
            OnThemeChanged();
        }

        /// <summary>
        /// Forgets what was read of the theme, for a story that is closed or replaced. The story's
        /// files are left alone.
        /// </summary>
        public static void ResetTheme()
        {
            sm_currentTheme = null;
            sm_background = null;
            if (sm_scaledBackground != null)
            {
                sm_scaledBackground.Dispose();
                sm_scaledBackground = null;
            }
        }

        /// <summary>
        /// Writes the theme's files into the runtime's skins folder.
        /// </summary>
        public static void WriteThemeFiles()
        {
            WriteThemeFiles(FileManager.Current.FlashSkinsDirectory);
        }

        /// <summary>
        /// Writes the theme's files into the given folder, which then holds exactly them.
        /// </summary>
        public static void WriteThemeFiles(string path)
        {
            if (Directory.Exists(path))
            {
                foreach (string file in Directory.GetFiles(path))
                {
                    File.Delete(file);
                }
            }
            else
            {
                Directory.CreateDirectory(path);
            }

            foreach (string name in MemoryStorage.Current.GetFileNames(SkinsFolder))
            {
                string relativeName = name.Substring(Math.Min(SkinsFolder.Length + 1, name.Length));
                string destination = Path.Combine(path, relativeName);
                string folder = Path.GetDirectoryName(destination);
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                MemoryStorage.Current[name].CopyTo(destination, true);
            }
        }

        /// <summary>
        /// The key of a theme file among the story's files.
        /// </summary>
        private static string SkinPath(string name)
        {
            return Path.Combine(SkinsFolder, name);
        }

        private static void OnThemeChanged()
        {
            ResetTheme();
            if (ThemeChanged != null)
            {
                ThemeChanged(null, EventArgs.Empty);
            }
        }

        private static XElement GetThemeElement(string name)
        {
            string themeXml = SkinPath(ThemeXmlName);
            if (!MemoryStorage.Current.Exists(themeXml))
            {
                return null;
            }
            try
            {
                using (Stream stream = MemoryStorage.Current[themeXml].OpenReadOnlyStream())
                {
                    return XDocument.Load(stream).Root.Element(name);
                }
            }
            catch (System.Xml.XmlException)
            {
                return null;
            }
        }

        private static Image LoadImage(string name)
        {
            if (!MemoryStorage.Current.Exists(name))
            {
                return null;
            }
            try
            {
                using (Stream stream = MemoryStorage.Current[name].OpenReadOnlyStream())
                using (Image image = Image.FromStream(stream))
                {
                    return new Bitmap(image);
                }
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        private static Image LoadBackground()
        {
            XElement background = GetThemeElement("Background");
            if (background != null)
            {
                string fileName = (string)background.Attribute("FileName");
                if (!String.IsNullOrEmpty(fileName))
                {
                    Image image = LoadImage(SkinPath(fileName));
                    if (image != null)
                    {
                        return image;
                    }
                }
                string color = (string)background.Attribute("Color");
                int argb;
                if (color != null && Int32.TryParse(color, out argb))
                {
                    return SolidImage(Color.FromArgb(argb));
                }
            }
            return SolidImage(Color.White);
        }

        private static Image SolidImage(Color color)
        {
            Bitmap image = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(image))
            using (Brush brush = new SolidBrush(color))
            {
                g.FillRectangle(brush, 0, 0, image.Width, image.Height);
            }
            return image;
        }

        #endregion
    }

    /// <summary>
    /// What the main window shows of the applied theme.
    /// </summary>
    public sealed class StoryTheme
    {
        internal StoryTheme(Image preview)
        {
            Preview = preview;
        }

        /// <summary>
        /// The theme's preview picture, or null when the story has no theme.
        /// </summary>
        public Image Preview { get; private set; }
    }
}
