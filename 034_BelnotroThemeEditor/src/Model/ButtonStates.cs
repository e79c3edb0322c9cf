using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;

namespace Belnotro.ThemeEditor.Model
{
    /// <summary>
    /// The images of a button's states ("Off", "Over", "Down", "Disabled"). Each image is kept among
    /// the theme's files under Name + "_" + state + ".png"; the file names are what gets saved.
    /// </summary>
    public class ButtonStates
    {
        [XmlIgnore]
        public string Name;

        Dictionary<string, string> files = new Dictionary<string, string>();

        public ButtonStates(string name)
        {
            Name = name;
        }

        public ButtonStates()
        {
        }

        public Image this[string state]
        {
            get
            {
                string filename;
                if (files.TryGetValue(state, out filename) && filename != null)
                    return CurrentTheme.Images[filename];
                return null;
            }
            set
            {
                string filename = Name + "_" + state + ".png";
                files[state] = filename;
                CurrentTheme.Images[filename] = value;
            }
        }

        string fileName(string state)
        {
            // Only states that hold an image are written.
            return this[state] != null ? files[state] : null;
        }

        [XmlAttribute]
        public string Off { get { return fileName("Off"); } set { files["Off"] = value; } }
        [XmlAttribute]
        public string Over { get { return fileName("Over"); } set { files["Over"] = value; } }
        [XmlAttribute]
        public string Down { get { return fileName("Down"); } set { files["Down"] = value; } }
        [XmlAttribute]
        public string Disabled { get { return fileName("Disabled"); } set { files["Disabled"] = value; } }
    }
}
