#define CODE_ANALYSIS
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
namespace Belnotro.InfoCollector
{
    /// <summary>
    /// Serializable snapshot of one operating system record. Every property is nullable, so a value
    /// the management interface did not report stays null, and EmitDefaultValue=false then leaves
    /// it out of the serialized data altogether. A reader must therefore treat an absent member as
    /// unknown, not as zero or false.
    /// </summary>
    [DataContract]
    public class OperatingSystem
    {
        /// <summary>
        /// The boot device is the disk drive that is used to start up Windows, but is not necessarily the same drive as the system device
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual string BootDevice { get { return m_BootDevice; } set { m_BootDevice = value; } }
		/// <summary>
		/// Backing fields are set only through the virtual properties, so a subclass that overrides
		/// a property decides what the collector stores and what the serializer reads.
		/// </summary>
		private string m_BootDevice;

        /// <summary>
        /// Build number of the operating system
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual string BuildNumber { get { return m_BuildNumber; } set { m_BuildNumber = value; } }
		private string m_BuildNumber;

        /// <summary>
        /// Type of build used for the operating system. Examples include 'Free' and 'Checked'
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual string BuildType { get { return m_BuildType; } set { m_BuildType = value; } }
		private string m_BuildType;

        /// <summary>
        /// Short description of the object - a one-line string
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual string Caption { get { return m_Caption; } set { m_Caption = value; } }
		/// <summary>
		/// Caption is the usual human-readable name of the system in reports, so keep it serialized
		/// even if other string members are dropped.
		/// </summary>
		private string m_Caption;

        /// <summary>
        /// Windows Code Page for the operating system
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual string CodeSet { get { return m_CodeSet; } set { m_CodeSet = value; } }
		private string m_CodeSet;

        /// <summary>
        /// Country code of the operating system as specified by the vendor
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual string CountryCode { get { return m_CountryCode; } set { m_CountryCode = value; } }
		private string m_CountryCode;

        /// <summary>
        ///Name of the first concrete class in the inheritance chain used to create the instance.  When used with the other key properties of this class, this property allows all instances of this class and its subclasses to be uniquely identified.
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual string CreationClassName { get { return m_CreationClassName; } set { m_CreationClassName = value; } }
		private string m_CreationClassName;

        /// <summary>
        /// [
        ///dynamic: 
        ///propagated: Win32_ComputerSystem.CreationClassName
        ///source: CIM_System.CreationClassName
        ///]
        ///Creation Class name of the scoping computer
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual string CSCreationClassName { get { return m_CSCreationClassName; } set { m_CSCreationClassName = value; } }
		/// <summary>
		/// Kept alongside CreationClassName so that both halves of the scoping key survive
		/// serialization.
		/// </summary>
		private string m_CSCreationClassName;

