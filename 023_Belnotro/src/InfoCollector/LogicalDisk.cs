/*
 * Holds one logical disk's properties as read from WMI by LogicalDiskCollector, ready for data
 * contract serialization inside SystemInformation. Value properties are nullable, so a value WMI
 * did not supply stays null instead of turning into zero or false. Every member is a plain virtual
 * get/set over a private field with no checks. Members carrying DataMember with EmitDefaultValue
 * set to false are left out of the output when null. SystemName and VolumeSerialNumber carry no
 * DataMember and so never reach serialized output.
 */
using System;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Management;

namespace Belnotro.InfoCollector {
  /// <summary>
  /// DataContract is opt-in: only members marked DataMember are written by DataContractSerializer.
  /// </summary>
  [DataContract]
  public class LogicalDisk {
    /// <summary>
    /// One backing field per property; the nullable types keep "no value" distinct from a real zero
    /// or false.
    /// </summary>
    private ushort? m_Access;
    private ushort? m_Availability;
    private ulong? m_BlockSize;
    private string m_Caption;
    private bool? m_Compressed;
    private uint? m_ConfigManagerErrorCode;
    private bool? m_ConfigManagerUserConfig;
    private string m_CreationClassName;
    private string m_Description;
    private string m_DeviceID;
    private uint? m_DriveType;
    private bool? m_ErrorCleared;
    private string m_ErrorDescription;
    private string m_ErrorMethodology;
    private string m_FileSystem;
    private ulong? m_FreeSpace;
    private DateTime? m_InstallDate;
    private uint? m_LastErrorCode;
    private uint? m_MaximumComponentLength;
    private uint? m_MediaType;
    private string m_Name;
    private ulong? m_NumberOfBlocks;
    private string m_PNPDeviceID;
    /// <summary>
    /// Array field; whatever array is assigned is kept as the same reference.
    /// </summary>
    private ushort[] m_PowerManagementCapabilities;
    private bool? m_PowerManagementSupported;
    private string m_ProviderName;
    private string m_Purpose;
    private bool? m_QuotasDisabled;
    private bool? m_QuotasIncomplete;
    private bool? m_QuotasRebuilding;
    private ulong? m_Size;
    private string m_Status;
    private ushort? m_StatusInfo;
    private bool? m_SupportsDiskQuotas;
    private bool? m_SupportsFileBasedCompression;
    private string m_SystemCreationClassName;
    private string m_SystemName;
    private bool? m_VolumeDirty;
    private string m_VolumeName;
    private string m_VolumeSerialNumber;
    /// <summary>
    /// For a nullable member the default is null, so EmitDefaultValue false drops only null; an
    /// Access of 0 is still written.
    /// </summary>
    [DataMember(EmitDefaultValue = false)]
    public virtual ushort? Access {
      get { return m_Access; }
      set { m_Access = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual ushort? Availability {
      get { return m_Availability; }
      set { m_Availability = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual ulong? BlockSize {
      get { return m_BlockSize; }
      set { m_BlockSize = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual string Caption {
      get { return m_Caption; }
      set { m_Caption = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual bool? Compressed {
      get { return m_Compressed; }
      set { m_Compressed = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual uint? ConfigManagerErrorCode {
      get { return m_ConfigManagerErrorCode; }
      set { m_ConfigManagerErrorCode = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual bool? ConfigManagerUserConfig {
      get { return m_ConfigManagerUserConfig; }
      set { m_ConfigManagerUserConfig = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual string CreationClassName {
      get { return m_CreationClassName; }
      set { m_CreationClassName = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual string Description {
      get { return m_Description; }
      set { m_Description = value; }
    }
    /// <summary>
    /// The SuppressMessage attributes silence a naming analysis rule about the "ID" casing; they
    /// have no run-time effect.
    /// </summary>
    [DataMember(EmitDefaultValue = false)]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "ID")]
    public virtual string DeviceID {
      get { return m_DeviceID; }
      set { m_DeviceID = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual uint? DriveType {
      get { return m_DriveType; }
      set { m_DriveType = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual bool? ErrorCleared {
      get { return m_ErrorCleared; }
      set { m_ErrorCleared = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual string ErrorDescription {
      get { return m_ErrorDescription; }
      set { m_ErrorDescription = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual string ErrorMethodology {
      get { return m_ErrorMethodology; }
      set { m_ErrorMethodology = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual string FileSystem {
      get { return m_FileSystem; }
      set { m_FileSystem = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual ulong? FreeSpace {
      get { return m_FreeSpace; }
      set { m_FreeSpace = value; }
    }
    /// <summary>
    /// Nullable DateTime, so a missing install date is null rather than DateTime.MinValue.
    /// </summary>
    [DataMember(EmitDefaultValue = false)]
    public virtual DateTime? InstallDate {
      get { return m_InstallDate; }
      set { m_InstallDate = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual uint? LastErrorCode {
      get { return m_LastErrorCode; }
      set { m_LastErrorCode = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual uint? MaximumComponentLength {
      get { return m_MaximumComponentLength; }
      set { m_MaximumComponentLength = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual uint? MediaType {
      get { return m_MediaType; }
      set { m_MediaType = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual string Name {
      get { return m_Name; }
      set { m_Name = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual ulong? NumberOfBlocks {
      get { return m_NumberOfBlocks; }
      set { m_NumberOfBlocks = value; }
    }
    /// <summary>
    /// Two suppressions, one per flagged token, because the analysis rule reports "ID" and "PNP"
    /// separately.
    /// </summary>
    [DataMember(EmitDefaultValue = false)]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "ID")]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "PNP")]
    public virtual string PNPDeviceID {
      get { return m_PNPDeviceID; }
      set { m_PNPDeviceID = value; }
    }
    /// <summary>
    /// Getter and setter hand out the stored array itself, so a caller changing its elements
    /// changes this object's value too.
    /// </summary>
    [DataMember(EmitDefaultValue = false)]
    public virtual ushort[] PowerManagementCapabilities {
      get { return m_PowerManagementCapabilities; }
      set { m_PowerManagementCapabilities = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual bool? PowerManagementSupported {
      get { return m_PowerManagementSupported; }
      set { m_PowerManagementSupported = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual string ProviderName {
      get { return m_ProviderName; }
      set { m_ProviderName = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual string Purpose {
      get { return m_Purpose; }
      set { m_Purpose = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual bool? QuotasDisabled {
      get { return m_QuotasDisabled; }
      set { m_QuotasDisabled = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual bool? QuotasIncomplete {
      get { return m_QuotasIncomplete; }
      set { m_QuotasIncomplete = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual bool? QuotasRebuilding {
      get { return m_QuotasRebuilding; }
      set { m_QuotasRebuilding = value; }
    }
    /// <summary>
    /// Size and FreeSpace are independent nullables; code combining them has to handle either being
    /// null.
    /// </summary>
    [DataMember(EmitDefaultValue = false)]
    public virtual ulong? Size {
      get { return m_Size; }
      set { m_Size = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual string Status {
      get { return m_Status; }
      set { m_Status = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual ushort? StatusInfo {
      get { return m_StatusInfo; }
      set { m_StatusInfo = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual bool? SupportsDiskQuotas {
      get { return m_SupportsDiskQuotas; }
      set { m_SupportsDiskQuotas = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual bool? SupportsFileBasedCompression {
      get { return m_SupportsFileBasedCompression; }
      set { m_SupportsFileBasedCompression = value; }
    }
    /// <summary>
    /// Last member that is serialized before SystemName; only the three members after it differ in
    /// having or lacking DataMember.
    /// </summary>
    [DataMember(EmitDefaultValue = false)]
    public virtual string SystemCreationClassName {
      get { return m_SystemCreationClassName; }
      set { m_SystemCreationClassName = value; }
    }
    /// <summary>
    /// No DataMember, so this value is set by the collector but absent from the XML that
    /// SystemInformation.ToXElement produces.
    /// </summary>
    public virtual string SystemName {
      get { return m_SystemName; }
      set { m_SystemName = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual bool? VolumeDirty {
      get { return m_VolumeDirty; }
      set { m_VolumeDirty = value; }
    }
    [DataMember(EmitDefaultValue = false)]
    public virtual string VolumeName {
      get { return m_VolumeName; }
      set { m_VolumeName = value; }
    }
    /// <summary>
    /// Also without DataMember, so it is kept in memory only and not serialized.
    /// </summary>
    public virtual string VolumeSerialNumber {
      get { return m_VolumeSerialNumber; }
      set { m_VolumeSerialNumber = value; }
    }
  }
}
