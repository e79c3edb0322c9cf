using System;
using System.Xml.Serialization;

namespace Belnotro.ELC
{
    [XmlRoot("File")]
    public class PackageFile
    {
        /// <summary>
        /// Gets or sets the name of the old file.
        /// </summary>
        /// <value>The name of the old file.</value>
        [XmlAttribute]
        public string OldFileName { get; set; }

        /// <summary>
        /// Gets or sets the name of the zip file.
        /// </summary>
        /// <value>The name of the zip file.</value>
        [XmlAttribute]
        public string ZipFileName { get; set; }

        /// <summary>
        /// Gets or sets the action.
        /// </summary>
        /// <value>The action.</value>
        [XmlAttribute]
        public string Action { get; set; }
    }
}
