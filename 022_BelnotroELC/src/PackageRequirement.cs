/*
 * Names a field that must be non-empty before Packager builds the zip.
 */
using System.Xml.Serialization;

namespace Belnotro.ELC
{
    [XmlRoot("Requirements")]
    public class PackageRequirement
    {
        [XmlAttribute(AttributeName = "fieldname")]
        public string FieldName { get; set; }
    }
}
