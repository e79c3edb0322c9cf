/*
 * Describes one installed memory module as reported by WMI and fills such records from the local
 * machine. PhysicalMemoryCollector supplies the per-object mapping to WMICollector, whose Collect
 * queries the Win32_PhysicalMemory class and creates one PhysicalMemory per returned object. Every
 * property is a string or a nullable value over a plain backing field. A value WMI leaves unset
 * therefore stays null and is omitted when the record is serialized through its data contract.
 */
using System;
using System.Management;
using System.Runtime.Serialization;

namespace Belnotro.InfoCollector
{
    /// <summary>
    /// As a data contract only members marked DataMember are serialized; the implicit public
    /// parameterless constructor meets the new() constraint WMICollector places on T.
    /// </summary>
    [DataContract]
    public class PhysicalMemory
    {
        /// <summary>
        /// Each backing field starts null and is set only through its property; nothing here checks
        /// or normalises the values WMI supplies.
        /// </summary>
        private string m_BankLabel;
        /// <summary>
        /// EmitDefaultValue = false drops the member from serialized output while it is null, and
        /// every property below uses the same setting.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public virtual string BankLabel
        {
            get { return m_BankLabel; }
            set { m_BankLabel = value; }
        }

        /// <summary>
        /// Capacity must keep the exact boxed type its WMI value arrives with, because ConvertValue
        /// unboxes rather than converts; switching it to another integer width would make
        /// SetProperties throw InvalidCastException.
        /// </summary>
        private Nullable<ulong> m_Capacity;
        [DataMember(EmitDefaultValue = false)]
        public virtual Nullable<ulong> Capacity
        {
            get { return m_Capacity; }
            set { m_Capacity = value; }
        }

        private string m_Caption;
        [DataMember(EmitDefaultValue = false)]
        public virtual string Caption
        {
            get { return m_Caption; }
            set { m_Caption = value; }
        }

        private string m_CreationClassName;
        [DataMember(EmitDefaultValue = false)]
        public virtual string CreationClassName
        {
            get { return m_CreationClassName; }
            set { m_CreationClassName = value; }
        }

        /// <summary>
        /// The ushort?, uint? and bool? properties follow the same rule: each matches the boxed
        /// type of its WMI value, and the nullable form only adds room for a missing value.
        /// </summary>
        private Nullable<ushort> m_DataWidth;
        [DataMember(EmitDefaultValue = false)]
        public virtual Nullable<ushort> DataWidth
        {
            get { return m_DataWidth; }
            set { m_DataWidth = value; }
        }

        private string m_Description;
        [DataMember(EmitDefaultValue = false)]
        public virtual string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        private string m_DeviceLocator;
        [DataMember(EmitDefaultValue = false)]
        public virtual string DeviceLocator
        {
            get { return m_DeviceLocator; }
            set { m_DeviceLocator = value; }
        }

        /// <summary>
        /// FormFactor, like MemoryType and TypeDetail, stores the raw code exactly as WMI gives it;
        /// no mapping to names happens here.
        /// </summary>
        private Nullable<ushort> m_FormFactor;
        [DataMember(EmitDefaultValue = false)]
        public virtual Nullable<ushort> FormFactor
        {
            get { return m_FormFactor; }
            set { m_FormFactor = value; }
        }

        private Nullable<bool> m_HotSwappable;
        [DataMember(EmitDefaultValue = false)]
        public virtual Nullable<bool> HotSwappable
        {
            get { return m_HotSwappable; }
            set { m_HotSwappable = value; }
        }

        /// <summary>
        /// InstallDate is the only property whose value goes through text parsing. WMI supplies a
        /// DMTF string, and ConvertValue turns it into a local DateTime or leaves it null when WMI
        /// has none.
        /// </summary>
        private Nullable<DateTime> m_InstallDate;
        [DataMember(EmitDefaultValue = false)]
        public virtual Nullable<DateTime> InstallDate
        {
            get { return m_InstallDate; }
            set { m_InstallDate = value; }
        }

        private Nullable<ushort> m_InterleaveDataDepth;
        [DataMember(EmitDefaultValue = false)]
        public virtual Nullable<ushort> InterleaveDataDepth
        {
            get { return m_InterleaveDataDepth; }
            set { m_InterleaveDataDepth = value; }
        }

