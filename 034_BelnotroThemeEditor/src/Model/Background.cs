using System.Drawing;
using System.Xml.Serialization;

namespace Belnotro.ThemeEditor.Model
{
    /// <summary>
    /// A background: colour, image and how the image is laid out. The image is kept among the
    /// theme's files under Name + ".png", like DisplayItem and BorderSkin images.
    /// </summary>
    public class Background
    {
        [XmlIgnore]
        public string Name;
        [XmlAttribute]
        public BackgroundType Type;
        [XmlAttribute]
        public int Color;
        public Scale9 Scale9;

        string filename;

        public Background(string name)
        {
            Name = name;
        }

        public Background()
        {
        }

        [XmlIgnore]
        public Image Image
        {
            get
            {
                if (filename != null)
                    return CurrentTheme.Images[filename];
                return null;
            }

            set
            {
                filename = Name + ".png";
                CurrentTheme.Images[filename] = value;
            }
        }

        [XmlAttribute]
        public string FileName
        {
            get
            {
                if (Image != null)
                    return filename;
                return null;
            }

            set
            {
                filename = value;
            }
        }
    }
}
