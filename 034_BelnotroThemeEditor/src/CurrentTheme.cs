using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Belnotro.ThemeEditor.Model;

namespace Belnotro.ThemeEditor
{
    /// <summary>
    /// The theme being edited and what goes into its .fth file besides the theme XML: the named
    /// files (images as PNG, the skin swf), title, description, preview and the file it is saved to.
    /// </summary>
    public static class CurrentTheme
    {
        static Dictionary<string, byte[]> sm_files = new Dictionary<string, byte[]>();
        static readonly ThemeImages sm_images = new ThemeImages();

        public static Theme Theme { get; set; }

        /// <summary>
        /// Where Save writes; null until Save as or Load gives one. "Current" writes no file.
        /// </summary>
        public static string Filename { get; set; }
        public static string Title { get; set; }
        public static string Description { get; set; }
        public static Image Preview { get; set; }

        public static Dictionary<string, byte[]> Files
        {
            get { return sm_files; }
            set
            {
                sm_files = value;
                sm_images.Clear();
            }
        }

        /// <summary>
        /// The images among Files, by file name.
        /// </summary>
        public static ThemeImages Images
        {
            get { return sm_images; }
        }

        /// <summary>
        /// Gives the control the font and colour of fontInfo. What fontInfo leaves unset (or all of
        /// it, when null) comes from the theme's master font, then from the control's own font.
        /// </summary>
        public static void UpdateFont(Control control, FontInfo fontInfo)
        {
            FontInfo master = Theme != null ? Theme.MasterFont : null;
            FontInfo style = fontInfo ?? master;

            string family = pick(fontInfo != null ? fontInfo.Font : null, master != null ? master.Font : null)
                ?? control.Font.FontFamily.Name;
            int size = fontInfo != null && fontInfo.Size != 0 ? fontInfo.Size
                : master != null && master.Size != 0 ? master.Size : 0;
            int color = fontInfo != null && fontInfo.Color != 0 ? fontInfo.Color
                : master != null ? master.Color : 0;

            FontStyle fontStyle = FontStyle.Regular;
            if (style != null)
            {
                if (style.Bold) fontStyle |= FontStyle.Bold;
                if (style.Italic) fontStyle |= FontStyle.Italic;
                if (style.Underline) fontStyle |= FontStyle.Underline;
            }

            control.Font = new Font(family, size != 0 ? size : control.Font.Size, fontStyle);
            if (color != 0)
                control.ForeColor = Color.FromArgb(color);
        }

        static string pick(string first, string second)
        {
            return string.IsNullOrEmpty(first) ? (string.IsNullOrEmpty(second) ? null : second) : first;
        }
    }

    /// <summary>
    /// Images kept in CurrentTheme.Files as PNG bytes. Reading a name with no file gives null;
    /// setting null leaves a null file, which ThemeSaver does not write. Reads give 32-bit copies:
    /// under Mono an image read from a 24-bit file paints nothing on screen.
    /// </summary>
    public class ThemeImages
    {
        readonly Dictionary<string, Image> m_cache = new Dictionary<string, Image>();

        public Image this[string name]
        {
            get
            {
                Image image;
                if (m_cache.TryGetValue(name, out image))
                    return image;

                byte[] data;
                if (!CurrentTheme.Files.TryGetValue(name, out data) || data == null)
                    return null;

                using (Image stored = Image.FromStream(new MemoryStream(data)))
                    image = new Bitmap(stored);
                m_cache[name] = image;
                return image;
            }
            set
            {
                m_cache.Remove(name);
                if (value == null)
                {
                    CurrentTheme.Files[name] = null;
                    return;
                }

                MemoryStream stream = new MemoryStream();
                value.Save(stream, ImageFormat.Png);
                CurrentTheme.Files[name] = stream.ToArray();
                m_cache[name] = new Bitmap(value);
            }
        }

        internal void Clear()
        {
            m_cache.Clear();
        }
    }
}
