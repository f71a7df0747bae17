/*
 * Declares plain data classes that protobuf-net maps to wire messages through the field numbers in
 * their ProtoMember attributes; none has behaviour beyond holding values. Optional scalars in
 * PVPBaseInfoType live in nullable fields so the serializer can tell a member that was never set
 * from one set to zero. Required members use plain fields, and repeated members are read-only
 * lists that the serializer fills in place. Messages nest: CSFighterInfo holds a PVPBaseInfoType,
 * CSGetToPlayerLoadProcRes holds CSPlayerLoadProc entries, and PVEBattleRaplayData holds LSFrame
 * entries. Every class keeps an extension object, so fields it does not declare survive being read
 * and written back.
 */
#pragma warning disable 1591
// ReSharper disable InconsistentNaming
namespace cs
{
    /// <summary>
    ///pvp匹配阶段玩家信息
    ///</summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PVPBaseInfoType")]
    public class PVPBaseInfoType : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// A public parameterless constructor lets protobuf-net create the instance before it fills
        /// fields from the stream; every optional field starts null, which means unset.
        /// </summary>
        public PVPBaseInfoType() { }
        
        /// <summary>
        /// Nullable so that never set (null) differs from an explicit 0. Only a non-null value is
        /// written, so an assigned 0 goes on the wire and an untouched field does not.
        /// </summary>
        private int? _PlayerID;
        /// <summary>
        ///玩家ID
        ///</summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"PlayerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PlayerID
        {
            // An unset field reads back as 0, so a caller that must tell 0 from absent has to
            // check PlayerIDSpecified instead.
            get { return _PlayerID ?? default(int); }
            // Any assignment, even 0, marks the field as present. This int setter cannot clear it;
            // use PlayerIDSpecified = false or the reset method for that.
            set { _PlayerID = value; }
        }
        /// <summary>
        /// XmlIgnore and Browsable(false) keep this helper flag out of XML output and property
        /// grids. protobuf-net reaches it through ShouldSerializePlayerID, not as a field of its
        /// own.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool PlayerIDSpecified
        {
            get { return _PlayerID != null; }
            // Acts only when the requested state differs from the current one. From unset,
            // assigning true compares true with (null == null) = true, so it stores the getter's
            // value 0 and the field becomes present as 0. Assigning true again compares true with
            // false and leaves a stored 42 alone. Assigning false while set stores null.
            set { if (value == (_PlayerID == null))_PlayerID = value ? PlayerID : (int?)null; }
        }
        /// <summary>
        /// protobuf-net finds this method and the Reset method below by the ShouldSerialize/Reset
        /// naming pattern, so their names must keep matching the property name. This one skips
        /// field 1 whenever the value is unset.
        /// </summary>
        private bool ShouldSerializePlayerID() { return PlayerIDSpecified; }
        /// <summary>
        /// Reset returns the field to unset rather than to 0, so a reset member is left off the
        /// wire entirely.
        /// </summary>
        private void ResetPlayerID() { PlayerIDSpecified = false; }

