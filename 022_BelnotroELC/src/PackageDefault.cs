/*
 * XML-serialized fallback value for a named field, applied by Packager.LoadSet when that
 * registered field is empty.
 */
using System.Xml.Serialization;

namespace Belnotro.ELC
{
    [XmlRoot("Default")]
    public class PackageDefault
    {
        [XmlAttribute(AttributeName = "fieldname")]
        public string FieldName { get; set; }

        [XmlAttribute(AttributeName = "fieldvalue")]
        public string FieldValue { get; set; }
    }
}
