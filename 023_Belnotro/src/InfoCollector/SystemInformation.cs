/*
 * Bundles operating system, processor, disk, memory and video controller snapshots.
 * CollectInformation runs five collectors one after another and stores each result array.
 * ToXElement serializes the whole object with DataContractSerializer into a string and reparses
 * that as an XElement, which Fault.WriteXmlAttributes adds under its error element.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Linq;
using System.Xml;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Belnotro.InfoCollector {
  [DataContract]
  public class SystemInformation {


    /// <summary>
    /// An exception from any collector propagates out, and no partly filled result is returned.
    /// </summary>
    internal static SystemInformation CollectInformation() {
      SystemInformation result = new SystemInformation();

      result.OperatingSystem = new OperatingSystemCollector().Collect();
      result.Processors = new ProcessorCollector().Collect();
      result.Disks = new LogicalDiskCollector().Collect();
      result.Memory = new PhysicalMemoryCollector().Collect();
      result.VideoControllers = new VideoControllerCollector().Collect();

      return result;
    }

    /// <summary>
    /// IsRequired false lets deserialization accept XML in which this array is absent.
    /// </summary>
    [DataMember(IsRequired = false)]
    [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
    public OperatingSystem[] OperatingSystem { get; set; }
    [DataMember(IsRequired = false)]
    [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
    public Processor[] Processors { get; set; }
    [DataMember(IsRequired = false)]
    [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
    public LogicalDisk[] Disks { get; set; }
    [DataMember(IsRequired = false)]
    [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
    public PhysicalMemory[] Memory { get; set; }
    [DataMember(IsRequired = false)]
    [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
    public VideoController[] VideoControllers { get; set; }


    internal XElement ToXElement() {
      // Invariant culture keeps the writer's formatting the same whatever culture the thread uses.
      IFormatProvider formatProvider = CultureInfo.InvariantCulture;
      System.Runtime.Serialization.DataContractSerializer serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(SystemInformation));

      XElement result;

      using ( StringWriter destinationStream = new StringWriter(formatProvider) ) {
        using ( XmlWriter writer = new XmlTextWriter(destinationStream) ) {
          serializer.WriteObject(writer, this);
          // Closing the writer flushes its buffered output into the StringWriter before ToString
          // reads it; reading first could parse an incomplete document.
          writer.Close();
          destinationStream.Close();
          result = XElement.Parse(destinationStream.ToString());
        }
      }

      return result;

    }

  }


}
