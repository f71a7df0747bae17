/*
 * Defines the request and response contracts for handling an alliance application. The request
 * always carries an action code and a player id. The response returns up to four optional values:
 * alliance id, applicant id, name and signet. Each is tracked by a nullable field whose null state
 * marks it absent from the message. Readers get 0 or an empty string for absent values and must
 * check the matching Specified property to tell them apart from real zeros.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using ProtoBuf;

namespace cs
{
    /// <summary>
    /// Action is a plain int on the wire, and the contract gives its values no meaning, so sender
    /// and receiver must agree on them.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name="CSAllianceHandleApplyReq")]
    public class CSAllianceHandleApplyReq : IExtensible
    {
        private int _Action;
        [ProtoMember(1, IsRequired = true, Name="Action", DataFormat = DataFormat.TwosComplement)]
        public int Action
        {
            get { return _Action; }
            set { _Action = value; }
        }
        private int _PlayerID;
        [ProtoMember(2, IsRequired = true, Name="PlayerID", DataFormat = DataFormat.TwosComplement)]
        public int PlayerID
        {
            get { return _PlayerID; }
            set { _PlayerID = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, ProtoContract(Name="CSAllianceHandleApplyRes")]
    public class CSAllianceHandleApplyRes : IExtensible
    {
        /// <summary>
        /// Null means the sender left field 1 out, and the getter then reports 0.
        /// </summary>
        private int? _AllianceID;
        [ProtoMember(1, IsRequired = false, Name="AllianceID", DataFormat = DataFormat.TwosComplement)]
        public int AllianceID
        {
            get { return _AllianceID ?? default(int); }
            set { _AllianceID = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool AllianceIDSpecified
        {
            get { return _AllianceID != null; }
            // Setting true on an unset field stores 0, making it explicitly present. Setting false
            // clears it, and repeating the current state changes nothing.
            set { if (value == (_AllianceID == null)) _AllianceID = value ? AllianceID : (int?)null; }
        }
        /// <summary>
        /// protobuf-net looks up these two private methods by name: the first controls whether
        /// field 1 is written, and the second restores the unset state.
        /// </summary>
        private bool ShouldSerializeAllianceID() { return AllianceIDSpecified; }
        private void ResetAllianceID() { AllianceIDSpecified = false; }
        
        private int? _ApplyPlayerID;
        [ProtoMember(2, IsRequired = false, Name="ApplyPlayerID", DataFormat = DataFormat.TwosComplement)]
        public int ApplyPlayerID
        {
            get { return _ApplyPlayerID ?? default(int); }
            set { _ApplyPlayerID = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool ApplyPlayerIDSpecified
        {
            get { return _ApplyPlayerID != null; }
            set { if (value == (_ApplyPlayerID == null)) _ApplyPlayerID = value ? ApplyPlayerID : (int?)null; }
        }
        private bool ShouldSerializeApplyPlayerID() { return ApplyPlayerIDSpecified; }
        private void ResetApplyPlayerID() { ApplyPlayerIDSpecified = false; }
        
        private string _AllianceName;
        [ProtoMember(3, IsRequired = false, Name="AllianceName", DataFormat = DataFormat.Default)]
        public string AllianceName
        {
            // Returns an empty string for an absent name. Enabling AllianceNameSpecified on an
            // absent name stores that empty string, so it is then written as a zero-length field.
            get { return _AllianceName ?? ""; }
            set { _AllianceName = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool AllianceNameSpecified
        {
            get { return _AllianceName != null; }
            set { if (value == (_AllianceName == null)) _AllianceName = value ? AllianceName : (string)null; }
        }
        private bool ShouldSerializeAllianceName() { return AllianceNameSpecified; }
        private void ResetAllianceName() { AllianceNameSpecified = false; }
        
        private int? _AllianceSignet;
        [ProtoMember(4, IsRequired = false, Name="AllianceSignet", DataFormat = DataFormat.TwosComplement)]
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
        /// Collects fields not declared on this class during deserialization, so they are written
        /// back out if the object is serialized again.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
