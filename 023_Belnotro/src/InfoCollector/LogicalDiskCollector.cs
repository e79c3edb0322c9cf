/*
 * Fills a LogicalDisk from one WMI ManagementObject by reading each property by name with
 * GetPropertyValue and converting it with ConvertValue<T> from the WMICollector base class.
 * SystemInformation.CollectInformation calls Collect on a new instance and stores the result as
 * its LogicalDisk array. Each assignment is independent of the others, and the lines follow the
 * order of the LogicalDisk declarations.
 */
using System;
using System.Management;
using System.Diagnostics.CodeAnalysis;

namespace Belnotro.InfoCollector {
  public class LogicalDiskCollector : WMICollector<LogicalDisk> {
    /// <summary>
    /// The string names are looked up at run time, so a misspelled or missing property name fails
    /// only when this method runs, not when it compiles.
    /// </summary>
    protected override void SetProperties(LogicalDisk instance, ManagementObject managementObject) {
      // Each type argument matches the nullable type of the property it feeds; if they differ and
      // no implicit conversion exists, the assignment will not compile.
      instance.Access = ConvertValue<ushort?>(managementObject.GetPropertyValue("Access"));
      instance.Availability = ConvertValue<ushort?>(managementObject.GetPropertyValue("Availability"));
      instance.BlockSize = ConvertValue<ulong?>(managementObject.GetPropertyValue("BlockSize"));
      instance.Caption = ConvertValue<string>(managementObject.GetPropertyValue("Caption"));
      instance.Compressed = ConvertValue<bool?>(managementObject.GetPropertyValue("Compressed"));
      instance.ConfigManagerErrorCode = ConvertValue<uint?>(managementObject.GetPropertyValue("ConfigManagerErrorCode"));
      instance.ConfigManagerUserConfig = ConvertValue<bool?>(managementObject.GetPropertyValue("ConfigManagerUserConfig"));
      instance.CreationClassName = ConvertValue<string>(managementObject.GetPropertyValue("CreationClassName"));
      instance.Description = ConvertValue<string>(managementObject.GetPropertyValue("Description"));
      instance.DeviceID = ConvertValue<string>(managementObject.GetPropertyValue("DeviceID"));
      instance.DriveType = ConvertValue<uint?>(managementObject.GetPropertyValue("DriveType"));
      instance.ErrorCleared = ConvertValue<bool?>(managementObject.GetPropertyValue("ErrorCleared"));
      instance.ErrorDescription = ConvertValue<string>(managementObject.GetPropertyValue("ErrorDescription"));
      instance.ErrorMethodology = ConvertValue<string>(managementObject.GetPropertyValue("ErrorMethodology"));
      instance.FileSystem = ConvertValue<string>(managementObject.GetPropertyValue("FileSystem"));
      instance.FreeSpace = ConvertValue<ulong?>(managementObject.GetPropertyValue("FreeSpace"));
      // The only date value; it is converted to DateTime? like the other values, through the same
      // generic ConvertValue call.
      instance.InstallDate = ConvertValue<DateTime?>(managementObject.GetPropertyValue("InstallDate"));
      instance.LastErrorCode = ConvertValue<uint?>(managementObject.GetPropertyValue("LastErrorCode"));
      instance.MaximumComponentLength = ConvertValue<uint?>(managementObject.GetPropertyValue("MaximumComponentLength"));
      instance.MediaType = ConvertValue<uint?>(managementObject.GetPropertyValue("MediaType"));
      instance.Name = ConvertValue<string>(managementObject.GetPropertyValue("Name"));
      instance.NumberOfBlocks = ConvertValue<ulong?>(managementObject.GetPropertyValue("NumberOfBlocks"));
      instance.PNPDeviceID = ConvertValue<string>(managementObject.GetPropertyValue("PNPDeviceID"));
      // An array-valued property, converted as a whole to ushort[] rather than element by element.
      instance.PowerManagementCapabilities = ConvertValue<ushort[]>(managementObject.GetPropertyValue("PowerManagementCapabilities"));
      instance.PowerManagementSupported = ConvertValue<bool?>(managementObject.GetPropertyValue("PowerManagementSupported"));
      instance.ProviderName = ConvertValue<string>(managementObject.GetPropertyValue("ProviderName"));
      instance.Purpose = ConvertValue<string>(managementObject.GetPropertyValue("Purpose"));
      instance.QuotasDisabled = ConvertValue<bool?>(managementObject.GetPropertyValue("QuotasDisabled"));
      instance.QuotasIncomplete = ConvertValue<bool?>(managementObject.GetPropertyValue("QuotasIncomplete"));
      instance.QuotasRebuilding = ConvertValue<bool?>(managementObject.GetPropertyValue("QuotasRebuilding"));
      instance.Size = ConvertValue<ulong?>(managementObject.GetPropertyValue("Size"));
      instance.Status = ConvertValue<string>(managementObject.GetPropertyValue("Status"));
      instance.StatusInfo = ConvertValue<ushort?>(managementObject.GetPropertyValue("StatusInfo"));
      instance.SupportsDiskQuotas = ConvertValue<bool?>(managementObject.GetPropertyValue("SupportsDiskQuotas"));
      instance.SupportsFileBasedCompression = ConvertValue<bool?>(managementObject.GetPropertyValue("SupportsFileBasedCompression"));
      instance.SystemCreationClassName = ConvertValue<string>(managementObject.GetPropertyValue("SystemCreationClassName"));
      // Set here although LogicalDisk does not serialize it, so it is available in memory but
      // missing from the XML.
      instance.SystemName = ConvertValue<string>(managementObject.GetPropertyValue("SystemName"));
      instance.VolumeDirty = ConvertValue<bool?>(managementObject.GetPropertyValue("VolumeDirty"));
      instance.VolumeName = ConvertValue<string>(managementObject.GetPropertyValue("VolumeName"));
      // Same as SystemName: filled in but not part of the data contract output.
      instance.VolumeSerialNumber = ConvertValue<string>(managementObject.GetPropertyValue("VolumeSerialNumber"));
    }
  }
}