        /// <summary>
        /// A null backing string means unset. An empty string is a set value and is written as a
        /// zero-length field.
        /// </summary>
        private string _Name;
        /// <summary>
        ///名字
        ///</summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Name
        {
            // Unset reads back as an empty string, so an empty result from the getter does not
            // show that the field arrived; check NameSpecified.
            get { return _Name ?? string.Empty; }
            // Unlike the int members, assigning null here does clear the field.
            set { _Name = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool NameSpecified
        {
            get { return _Name != null; }
            // Setting true on an unset name stores string.Empty through the getter, which makes an
            // empty name present on the wire.
            set { if (value == (_Name == null))_Name = value ? Name : (string)null; }
        }
        private bool ShouldSerializeName() { return NameSpecified; }
        private void ResetName() { NameSpecified = false; }

        /// <summary>
        /// Same optional pattern as PlayerID, under field number 3. With TwosComplement on a signed
        /// int, a negative value is written as a ten-byte varint.
        /// </summary>
        private int? _PlayerColor;
        /// <summary>
        ///玩家部件颜色
        ///</summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"PlayerColor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
            set { if (value == (_PlayerColor == null))_PlayerColor = value ? PlayerColor : (int?)null; }
        }
        private bool ShouldSerializePlayerColor() { return PlayerColorSpecified; }
        private void ResetPlayerColor() { PlayerColorSpecified = false; }

        private int? _PlayerXp;
        /// <summary>
        ///玩家经验
        ///</summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"PlayerXp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PlayerXp
        {
            get { return _PlayerXp ?? default(int); }
            set { _PlayerXp = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool PlayerXpSpecified
        {
            get { return _PlayerXp != null; }
            set { if (value == (_PlayerXp == null))_PlayerXp = value ? PlayerXp : (int?)null; }
        }
        private bool ShouldSerializePlayerXp() { return PlayerXpSpecified; }
        private void ResetPlayerXp() { PlayerXpSpecified = false; }

        private int? _PlayerLevel;
        /// <summary>
        ///玩家等级
        ///</summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"PlayerLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PlayerLevel
        {
            get { return _PlayerLevel ?? default(int); }
            set { _PlayerLevel = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool PlayerLevelSpecified
        {
            get { return _PlayerLevel != null; }
            set { if (value == (_PlayerLevel == null))_PlayerLevel = value ? PlayerLevel : (int?)null; }
        }
        private bool ShouldSerializePlayerLevel() { return PlayerLevelSpecified; }
        private void ResetPlayerLevel() { PlayerLevelSpecified = false; }

        /// <summary>
        /// Unsigned optional field. TwosComplement on a uint gives a plain varint, so values run
        /// from 0 to 4294967295, and the getter reports 0 when the field is unset.
        /// </summary>
        private uint? _RankPvpSection;
        /// <summary>
        ///匹配用等级
        ///</summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"RankPvpSection", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint RankPvpSection
        {
            get { return _RankPvpSection ?? default(uint); }
            set { _RankPvpSection = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool RankPvpSectionSpecified
        {
            get { return _RankPvpSection != null; }
            // Same guarded toggle as the int members. Enabling an unset field stores 0u.
            set { if (value == (_RankPvpSection == null))_RankPvpSection = value ? RankPvpSection : (uint?)null; }
        }
        private bool ShouldSerializeRankPvpSection() { return RankPvpSectionSpecified; }
        private void ResetRankPvpSection() { RankPvpSectionSpecified = false; }

        private uint? _RankPvpSubSection;
        /// <summary>
        ///匹配用段位
        ///</summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"RankPvpSubSection", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint RankPvpSubSection
        {
            get { return _RankPvpSubSection ?? default(uint); }
            set { _RankPvpSubSection = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool RankPvpSubSectionSpecified
        {
            get { return _RankPvpSubSection != null; }
            set { if (value == (_RankPvpSubSection == null))_RankPvpSubSection = value ? RankPvpSubSection : (uint?)null; }
        }
        private bool ShouldSerializeRankPvpSubSection() { return RankPvpSubSectionSpecified; }
        private void ResetRankPvpSubSection() { RankPvpSubSectionSpecified = false; }

        /// <summary>
        /// An assigned Points of 0 is sent and an untouched one is omitted. The receiver can tell
        /// the two apart only through PointsSpecified.
        /// </summary>
        private uint? _Points;
        /// <summary>
        ///匹配用分数
        ///</summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"Points", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint Points
        {
            get { return _Points ?? default(uint); }
            set { _Points = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool PointsSpecified
        {
            get { return _Points != null; }
            set { if (value == (_Points == null))_Points = value ? Points : (uint?)null; }
        }
        private bool ShouldSerializePoints() { return PointsSpecified; }
        private void ResetPoints() { PointsSpecified = false; }

        /// <summary>
        /// Field 9 is the highest number in this message. A new member needs a number not yet used
        /// here, because numbers, not property names, identify fields on the wire.
        /// </summary>
        private uint? _AIID;
        /// <summary>
        ///AIID
        ///</summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"AIID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint AIID
        {
            get { return _AIID ?? default(uint); }
            set { _AIID = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool AIIDSpecified
        {
            get { return _AIID != null; }
            set { if (value == (_AIID == null))_AIID = value ? AIID : (uint?)null; }
        }
        private bool ShouldSerializeAIID() { return AIIDSpecified; }
        private void ResetAIID() { AIIDSpecified = false; }
        /// <summary>
        /// Holds fields read from the wire that this class does not declare. protobuf-net creates
        /// it lazily, so a message that is read and written back keeps those fields.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit interface implementation, so it is callable only through IExtensible. With
        /// createIfMissing false it may return null when nothing was stored.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    ///战场玩家
    ///</summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSFighterInfo")]
    public class CSFighterInfo : global::ProtoBuf.IExtensible
    {
        public CSFighterInfo() { }
        
        /// <summary>
        /// Read-only and created once, so deserializing appends incoming cards to this list instead
        /// of replacing it. Reading into an instance that already has cards keeps the old ones as
        /// well. The list is never null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CSBattleCard> _BattleCards = new global::System.Collections.Generic.List<CSBattleCard>();
        /// <summary>
        /// Required nested message held in a plain field. Unlike the members of PVPBaseInfoType, no
        /// unset state is tracked here; it starts as null until assigned.
        /// </summary>
        private PVPBaseInfoType _PVPBaseInfo;
        /// <summary>
        ///匹配玩家基础信息
        ///</summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"PVPBaseInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PVPBaseInfoType PVPBaseInfo
        {
            get { return _PVPBaseInfo; }
            set { _PVPBaseInfo = value; }
        }
        /// <summary>
        /// Required, so it is always written as the varint of its underlying enum number, even when
        /// it holds the enum's zero value.
        /// </summary>
        private EnmPVPTeam _TeamID;
        /// <summary>
        ///阵营
        ///</summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"TeamID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public EnmPVPTeam TeamID
        {
            get { return _TeamID; }
            set { _TeamID = value; }
        }
        /// <summary>
        /// Also required and written as its underlying enum number, with no presence flag.
        /// </summary>
        private EnmRobotType _RobotType;
        /// <summary>
        ///是否机器人
        ///</summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"RobotType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public EnmRobotType RobotType
        {
            get { return _RobotType; }
            set { _RobotType = value; }
        }
        /// <summary>
        ///玩家的卡牌列表
        ///</summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"BattleCards", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CSBattleCard> BattleCards
        {
            // Get-only. Callers add or clear cards on the returned list, which is the same
            // instance every time.
            get { return _BattleCards; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    ///主城请求服务器查询玩家竞技场状态
    ///</summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSQueryPVPStatusReq")]
    public class CSQueryPVPStatusReq : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Carries no fields: the message type alone is the request. It encodes to zero bytes
        /// unless extension data was kept.
        /// </summary>
        public CSQueryPVPStatusReq() { }
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    ///返回竞技场状态
    ///</summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSQueryPVPStatusRes")]
    public class CSQueryPVPStatusRes : global::ProtoBuf.IExtensible
    {
        public CSQueryPVPStatusRes() { }
        
        /// <summary>
        /// Required, so the status is sent even when it equals the enum's zero member, which an
        /// optional field with presence tracking could drop.
        /// </summary>
        private EnmPVPStatus _Status;
        /// <summary>
        ///状态
        ///</summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public EnmPVPStatus Status
        {
            get { return _Status; }
            set { _Status = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    ///主城请求服务器取消竞技场等待匹配
    ///</summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSCancelMatchReq")]
    public class CSCancelMatchReq : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Like CSQueryPVPStatusReq, an empty message whose meaning comes only from its type.
        /// </summary>
        public CSCancelMatchReq() { }
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    ///返回取消竞技场等待匹配
    ///</summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSCancelMatchRes")]
    public class CSCancelMatchRes : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Empty reply. Receiving it is the whole answer, since it carries no result field.
        /// </summary>
        public CSCancelMatchRes() { }
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    ///请求某个步骤及以下的load
    ///</summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSGetToPlayerLoadProcReq")]
    public class CSGetToPlayerLoadProcReq : global::ProtoBuf.IExtensible
    {
        public CSGetToPlayerLoadProcReq() { }
        
        /// <summary>
        /// Required plain int, always written, including 0. There is no Specified flag to mark it
        /// absent.
        /// </summary>
        private int _LoadProc;
        /// <summary>
        ///战斗load玩家准备流程表示的值
        ///</summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"LoadProc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int LoadProc
        {
            get { return _LoadProc; }
            set { _LoadProc = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    ///返回某个步骤及以下的load
    ///</summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSGetToPlayerLoadProcRes")]
    public class CSGetToPlayerLoadProcRes : global::ProtoBuf.IExtensible
    {
        public CSGetToPlayerLoadProcRes() { }
        
        /// <summary>
        /// Each entry is a nested CSPlayerLoadProc, written as its own length-delimited record. An
        /// empty list writes nothing, and the receiver then gets an empty list rather than null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CSPlayerLoadProc> _ToLoadProc = new global::System.Collections.Generic.List<CSPlayerLoadProc>();
        /// <summary>
        ///对应的参数
        ///</summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"ToLoadProc", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CSPlayerLoadProc> ToLoadProc
        {
            get { return _ToLoadProc; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    ///玩家的load表示的状态
    ///</summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSPlayerLoadProc")]
    public class CSPlayerLoadProc : global::ProtoBuf.IExtensible
    {
        public CSPlayerLoadProc() { }
        
        /// <summary>
        /// Unlike PVPBaseInfoType.PlayerID, this one is required, so there is no Specified flag and
        /// 0 is a real value.
        /// </summary>
        private int _PlayerID;
        /// <summary>
        ///玩家ID
        ///</summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"PlayerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PlayerID
        {
            get { return _PlayerID; }
            set { _PlayerID = value; }
        }
        private int _LoadProc;
        /// <summary>
        ///战斗load玩家准备流程表示的值
        ///</summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"LoadProc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int LoadProc
        {
            get { return _LoadProc; }
            set { _LoadProc = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    ///全量的校验
    ///</summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSReportFrameHashReq")]
    public class CSReportFrameHashReq : global::ProtoBuf.IExtensible
    {
        public CSReportFrameHashReq() { }

        /// <summary>
        /// FrameID and Hash are separate repeated fields with no shared count or check. Any pairing
        /// of an entry with the entry at the same index in the other list depends on the code that
        /// fills them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _FrameID = new global::System.Collections.Generic.List<int>();
        /// <summary>
        ///帧号
        ///</summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"FrameID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> FrameID
        {
            get { return _FrameID; }
        }

        /// <summary>
        /// Hashes are signed ints. A hash with the top bit set is negative and, under
        /// TwosComplement, takes ten bytes on the wire.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _Hash = new global::System.Collections.Generic.List<int>();
        /// <summary>
        ///哈希值
        ///</summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"Hash", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> Hash
        {
            get { return _Hash; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    ///全量校验返回
    ///</summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSReportFrameHashRes")]
    public class CSReportFrameHashRes : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Empty reply: the class defines no fields for a result.
        /// </summary>
        public CSReportFrameHashRes() { }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    ///新增战报需要使用这个结构
    ///</summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LSFrame")]
    public class LSFrame : global::ProtoBuf.IExtensible
    {

        public LSFrame()

        {
        }

        /// <summary>
        /// Required signed int, written even when 0. LSFrame has no other field that numbers the
        /// frame.
        /// </summary>
        private int _KeyFrameId;
        /// <summary>
        ///帧id
        ///</summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"KeyFrameId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int KeyFrameId
        {
            get { return _KeyFrameId; }
            set { _KeyFrameId = value; }
        }

        /// <summary>
        /// Each entry is an opaque byte array written as its own bytes field, in list order, so
        /// command order is kept. This class never looks inside the arrays.
        /// </summary>
        private readonly global::System.Collections.Generic.List<byte[]> _Cmds = new global::System.Collections.Generic.List<byte[]>();
        /// <summary>
        ///cmd请求内容
        ///</summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"Cmds", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<byte[]> Cmds
        {
            get { return _Cmds; }
        }

        /// <summary>
        /// Repeated nested SoldersInfo records, appended on read like the other lists.
        /// </summary>
        private readonly global::System.Collections.Generic.List<SoldersInfo> _SoldersInfo = new global::System.Collections.Generic.List<SoldersInfo>();
        /// <summary>
        ///玩家带入的士兵信息
        ///</summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"SoldersInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<SoldersInfo> SoldersInfo
        {
            get { return _SoldersInfo; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    ///同步Cmd
    ///</summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSLSFramePush")]
    public class CSLSFramePush : global::ProtoBuf.IExtensible
    {
        public CSLSFramePush() { }

        /// <summary>
        /// Required byte array. The setter keeps the caller's reference without copying, and this
        /// class does not parse the layout described above.
        /// </summary>
        private byte[] _Body;
        /// <summary>
        ///包括int32的帧序列和buff
        ///</summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired=true, Name=@"Body", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] Body
        {
            get { return _Body; }
            set { _Body = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    ///用于pve战报回放的结构
    ///</summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PVEBattleRaplayData")]
    public class PVEBattleRaplayData : global::ProtoBuf.IExtensible
    {
        public PVEBattleRaplayData() { }

        /// <summary>
        /// Embeds a whole CSPullBattlePreviewInfoRes message as a nested field, so a replay carries
        /// its battle setup together with the frames.
        /// </summary>
        private CSPullBattlePreviewInfoRes _BattleConfig;
        /// <summary>
        ///战报拉取的塔信息， PullBattlePreviewInfo_Res
        ///</summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"BattleConfig", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public CSPullBattlePreviewInfoRes BattleConfig
        {
            get { return _BattleConfig; }
            set { _BattleConfig = value; }
        }

        /// <summary>
        /// Frames are kept in list order. The KeyFrameId inside each LSFrame is what identifies a
        /// frame; the list itself adds no numbering.
        /// </summary>
        private readonly global::System.Collections.Generic.List<LSFrame> _KeyFrameData = new global::System.Collections.Generic.List<LSFrame>();
        /// <summary>
        ///记录战报添加的关键帧
        ///</summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"KeyFrameData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<LSFrame> KeyFrameData
        {
            get { return _KeyFrameData; }
        }

        /// <summary>
        /// Required plain int with no presence flag, so 0 is sent like any other level.
        /// </summary>
        private int _LevelId;
        /// <summary>
        ///战报拉取的塔
        ///</summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"LevelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int LevelId
        {
            get { return _LevelId; }
            set { _LevelId = value; }
        }

        /// <summary>
        /// Required string with no empty-string fallback in the getter, unlike
        /// PVPBaseInfoType.Name. It stays null until assigned.
        /// </summary>
        private string _BattleId;
        /// <summary>
        ///战斗的原始id
        ///</summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"BattleId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string BattleId
        {
            get { return _BattleId; }
            set { _BattleId = value; }
        }

        /// <summary>
        /// Separate from the SoldersInfo list inside each LSFrame, though both hold the same
        /// SoldersInfo type and are filled the same way.
        /// </summary>
        private readonly global::System.Collections.Generic.List<SoldersInfo> _SelectedSoldiers = new global::System.Collections.Generic.List<SoldersInfo>();
        /// <summary>
        ///带入的士兵
        ///</summary>
        [global::ProtoBuf.ProtoMember(5, Name = @"SelectedSoldiers", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<SoldersInfo> SelectedSoldiers
        {
            get { return _SelectedSoldiers; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    ///主城拉取玩家的信息
    ///</summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSGetPvPPlayerBaseInfoReq")]
    public class CSGetPvPPlayerBaseInfoReq : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Another request without fields, whose meaning is its message type alone.
        /// </summary>
        public CSGetPvPPlayerBaseInfoReq() { }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
