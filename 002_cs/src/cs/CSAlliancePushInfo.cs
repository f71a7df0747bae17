/*
 * Defines a pushed alliance summary with an id, a name and a signet, all optional. Each field is
 * written only when its nullable backing value is set. Reads fall back to 0 or an empty string
 * when a field is absent.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using ProtoBuf;

namespace cs
{
    [global::System.Serializable, ProtoContract(Name="CSAlliancePushInfo")]
    public class CSAlliancePushInfo : IExtensible
    {
        /// <summary>
        /// This id is uint, unlike the int alliance ids in the request and response contracts. A
        /// value above int.MaxValue still encodes as a varint of at most five bytes, but it
        /// overflows if copied into one of those int fields.
        /// </summary>
        private uint? _AllianceID;
        [ProtoMember(1, IsRequired = false, Name="AllianceID", DataFormat = DataFormat.TwosComplement)]
        public uint AllianceID
        {
            get { return _AllianceID ?? default(uint); }
            set { _AllianceID = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool AllianceIDSpecified
        {
            get { return _AllianceID != null; }
            // The cast to uint? gives both branches of the conditional the same nullable type.
            // Setting true on an unset id stores 0.
            set { if (value == (_AllianceID == null)) _AllianceID = value ? AllianceID : (uint?)null; }
        }
        private bool ShouldSerializeAllianceID() { return AllianceIDSpecified; }
        private void ResetAllianceID() { AllianceIDSpecified = false; }
        
        private string _AllianceName;
        [ProtoMember(2, IsRequired = false, Name="AllianceName", DataFormat = DataFormat.Default)]
        public string AllianceName
        {
            get { return _AllianceName ?? ""; }
            set { _AllianceName = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool AllianceNameSpecified
        {
            get { return _AllianceName != null; }
            // Enabling the flag on a null name stores an empty string, so the name is then sent as
            // a zero-length field.
            set { if (value == (_AllianceName == null)) _AllianceName = value ? AllianceName : (string)null; }
        }
        private bool ShouldSerializeAllianceName() { return AllianceNameSpecified; }
        private void ResetAllianceName() { AllianceNameSpecified = false; }
        
        private int? _AllianceSignet;
        [ProtoMember(3, IsRequired = false, Name="AllianceSignet", DataFormat = DataFormat.TwosComplement)]
        public int AllianceSignet
        {
            get { return _AllianceSignet ?? default(int); }
            set { _AllianceSignet = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool AllianceSignetSpecified
        {
            get { return _AllianceSignet != null; }
            set { if (value == (_AllianceSignet == null)) _AllianceSignet = value ? AllianceSignet : (int?)null; }
        }
        private bool ShouldSerializeAllianceSignet() { return AllianceSignetSpecified; }
        private void ResetAllianceSignet() { AllianceSignetSpecified = false; }
        
        /// <summary>
        /// Holds unknown fields read from the wire, so a re-serialized push keeps them.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
