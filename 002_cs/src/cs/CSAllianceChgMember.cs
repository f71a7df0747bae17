/*
 * Defines the protobuf-net wire contracts for two alliance request/response pairs: one changes a
 * member and one changes alliance info. Each optional field keeps a nullable backing value, and
 * null means the field is not on the wire. The matching Specified, ShouldSerialize and Reset
 * members all read or write that same null state. Each class's extension object holds fields the
 * contract does not name, so they survive a read-then-write round trip.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using ProtoBuf;

namespace cs
{
    /// <summary>
    /// All three members are required, so they are written on every serialization, even when they
    /// hold zero or the enum's zero value.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name="CSAllianceChgMemberReq")]
    public class CSAllianceChgMemberReq : IExtensible
    {
        private EnmAllianceMember _Type;
        /// <summary>
        /// The enum goes on the wire as its integer value in varint form, and a negative value
        /// takes ten bytes under TwosComplement.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name="Type", DataFormat = DataFormat.TwosComplement)]
        public EnmAllianceMember Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        private int _AllianceID;
        [ProtoMember(2, IsRequired = true, Name="AllianceID", DataFormat = DataFormat.TwosComplement)]
        public int AllianceID
        {
            get { return _AllianceID; }
            set { _AllianceID = value; }
        }
        private int _PlayerId;
        [ProtoMember(3, IsRequired = true, Name="PlayerId", DataFormat = DataFormat.TwosComplement)]
        public int PlayerId
        {
            get { return _PlayerId; }
            set { _PlayerId = value; }
        }
        /// <summary>
        /// Stays null until protobuf-net needs to store unknown fields, because GetExtensionObject
        /// only creates it when createIfMissing is true.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Field numbers are independent of the request: PlayerId is field 1 here but field 3 in
    /// CSAllianceChgMemberReq.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name="CSAllianceChgMemberRes")]
    public class CSAllianceChgMemberRes : IExtensible
    {
        private int? _PlayerId;
        [ProtoMember(1, IsRequired = false, Name="PlayerId", DataFormat = DataFormat.TwosComplement)]
        public int PlayerId
        {
            // When the field was absent from the wire this returns 0, so callers must check
            // PlayerIdSpecified to tell an absent id from a real 0.
            get { return _PlayerId ?? default(int); }
            set { _PlayerId = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool PlayerIdSpecified
        {
            get { return _PlayerId != null; }
            // Acts only when the requested state differs from the current one. Setting true on an
            // unset field stores the getter's fallback, making it an explicit 0. Setting false on
            // a value of 5 clears it to null, and setting true on 5 leaves 5.
            set { if (value == (_PlayerId == null)) _PlayerId = value ? PlayerId : (int?)null; }
        }
        /// <summary>
        /// protobuf-net finds these by name: ShouldSerializePlayerId decides whether field 1 is
        /// emitted, and ResetPlayerId returns it to the unset state.
        /// </summary>
        private bool ShouldSerializePlayerId() { return PlayerIdSpecified; }
        private void ResetPlayerId() { PlayerIdSpecified = false; }
        
        private int? _AllianceId;
        [ProtoMember(2, IsRequired = false, Name="AllianceId", DataFormat = DataFormat.TwosComplement)]
        public int AllianceId
        {
            get { return _AllianceId ?? default(int); }
            set { _AllianceId = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool AllianceIdSpecified
        {
            get { return _AllianceId != null; }
            set { if (value == (_AllianceId == null)) _AllianceId = value ? AllianceId : (int?)null; }
        }
        private bool ShouldSerializeAllianceId() { return AllianceIdSpecified; }
        private void ResetAllianceId() { AllianceIdSpecified = false; }
        
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

	/// <summary>
	/// AllianceID is always sent, while the other three fields are sent only when set, so a message
	/// may carry any subset of them.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name="CSAllianceChgInfoReq")]
	public class CSAllianceChgInfoReq : IExtensible
	{
		private int _AllianceID;
		[ProtoMember(1, IsRequired = true, Name="AllianceID", DataFormat = DataFormat.TwosComplement)]
		public int AllianceID
		{
			get { return _AllianceID; }
			set { _AllianceID = value; }
		}
		private int? _AllianceSignet;
		[ProtoMember(2, IsRequired = false, Name="AllianceSignet", DataFormat = DataFormat.TwosComplement)]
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
		
		private string _AllianceIntro;
		[ProtoMember(3, IsRequired = false, Name="AllianceIntro", DataFormat = DataFormat.Default)]
		public string AllianceIntro
		{
			// An unset intro reads as an empty string, but assigning one makes it specified. An
			// explicit empty intro is then written as a zero-length string, while null writes
			// nothing.
			get { return _AllianceIntro ?? ""; }
			set { _AllianceIntro = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool AllianceIntroSpecified
		{
			get { return _AllianceIntro != null; }
			set { if (value == (_AllianceIntro == null)) _AllianceIntro = value ? AllianceIntro : (string)null; }
		}
		private bool ShouldSerializeAllianceIntro() { return AllianceIntroSpecified; }
		private void ResetAllianceIntro() { AllianceIntroSpecified = false; }
		
		private int? _AllianceJoinCond;
		[ProtoMember(4, IsRequired = false, Name="AllianceJoinCond", DataFormat = DataFormat.TwosComplement)]
		public int AllianceJoinCond
		{
			get { return _AllianceJoinCond ?? default(int); }
			set { _AllianceJoinCond = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool AllianceJoinCondSpecified
		{
			get { return _AllianceJoinCond != null; }
			set { if (value == (_AllianceJoinCond == null)) _AllianceJoinCond = value ? AllianceJoinCond : (int?)null; }
		}
		private bool ShouldSerializeAllianceJoinCond() { return AllianceJoinCondSpecified; }
		private void ResetAllianceJoinCond() { AllianceJoinCondSpecified = false; }
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

	/// <summary>
	/// Has no fields of its own, so it serializes to zero bytes unless extension data was captured.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name="CSAllianceChgInfoRes")]
	public class CSAllianceChgInfoRes : IExtensible
	{
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
