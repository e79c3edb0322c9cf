/*
 * Root of a driver file or default.xml, deserialized by Packager.LoadPackageSet. Each list is an
 * untyped ArrayList, and XmlArrayItem tells the serializer which Package* type to create for each
 * child element. A list whose element is absent from the XML stays null, so Packager checks each
 * one before use.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Belnotro.ELC
{
    [XmlRoot("PackageSet")]
    [XmlInclude(typeof(PackageRequirement))]
    [XmlInclude(typeof(PackageOverride))]
    [XmlInclude(typeof(PackageFile))]
    [XmlInclude(typeof(PackageDefault))]
    public class PackageSet
    {
        /// <summary>
        /// Packager overwrites this with every set it loads, so after default.xml is loaded it
        /// holds that file's value.
        /// </summary>
        [XmlAttribute]
        public string Driver { get; set; }

        [XmlArray("Requirements")]
        [XmlArrayItem("Requirement", typeof(PackageRequirement))]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public ArrayList Requirements { get; set; }

        [XmlArray("Definitions")]
        [XmlArrayItem("Define", typeof(PackageOverride))]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public ArrayList Overrides { get; set; }

        /// <summary>
        /// Defaults are not merged between sets; LoadSet applies each set's defaults to the
        /// registered fields as soon as it reads them.
        /// </summary>
        [XmlArray("Defaults")]
        [XmlArrayItem("Default", typeof(PackageDefault))]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public ArrayList Defaults { get; set; }

        [XmlArray("Files")]
        [XmlArrayItem("File", typeof(PackageFile))]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public ArrayList Files { get; set; }
    }
}
