using System.Xml.Serialization;

namespace Belnotro.ThemeEditor.Model
{
    /// <summary>
    /// A font choice: family name, point size, colour (ARGB) and style flags. A null Font, a zero
    /// Size and a zero Color count as unset.
    /// </summary>
    public class FontInfo
    {
        [XmlAttribute] public string Font;
        [XmlAttribute] public int Size;
        [XmlAttribute] public int Color;
        [XmlAttribute] public bool Bold;
        [XmlAttribute] public bool Italic;
        [XmlAttribute] public bool Underline;
    }
}
