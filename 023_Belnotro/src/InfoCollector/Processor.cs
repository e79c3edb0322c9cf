/*
 * Holds the values of one processor as read from WMI, as a plain data object for DataContract
 * serialization. Each of the 44 properties is a virtual get/set pair over a private m_-prefixed
 * backing field, with no validation, conversion or change notification, so any value, including
 * null, is stored exactly as given. Value-type properties are nullable, so null marks a value that
 * was never set and stays distinct from zero. All but SystemName carry DataMember with
 * EmitDefaultValue set to false, which makes the serializer drop a member whose value is null.
 */
using System;
using System.Runtime.Serialization;

namespace Belnotro.InfoCollector
{
	/// <summary>Generated class from WMI Win32_Processor Class</summary>
	[DataContract]
	public class Processor
	{
		
		/// <summary>
		/// The backing field starts as null and stays null until AddressWidth is assigned, for
		/// instance by ProcessorCollector.SetProperties.
		/// </summary>
		private System.Nullable<System.UInt16> m_AddressWidth;
			
		/// <summary>
		/// EmitDefaultValue = false omits the member when it holds the default of its type. For a
		/// Nullable&lt;UInt16&gt; that default is null, so a stored 0 is still written and only an
		/// unset value is left out. The same holds for every nullable member below.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.UInt16> AddressWidth
		{
			get
			{
				// Getters and setters throughout are plain field reads and writes. Reading a
				// property never queries WMI; it returns only what was last assigned.
				return m_AddressWidth;
			}
			set
			{
				m_AddressWidth = value;
			}
		}
		
		
		private System.Nullable<System.UInt16> m_Architecture;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.UInt16> Architecture
		{
			get
			{
				return m_Architecture;
			}
			set
			{
				m_Architecture = value;
			}
		}
		
		
		private System.Nullable<System.UInt16> m_Availability;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.UInt16> Availability
		{
			get
			{
				return m_Availability;
			}
			set
			{
				m_Availability = value;
			}
		}
		
		
		/// <summary>
		/// For reference-typed members such as this string, the default is null. Under
		/// EmitDefaultValue = false a null string is therefore omitted, while an empty string is
		/// still written.
		/// </summary>
		private System.String m_Caption;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Caption
		{
			get
			{
				return m_Caption;
			}
			set
			{
				m_Caption = value;
			}
		}
		
		
		private System.Nullable<System.UInt32> m_ConfigManagerErrorCode;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.UInt32> ConfigManagerErrorCode
		{
			get
			{
				return m_ConfigManagerErrorCode;
			}
			set
			{
				m_ConfigManagerErrorCode = value;
			}
		}
		
		
		/// <summary>
		/// For Nullable&lt;Boolean&gt; members, false is still serialized and only null is left
		/// out. Readers of the output can thus see three states: true, false or absent.
		/// </summary>
		private System.Nullable<System.Boolean> m_ConfigManagerUserConfig;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Boolean> ConfigManagerUserConfig
		{
			get
			{
				return m_ConfigManagerUserConfig;
			}
			set
			{
				m_ConfigManagerUserConfig = value;
			}
		}
		
		
		private System.Nullable<System.UInt16> m_CpuStatus;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.UInt16> CpuStatus
		{
			get
			{
				return m_CpuStatus;
			}
			set
			{
				m_CpuStatus = value;
			}
		}
		
		
		private System.String m_CreationClassName;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String CreationClassName
		{
			get
			{
				return m_CreationClassName;
			}
			set
			{
				m_CreationClassName = value;
			}
		}
		
		
		private System.Nullable<System.UInt32> m_CurrentClockSpeed;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.UInt32> CurrentClockSpeed
		{
			get
			{
				return m_CurrentClockSpeed;
			}
			set
			{
				m_CurrentClockSpeed = value;
			}
		}
		
		
		private System.Nullable<System.UInt16> m_CurrentVoltage;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.UInt16> CurrentVoltage
		{
			get
			{
				return m_CurrentVoltage;
			}
			set
			{
				m_CurrentVoltage = value;
			}
		}
		
		
		private System.Nullable<System.UInt16> m_DataWidth;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.UInt16> DataWidth
		{
			get
			{
				return m_DataWidth;
			}
			set
			{
				m_DataWidth = value;
			}
		}
		
		
		private System.String m_Description;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Description
		{
			get
			{
				return m_Description;
			}
			set
			{
				m_Description = value;
			}
		}
		
		
		private System.String m_DeviceID;
			
