using System.Xml.Serialization;

namespace Belnotro.ThemeEditor.Model
{
    /// <summary>
    /// A border line: colour (ARGB) and width in pixels.
    /// </summary>
    public class Border
    {
        [XmlAttribute] public int Color;
        [XmlAttribute] public int Size;
    }
}
