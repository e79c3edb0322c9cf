/*
 * Fills a video controller data object from one management object returned by a WMI query, copying
 * each named property across with a typed conversion. The override fills in a step declared by the
 * WMICollector base class, which also supplies ConvertValue; this class only provides the
 * property-by-property mapping. Each line reads one property by its string name, converts it to
 * the exact type declared on the data class and assigns it, so the two classes must be kept in
 * step name by name and type by type.
 */
using System;
using System.Management;

namespace Belnotro.InfoCollector
{
    /// <summary>
    /// Deriving from WMICollector with VideoController as the type argument ties this collector to
    /// that data class, so the instance handed to SetProperties is always a VideoController.
    /// </summary>
    public class VideoControllerCollector : WMICollector<VideoController>
    {
        /// <summary>
        /// The method writes into the instance it is given and returns nothing; it reads
        /// managementObject without changing it, and sets every property of the data class,
        /// SystemName included.
        /// </summary>
        protected override void SetProperties(VideoController instance, ManagementObject managementObject)
        {
            // Property names are plain strings, so a typo is not caught at compile time;
            // GetPropertyValue throws a ManagementException for a name the object lacks, and
            // because the assignments run in sequence, every property after a failing line is left
            // unset.
            instance.AcceleratorCapabilities = this.ConvertValue<ushort[]>(managementObject.GetPropertyValue("AcceleratorCapabilities"));
            instance.AdapterCompatibility = this.ConvertValue<string>(managementObject.GetPropertyValue("AdapterCompatibility"));
            instance.AdapterDACType = this.ConvertValue<string>(managementObject.GetPropertyValue("AdapterDACType"));
            // The type argument of ConvertValue matches the declared type of the target property,
            // here uint?, so the result can be assigned directly; changing a property's type on
            // the data class means changing the argument here to the same type.
            instance.AdapterRAM = this.ConvertValue<uint?>(managementObject.GetPropertyValue("AdapterRAM"));
            instance.Availability = this.ConvertValue<ushort?>(managementObject.GetPropertyValue("Availability"));
            instance.CapabilityDescriptions = this.ConvertValue<string[]>(managementObject.GetPropertyValue("CapabilityDescriptions"));
            instance.Caption = this.ConvertValue<string>(managementObject.GetPropertyValue("Caption"));
            instance.ColorTableEntries = this.ConvertValue<uint?>(managementObject.GetPropertyValue("ColorTableEntries"));
            instance.ConfigManagerErrorCode = this.ConvertValue<uint?>(managementObject.GetPropertyValue("ConfigManagerErrorCode"));
            instance.ConfigManagerUserConfig = this.ConvertValue<bool?>(managementObject.GetPropertyValue("ConfigManagerUserConfig"));
            instance.CreationClassName = this.ConvertValue<string>(managementObject.GetPropertyValue("CreationClassName"));
            instance.CurrentBitsPerPixel = this.ConvertValue<uint?>(managementObject.GetPropertyValue("CurrentBitsPerPixel"));
            instance.CurrentHorizontalResolution = this.ConvertValue<uint?>(managementObject.GetPropertyValue("CurrentHorizontalResolution"));
            // CurrentNumberOfColors is the one value converted to ulong?, matching its wider
            // property type.
            instance.CurrentNumberOfColors = this.ConvertValue<ulong?>(managementObject.GetPropertyValue("CurrentNumberOfColors"));
            instance.CurrentNumberOfColumns = this.ConvertValue<uint?>(managementObject.GetPropertyValue("CurrentNumberOfColumns"));
            instance.CurrentNumberOfRows = this.ConvertValue<uint?>(managementObject.GetPropertyValue("CurrentNumberOfRows"));
            instance.CurrentRefreshRate = this.ConvertValue<uint?>(managementObject.GetPropertyValue("CurrentRefreshRate"));
            instance.CurrentScanMode = this.ConvertValue<ushort?>(managementObject.GetPropertyValue("CurrentScanMode"));
            instance.CurrentVerticalResolution = this.ConvertValue<uint?>(managementObject.GetPropertyValue("CurrentVerticalResolution"));
            instance.Description = this.ConvertValue<string>(managementObject.GetPropertyValue("Description"));
            instance.DeviceID = this.ConvertValue<string>(managementObject.GetPropertyValue("DeviceID"));
            instance.DeviceSpecificPens = this.ConvertValue<uint?>(managementObject.GetPropertyValue("DeviceSpecificPens"));
            instance.DitherType = this.ConvertValue<uint?>(managementObject.GetPropertyValue("DitherType"));
            // DriverDate, InstallDate and TimeOfLastReset are requested as DateTime?, so turning
            // the raw WMI value into a DateTime is left to ConvertValue.
            instance.DriverDate = this.ConvertValue<DateTime?>(managementObject.GetPropertyValue("DriverDate"));
            instance.DriverVersion = this.ConvertValue<string>(managementObject.GetPropertyValue("DriverVersion"));
            instance.ErrorCleared = this.ConvertValue<bool?>(managementObject.GetPropertyValue("ErrorCleared"));
            instance.ErrorDescription = this.ConvertValue<string>(managementObject.GetPropertyValue("ErrorDescription"));
            instance.ICMIntent = this.ConvertValue<uint?>(managementObject.GetPropertyValue("ICMIntent"));
            instance.ICMMethod = this.ConvertValue<uint?>(managementObject.GetPropertyValue("ICMMethod"));
            instance.InfFilename = this.ConvertValue<string>(managementObject.GetPropertyValue("InfFilename"));
            instance.InfSection = this.ConvertValue<string>(managementObject.GetPropertyValue("InfSection"));
            instance.InstallDate = this.ConvertValue<DateTime?>(managementObject.GetPropertyValue("InstallDate"));
            instance.InstalledDisplayDrivers = this.ConvertValue<string>(managementObject.GetPropertyValue("InstalledDisplayDrivers"));
            instance.LastErrorCode = this.ConvertValue<uint?>(managementObject.GetPropertyValue("LastErrorCode"));
            instance.MaxMemorySupported = this.ConvertValue<uint?>(managementObject.GetPropertyValue("MaxMemorySupported"));
            instance.MaxNumberControlled = this.ConvertValue<uint?>(managementObject.GetPropertyValue("MaxNumberControlled"));
            instance.MaxRefreshRate = this.ConvertValue<uint?>(managementObject.GetPropertyValue("MaxRefreshRate"));
            instance.MinRefreshRate = this.ConvertValue<uint?>(managementObject.GetPropertyValue("MinRefreshRate"));
            instance.Monochrome = this.ConvertValue<bool?>(managementObject.GetPropertyValue("Monochrome"));
            instance.Name = this.ConvertValue<string>(managementObject.GetPropertyValue("Name"));
            instance.NumberOfColorPlanes = this.ConvertValue<ushort?>(managementObject.GetPropertyValue("NumberOfColorPlanes"));
            instance.NumberOfVideoPages = this.ConvertValue<uint?>(managementObject.GetPropertyValue("NumberOfVideoPages"));
            instance.PNPDeviceID = this.ConvertValue<string>(managementObject.GetPropertyValue("PNPDeviceID"));
            // Array-valued properties are requested as ushort[] or string[], and the resulting
            // array reference is stored on the instance as it is.
            instance.PowerManagementCapabilities = this.ConvertValue<ushort[]>(managementObject.GetPropertyValue("PowerManagementCapabilities"));
            instance.PowerManagementSupported = this.ConvertValue<bool?>(managementObject.GetPropertyValue("PowerManagementSupported"));
            instance.ProtocolSupported = this.ConvertValue<ushort?>(managementObject.GetPropertyValue("ProtocolSupported"));
            instance.ReservedSystemPaletteEntries = this.ConvertValue<uint?>(managementObject.GetPropertyValue("ReservedSystemPaletteEntries"));
            instance.SpecificationVersion = this.ConvertValue<uint?>(managementObject.GetPropertyValue("SpecificationVersion"));
            instance.Status = this.ConvertValue<string>(managementObject.GetPropertyValue("Status"));
            instance.StatusInfo = this.ConvertValue<ushort?>(managementObject.GetPropertyValue("StatusInfo"));
            instance.SystemCreationClassName = this.ConvertValue<string>(managementObject.GetPropertyValue("SystemCreationClassName"));
            // SystemName is filled like the rest even though the data class gives it no
            // DataMember, so it is available in memory but absent from serialized output.
            instance.SystemName = this.ConvertValue<string>(managementObject.GetPropertyValue("SystemName"));
            instance.SystemPaletteEntries = this.ConvertValue<uint?>(managementObject.GetPropertyValue("SystemPaletteEntries"));
            instance.TimeOfLastReset = this.ConvertValue<DateTime?>(managementObject.GetPropertyValue("TimeOfLastReset"));
            instance.VideoArchitecture = this.ConvertValue<ushort?>(managementObject.GetPropertyValue("VideoArchitecture"));
            instance.VideoMemoryType = this.ConvertValue<ushort?>(managementObject.GetPropertyValue("VideoMemoryType"));
            instance.VideoMode = this.ConvertValue<ushort?>(managementObject.GetPropertyValue("VideoMode"));
            instance.VideoModeDescription = this.ConvertValue<string>(managementObject.GetPropertyValue("VideoModeDescription"));
            // Assignment order matters only when a line fails: no line depends on an earlier one,
            // so lines can be reordered or added as long as each name and type matches the data
            // class.
            instance.VideoProcessor = this.ConvertValue<string>(managementObject.GetPropertyValue("VideoProcessor"));
        }
    }
}