        /// <summary>
        /// The SuppressMessage attribute only silences the code-analysis casing rule for the ID
        /// part of the name. It has no effect at run time or on serialization, and the serialized
        /// member name remains DeviceID.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "ID")]
		public virtual System.String DeviceID
		{
			get
			{
				return m_DeviceID;
			}
			set
			{
				m_DeviceID = value;
			}
		}
		
		
		private System.Nullable<System.Boolean> m_ErrorCleared;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Boolean> ErrorCleared
		{
			get
			{
				return m_ErrorCleared;
			}
			set
			{
				m_ErrorCleared = value;
			}
		}
		
		
		private System.String m_ErrorDescription;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String ErrorDescription
		{
			get
			{
				return m_ErrorDescription;
			}
			set
			{
				m_ErrorDescription = value;
			}
		}
		
		
		private System.Nullable<System.UInt32> m_ExtClock;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.UInt32> ExtClock
		{
			get
			{
				return m_ExtClock;
			}
			set
			{
				m_ExtClock = value;
			}
		}
		
		
		private System.Nullable<System.UInt16> m_Family;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.UInt16> Family
		{
			get
			{
				return m_Family;
			}
			set
			{
				m_Family = value;
			}
		}
		
		
		/// <summary>
		/// No time-zone adjustment happens in this property; the DateTime is stored and returned
		/// unchanged, and null leaves the member out of serialized output.
		/// </summary>
		private System.Nullable<System.DateTime> m_InstallDate;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.DateTime> InstallDate
		{
			get
			{
				return m_InstallDate;
			}
			set
			{
				m_InstallDate = value;
			}
		}
		
		
		private System.Nullable<System.UInt32> m_L2CacheSize;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.UInt32> L2CacheSize
		{
			get
			{
				return m_L2CacheSize;
			}
			set
			{
				m_L2CacheSize = value;
			}
		}
		
		
		private System.Nullable<System.UInt32> m_L2CacheSpeed;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.UInt32> L2CacheSpeed
		{
			get
			{
				return m_L2CacheSpeed;
			}
			set
			{
				m_L2CacheSpeed = value;
			}
		}
		
		
		private System.Nullable<System.UInt32> m_LastErrorCode;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.UInt32> LastErrorCode
		{
			get
			{
				return m_LastErrorCode;
			}
			set
			{
				m_LastErrorCode = value;
			}
		}
		
		
		private System.Nullable<System.UInt16> m_Level;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.UInt16> Level
		{
			get
			{
				return m_Level;
			}
			set
			{
				m_Level = value;
			}
		}
		
		
		private System.Nullable<System.UInt16> m_LoadPercentage;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.UInt16> LoadPercentage
		{
			get
			{
				return m_LoadPercentage;
			}
			set
			{
				m_LoadPercentage = value;
			}
		}
		
		
		private System.String m_Manufacturer;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Manufacturer
		{
			get
			{
				return m_Manufacturer;
			}
			set
			{
				m_Manufacturer = value;
			}
		}
		
		
		private System.Nullable<System.UInt32> m_MaxClockSpeed;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.UInt32> MaxClockSpeed
		{
			get
			{
				return m_MaxClockSpeed;
			}
			set
			{
				m_MaxClockSpeed = value;
			}
		}
		
		
		private System.String m_Name;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}
		
		
		private System.String m_OtherFamilyDescription;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String OtherFamilyDescription
		{
			get
			{
				return m_OtherFamilyDescription;
			}
			set
			{
				m_OtherFamilyDescription = value;
			}
		}
		
		
		private System.String m_PNPDeviceID;
			
        /// <summary>
        /// There is one suppression per flagged name part, PNP and ID. Neither changes the member
        /// name used in serialized output.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "PNP")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "ID")]
		public virtual System.String PNPDeviceID
		{
			get
			{
				return m_PNPDeviceID;
			}
			set
			{
				m_PNPDeviceID = value;
			}
		}
		
		
		/// <summary>
		/// The array is held by reference: the setter stores the caller's array and the getter
		/// hands back that same array. Changing its elements from outside therefore changes this
		/// object's data.
		/// </summary>
		private System.UInt16[] m_PowerManagementCapabilities;
			
