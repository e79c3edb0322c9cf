namespace Belnotro.Properties {
    /// <summary>
    ///   A strongly-typed resource class for the images of the Theme Editor's font buttons
    ///   (FontSelect): bold, italic and underline, each as shown unchecked (active) and checked
    ///   (selected).
    /// </summary>
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Belnotro.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static System.Drawing.Bitmap bold_active {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("bold_active", Culture); }
        }

        internal static System.Drawing.Bitmap bold_selected {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("bold_selected", Culture); }
        }

        internal static System.Drawing.Bitmap italic_active {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("italic_active", Culture); }
        }

        internal static System.Drawing.Bitmap italic_selected {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("italic_selected", Culture); }
        }

        internal static System.Drawing.Bitmap underline_active {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("underline_active", Culture); }
        }

        internal static System.Drawing.Bitmap underline_selected {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("underline_selected", Culture); }
        }
    }
}