        /// <summary>
        ///Latest service pack installed on the computer. A service pack is a cumulative set of all hotfixes, security updates, critical updates, and updates created since the release of the product. 
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "CSD")]
        public virtual string CSDVersion { get { return m_CSDVersion; } set { m_CSDVersion = value; } }
		/// <summary>
		/// With EmitDefaultValue=false, a null value is omitted from the output, so a system with
		/// no service pack text simply has no CSDVersion member.
		/// </summary>
		private string m_CSDVersion;

        /// <summary>
        /// Name of the scoping computer
        /// </summary>
        public virtual string CSName { get { return m_CSName; } set { m_CSName = value; } }
		/// <summary>
		/// CSName carries no DataMember attribute, so the computer name is collected into memory
		/// but never written to the serialized record. Adding the attribute would start sending the
		/// machine name with fault reports.
		/// </summary>
		private string m_CSName;

        /// <summary>
        /// Offset in minutes from Greenwich mean time. It indicates the difference between the computer's local time and Greenwich Mean Time (GMT)
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual short? CurrentTimeZone { get { return m_CurrentTimeZone; } set { m_CurrentTimeZone = value; } }
		/// <summary>
		/// Nullable so that a missing offset stays distinguishable from an offset of zero minutes.
		/// Because EmitDefaultValue=false applies to the nullable wrapper, an offset of 0 is still
		/// emitted, and only null is dropped.
		/// </summary>
		private short? m_CurrentTimeZone;

        /// <summary>
        /// 32-bit application runtime Data Execution Prevention (DEP) setting for the machine
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
        public virtual bool? DataExecutionPrevention_32BitApplications { get { return m_DataExecutionPrevention_32BitApplications; } set { m_DataExecutionPrevention_32BitApplications = value; } }
		private bool? m_DataExecutionPrevention_32BitApplications;

        /// <summary>
        /// Setting that indicates whether Data Execution Prevention (DEP) features are available on this machine
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
        public virtual bool? DataExecutionPrevention_Available { get { return m_DataExecutionPrevention_Available; } set { m_DataExecutionPrevention_Available = value; } }
		private bool? m_DataExecutionPrevention_Available;

        /// <summary>
        /// Driver runtime Data Execution Prevention (DEP) configured for the machine
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
        public virtual bool? DataExecutionPrevention_Drivers { get { return m_DataExecutionPrevention_Drivers; } set { m_DataExecutionPrevention_Drivers = value; } }
		private bool? m_DataExecutionPrevention_Drivers;

        /// <summary>
        /// Data Execution Prevention (DEP) support policy in use on the machine
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
        public virtual byte? DataExecutionPrevention_SupportPolicy { get { return m_DataExecutionPrevention_SupportPolicy; } set { m_DataExecutionPrevention_SupportPolicy = value; } }
		/// <summary>
		/// Stored as the raw policy number, not as an enum, so values the code does not know still
		/// round-trip unchanged.
		/// </summary>
		private byte? m_DataExecutionPrevention_SupportPolicy;

        /// <summary>
        /// If True, the operating system is a checked (debug) build. Checked builds include extra debugging information and are usually only used by developers
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual bool? Debug { get { return m_Debug; } set { m_Debug = value; } }
		/// <summary>
		/// A false value is still serialized here; only null is omitted, because the default of
		/// bool? is null rather than false.
		/// </summary>
		private bool? m_Debug;

        /// <summary>
        /// Description of the object
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual string Description { get { return m_Description; } set { m_Description = value; } }
		private string m_Description;

        /// <summary>
        /// If True, the operating system residing on this computer system is distributed across more than one computer system in a cluster
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual bool? Distributed { get { return m_Distributed; } set { m_Distributed = value; } }
		private bool? m_Distributed;

        /// <summary>
        /// This property is used to define the encryption level for secure transactions; example values are 40-, 56-, 128-, or 256-bit
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual uint? EncryptionLevel { get { return m_EncryptionLevel; } set { m_EncryptionLevel = value; } }
		private uint? m_EncryptionLevel;

        /// <summary>
        /// This value is used to tune the quantum length by boosting the variable to foreground applications
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual byte? ForegroundApplicationBoost { get { return m_ForegroundApplicationBoost; } set { m_ForegroundApplicationBoost = value; } }
		private byte? m_ForegroundApplicationBoost;

        /// <summary>
        /// Number, in kilobytes, of physical memory currently unused and available
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual ulong? FreePhysicalMemory { get { return m_FreePhysicalMemory; } set { m_FreePhysicalMemory = value; } }
		/// <summary>
		/// Memory figures are kilobytes as reported, not bytes. For example, 4194304 here means 4
		/// GB.
		/// </summary>
		private ulong? m_FreePhysicalMemory;

        /// <summary>
        /// Number, in kilobytes, that can be mapped into the operating system paging files without causing any other pages to be swapped out
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual ulong? FreeSpaceInPagingFiles { get { return m_FreeSpaceInPagingFiles; } set { m_FreeSpaceInPagingFiles = value; } }
		/// <summary>
		/// Like the other paging figures, this value is in kilobytes. A value of 0 can legitimately
		/// mean no paging files exist, and it is still emitted because only null is skipped.
		/// </summary>
		private ulong? m_FreeSpaceInPagingFiles;

        /// <summary>
        /// Number, in kilobytes, of virtual memory currently unused and available
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual ulong? FreeVirtualMemory { get { return m_FreeVirtualMemory; } set { m_FreeVirtualMemory = value; } }
		private ulong? m_FreeVirtualMemory;

        /// <summary>
        /// Date that the operating system was installed
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual DateTime? InstallDate { get { return m_InstallDate; } set { m_InstallDate = value; } }
		/// <summary>
		/// The timestamp is serialized as whatever DateTime the collector's conversion produced;
		/// this class applies no time zone adjustment of its own.
		/// </summary>
		private DateTime? m_InstallDate;

        /// <summary>
        /// Whether memory use is optimized for applications or for the system cache
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual uint? LargeSystemCache { get { return m_LargeSystemCache; } set { m_LargeSystemCache = value; } }
		private uint? m_LargeSystemCache;

        /// <summary>
        ///Date and time the operating system was last restarted
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "UpTime")]
        public virtual DateTime? LastBootUpTime { get { return m_LastBootUpTime; } set { m_LastBootUpTime = value; } }
		/// <summary>
		/// Boot time and LocalDateTime are taken from the same object in one call, so their
		/// difference gives uptime at the moment of collection.
		/// </summary>
		private DateTime? m_LastBootUpTime;

        /// <summary>
        ///Local date and time of the operating system
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual DateTime? LocalDateTime { get { return m_LocalDateTime; } set { m_LocalDateTime = value; } }
		private DateTime? m_LocalDateTime;

        /// <summary>
        /// Language identifier used by the operating system. A language identifier is a standard international numeric abbreviation for a country/region. Each language has a unique language identifier (LCID), a 16-bit value that consists of a primary language identifier and a secondary language identifier
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual string Locale { get { return m_Locale; } set { m_Locale = value; } }
		private string m_Locale;

        /// <summary>
        /// Name of the operating system manufacturer
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual string Manufacturer { get { return m_Manufacturer; } set { m_Manufacturer = value; } }
		private string m_Manufacturer;

        /// <summary>
        /// Maximum number of process contexts the operating system can support. If there is no fixed maximum, the value should be 0 (zero). On systems that have a fixed maximum, this property can help diagnose failures that occur when the maximum number of active processes has been reached
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual uint? MaxNumberOfProcesses { get { return m_MaxNumberOfProcesses; } set { m_MaxNumberOfProcesses = value; } }
		/// <summary>
		/// Zero means there is no fixed limit, not that no processes are allowed. Consumers must
		/// not divide by this value or compare against it without checking for zero first.
		/// </summary>
		private uint? m_MaxNumberOfProcesses;

        /// <summary>
        /// Maximum number, in kilobytes, of memory that can be allocated to a process
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual ulong? MaxProcessMemorySize { get { return m_MaxProcessMemorySize; } set { m_MaxProcessMemorySize = value; } }
		private ulong? m_MaxProcessMemorySize;

        /// <summary>
        /// [
        ///key: 
        ///]
        ///Name of the operating system instance
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual string Name { get { return m_Name; } set { m_Name = value; } }
		/// <summary>
		/// Name is the key of the operating system instance, so records from one machine should
		/// agree on it.
		/// </summary>
		private string m_Name;

        /// <summary>
        /// Number of user licenses for the operating system
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual uint? NumberOfLicensedUsers { get { return m_NumberOfLicensedUsers; } set { m_NumberOfLicensedUsers = value; } }
		private uint? m_NumberOfLicensedUsers;

        /// <summary>
        ///Number of process contexts currently loaded or running on the operating system
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual uint? NumberOfProcesses { get { return m_NumberOfProcesses; } set { m_NumberOfProcesses = value; } }
		private uint? m_NumberOfProcesses;

        /// <summary>
        /// Number of user sessions for which the operating system is storing state information currently
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual uint? NumberOfUsers { get { return m_NumberOfUsers; } set { m_NumberOfUsers = value; } }
		private uint? m_NumberOfUsers;

        /// <summary>
        ///Name of the organization to which the registered user of the operating system belongs
        /// </summary>
        public virtual string Organization { get { return m_Organization; } set { m_Organization = value; } }
		/// <summary>
		/// Organization has no DataMember attribute, so like RegisteredUser it stays out of the
		/// serialized data as personal information.
		/// </summary>
		private string m_Organization;

        /// <summary>
        /// Language version of the operating system installed. The operating system can be multilingual, but only one language can be active for the user interface. This value is an unsigned integer that is a valid decimal language identifier
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual uint? OSLanguage { get { return m_OSLanguage; } set { m_OSLanguage = value; } }
		private uint? m_OSLanguage;

        /// <summary>
        /// Installed and licensed system product additions to the operating system
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual uint? OSProductSuite { get { return m_OSProductSuite; } set { m_OSProductSuite = value; } }
		private uint? m_OSProductSuite;

        /// <summary>
        /// Operating system type. To get a description when the type is Other, see OtherTypeDescription
        /// * 0 = Unknown
        ///* 1 = Other
        ///* 2 = MACOS
        ///* 3 = ATTUNIX
        ///* 4 = DGUX
        ///* 5 = DECNT
        ///* 6 = Digital Unix
        ///* 7 = OpenVMS
        ///* 8 = HPUX
        ///* 9 = AIX
        ///* 10 = MVS
        ///* 11 = OS400
        ///* 12 = OS/2
        ///* 13 = JavaVM
        ///* 14 = MSDOS
        ///* 15 = WIN3x
        ///* 16 = WIN95
        ///* 17 = WIN98
        ///* 18 = WINNT
        ///* 19 = WinCE
        ///* 37 = z/OS
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual ushort? OSType { get { return m_OSType; } set { m_OSType = value; } }
		/// <summary>
		/// Holds the numeric code only. The list above covers the values documented here, and any
		/// other number is kept as received.
		/// </summary>
		private ushort? m_OSType;

        /// <summary>
        /// If OSType is 1, then OtherTypeDescription contains a string describing the operating system.
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual string OtherTypeDescription { get { return m_OtherTypeDescription; } set { m_OtherTypeDescription = value; } }
		/// <summary>
		/// This field is meaningful only when OSType is 1; otherwise it is normally null and
		/// therefore omitted.
		/// </summary>
		private string m_OtherTypeDescription;

        /// <summary>
        /// If the operating system product is under PKEY system control, PlusProductID identifies this product. For example, if the operating system has the Windows 9.x family, PlusProductID is the System PKEY value. If the operating system has Windows NT or later, PlusProductID is the third 5-digit group in the 20-digit product identifier
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "ID")]
        public virtual string PlusProductID { get { return m_PlusProductID; } set { m_PlusProductID = value; } }
		/// <summary>
		/// This is a fragment of the product identifier, so it is serialized while the full
		/// SerialNumber is not.
		/// </summary>
		private string m_PlusProductID;

        /// <summary>
        /// If the operating system product and version are PKEY system controlled under the Windows 9.x family, PlusVersionNumber is the System PKEY value for the version
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual string PlusVersionNumber { get { return m_PlusVersionNumber; } set { m_PlusVersionNumber = value; } }
		private string m_PlusVersionNumber;

        /// <summary>
        /// If True, this is the primary operating system
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual bool? Primary { get { return m_Primary; } set { m_Primary = value; } }
		private bool? m_Primary;

        /// <summary>
        /// Product type of the operating system
        /// Values {"Unknown", "Work Station", "Domain Controller", "Server"}
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual uint? ProductType { get { return m_ProductType; } set { m_ProductType = value; } }
		/// <summary>
		/// Raw numeric value; the names in the summary give the order of the documented values.
		/// </summary>
		private uint? m_ProductType;

        /// <summary>
        ///The number of clock ticks before a processor switch occurs
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual byte? QuantumLength { get { return m_QuantumLength; } set { m_QuantumLength = value; } }
		private byte? m_QuantumLength;

        /// <summary>
        /// Type of processor quantum, either fixed or variable
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual byte? QuantumType { get { return m_QuantumType; } set { m_QuantumType = value; } }
		private byte? m_QuantumType;

        /// <summary>
        /// Name of the primary user of the operating system
        /// </summary>
        public virtual string RegisteredUser { get { return m_RegisteredUser; } set { m_RegisteredUser = value; } }
		/// <summary>
		/// RegisteredUser has no DataMember attribute, so it never leaves the process through the
		/// data contract. Keep it that way: it names a person.
		/// </summary>
		private string m_RegisteredUser;

        /// <summary>
        /// Operating system product serial identification number
        /// </summary>
        public virtual string SerialNumber { get { return m_SerialNumber; } set { m_SerialNumber = value; } }
		/// <summary>
		/// SerialNumber also has no DataMember attribute. It is collected into memory but excluded
		/// from the serialized record.
		/// </summary>
		private string m_SerialNumber;

        /// <summary>
        /// Major version number of the service pack installed, if any. If no service pack has been installed, the value is 0 (zero). A service pack is a cumulative set of all hotfixes, critical updates, and security updates in addition to additional fixes
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual ushort? ServicePackMajorVersion { get { return m_ServicePackMajorVersion; } set { m_ServicePackMajorVersion = value; } }
		private ushort? m_ServicePackMajorVersion;

        /// <summary>
        /// Minor version number of the service pack installed, if any. If no service pack has been installed, the value is 0 (zero)
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual ushort? ServicePackMinorVersion { get { return m_ServicePackMinorVersion; } set { m_ServicePackMinorVersion = value; } }
		/// <summary>
		/// Read together with ServicePackMajorVersion. For example, major 2 and minor 0 means
		/// service pack 2, while 0 and 0 means no service pack.
		/// </summary>
		private ushort? m_ServicePackMinorVersion;

        /// <summary>
        /// Total number, in kilobytes, that can be stored in the operating system paging files. 0 (zero) indicates that there are no paging files. Be aware that this number does not represent the actual size of the paging file on disk
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual ulong? SizeStoredInPagingFiles { get { return m_SizeStoredInPagingFiles; } set { m_SizeStoredInPagingFiles = value; } }
		private ulong? m_SizeStoredInPagingFiles;

        /// <summary>
        /// Current status of the object. Various operational and non-operational statuses can be defined. Operational statuses are 'OK', 'Degraded', and 'Pred Fail'. 'Pred Fail' indicates that an element may be functioning properly but predicting a failure in the near future. An example is a SCSI device that is reporting correctable errors. A non-operational status can also be specified. These are 'Error', 'Starting', 'Stopping', and 'Service'. The latter, 'Service', could apply during mirror-resilvering of a disk, reload of a user permissions list, or other administrative work. Not all such work is on-line, yet the managed element is neither 'OK' nor in one of the other states
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual string Status { get { return m_Status; } set { m_Status = value; } }
		private string m_Status;

        /// <summary>
        /// Product suites installed on the system
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual uint? SuiteMask { get { return m_SuiteMask; } set { m_SuiteMask = value; } }
		private uint? m_SuiteMask;

        /// <summary>
        /// System device is the logical disk drive on which the operating system components are stored
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual string SystemDevice { get { return m_SystemDevice; } set { m_SystemDevice = value; } }
		private string m_SystemDevice;

        /// <summary>
        /// System directory contains Windows system files
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual string SystemDirectory { get { return m_SystemDirectory; } set { m_SystemDirectory = value; } }
		private string m_SystemDirectory;

        /// <summary>
        /// System drive is the volume that contains the operating system and its associated files
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual string SystemDrive { get { return m_SystemDrive; } set { m_SystemDrive = value; } }
		private string m_SystemDrive;

        /// <summary>
        /// Total swap space in kilobytes. This value may be NULL (unspecified). Be aware that this value does not necessarily represent the true size of the swap file on disk
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual ulong? TotalSwapSpaceSize { get { return m_TotalSwapSpaceSize; } set { m_TotalSwapSpaceSize = value; } }
		/// <summary>
		/// Null is a normal value here, and it leads to the member being omitted rather than
		/// written as zero.
		/// </summary>
		private ulong? m_TotalSwapSpaceSize;

        /// <summary>
        /// Total number, in kilobytes, of virtual memory
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual ulong? TotalVirtualMemorySize { get { return m_TotalVirtualMemorySize; } set { m_TotalVirtualMemorySize = value; } }
		private ulong? m_TotalVirtualMemorySize;

        /// <summary>
        /// Total amount of physical memory available to the operating system. This value does not necessarily indicate the true amount of physical memory, but what is reported to the operating system as available to it
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual ulong? TotalVisibleMemorySize { get { return m_TotalVisibleMemorySize; } set { m_TotalVisibleMemorySize = value; } }
		/// <summary>
		/// This is the visible physical memory in kilobytes; it is not necessarily the installed
		/// amount. Compare it with FreePhysicalMemory, which uses the same unit.
		/// </summary>
		private ulong? m_TotalVisibleMemorySize;

        /// <summary>
        ///Version number of the operating system
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual string Version { get { return m_Version; } set { m_Version = value; } }
		private string m_Version;

        /// <summary>
        /// Windows directory of the operating system. This directory contains operating system-specific files
        /// </summary>
        [DataMember(EmitDefaultValue=false)]
        public virtual string WindowsDirectory { get { return m_WindowsDirectory; } set { m_WindowsDirectory = value; } }
		private string m_WindowsDirectory;
    }
}
