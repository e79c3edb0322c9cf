using System.Xml.Serialization;

namespace Belnotro.ThemeEditor.Model
{
    /// <summary>
    /// A Flash movie shown in place of an image: its file and the stage size read from it.
    /// </summary>
    public class Swf
    {
        [XmlIgnore]
        public string Name;
        [XmlAttribute]
        public string SwfLocation;
        [XmlAttribute]
        public int Width;
        [XmlAttribute]
        public int Height;
    }
}
