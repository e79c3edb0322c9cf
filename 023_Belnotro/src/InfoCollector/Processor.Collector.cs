/*
 * Fills a Processor object from one WMI management object whose properties follow the
 * Win32_Processor schema. ProcessorCollector plugs into the generic WMICollector<Processor> base
 * by overriding its SetProperties hook, which is handed both the instance to fill and the
 * ManagementObject to read. Each value is read by its WMI property name with GetPropertyValue. It
 * is passed through the inherited ConvertValue<T>, using the type of the destination property, and
 * then stored on the instance. No assignment depends on another, so their order carries no
 * meaning.
 */
using System;
using System.Management;

namespace Belnotro.InfoCollector
{
	/// <summary>
	/// Only the property mapping is defined here; the class adds no fields or other members of its
	/// own.
	/// </summary>
	public class ProcessorCollector: WMICollector<Processor>
	{
		/// <summary>
		/// Copies 44 WMI properties onto instance, one statement each. The string given to
		/// GetPropertyValue must name a property the management object has. An unknown name makes
		/// GetPropertyValue throw a ManagementException, which ends the method with only the
		/// earlier assignments applied.
		/// </summary>
		protected override void SetProperties(Processor instance, ManagementObject managementObject)
		{
			// The type argument of each ConvertValue call is the declared type of the Processor
			// property on the left. Changing a property's type in Processor therefore means
			// changing the matching argument here as well. Numeric and boolean values are
			// requested as nullable types, which leave room for null.
			instance.AddressWidth = ConvertValue<System.UInt16?>(managementObject.GetPropertyValue("AddressWidth"));
			instance.Architecture = ConvertValue<System.UInt16?>(managementObject.GetPropertyValue("Architecture"));
			instance.Availability = ConvertValue<System.UInt16?>(managementObject.GetPropertyValue("Availability"));
			instance.Caption = ConvertValue<System.String>(managementObject.GetPropertyValue("Caption"));
			instance.ConfigManagerErrorCode = ConvertValue<System.UInt32?>(managementObject.GetPropertyValue("ConfigManagerErrorCode"));
			instance.ConfigManagerUserConfig = ConvertValue<System.Boolean?>(managementObject.GetPropertyValue("ConfigManagerUserConfig"));
			instance.CpuStatus = ConvertValue<System.UInt16?>(managementObject.GetPropertyValue("CpuStatus"));
			instance.CreationClassName = ConvertValue<System.String>(managementObject.GetPropertyValue("CreationClassName"));
			instance.CurrentClockSpeed = ConvertValue<System.UInt32?>(managementObject.GetPropertyValue("CurrentClockSpeed"));
			instance.CurrentVoltage = ConvertValue<System.UInt16?>(managementObject.GetPropertyValue("CurrentVoltage"));
			instance.DataWidth = ConvertValue<System.UInt16?>(managementObject.GetPropertyValue("DataWidth"));
			instance.Description = ConvertValue<System.String>(managementObject.GetPropertyValue("Description"));
			instance.DeviceID = ConvertValue<System.String>(managementObject.GetPropertyValue("DeviceID"));
			instance.ErrorCleared = ConvertValue<System.Boolean?>(managementObject.GetPropertyValue("ErrorCleared"));
			instance.ErrorDescription = ConvertValue<System.String>(managementObject.GetPropertyValue("ErrorDescription"));
			instance.ExtClock = ConvertValue<System.UInt32?>(managementObject.GetPropertyValue("ExtClock"));
			instance.Family = ConvertValue<System.UInt16?>(managementObject.GetPropertyValue("Family"));
			// InstallDate is the only DateTime? target in the mapping. Whatever turns the raw WMI
			// value into a DateTime happens inside ConvertValue, not here.
			instance.InstallDate = ConvertValue<System.DateTime?>(managementObject.GetPropertyValue("InstallDate"));
			instance.L2CacheSize = ConvertValue<System.UInt32?>(managementObject.GetPropertyValue("L2CacheSize"));
			instance.L2CacheSpeed = ConvertValue<System.UInt32?>(managementObject.GetPropertyValue("L2CacheSpeed"));
			instance.LastErrorCode = ConvertValue<System.UInt32?>(managementObject.GetPropertyValue("LastErrorCode"));
			instance.Level = ConvertValue<System.UInt16?>(managementObject.GetPropertyValue("Level"));
			instance.LoadPercentage = ConvertValue<System.UInt16?>(managementObject.GetPropertyValue("LoadPercentage"));
			instance.Manufacturer = ConvertValue<System.String>(managementObject.GetPropertyValue("Manufacturer"));
			instance.MaxClockSpeed = ConvertValue<System.UInt32?>(managementObject.GetPropertyValue("MaxClockSpeed"));
			instance.Name = ConvertValue<System.String>(managementObject.GetPropertyValue("Name"));
			instance.OtherFamilyDescription = ConvertValue<System.String>(managementObject.GetPropertyValue("OtherFamilyDescription"));
			instance.PNPDeviceID = ConvertValue<System.String>(managementObject.GetPropertyValue("PNPDeviceID"));
			// PowerManagementCapabilities is the only array-valued property in the mapping, so it
			// is requested as UInt16[] rather than as a nullable scalar.
			instance.PowerManagementCapabilities = ConvertValue<System.UInt16[]>(managementObject.GetPropertyValue("PowerManagementCapabilities"));
			instance.PowerManagementSupported = ConvertValue<System.Boolean?>(managementObject.GetPropertyValue("PowerManagementSupported"));
			instance.ProcessorId = ConvertValue<System.String>(managementObject.GetPropertyValue("ProcessorId"));
			instance.ProcessorType = ConvertValue<System.UInt16?>(managementObject.GetPropertyValue("ProcessorType"));
			instance.Revision = ConvertValue<System.UInt16?>(managementObject.GetPropertyValue("Revision"));
			instance.Role = ConvertValue<System.String>(managementObject.GetPropertyValue("Role"));
			instance.SocketDesignation = ConvertValue<System.String>(managementObject.GetPropertyValue("SocketDesignation"));
			instance.Status = ConvertValue<System.String>(managementObject.GetPropertyValue("Status"));
			instance.StatusInfo = ConvertValue<System.UInt16?>(managementObject.GetPropertyValue("StatusInfo"));
			instance.Stepping = ConvertValue<System.String>(managementObject.GetPropertyValue("Stepping"));
			instance.SystemCreationClassName = ConvertValue<System.String>(managementObject.GetPropertyValue("SystemCreationClassName"));
			instance.SystemName = ConvertValue<System.String>(managementObject.GetPropertyValue("SystemName"));
			instance.UniqueId = ConvertValue<System.String>(managementObject.GetPropertyValue("UniqueId"));
			instance.UpgradeMethod = ConvertValue<System.UInt16?>(managementObject.GetPropertyValue("UpgradeMethod"));
			instance.Version = ConvertValue<System.String>(managementObject.GetPropertyValue("Version"));
			// Each of the 44 properties declared in Processor is set by exactly one line above. A
			// property added to Processor stays unset by this method unless a matching line is
			// added here.
			instance.VoltageCaps = ConvertValue<System.UInt32?>(managementObject.GetPropertyValue("VoltageCaps"));
		}
	}
	
}
