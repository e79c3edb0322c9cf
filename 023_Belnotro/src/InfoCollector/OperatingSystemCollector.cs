/*
 * Fills an OperatingSystem record from one WMI management object, as the SetProperties step of the
 * generic WMICollector base. For every property the record carries, the method reads the WMI
 * property of the same name with GetPropertyValue. It passes the raw value through the base
 * class's ConvertValue, with the record property's type as the type argument, and stores the
 * result. The assignments do not depend on one another, so their order matters only when one
 * throws: ManagementObject.GetPropertyValue raises a ManagementException for a name the WMI class
 * does not define, and no assignment after it is then made.
 */
using System;
using System.Management;

namespace Belnotro.InfoCollector
{
    /// <summary>
    /// Only the per-object mapping is supplied here; how management objects are obtained and how
    /// instances are created is left to WMICollector.
    /// </summary>
    public class OperatingSystemCollector : WMICollector<OperatingSystem>
    {
        /// <summary>
        /// Every property of instance is assigned in this method, so any value it held before the
        /// call is replaced by whatever ConvertValue returns for the WMI value.
        /// </summary>
        protected override void SetProperties(OperatingSystem instance, ManagementObject managementObject)
        {
			// Each WMI property name is a string literal that must match the class's property name
			// exactly; a misspelt name still compiles but fails at run time inside
			// GetPropertyValue.
			instance.BootDevice = ConvertValue<string>(managementObject.GetPropertyValue("BootDevice"));
			instance.BuildNumber = ConvertValue<string>(managementObject.GetPropertyValue("BuildNumber"));
			instance.BuildType = ConvertValue<string>(managementObject.GetPropertyValue("BuildType"));
			instance.Caption = ConvertValue<string>(managementObject.GetPropertyValue("Caption"));
			instance.CodeSet = ConvertValue<string>(managementObject.GetPropertyValue("CodeSet"));
			instance.CountryCode = ConvertValue<string>(managementObject.GetPropertyValue("CountryCode"));
			instance.CreationClassName = ConvertValue<string>(managementObject.GetPropertyValue("CreationClassName"));
			instance.CSCreationClassName = ConvertValue<string>(managementObject.GetPropertyValue("CSCreationClassName"));
			instance.CSDVersion = ConvertValue<string>(managementObject.GetPropertyValue("CSDVersion"));
			// CSName, like Organization, RegisteredUser and SerialNumber below, is filled here but
			// has no DataMember attribute on the record, so a data-contract serializer leaves it
			// out of its output.
			instance.CSName = ConvertValue<string>(managementObject.GetPropertyValue("CSName"));
			// The type argument names the target property's type, here short? for CurrentTimeZone;
			// keep it in step with the property when either one changes.
			instance.CurrentTimeZone = ConvertValue<Nullable<short>>(managementObject.GetPropertyValue("CurrentTimeZone"));
			instance.DataExecutionPrevention_32BitApplications = ConvertValue<Nullable<bool>>(managementObject.GetPropertyValue("DataExecutionPrevention_32BitApplications"));
			instance.DataExecutionPrevention_Available = ConvertValue<Nullable<bool>>(managementObject.GetPropertyValue("DataExecutionPrevention_Available"));
			instance.DataExecutionPrevention_Drivers = ConvertValue<Nullable<bool>>(managementObject.GetPropertyValue("DataExecutionPrevention_Drivers"));
			instance.DataExecutionPrevention_SupportPolicy = ConvertValue<Nullable<byte>>(managementObject.GetPropertyValue("DataExecutionPrevention_SupportPolicy"));
			instance.Debug = ConvertValue<Nullable<bool>>(managementObject.GetPropertyValue("Debug"));
			instance.Description = ConvertValue<string>(managementObject.GetPropertyValue("Description"));
			instance.Distributed = ConvertValue<Nullable<bool>>(managementObject.GetPropertyValue("Distributed"));
			instance.EncryptionLevel = ConvertValue<Nullable<uint>>(managementObject.GetPropertyValue("EncryptionLevel"));
			instance.ForegroundApplicationBoost = ConvertValue<Nullable<byte>>(managementObject.GetPropertyValue("ForegroundApplicationBoost"));
			instance.FreePhysicalMemory = ConvertValue<Nullable<ulong>>(managementObject.GetPropertyValue("FreePhysicalMemory"));
			instance.FreeSpaceInPagingFiles = ConvertValue<Nullable<ulong>>(managementObject.GetPropertyValue("FreeSpaceInPagingFiles"));
			instance.FreeVirtualMemory = ConvertValue<Nullable<ulong>>(managementObject.GetPropertyValue("FreeVirtualMemory"));
			// GetPropertyValue gives WMI datetime properties as DMTF-formatted strings, so the
			// DateTime? stored here depends on how ConvertValue handles a string for that type.
			instance.InstallDate = ConvertValue<Nullable<DateTime>>(managementObject.GetPropertyValue("InstallDate"));
			instance.LargeSystemCache = ConvertValue<Nullable<uint>>(managementObject.GetPropertyValue("LargeSystemCache"));
			instance.LastBootUpTime = ConvertValue<Nullable<DateTime>>(managementObject.GetPropertyValue("LastBootUpTime"));
			instance.LocalDateTime = ConvertValue<Nullable<DateTime>>(managementObject.GetPropertyValue("LocalDateTime"));
			instance.Locale = ConvertValue<string>(managementObject.GetPropertyValue("Locale"));
			instance.Manufacturer = ConvertValue<string>(managementObject.GetPropertyValue("Manufacturer"));
			instance.MaxNumberOfProcesses = ConvertValue<Nullable<uint>>(managementObject.GetPropertyValue("MaxNumberOfProcesses"));
			instance.MaxProcessMemorySize = ConvertValue<Nullable<ulong>>(managementObject.GetPropertyValue("MaxProcessMemorySize"));
			instance.Name = ConvertValue<string>(managementObject.GetPropertyValue("Name"));
			instance.NumberOfLicensedUsers = ConvertValue<Nullable<uint>>(managementObject.GetPropertyValue("NumberOfLicensedUsers"));
			instance.NumberOfProcesses = ConvertValue<Nullable<uint>>(managementObject.GetPropertyValue("NumberOfProcesses"));
			instance.NumberOfUsers = ConvertValue<Nullable<uint>>(managementObject.GetPropertyValue("NumberOfUsers"));
			instance.Organization = ConvertValue<string>(managementObject.GetPropertyValue("Organization"));
			instance.OSLanguage = ConvertValue<Nullable<uint>>(managementObject.GetPropertyValue("OSLanguage"));
			instance.OSProductSuite = ConvertValue<Nullable<uint>>(managementObject.GetPropertyValue("OSProductSuite"));
			// OSType and OtherTypeDescription are copied independently: the description is read
			// whatever the type code is, and nothing here ties it to OSType being 1.
			instance.OSType = ConvertValue<Nullable<ushort>>(managementObject.GetPropertyValue("OSType"));
			instance.OtherTypeDescription = ConvertValue<string>(managementObject.GetPropertyValue("OtherTypeDescription"));
			instance.PlusProductID = ConvertValue<string>(managementObject.GetPropertyValue("PlusProductID"));
			instance.PlusVersionNumber = ConvertValue<string>(managementObject.GetPropertyValue("PlusVersionNumber"));
			instance.Primary = ConvertValue<Nullable<bool>>(managementObject.GetPropertyValue("Primary"));
			instance.ProductType = ConvertValue<Nullable<uint>>(managementObject.GetPropertyValue("ProductType"));
			instance.QuantumLength = ConvertValue<Nullable<byte>>(managementObject.GetPropertyValue("QuantumLength"));
			instance.QuantumType = ConvertValue<Nullable<byte>>(managementObject.GetPropertyValue("QuantumType"));
			instance.RegisteredUser = ConvertValue<string>(managementObject.GetPropertyValue("RegisteredUser"));
			instance.SerialNumber = ConvertValue<string>(managementObject.GetPropertyValue("SerialNumber"));
			instance.ServicePackMajorVersion = ConvertValue<Nullable<ushort>>(managementObject.GetPropertyValue("ServicePackMajorVersion"));
			instance.ServicePackMinorVersion = ConvertValue<Nullable<ushort>>(managementObject.GetPropertyValue("ServicePackMinorVersion"));
			instance.SizeStoredInPagingFiles = ConvertValue<Nullable<ulong>>(managementObject.GetPropertyValue("SizeStoredInPagingFiles"));
			instance.Status = ConvertValue<string>(managementObject.GetPropertyValue("Status"));
			instance.SuiteMask = ConvertValue<Nullable<uint>>(managementObject.GetPropertyValue("SuiteMask"));
			instance.SystemDevice = ConvertValue<string>(managementObject.GetPropertyValue("SystemDevice"));
			instance.SystemDirectory = ConvertValue<string>(managementObject.GetPropertyValue("SystemDirectory"));
			instance.SystemDrive = ConvertValue<string>(managementObject.GetPropertyValue("SystemDrive"));
			instance.TotalSwapSpaceSize = ConvertValue<Nullable<ulong>>(managementObject.GetPropertyValue("TotalSwapSpaceSize"));
			instance.TotalVirtualMemorySize = ConvertValue<Nullable<ulong>>(managementObject.GetPropertyValue("TotalVirtualMemorySize"));
			// Memory and paging sizes stay in the kilobytes the record's comments describe, with
			// no unit conversion, so 8 GB of visible memory is stored as 8388608.
			instance.TotalVisibleMemorySize = ConvertValue<Nullable<ulong>>(managementObject.GetPropertyValue("TotalVisibleMemorySize"));
			instance.Version = ConvertValue<string>(managementObject.GetPropertyValue("Version"));
			instance.WindowsDirectory = ConvertValue<string>(managementObject.GetPropertyValue("WindowsDirectory"));
        }
    }
}
