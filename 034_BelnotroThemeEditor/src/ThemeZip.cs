/*
 * Holds a theme package in memory: title, description, location, preview, theme XML bytes and raw
 * file bytes keyed by name.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Belnotro.ThemeEditor {
    public class ThemeZip {

        Image m_preview;

        public ThemeZip() {
            Title = string.Empty;
            Description = string.Empty;
            Preview = new Bitmap(100, 100);
            Files = new Dictionary<string, byte[]>();
        }

        public string Title { get; set; }
        public string Description { get; set; }
        public string Location { get; set; }
        public Image Preview { 
            get {
                // After Preview is set to null, each read returns a new blank 100x100 bitmap, so
                // callers never see null.
                if (m_preview == null) {
                    return new Bitmap(100, 100);
                }
                return m_preview;
            } 
            set {
                m_preview = value;
            }
        }
        public Dictionary<string, byte[]> Files { get; set; }
        public byte[] ThemeXML { get; set; }

    }
}