		/// <summary>
		/// A null array is omitted from output. An empty array is not null, so it is still written
		/// as an empty collection.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.UInt16[] PowerManagementCapabilities
		{
			get
			{
				return m_PowerManagementCapabilities;
			}
			set
			{
				m_PowerManagementCapabilities = value;
			}
		}
		
		
		private System.Nullable<System.Boolean> m_PowerManagementSupported;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.Boolean> PowerManagementSupported
		{
			get
			{
				return m_PowerManagementSupported;
			}
			set
			{
				m_PowerManagementSupported = value;
			}
		}
		
		
		private System.String m_ProcessorId;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String ProcessorId
		{
			get
			{
				return m_ProcessorId;
			}
			set
			{
				m_ProcessorId = value;
			}
		}
		
		
		private System.Nullable<System.UInt16> m_ProcessorType;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.UInt16> ProcessorType
		{
			get
			{
				return m_ProcessorType;
			}
			set
			{
				m_ProcessorType = value;
			}
		}
		
		
		private System.Nullable<System.UInt16> m_Revision;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.UInt16> Revision
		{
			get
			{
				return m_Revision;
			}
			set
			{
				m_Revision = value;
			}
		}
		
		
		private System.String m_Role;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Role
		{
			get
			{
				return m_Role;
			}
			set
			{
				m_Role = value;
			}
		}
		
		
		private System.String m_SocketDesignation;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String SocketDesignation
		{
			get
			{
				return m_SocketDesignation;
			}
			set
			{
				m_SocketDesignation = value;
			}
		}
		
		
		private System.String m_Status;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Status
		{
			get
			{
				return m_Status;
			}
			set
			{
				m_Status = value;
			}
		}
		
		
		private System.Nullable<System.UInt16> m_StatusInfo;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.UInt16> StatusInfo
		{
			get
			{
				return m_StatusInfo;
			}
			set
			{
				m_StatusInfo = value;
			}
		}
		
		
		/// <summary>
		/// Stepping is typed as string, while Revision above is UInt16?. ProcessorCollector
		/// requests it with a String type argument, so changing its type here requires changing
		/// that collector line too.
		/// </summary>
		private System.String m_Stepping;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Stepping
		{
			get
			{
				return m_Stepping;
			}
			set
			{
				m_Stepping = value;
			}
		}
		
		
		private System.String m_SystemCreationClassName;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String SystemCreationClassName
		{
			get
			{
				return m_SystemCreationClassName;
			}
			set
			{
				m_SystemCreationClassName = value;
			}
		}
		
		
		private System.String m_SystemName;
			
		/// <summary>
		/// SystemName has no DataMember attribute. Because the class is marked DataContract,
		/// DataContractSerializer writes only members that carry DataMember. This value is
		/// therefore set by the collector and kept in memory, but it does not appear in serialized
		/// output.
		/// </summary>
		public virtual System.String SystemName
		{
			get
			{
				return m_SystemName;
			}
			set
			{
				m_SystemName = value;
			}
		}
		
		
		private System.String m_UniqueId;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String UniqueId
		{
			get
			{
				return m_UniqueId;
			}
			set
			{
				m_UniqueId = value;
			}
		}
		
		
		private System.Nullable<System.UInt16> m_UpgradeMethod;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.UInt16> UpgradeMethod
		{
			get
			{
				return m_UpgradeMethod;
			}
			set
			{
				m_UpgradeMethod = value;
			}
		}
		
		
		private System.String m_Version;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Version
		{
			get
			{
				return m_Version;
			}
			set
			{
				m_Version = value;
			}
		}
		
		
		/// <summary>
		/// The UInt32? type here matches the UInt32? type argument used for VoltageCaps in
		/// ProcessorCollector, so the two must change together.
		/// </summary>
		private System.Nullable<System.UInt32> m_VoltageCaps;
			
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Nullable<System.UInt32> VoltageCaps
		{
			get
			{
				return m_VoltageCaps;
			}
			set
			{
				m_VoltageCaps = value;
			}
		}
		
	}
	
}
