/*
 * Holds one snapshot of a video controller's reported settings as a plain data object that a data
 * contract serializer can write out. Every value is a nullable field behind a virtual property
 * with a bare get and set, so the class applies no checks, conversions or defaults of its own, and
 * nothing ties one property to another. Values arrive from VideoControllerCollector, whose
 * SetProperties assigns every property once per call. Every property but SystemName is a data
 * member with EmitDefaultValue set to false, so whatever is left null is dropped from serialized
 * output.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Belnotro.InfoCollector
{
    /// <summary>
    /// Marking the class as a data contract makes serialization opt-in: only members that carry
    /// DataMember are written or read, and the member names become the element names, so renaming a
    /// property changes the serialized form and breaks readers of earlier output.
    /// </summary>
    [DataContract]
    public class VideoController
    {
        /// <summary>
        /// The constructor sets nothing, so a new instance has every property null until the
        /// collector or a caller assigns it; a fresh object serializes to an empty element because
        /// each null member is skipped.
        /// </summary>
        public VideoController()
        { }

        /// <summary>
        /// The setter stores the array reference it is given, so the instance and the caller share
        /// one array and a later change to its elements shows through this property; null means no
        /// value, while an empty array is kept as an empty array.
        /// </summary>
        private ushort[] m_AcceleratorCapabilities;
        /// <summary>
        /// EmitDefaultValue false leaves a member out when it equals its type's default; for every
        /// property here that default is null, so only unset values vanish, and a missing element
        /// read back leaves the member null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public virtual ushort[] AcceleratorCapabilities
        {
            // Getters return the stored value or reference unchanged, so reading a property does
            // no work or conversion.
            get { return m_AcceleratorCapabilities; }
            set { m_AcceleratorCapabilities = value; }
        }

        private string m_AdapterCompatibility;
        [DataMember(EmitDefaultValue = false)]
        public virtual string AdapterCompatibility
        {
            get { return m_AdapterCompatibility; }
            set { m_AdapterCompatibility = value; }
        }

        private string m_AdapterDACType;
        /// <summary>
        /// The SuppressMessage attributes only silence a code analysis naming rule for the
        /// capitalized abbreviation in the property name; they change no run-time behavior and no
        /// serialized name.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DAC")]
        public virtual string AdapterDACType
        {
            get { return m_AdapterDACType; }
            set { m_AdapterDACType = value; }
        }

        /// <summary>
        /// As a nullable uint, AdapterRAM tells no reported value apart from zero: null is omitted
        /// from output, while 0 is written because the default of uint? is null, not 0; for example
        /// values of 0 and 4096 both appear in the output, an unset one does not.
        /// </summary>
        private uint? m_AdapterRAM;
        [DataMember(EmitDefaultValue = false)]
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "RAM")]
        public virtual uint? AdapterRAM
        {
            get { return m_AdapterRAM; }
            set { m_AdapterRAM = value; }
        }

        /// <summary>
        /// The ushort? properties such as Availability hold coded numbers exactly as assigned; the
        /// class maps none of them to names and checks no range, so any value from 0 to 65535 is
        /// kept.
        /// </summary>
        private ushort? m_Availability;
        [DataMember(EmitDefaultValue = false)]
        public virtual ushort? Availability
        {
            get { return m_Availability; }
            set { m_Availability = value; }
        }

        /// <summary>
        /// Each string array is kept as one reference; a null element inside it is stored as given,
        /// and the array as a whole is omitted only when the reference itself is null.
        /// </summary>
        private string[] m_CapabilityDescriptions;
        [DataMember(EmitDefaultValue = false)]
        public virtual string[] CapabilityDescriptions
        {
            get { return m_CapabilityDescriptions; }
            set { m_CapabilityDescriptions = value; }
        }

        /// <summary>
        /// String properties keep the text as assigned; an empty string is not the default of
        /// string, so it is still serialized, and only null is dropped.
        /// </summary>
        private string m_Caption;
        [DataMember(EmitDefaultValue = false)]
        public virtual string Caption
        {
            get { return m_Caption; }
            set { m_Caption = value; }
        }

        private uint? m_ColorTableEntries;
        [DataMember(EmitDefaultValue = false)]
        public virtual uint? ColorTableEntries
        {
            get { return m_ColorTableEntries; }
            set { m_ColorTableEntries = value; }
        }

        private uint? m_ConfigManagerErrorCode;
        [DataMember(EmitDefaultValue = false)]
        public virtual uint? ConfigManagerErrorCode
        {
            get { return m_ConfigManagerErrorCode; }
            set { m_ConfigManagerErrorCode = value; }
        }

        /// <summary>
        /// A nullable bool has three states; false is not the default of bool?, so a false value is
        /// still serialized and only null is left out.
        /// </summary>
        private bool? m_ConfigManagerUserConfig;
        [DataMember(EmitDefaultValue = false)]
        public virtual bool? ConfigManagerUserConfig
        {
            get { return m_ConfigManagerUserConfig; }
            set { m_ConfigManagerUserConfig = value; }
        }

        private string m_CreationClassName;
        [DataMember(EmitDefaultValue = false)]
        public virtual string CreationClassName
        {
            get { return m_CreationClassName; }
            set { m_CreationClassName = value; }
        }

        private uint? m_CurrentBitsPerPixel;
        [DataMember(EmitDefaultValue = false)]
        public virtual uint? CurrentBitsPerPixel
        {
            get { return m_CurrentBitsPerPixel; }
            set { m_CurrentBitsPerPixel = value; }
        }

        private uint? m_CurrentHorizontalResolution;
        [DataMember(EmitDefaultValue = false)]
        public virtual uint? CurrentHorizontalResolution
        {
            get { return m_CurrentHorizontalResolution; }
            set { m_CurrentHorizontalResolution = value; }
        }

        /// <summary>
        /// This is the only ulong in the class, giving room for counts above the uint limit of
        /// 4294967295; the collector converts it with a matching ulong? type argument.
        /// </summary>
        private ulong? m_CurrentNumberOfColors;
        [DataMember(EmitDefaultValue = false)]
        public virtual ulong? CurrentNumberOfColors
        {
            get { return m_CurrentNumberOfColors; }
            set { m_CurrentNumberOfColors = value; }
        }

        private uint? m_CurrentNumberOfColumns;
        [DataMember(EmitDefaultValue = false)]
        public virtual uint? CurrentNumberOfColumns
        {
            get { return m_CurrentNumberOfColumns; }
            set { m_CurrentNumberOfColumns = value; }
        }

        private uint? m_CurrentNumberOfRows;
        [DataMember(EmitDefaultValue = false)]
        public virtual uint? CurrentNumberOfRows
        {
            get { return m_CurrentNumberOfRows; }
            set { m_CurrentNumberOfRows = value; }
        }

        private uint? m_CurrentRefreshRate;
        [DataMember(EmitDefaultValue = false)]
        public virtual uint? CurrentRefreshRate
        {
            get { return m_CurrentRefreshRate; }
            set { m_CurrentRefreshRate = value; }
        }

        private ushort? m_CurrentScanMode;
        [DataMember(EmitDefaultValue = false)]
        public virtual ushort? CurrentScanMode
        {
            get { return m_CurrentScanMode; }
            set { m_CurrentScanMode = value; }
        }

        private uint? m_CurrentVerticalResolution;
        [DataMember(EmitDefaultValue = false)]
        public virtual uint? CurrentVerticalResolution
        {
            get { return m_CurrentVerticalResolution; }
            set { m_CurrentVerticalResolution = value; }
        }

        private string m_Description;
        [DataMember(EmitDefaultValue = false)]
        public virtual string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        private string m_DeviceID;
        [DataMember(EmitDefaultValue = false)]
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "ID")]
        public virtual string DeviceID
        {
            get { return m_DeviceID; }
            set { m_DeviceID = value; }
        }

        private uint? m_DeviceSpecificPens;
        [DataMember(EmitDefaultValue = false)]
        public virtual uint? DeviceSpecificPens
        {
            get { return m_DeviceSpecificPens; }
            set { m_DeviceSpecificPens = value; }
        }

        private uint? m_DitherType;
        [DataMember(EmitDefaultValue = false)]
        public virtual uint? DitherType
        {
            get { return m_DitherType; }
            set { m_DitherType = value; }
        }

        /// <summary>
        /// DriverDate is a nullable DateTime like InstallDate and TimeOfLastReset; the class stores
        /// whatever DateTime it is handed, including its Kind, and does no time zone adjustment of
        /// its own.
        /// </summary>
        private DateTime? m_DriverDate;
        [DataMember(EmitDefaultValue = false)]
        public virtual DateTime? DriverDate
        {
            get { return m_DriverDate; }
            set { m_DriverDate = value; }
        }

        private string m_DriverVersion;
        [DataMember(EmitDefaultValue = false)]
        public virtual string DriverVersion
        {
            get { return m_DriverVersion; }
            set { m_DriverVersion = value; }
        }

        private bool? m_ErrorCleared;
        [DataMember(EmitDefaultValue = false)]
        public virtual bool? ErrorCleared
        {
            get { return m_ErrorCleared; }
            set { m_ErrorCleared = value; }
        }

        private string m_ErrorDescription;
        [DataMember(EmitDefaultValue = false)]
        public virtual string ErrorDescription
        {
            get { return m_ErrorDescription; }
            set { m_ErrorDescription = value; }
        }

        private uint? m_ICMIntent;
        [DataMember(EmitDefaultValue = false)]
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "ICM")]
        public virtual uint? ICMIntent
        {
            get { return m_ICMIntent; }
            set { m_ICMIntent = value; }
        }

        private uint? m_ICMMethod;
        [DataMember(EmitDefaultValue = false)]
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "ICM")]
        public virtual uint? ICMMethod
        {
            get { return m_ICMMethod; }
            set { m_ICMMethod = value; }
        }

        private string m_InfFilename;
        [DataMember(EmitDefaultValue = false)]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "Filename")]
        public virtual string InfFilename
        {
            get { return m_InfFilename; }
            set { m_InfFilename = value; }
        }

        private string m_InfSection;
        [DataMember(EmitDefaultValue = false)]
        public virtual string InfSection
        {
            get { return m_InfSection; }
            set { m_InfSection = value; }
        }

        private DateTime? m_InstallDate;
        [DataMember(EmitDefaultValue = false)]
        public virtual DateTime? InstallDate
        {
            get { return m_InstallDate; }
            set { m_InstallDate = value; }
        }

        private string m_InstalledDisplayDrivers;
        [DataMember(EmitDefaultValue = false)]
        public virtual string InstalledDisplayDrivers
        {
            get { return m_InstalledDisplayDrivers; }
            set { m_InstalledDisplayDrivers = value; }
        }

        private uint? m_LastErrorCode;
        [DataMember(EmitDefaultValue = false)]
        public virtual uint? LastErrorCode
        {
            get { return m_LastErrorCode; }
            set { m_LastErrorCode = value; }
        }

        private uint? m_MaxMemorySupported;
        [DataMember(EmitDefaultValue = false)]
        public virtual uint? MaxMemorySupported
        {
            get { return m_MaxMemorySupported; }
            set { m_MaxMemorySupported = value; }
        }

        private uint? m_MaxNumberControlled;
        [DataMember(EmitDefaultValue = false)]
        public virtual uint? MaxNumberControlled
        {
            get { return m_MaxNumberControlled; }
            set { m_MaxNumberControlled = value; }
        }

        private uint? m_MaxRefreshRate;
        [DataMember(EmitDefaultValue = false)]
        public virtual uint? MaxRefreshRate
        {
            get { return m_MaxRefreshRate; }
            set { m_MaxRefreshRate = value; }
        }

        private uint? m_MinRefreshRate;
        [DataMember(EmitDefaultValue = false)]
        public virtual uint? MinRefreshRate
        {
            get { return m_MinRefreshRate; }
            set { m_MinRefreshRate = value; }
        }

        private bool? m_Monochrome;
        [DataMember(EmitDefaultValue = false)]
        public virtual bool? Monochrome
        {
            get { return m_Monochrome; }
            set { m_Monochrome = value; }
        }

        private string m_Name;
        [DataMember(EmitDefaultValue = false)]
        public virtual string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        private ushort? m_NumberOfColorPlanes;
        [DataMember(EmitDefaultValue = false)]
        public virtual ushort? NumberOfColorPlanes
        {
            get { return m_NumberOfColorPlanes; }
            set { m_NumberOfColorPlanes = value; }
        }

        private uint? m_NumberOfVideoPages;
        [DataMember(EmitDefaultValue = false)]
        public virtual uint? NumberOfVideoPages
        {
            get { return m_NumberOfVideoPages; }
            set { m_NumberOfVideoPages = value; }
        }

        private string m_PNPDeviceID;
        [DataMember(EmitDefaultValue = false)]
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "PNP")]
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "ID")]
        public virtual string PNPDeviceID
        {
            get { return m_PNPDeviceID; }
            set { m_PNPDeviceID = value; }
        }

        /// <summary>
        /// Like AcceleratorCapabilities, this holds the array reference as given, so the same
        /// sharing between instance and caller applies.
        /// </summary>
        private ushort[] m_PowerManagementCapabilities;
        [DataMember(EmitDefaultValue = false)]
        public virtual ushort[] PowerManagementCapabilities
        {
            get { return m_PowerManagementCapabilities; }
            set { m_PowerManagementCapabilities = value; }
        }

        private bool? m_PowerManagementSupported;
        [DataMember(EmitDefaultValue = false)]
        public virtual bool? PowerManagementSupported
        {
            get { return m_PowerManagementSupported; }
            set { m_PowerManagementSupported = value; }
        }

        private ushort? m_ProtocolSupported;
        [DataMember(EmitDefaultValue = false)]
        public virtual ushort? ProtocolSupported
        {
            get { return m_ProtocolSupported; }
            set { m_ProtocolSupported = value; }
        }

        private uint? m_ReservedSystemPaletteEntries;
        [DataMember(EmitDefaultValue = false)]
        public virtual uint? ReservedSystemPaletteEntries
        {
            get { return m_ReservedSystemPaletteEntries; }
            set { m_ReservedSystemPaletteEntries = value; }
        }

        private uint? m_SpecificationVersion;
        [DataMember(EmitDefaultValue = false)]
        public virtual uint? SpecificationVersion
        {
            get { return m_SpecificationVersion; }
            set { m_SpecificationVersion = value; }
        }

        private string m_Status;
        [DataMember(EmitDefaultValue = false)]
        public virtual string Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        private ushort? m_StatusInfo;
        [DataMember(EmitDefaultValue = false)]
        public virtual ushort? StatusInfo
        {
            get { return m_StatusInfo; }
            set { m_StatusInfo = value; }
        }

        private string m_SystemCreationClassName;
        [DataMember(EmitDefaultValue = false)]
        public virtual string SystemCreationClassName
        {
            get { return m_SystemCreationClassName; }
            set { m_SystemCreationClassName = value; }
        }

        /// <summary>
        /// SystemName, unlike every other property, has no DataMember attribute, so under the data
        /// contract it is neither written nor read by serialization; the collector still fills it,
        /// and the value is visible only on the live object.
        /// </summary>
        private string m_SystemName;
        public virtual string SystemName
        {
            get { return m_SystemName; }
            set { m_SystemName = value; }
        }

        private uint? m_SystemPaletteEntries;
        [DataMember(EmitDefaultValue = false)]
        public virtual uint? SystemPaletteEntries
        {
            get { return m_SystemPaletteEntries; }
            set { m_SystemPaletteEntries = value; }
        }

        private DateTime? m_TimeOfLastReset;
        [DataMember(EmitDefaultValue = false)]
        public virtual DateTime? TimeOfLastReset
        {
            get { return m_TimeOfLastReset; }
            set { m_TimeOfLastReset = value; }
        }

        private ushort? m_VideoArchitecture;
        [DataMember(EmitDefaultValue = false)]
        public virtual ushort? VideoArchitecture
        {
            get { return m_VideoArchitecture; }
            set { m_VideoArchitecture = value; }
        }

        private ushort? m_VideoMemoryType;
        [DataMember(EmitDefaultValue = false)]
        public virtual ushort? VideoMemoryType
        {
            get { return m_VideoMemoryType; }
            set { m_VideoMemoryType = value; }
        }

        private ushort? m_VideoMode;
        [DataMember(EmitDefaultValue = false)]
        public virtual ushort? VideoMode
        {
            get { return m_VideoMode; }
            set { m_VideoMode = value; }
        }

        private string m_VideoModeDescription;
        [DataMember(EmitDefaultValue = false)]
        public virtual string VideoModeDescription
        {
            get { return m_VideoModeDescription; }
            set { m_VideoModeDescription = value; }
        }

        /// <summary>
        /// The last properties follow the same pattern; a new property needs both a DataMember
        /// attribute to be serialized and a matching assignment in the collector to be filled.
        /// </summary>
        private string m_VideoProcessor;
        [DataMember(EmitDefaultValue = false)]
        public virtual string VideoProcessor
        {
            get { return m_VideoProcessor; }
            set { m_VideoProcessor = value; }
        }
    }
}
