/*
 * XML-serialized attribute name and value that Packager writes onto the course xml's root element
 * after the field attributes.
 */
using System.Xml.Serialization;

namespace Belnotro.ELC
{
    [XmlRoot("Definitions")]
    public class PackageOverride
    {
        [XmlAttribute(AttributeName = "tagname")]
        public string TagName { get; set; }

        [XmlAttribute(AttributeName = "tagvalue")]
        public string TagValue { get; set; }
    }
}
