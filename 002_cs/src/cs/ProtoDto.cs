/*
 * Defines the protobuf-net message contracts for achievements and alliances: requests, responses,
 * and the shared records they nest, such as alliance info, member info, player base info and log
 * entries. Each class maps its properties to numbered wire fields through ProtoMember. Required
 * scalars use plain backing fields. Optional ones keep a nullable backing field, so an unset value
 * can be told apart from zero and left off the wire. Repeated fields are get-only lists created
 * with the object, and the serializer fills them in place. Every class also keeps an extension
 * object, so fields it does not declare survive a read-then-write round trip.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
namespace cs
{
    /// <summary>
    /// Response carrying a list of achievement records as repeated field 1. It has no scalar
    /// fields, so an empty list encodes as a message with no fields at all.
    /// </summary>
    [SerializableAttribute()]
    [ProtoBuf.ProtoContract(Name=@"CSGetAchievementListRes")]
    public class CSGetAchievementListRes : global::ProtoBuf.IExtensible
    {
        
        /// <summary>
        /// Created once and never reassigned, so callers and the serializer share one list
        /// instance. Deserializing adds entries to it, and merging into an existing object appends
        /// to the list rather than replacing it.
        /// </summary>
        private readonly System.Collections.Generic.List<cs.AchievementData> _achievement = new System.Collections.Generic.List<cs.AchievementData>();
        [global::ProtoBuf.ProtoMember(1, Name=@"achievement", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<cs.AchievementData> achievement
        {
            get { return _achievement; }
        }
        /// <summary>
        /// Holds fields read from the wire whose numbers this contract does not declare. It stays
        /// null until the serializer asks for it with createIfMissing set.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit IExtensible implementation. The library helper creates the extension store
        /// lazily through the ref parameter, so a message with no unknown fields never allocates
        /// one.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Entry type for the log list in the alliance info response: an unsigned number Ts in field 1
    /// and a text Body in field 2, both marked required.
    /// </summary>
    [SerializableAttribute()]
    [ProtoBuf.ProtoContract(Name=@"AllianceLog")]
    public class AllianceLog : global::ProtoBuf.IExtensible
    {
        
        private uint _Ts;
        /// <summary>
        /// TwosComplement on a uint writes a plain base-128 varint, so small values take few bytes.
        /// For example, 300 encodes as the two bytes 0xAC 0x02.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Ts", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint Ts
        {
            get { return _Ts;}
            set { _Ts = value;}
        }
        private string _Body;
        /// <summary>
        /// Required string whose getter returns the stored value as is. A record built without
        /// setting Body hands back null, unlike the optional AllianceIntro, which reads as an empty
        /// string.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Body", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Body
        {
            get { return _Body;}
            set { _Body = value;}
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Describes one alliance and is reused by the create request, the info response, and both the
    /// search and recommend results. Fields 1 to 3 are required. Fields 4 to 7 are optional, and
    /// each follows the same pattern: a nullable backing field, a value property that reads the
    /// default when unset, a Specified flag, and ShouldSerialize and Reset hooks that are found by
    /// naming convention.
    /// </summary>
    [SerializableAttribute()]
    [ProtoBuf.ProtoContract(Name=@"AllianceInfoType")]
    public class AllianceInfoType : global::ProtoBuf.IExtensible
    {
        
        private string _AllianceName;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"AllianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string AllianceName
        {
            get { return _AllianceName;}
            set { _AllianceName = value;}
        }
        private int _AllianceSignet;
        /// <summary>
        /// Signed ints with TwosComplement are written as varints of the raw two's complement
        /// value, not zig-zag. Any negative number therefore costs ten bytes on the wire, while 0
        /// to 127 costs one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"AllianceSignet", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int AllianceSignet
        {
            get { return _AllianceSignet;}
            set { _AllianceSignet = value;}
        }
        private cs.EnmAllianceJoinCond _AllianceJoinCond;
        /// <summary>
        /// The enum goes on the wire as its integer value, in the same varint form as the other
        /// ints.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"AllianceJoinCond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public cs.EnmAllianceJoinCond AllianceJoinCond
        {
            get { return _AllianceJoinCond;}
            set { _AllianceJoinCond = value;}
        }
        private string _AllianceIntro;
        /// <summary>
        /// Optional string. When _AllianceIntro is null, field 4 is omitted from the output because
        /// ShouldSerializeAllianceIntro returns false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"AllianceIntro", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string AllianceIntro
        {
            // Reads as an empty string when unset. Through this property, callers cannot tell an
            // absent intro from one sent empty; AllianceIntroSpecified tells them apart.
            get { return _AllianceIntro ?? "";}
            set { _AllianceIntro = value;}
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool AllianceIntroSpecified
        {
          // Presence is tracked only by the backing field being non-null. Assigning any string
          // through the setter, even an empty one, marks the field specified.
          get { return _AllianceIntro != null; }
          set
          {
            // Acts only when the requested state differs from the current one: true while null, or
            // false while set. Setting true on an unset field stores the getter's fallback, so the
            // field becomes an empty string and is written. Setting false drops the stored text.
            // Asking for the state the field already has leaves it untouched.
            if(value == (_AllianceIntro == null))
              _AllianceIntro = value ? this.AllianceIntro : null;
          }
        }
          /// <summary>
          /// Looked up by name, following the ShouldSerializeX convention, to decide whether field
          /// 4 is written. It simply mirrors the Specified flag.
          /// </summary>
          private bool ShouldSerializeAllianceIntro() { return AllianceIntroSpecified; }
          /// <summary>
          /// Reset hook that clears the value back to unset through the flag, the same path as
          /// assigning AllianceIntroSpecified = false.
          /// </summary>
          private void ResetAllianceIntro() { AllianceIntroSpecified = false; }
        
        /// <summary>
        /// Nullable so that unset differs from an explicit zero. The public property hides this by
        /// reading 0 in both cases.
        /// </summary>
        private int? _AllianceElo;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"AllianceElo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int AllianceElo
        {
            // Example: a freshly built record reads AllianceElo as 0 and AllianceEloSpecified as
            // false. After AllianceElo = 0, it still reads 0, but the flag is true and field 5 is
            // written.
            get { return _AllianceElo ?? default(int); }
            set { _AllianceElo = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool AllianceEloSpecified
        {
            get { return _AllianceElo != null; }
            set
            {
                // Turning the flag on for an unset value stores 0, the getter's default, so field
                // 5 will be sent as zero. Turning it off nulls the field so it is skipped.
                if (value == (_AllianceElo == null))
                    _AllianceElo = value ? AllianceElo : (int?)null;
            }
        }
        private bool ShouldSerializeAllianceElo() { return AllianceEloSpecified; }
        private void ResetAllianceElo() { AllianceEloSpecified = false; }
        
        /// <summary>
        /// Optional here, while the join, quit and kick requests declare their own alliance id as
        /// required. An unset id reads as 0 and cannot be told from id 0 without checking
        /// AllianceIdSpecified.
        /// </summary>
        private int? _AllianceId;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"AllianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
            set
            {
                // Same toggle rule as the other Specified setters: only a change of presence state
                // alters the backing field.
                if (value == (_AllianceId == null))
                    _AllianceId = value ? AllianceId : (int?)null;
            }
        }
        private bool ShouldSerializeAllianceId() { return AllianceIdSpecified; }
        private void ResetAllianceId() { AllianceIdSpecified = false; }
        
        /// <summary>
        /// Same optional pattern on field 7. Clearing it with ResetAllianceMemNum or the flag
        /// removes it from the output.
        /// </summary>
        private int? _AllianceMemNum;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"AllianceMemNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int AllianceMemNum
        {
            get { return _AllianceMemNum ?? default(int); }
            set { _AllianceMemNum = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool AllianceMemNumSpecified
        {
            get { return _AllianceMemNum != null; }
            set
            {
                if (value == (_AllianceMemNum == null))
                    _AllianceMemNum = value ? AllianceMemNum : (int?)null;
            }
        }
        private bool ShouldSerializeAllianceMemNum() { return AllianceMemNumSpecified; }
        private void ResetAllianceMemNum() { AllianceMemNumSpecified = false; }
        /// <summary>
        /// Unknown fields read for this record are kept here and written back out when the object
        /// is serialized again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Summary of one player, nested in each alliance member entry. Fields 1 to 4 (id, name, level,
    /// Elo) are required. Fields 5 to 7 are optional ints using the nullable-and-Specified pattern.
    /// </summary>
    [SerializableAttribute()]
    [ProtoBuf.ProtoContract(Name=@"PlayerBaseInfoType")]
    public class PlayerBaseInfoType : global::ProtoBuf.IExtensible
    {
        
        private int _PlayerID;
        /// <summary>
        /// Required with a plain int backing field, so there is no unset state: a record that never
        /// assigned PlayerID still writes 0 for field 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"PlayerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PlayerID
        {
            get { return _PlayerID;}
            set { _PlayerID = value;}
        }
        private string _PlayerName;
        /// <summary>
        /// Protobuf strings travel as length-prefixed UTF-8, so the byte length on the wire can
        /// exceed the character count for non-ASCII names.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"PlayerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string PlayerName
        {
            get { return _PlayerName;}
            set { _PlayerName = value;}
        }
        private int _PlayerLevel;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"PlayerLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PlayerLevel
        {
            get { return _PlayerLevel;}
            set { _PlayerLevel = value;}
        }
        private int _PlayerElo;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"PlayerElo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PlayerElo
        {
            get { return _PlayerElo;}
            set { _PlayerElo = value;}
        }
        /// <summary>
        /// Each optional player field tracks presence on its own, so setting PlayerRank does not
        /// affect whether PlayerStar or PlayerColor is written.
        /// </summary>
        private int? _PlayerRank;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"PlayerRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PlayerRank
        {
            get { return _PlayerRank ?? default(int); }
            set { _PlayerRank = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool PlayerRankSpecified
        {
            get { return _PlayerRank != null; }
            set
            {
                // Setting the flag true on an unset rank stores 0 and sends it. Setting it false
                // on a set rank drops the value.
                if (value == (_PlayerRank == null))
                    _PlayerRank = value ? PlayerRank : (int?)null;
            }
        }
        private bool ShouldSerializePlayerRank() { return PlayerRankSpecified; }
        private void ResetPlayerRank() { PlayerRankSpecified = false; }
        
        private int? _PlayerStar;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"PlayerStar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PlayerStar
        {
            get { return _PlayerStar ?? default(int); }
            set { _PlayerStar = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool PlayerStarSpecified
        {
            get { return _PlayerStar != null; }
            set
            {
                // Same toggle rule as PlayerRankSpecified, applied to field 6.
                if (value == (_PlayerStar == null))
                    _PlayerStar = value ? PlayerStar : (int?)null;
            }
        }
        private bool ShouldSerializePlayerStar() { return PlayerStarSpecified; }
        private void ResetPlayerStar() { PlayerStarSpecified = false; }
        
        private int? _PlayerColor;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"PlayerColor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PlayerColor
        {
            get { return _PlayerColor ?? default(int); }
            set { _PlayerColor = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool PlayerColorSpecified
        {
            get { return _PlayerColor != null; }
            set
            {
                // Same toggle rule for field 7: true on an unset colour stores 0, and false on a
                // set one nulls it.
                if (value == (_PlayerColor == null))
                    _PlayerColor = value ? PlayerColor : (int?)null;
            }
        }
        private bool ShouldSerializePlayerColor() { return PlayerColorSpecified; }
        /// <summary>
        /// Reset hook for field 7. It routes through the flag, so it only changes anything when the
        /// colour is currently set.
        /// </summary>
        private void ResetPlayerColor() { PlayerColorSpecified = false; }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Pairs a player's base info with an integer MemType, forming one entry of the member list in
    /// the alliance info response.
    /// </summary>
    [SerializableAttribute()]
    [ProtoBuf.ProtoContract(Name=@"AllianceMemInfoType")]
    public class AllianceMemInfoType : global::ProtoBuf.IExtensible
    {
        
        /// <summary>
        /// Nested message written as a length-delimited sub-message in field 1. It is held by
        /// reference, so later changes to the assigned PlayerBaseInfoType show through this entry
        /// before it is serialized.
        /// </summary>
        private cs.PlayerBaseInfoType _PlayerBaseInfo;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"PlayerBaseInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public cs.PlayerBaseInfoType PlayerBaseInfo
        {
            get { return _PlayerBaseInfo;}
            set { _PlayerBaseInfo = value;}
        }
        private int _MemType;
        /// <summary>
        /// Plain required int, always written, even when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"MemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int MemType
        {
            get { return _MemType;}
            set { _MemType = value;}
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Request with no declared fields. It serializes to an empty payload unless extension data is
    /// attached, so only the message type itself distinguishes it.
    /// </summary>
    [SerializableAttribute()]
    [ProtoBuf.ProtoContract(Name=@"CSAllianceCheckReq")]
    public class CSAllianceCheckReq : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Response to the check request, carrying one required integer IsJoin in field 1. Being a
    /// plain int, it is always written, even when 0.
    /// </summary>
    [SerializableAttribute()]
    [ProtoBuf.ProtoContract(Name=@"CSAllianceCheckRes")]
    public class CSAllianceCheckRes : global::ProtoBuf.IExtensible
    {
        
        private int _IsJoin;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"IsJoin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int IsJoin
        {
            get { return _IsJoin;}
            set { _IsJoin = value;}
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Create request wrapping a whole AllianceInfoType in field 1. The nested record's optional
    /// fields are written only if set on that instance, and its required ones always are.
    /// </summary>
    [SerializableAttribute()]
    [ProtoBuf.ProtoContract(Name=@"CSAllianceCreateReq")]
    public class CSAllianceCreateReq : global::ProtoBuf.IExtensible
    {
        
        private cs.AllianceInfoType _AllianceInfo;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"AllianceInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public cs.AllianceInfoType AllianceInfo
        {
            get { return _AllianceInfo;}
            set { _AllianceInfo = value;}
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Create response whose AllianceID is optional. A reply without field 1 reads AllianceID as 0
    /// with AllianceIDSpecified false, so the flag is the only way to tell whether an id came back.
    /// </summary>
    [SerializableAttribute()]
    [ProtoBuf.ProtoContract(Name=@"CSAllianceCreateRes")]
    public class CSAllianceCreateRes : global::ProtoBuf.IExtensible
    {
        
        private int? _AllianceID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"AllianceID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
            set
            {
                // Same toggle as elsewhere: true on an unset id stores 0, and false on a set id
                // clears it.
                if (value == (_AllianceID == null))
                    _AllianceID = value ? AllianceID : (int?)null;
            }
        }
        private bool ShouldSerializeAllianceID() { return AllianceIDSpecified; }
        private void ResetAllianceID() { AllianceIDSpecified = false; }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Join request naming the target alliance by a required id in field 1. There is no unset
    /// state, so a default-built request sends id 0.
    /// </summary>
    [SerializableAttribute()]
    [ProtoBuf.ProtoContract(Name=@"CSAllianceJoinReq")]
    public class CSAllianceJoinReq : global::ProtoBuf.IExtensible
    {
        
        private int _AllianceID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"AllianceID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int AllianceID
        {
            get { return _AllianceID;}
            set { _AllianceID = value;}
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Join response: a required reply code of type EnmAllianceJoinReply in field 1 and an optional
    /// alliance id in field 2.
    /// </summary>
    [SerializableAttribute()]
    [ProtoBuf.ProtoContract(Name=@"CSAllianceJoinRes")]
    public class CSAllianceJoinRes : global::ProtoBuf.IExtensible
    {
        
        private cs.EnmAllianceJoinReply _JoinReply;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"JoinReply", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public cs.EnmAllianceJoinReply JoinReply
        {
            get { return _JoinReply;}
            set { _JoinReply = value;}
        }
        /// <summary>
        /// Field 2 is independent of JoinReply. This class ties its presence to no reply value, so
        /// AllianceIDSpecified is the only way to tell whether an id came back.
        /// </summary>
        private int? _AllianceID;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"AllianceID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
            set
            {
                if (value == (_AllianceID == null))
                    _AllianceID = value ? AllianceID : (int?)null;
            }
        }
        private bool ShouldSerializeAllianceID() { return AllianceIDSpecified; }
        private void ResetAllianceID() { AllianceIDSpecified = false; }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Info request with no fields of its own. It encodes as an empty message apart from any
    /// extension data.
    /// </summary>
    [SerializableAttribute()]
    [ProtoBuf.ProtoContract(Name=@"CSGetAllianceInfoReq")]
    public class CSGetAllianceInfoReq : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Info response combining the alliance record, a required member cap, and three repeated
    /// lists: members, log entries and pending applications. Each list is independent, and any of
    /// them may be empty.
    /// </summary>
    [SerializableAttribute()]
    [ProtoBuf.ProtoContract(Name=@"CSGetAllianceInfoRes")]
    public class CSGetAllianceInfoRes : global::ProtoBuf.IExtensible
    {
        
        private cs.AllianceInfoType _AllianceInfo;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"AllianceInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public cs.AllianceInfoType AllianceInfo
        {
            get { return _AllianceInfo;}
            set { _AllianceInfo = value;}
        }
        private int _AllianceMemMax;
        /// <summary>
        /// Required int with no unset state. A response that never assigned it sends 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"AllianceMemMax", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int AllianceMemMax
        {
            get { return _AllianceMemMax;}
            set { _AllianceMemMax = value;}
        }
        
        /// <summary>
        /// Repeated field 3. Each member is written as its own length-delimited entry tagged 3, in
        /// list order, and read back in the same order.
        /// </summary>
        private readonly System.Collections.Generic.List<cs.AllianceMemInfoType> _AllianceMem = new System.Collections.Generic.List<cs.AllianceMemInfoType>();
        [global::ProtoBuf.ProtoMember(3, Name=@"AllianceMem", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<cs.AllianceMemInfoType> AllianceMem
        {
            get { return _AllianceMem; }
        }
    
        /// <summary>
        /// Log entries for field 4. The list object is fixed, so callers clear or add to it rather
        /// than assign a new one.
        /// </summary>
        private readonly System.Collections.Generic.List<cs.AllianceLog> _AllianceLogInfo = new System.Collections.Generic.List<cs.AllianceLog>();
        [global::ProtoBuf.ProtoMember(4, Name=@"AllianceLogInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<cs.AllianceLog> AllianceLogInfo
        {
            get { return _AllianceLogInfo; }
        }
    
        /// <summary>
        /// Field 5 uses the CSPlayerAllianceApplyPush message as its element type, so each element
        /// has exactly that message's layout.
        /// </summary>
        private readonly System.Collections.Generic.List<cs.CSPlayerAllianceApplyPush> _AllianceApplyInfo = new System.Collections.Generic.List<cs.CSPlayerAllianceApplyPush>();
        [global::ProtoBuf.ProtoMember(5, Name=@"AllianceApplyInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<cs.CSPlayerAllianceApplyPush> AllianceApplyInfo
        {
            get { return _AllianceApplyInfo; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Name search request. The name goes out as UTF-8 in required field 1.
    /// </summary>
    [SerializableAttribute()]
    [ProtoBuf.ProtoContract(Name=@"CSAllianceSearchByNameReq")]
    public class CSAllianceSearchByNameReq : global::ProtoBuf.IExtensible
    {
        
        private string _AllianceName;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"AllianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string AllianceName
        {
            get { return _AllianceName;}
            set { _AllianceName = value;}
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Search results as a repeated AllianceInfoType list. No matches encodes as a message with no
    /// fields.
    /// </summary>
    [SerializableAttribute()]
    [ProtoBuf.ProtoContract(Name=@"CSAllianceSearchByNameRes")]
    public class CSAllianceSearchByNameRes : global::ProtoBuf.IExtensible
    {
        
        private readonly System.Collections.Generic.List<cs.AllianceInfoType> _AllianceInfo = new System.Collections.Generic.List<cs.AllianceInfoType>();
        [global::ProtoBuf.ProtoMember(1, Name=@"AllianceInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<cs.AllianceInfoType> AllianceInfo
        {
            get { return _AllianceInfo; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Recommend request with no fields. Its response below shares the wire shape of the name
    /// search response.
    /// </summary>
    [SerializableAttribute()]
    [ProtoBuf.ProtoContract(Name=@"CSAllianceRecommendReq")]
    public class CSAllianceRecommendReq : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Same layout as CSAllianceSearchByNameRes: one repeated AllianceInfoType list in field 1.
    /// Bytes from either response decode into the other type.
    /// </summary>
    [SerializableAttribute()]
    [ProtoBuf.ProtoContract(Name=@"CSAllianceRecommendRes")]
    public class CSAllianceRecommendRes : global::ProtoBuf.IExtensible
    {
        
        private readonly System.Collections.Generic.List<cs.AllianceInfoType> _AllianceInfo = new System.Collections.Generic.List<cs.AllianceInfoType>();
        [global::ProtoBuf.ProtoMember(1, Name=@"AllianceInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<cs.AllianceInfoType> AllianceInfo
        {
            get { return _AllianceInfo; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Quit request carrying the alliance id as required field 1.
    /// </summary>
    [SerializableAttribute()]
    [ProtoBuf.ProtoContract(Name=@"CSAllianceQuitReq")]
    public class CSAllianceQuitReq : global::ProtoBuf.IExtensible
    {
        
        private int _AllianceID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"AllianceID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int AllianceID
        {
            get { return _AllianceID;}
            set { _AllianceID = value;}
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Quit response with no fields. It carries nothing beyond its type and any extension data.
    /// </summary>
    [SerializableAttribute()]
    [ProtoBuf.ProtoContract(Name=@"CSAllianceQuitRes")]
    public class CSAllianceQuitRes : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Kick request naming an alliance id in field 1 and a player id in field 2, both required.
    /// </summary>
    [SerializableAttribute()]
    [ProtoBuf.ProtoContract(Name=@"CSAllianceKickReq")]
    public class CSAllianceKickReq : global::ProtoBuf.IExtensible
    {
        
        private int _AllianceID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"AllianceID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int AllianceID
        {
            get { return _AllianceID;}
            set { _AllianceID = value;}
        }
        private int _PlayerId;
        /// <summary>
        /// The property is spelled PlayerId here and PlayerID in PlayerBaseInfoType. Only the field
        /// number, 2 in this message, decides the encoding.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"PlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PlayerId
        {
            get { return _PlayerId;}
            set { _PlayerId = value;}
        }
        /// <summary>
        /// As in every message here, fields that this contract does not declare are kept in this
        /// store across a round trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