        private Nullable<uint> m_InterleavePosition;
        [DataMember(EmitDefaultValue = false)]
        public virtual Nullable<uint> InterleavePosition
        {
            get { return m_InterleavePosition; }
            set { m_InterleavePosition = value; }
        }

        private string m_Manufacturer;
        [DataMember(EmitDefaultValue = false)]
        public virtual string Manufacturer
        {
            get { return m_Manufacturer; }
            set { m_Manufacturer = value; }
        }

        private Nullable<ushort> m_MemoryType;
        [DataMember(EmitDefaultValue = false)]
        public virtual Nullable<ushort> MemoryType
        {
            get { return m_MemoryType; }
            set { m_MemoryType = value; }
        }

        private string m_Model;
        [DataMember(EmitDefaultValue = false)]
        public virtual string Model
        {
            get { return m_Model; }
            set { m_Model = value; }
        }

        private string m_Name;
        [DataMember(EmitDefaultValue = false)]
        public virtual string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        private string m_OtherIdentifyingInfo;
        [DataMember(EmitDefaultValue = false)]
        public virtual string OtherIdentifyingInfo
        {
            get { return m_OtherIdentifyingInfo; }
            set { m_OtherIdentifyingInfo = value; }
        }

        private string m_PartNumber;
        [DataMember(EmitDefaultValue = false)]
        public virtual string PartNumber
        {
            get { return m_PartNumber; }
            set { m_PartNumber = value; }
        }

        private Nullable<uint> m_PositionInRow;
        [DataMember(EmitDefaultValue = false)]
        public virtual Nullable<uint> PositionInRow
        {
            get { return m_PositionInRow; }
            set { m_PositionInRow = value; }
        }

        private Nullable<bool> m_PoweredOn;
        [DataMember(EmitDefaultValue = false)]
        public virtual Nullable<bool> PoweredOn
        {
            get { return m_PoweredOn; }
            set { m_PoweredOn = value; }
        }

        private Nullable<bool> m_Removable;
        [DataMember(EmitDefaultValue = false)]
        public virtual Nullable<bool> Removable
        {
            get { return m_Removable; }
            set { m_Removable = value; }
        }

        private Nullable<bool> m_Replaceable;
        [DataMember(EmitDefaultValue = false)]
        public virtual Nullable<bool> Replaceable
        {
            get { return m_Replaceable; }
            set { m_Replaceable = value; }
        }

        private string m_SerialNumber;
        [DataMember(EmitDefaultValue = false)]
        public virtual string SerialNumber
        {
            get { return m_SerialNumber; }
            set { m_SerialNumber = value; }
        }

        /// <summary>
        /// The suppression only silences a naming rule for the all-capitals name; the data member
        /// is serialized under the property name, so renaming it changes the serialized output.
        /// </summary>
        private string m_SKU;
        [DataMember(EmitDefaultValue = false)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "SKU")]
        public virtual string SKU
        {
            get { return m_SKU; }
            set { m_SKU = value; }
        }

        private Nullable<uint> m_Speed;
        [DataMember(EmitDefaultValue = false)]
        public virtual Nullable<uint> Speed
        {
            get { return m_Speed; }
            set { m_Speed = value; }
        }

        private string m_Status;
        [DataMember(EmitDefaultValue = false)]
        public virtual string Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        private string m_Tag;
        [DataMember(EmitDefaultValue = false)]
        public virtual string Tag
        {
            get { return m_Tag; }
            set { m_Tag = value; }
        }

        private Nullable<ushort> m_TotalWidth;
        [DataMember(EmitDefaultValue = false)]
        public virtual Nullable<ushort> TotalWidth
        {
            get { return m_TotalWidth; }
            set { m_TotalWidth = value; }
        }

        private Nullable<ushort> m_TypeDetail;
        [DataMember(EmitDefaultValue = false)]
        public virtual Nullable<ushort> TypeDetail
        {
            get { return m_TypeDetail; }
            set { m_TypeDetail = value; }
        }

        private string m_Version;
        [DataMember(EmitDefaultValue = false)]
        public virtual string Version
        {
            get { return m_Version; }
            set { m_Version = value; }
        }
    }

    /// <summary>
    /// Adds only the property mapping; the query, instance creation and array building all come
    /// from WMICollector.Collect.
    /// </summary>
    public class PhysicalMemoryCollector : WMICollector<PhysicalMemory>
    {
        /// <summary>
        /// Copies all thirty properties one for one. Each string passed to GetPropertyValue must be
        /// a property defined on the WMI class, and a failing read throws out of Collect, so no
        /// records are returned for any instance.
        /// </summary>
        protected override void SetProperties(PhysicalMemory instance, ManagementObject managementObject)
        {
            instance.BankLabel = ConvertValue<string>(managementObject.GetPropertyValue("BankLabel"));
            // A Capacity boxed as ulong unboxes straight to ulong?, and a missing one arrives as
            // null and stays null.
            instance.Capacity = ConvertValue<ulong?>(managementObject.GetPropertyValue("Capacity"));
            instance.Caption = ConvertValue<string>(managementObject.GetPropertyValue("Caption"));
            instance.CreationClassName = ConvertValue<string>(managementObject.GetPropertyValue("CreationClassName"));
            instance.DataWidth = ConvertValue<ushort?>(managementObject.GetPropertyValue("DataWidth"));
            instance.Description = ConvertValue<string>(managementObject.GetPropertyValue("Description"));
            instance.DeviceLocator = ConvertValue<string>(managementObject.GetPropertyValue("DeviceLocator"));
            instance.FormFactor = ConvertValue<ushort?>(managementObject.GetPropertyValue("FormFactor"));
            instance.HotSwappable = ConvertValue<bool?>(managementObject.GetPropertyValue("HotSwappable"));
            // The DateTime? type argument is what routes this value through ToDateTime; a
            // malformed string throws ArgumentOutOfRangeException out of SetProperties.
            instance.InstallDate = ConvertValue<DateTime?>(managementObject.GetPropertyValue("InstallDate"));
            instance.InterleaveDataDepth = ConvertValue<ushort?>(managementObject.GetPropertyValue("InterleaveDataDepth"));
            instance.InterleavePosition = ConvertValue<uint?>(managementObject.GetPropertyValue("InterleavePosition"));
            instance.Manufacturer = ConvertValue<string>(managementObject.GetPropertyValue("Manufacturer"));
            instance.MemoryType = ConvertValue<ushort?>(managementObject.GetPropertyValue("MemoryType"));
            instance.Model = ConvertValue<string>(managementObject.GetPropertyValue("Model"));
            instance.Name = ConvertValue<string>(managementObject.GetPropertyValue("Name"));
            instance.OtherIdentifyingInfo = ConvertValue<string>(managementObject.GetPropertyValue("OtherIdentifyingInfo"));
            instance.PartNumber = ConvertValue<string>(managementObject.GetPropertyValue("PartNumber"));
            instance.PositionInRow = ConvertValue<uint?>(managementObject.GetPropertyValue("PositionInRow"));
            instance.PoweredOn = ConvertValue<bool?>(managementObject.GetPropertyValue("PoweredOn"));
            instance.Removable = ConvertValue<bool?>(managementObject.GetPropertyValue("Removable"));
            instance.Replaceable = ConvertValue<bool?>(managementObject.GetPropertyValue("Replaceable"));
            instance.SerialNumber = ConvertValue<string>(managementObject.GetPropertyValue("SerialNumber"));
            instance.SKU = ConvertValue<string>(managementObject.GetPropertyValue("SKU"));
            instance.Speed = ConvertValue<uint?>(managementObject.GetPropertyValue("Speed"));
            instance.Status = ConvertValue<string>(managementObject.GetPropertyValue("Status"));
            instance.Tag = ConvertValue<string>(managementObject.GetPropertyValue("Tag"));
            instance.TotalWidth = ConvertValue<ushort?>(managementObject.GetPropertyValue("TotalWidth"));
            instance.TypeDetail = ConvertValue<ushort?>(managementObject.GetPropertyValue("TypeDetail"));
            // A new property needs a field, a DataMember-marked property and a line here; without
            // the line it stays null and is never serialized.
            instance.Version = ConvertValue<string>(managementObject.GetPropertyValue("Version"));
        }
    }
}
