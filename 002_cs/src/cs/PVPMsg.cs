/*
 * Declares protobuf-net message contracts for PVP battle traffic. They cover a battle record, a
 * room-keyed address request and reply, per-frame command sending, fetching a range of frames, an
 * end-of-match report and its result, an info report, and a fight-start reply listing fighters.
 * Each class only holds data, and the ProtoMember tag numbers, not the property names, fix the
 * binary layout, so renumbering a tag breaks compatibility with existing peers. Optional scalars
 * and strings all follow one pattern: a nullable backing field, a getter with a default fallback,
 * a Specified flag, and ShouldSerialize and Reset hooks the serializer consults. Repeated fields
 * are read-only lists filled in place, and every class keeps an extension store for undeclared
 * tags.
 */
namespace cs
{
    /// <summary>
    /// PVP战报信息
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CSPVPBattleInfo")]
    [global::System.Serializable]
    public class CSPVPBattleInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Tag 1 is required, so protobuf-net writes it even while it is still 0. TwosComplement
        /// here means a plain varint, so a large room ID can take up to ten bytes on the wire.
        /// </summary>
        private ulong _RoomID = default(ulong);
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"RoomID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong RoomID
        {
            get { return _RoomID; }
            set { _RoomID = value; }
        }

        /// <summary>
        /// Required int varint. A negative value such as -1 is sign-extended to 64 bits before
        /// encoding and costs ten bytes, because this format does not use ZigZag.
        /// </summary>
        private int _ToPlayerID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ToPlayerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ToPlayerID
        {
            get { return _ToPlayerID; }
            set { _ToPlayerID = value; }
        }

        /// <summary>
        /// Optional string where null means absent. The getter turns null into an empty string, so
        /// an unsent name and an empty name only differ through ToPlayerNameSpecified.
        /// </summary>
        private string _ToPlayerName = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"ToPlayerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string ToPlayerName
        {
            get { return _ToPlayerName ?? ""; }
            set { _ToPlayerName = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool ToPlayerNameSpecified
        {
            get { return _ToPlayerName != null; }
            set
            {
                // Acts only when the requested state differs from the current one. Turning the
                // flag on while the field is null stores this.ToPlayerName, which is the empty
                // fallback at that moment, so the field becomes present and empty. Turning it off
                // clears the field to null, and repeating the current state leaves an existing
                // value untouched.
                if (value == (_ToPlayerName == null))
                    _ToPlayerName = value ? this.ToPlayerName : null;
            }
        }
        /// <summary>
        /// These two methods are reached by their names, ShouldSerializeX and ResetX, not by calls
        /// inside this class. The serializer uses the first to skip absent fields, and Reset clears
        /// the field back to absent.
        /// </summary>
        private bool ShouldSerializeToPlayerName() { return ToPlayerNameSpecified; }
        private void ResetToPlayerName() { ToPlayerNameSpecified = false; }

        /// <summary>
        /// Worked example: on a new instance ToPlayerPoint reads 0 and ToPlayerPointSpecified is
        /// false, so tag 4 is left out. Assigning ToPlayerPoint = 0 stores 0 rather than null, the
        /// flag becomes true, and tag 4 is written with value 0.
        /// </summary>
        private int? _ToPlayerPoint = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"ToPlayerPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ToPlayerPoint
        {
            get { return _ToPlayerPoint ?? default(int); }
            set { _ToPlayerPoint = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool ToPlayerPointSpecified
        {
            get { return _ToPlayerPoint != null; }
            set
            {
                // The (int?) cast gives both branches of the conditional a common type. Without
                // it, an int and a bare null have no common type and the line would not compile.
                if (value == (_ToPlayerPoint == null))
                    _ToPlayerPoint = value ? this.ToPlayerPoint : (int?)null;
            }
        }
        private bool ShouldSerializeToPlayerPoint() { return ToPlayerPointSpecified; }
        private void ResetToPlayerPoint() { ToPlayerPointSpecified = false; }

        /// <summary>
        /// Unsigned 32-bit optional value. An unset value reads as 0, so check EndTSSpecified
        /// before treating 0 as meaningful.
        /// </summary>
        private uint? _EndTS = null;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"EndTS", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint EndTS
        {
            get { return _EndTS ?? default(uint); }
            set { _EndTS = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool EndTSSpecified
        {
            get { return _EndTS != null; }
            set
            {
                if (value == (_EndTS == null))
                    _EndTS = value ? this.EndTS : (uint?)null;
            }
        }
        private bool ShouldSerializeEndTS() { return EndTSSpecified; }
        private void ResetEndTS() { EndTSSpecified = false; }

        /// <summary>
        /// Has no initializer but still starts at 0 as an int field. Because it is required, that 0
        /// is written out even when Result is never assigned.
        /// </summary>
        private int _Result;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"Result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Result
        {
            get { return _Result; }
            set { _Result = value; }
        }

        /// <summary>
        /// Typed int in this message, while CSPVPEndRes declares a member of the same name as a
        /// string. The two are separate fields and are not interchangeable.
        /// </summary>
        private int? _TotalRank = null;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"TotalRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int TotalRank
        {
            get { return _TotalRank ?? default(int); }
            set { _TotalRank = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TotalRankSpecified
        {
            get { return _TotalRank != null; }
            set
            {
                if (value == (_TotalRank == null))
                    _TotalRank = value ? this.TotalRank : (int?)null;
            }
        }
        private bool ShouldSerializeTotalRank() { return TotalRankSpecified; }
        private void ResetTotalRank() { TotalRankSpecified = false; }

        /// <summary>
        /// Same optional pattern as ToPlayerPoint: reading gives 0 when absent, and assigning any
        /// value, including 0, marks it present.
        /// </summary>
        private int? _Score = null;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"Score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Score
        {
            get { return _Score ?? default(int); }
            set { _Score = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool ScoreSpecified
        {
            get { return _Score != null; }
            set
            {
                if (value == (_Score == null))
                    _Score = value ? this.Score : (int?)null;
            }
        }
        private bool ShouldSerializeScore() { return ScoreSpecified; }
        private void ResetScore() { ScoreSpecified = false; }

        /// <summary>
        /// Repeated tag 9. The list is created once and has no setter, so callers add to it or
        /// clear it instead of replacing it. When merging into an existing instance, decoded
        /// entries are appended to what it already holds, and an empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _DestroyID = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(9, Name = @"DestroyID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> DestroyID
        {
            get { return _DestroyID; }
        }

        /// <summary>
        /// Holds fields read from the wire whose tags this class does not declare, so they can be
        /// written back out again. It stays null until something asks for it with createIfMissing
        /// set to true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit interface implementation, reachable only through IExtensible.
        /// Extensible.GetExtensionObject creates the store lazily through the ref field when asked
        /// to.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// 获取PVP服务器信息
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CSGetPVPDownAddrReq")]
    [global::System.Serializable]
    public class CSGetPVPDownAddrReq : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The only field is required, so even a default request carries RoomID 0 under tag 1.
        /// </summary>
        private ulong _RoomID = default(ulong);
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"RoomID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong RoomID
        {
            get { return _RoomID; }
            set { _RoomID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// 获取PVP服务器返回
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CSGetPVPDownAddrRes")]
    [global::System.Serializable]
    public class CSGetPVPDownAddrRes : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required in this reply, while CSPVPEndReq carries a Version as an optional field.
        /// </summary>
        private int _Version = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Version
        {
            get { return _Version; }
            set { _Version = value; }
        }

        /// <summary>
        /// Required string with no empty-string fallback in the getter, unlike the optional
        /// strings. Url returns null until it is assigned or read from a message.
        /// </summary>
        private string _Url = default(string);
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Url", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Url
        {
            get { return _Url; }
            set { _Url = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// 命令请求
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CSCmdPVPReq")]
    [global::System.Serializable]
    public class CSCmdPVPReq : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required opaque payload written as length-delimited bytes; this class never looks inside
        /// it. It stays null until assigned, and the getter hands back the stored array itself.
        /// </summary>
        private byte[] _Cmd = default(byte[]);
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Cmd", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] Cmd
        {
            get { return _Cmd; }
            set { _Cmd = value; }
        }

        /// <summary>
        /// Required alongside Cmd, so each command request carries a frame index, 0 when unset.
        /// </summary>
        private int _FrameIndex = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"FrameIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int FrameIndex
        {
            get { return _FrameIndex; }
            set { _FrameIndex = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// 命令响应
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CSCmdPVPRes")]
    [global::System.Serializable]
    public class CSCmdPVPRes : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Declares no fields, so an empty reply still decodes. Any fields that arrive under tags
        /// go to the extension store.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// 指令
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CSGetFrameReq")]
    [global::System.Serializable]
    public class CSGetFrameReq : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Both frame bounds are required and are carried exactly as set. This class applies no
        /// ordering or range check between BegFrameID and EndFrameID.
        /// </summary>
        private int _BegFrameID = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"BegFrameID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int BegFrameID
        {
            get { return _BegFrameID; }
            set { _BegFrameID = value; }
        }

        private int _EndFrameID = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"EndFrameID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int EndFrameID
        {
            get { return _EndFrameID; }
            set { _EndFrameID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// 指令响应
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CSGetFrameRes")]
    [global::System.Serializable]
    public class CSGetFrameRes : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Repeated byte-array field. Each entry is its own length-delimited blob under tag 1, and
        /// the list keeps the order in which entries were decoded.
        /// </summary>
        private readonly global::System.Collections.Generic.List<byte[]> _Body = new global::System.Collections.Generic.List<byte[]>();
        [global::ProtoBuf.ProtoMember(1, Name = @"Body", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<byte[]> Body
        {
            get { return _Body; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// PVP结束后请求
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CSPVPEndReq")]
    [global::System.Serializable]
    public class CSPVPEndReq : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Repeated ints under tag 1. They share a getter-only, fill-in-place list with LoseID, and
        /// an empty list sends nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _DestroyID = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name = @"DestroyID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> DestroyID
        {
            get { return _DestroyID; }
        }

        /// <summary>
        /// Independent of DestroyID. No relation between the two lists, such as equal length, is
        /// enforced here.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _LoseID = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(2, Name = @"LoseID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> LoseID
        {
            get { return _LoseID; }
        }

        /// <summary>
        /// Optional int that reads 0 when absent. AttackTimeSpecified is the only way to tell an
        /// unsent value from an explicit 0.
        /// </summary>
        private int? _AttackTime = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"AttackTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int AttackTime
        {
            get { return _AttackTime ?? default(int); }
            set { _AttackTime = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool AttackTimeSpecified
        {
            get { return _AttackTime != null; }
            set
            {
                if (value == (_AttackTime == null))
                    _AttackTime = value ? this.AttackTime : (int?)null;
            }
        }
        private bool ShouldSerializeAttackTime() { return AttackTimeSpecified; }
        private void ResetAttackTime() { AttackTimeSpecified = false; }

        /// <summary>
        /// Optional here but required in CSGetPVPDownAddrRes, so a sender may leave it out of this
        /// message.
        /// </summary>
        private int? _Version = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"Version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Version
        {
            get { return _Version ?? default(int); }
            set { _Version = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool VersionSpecified
        {
            get { return _Version != null; }
            set
            {
                if (value == (_Version == null))
                    _Version = value ? this.Version : (int?)null;
            }
        }
        private bool ShouldSerializeVersion() { return VersionSpecified; }
        private void ResetVersion() { VersionSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// PVP结束后响应
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CSPVPEndRes")]
    [global::System.Serializable]
    public class CSPVPEndRes : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Optional string that reads as "" when absent. TimeRankSpecified distinguishes that from
        /// a sent empty string.
        /// </summary>
        private string _TimeRank = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"TimeRank", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string TimeRank
        {
            get { return _TimeRank ?? ""; }
            set { _TimeRank = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TimeRankSpecified
        {
            get { return _TimeRank != null; }
            set
            {
                if (value == (_TimeRank == null))
                    _TimeRank = value ? this.TimeRank : null;
            }
        }
        private bool ShouldSerializeTimeRank() { return TimeRankSpecified; }
        private void ResetTimeRank() { TimeRankSpecified = false; }

        private string _TowerRank = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"TowerRank", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string TowerRank
        {
            get { return _TowerRank ?? ""; }
            set { _TowerRank = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TowerRankSpecified
        {
            get { return _TowerRank != null; }
            set
            {
                if (value == (_TowerRank == null))
                    _TowerRank = value ? this.TowerRank : null;
            }
        }
        private bool ShouldSerializeTowerRank() { return TowerRankSpecified; }
        private void ResetTowerRank() { TowerRankSpecified = false; }

        /// <summary>
        /// A string in this message, unlike the int TotalRank in CSPVPBattleInfo. The Specified
        /// setter follows the same on-only-when-null rule as the other strings.
        /// </summary>
        private string _TotalRank = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"TotalRank", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string TotalRank
        {
            get { return _TotalRank ?? ""; }
            set { _TotalRank = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool TotalRankSpecified
        {
            get { return _TotalRank != null; }
            set
            {
                if (value == (_TotalRank == null))
                    _TotalRank = value ? this.TotalRank : null;
            }
        }
        private bool ShouldSerializeTotalRank() { return TotalRankSpecified; }
        private void ResetTotalRank() { TotalRankSpecified = false; }

        /// <summary>
        /// Optional int points value, with 0 returned both when absent and when sent as 0.
        /// </summary>
        private int? _Points = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"Points", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Points
        {
            get { return _Points ?? default(int); }
            set { _Points = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool PointsSpecified
        {
            get { return _Points != null; }
            set
            {
                if (value == (_Points == null))
                    _Points = value ? this.Points : (int?)null;
            }
        }
        private bool ShouldSerializePoints() { return PointsSpecified; }
        private void ResetPoints() { PointsSpecified = false; }

        /// <summary>
        /// Carried as an int, not a bool, so values other than 0 and 1 pass through unchanged. An
        /// unset value reads as 0 unless IsWinSpecified says otherwise.
        /// </summary>
        private int? _IsWin = null;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"IsWin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int IsWin
        {
            get { return _IsWin ?? default(int); }
            set { _IsWin = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool IsWinSpecified
        {
            get { return _IsWin != null; }
            set
            {
                if (value == (_IsWin == null))
                    _IsWin = value ? this.IsWin : (int?)null;
            }
        }
        private bool ShouldSerializeIsWin() { return IsWinSpecified; }
        private void ResetIsWin() { IsWinSpecified = false; }

        /// <summary>
        /// Optional int status. Any meaning of its values is defined outside this contract.
        /// </summary>
        private int? _Status = null;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"Status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Status
        {
            get { return _Status ?? default(int); }
            set { _Status = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool StatusSpecified
        {
            get { return _Status != null; }
            set
            {
                if (value == (_Status == null))
                    _Status = value ? this.Status : (int?)null;
            }
        }
        private bool ShouldSerializeStatus() { return StatusSpecified; }
        private void ResetStatus() { StatusSpecified = false; }

        /// <summary>
        /// Also an int flag rather than a bool, with the same absent-reads-as-0 rule.
        /// </summary>
        private int? _IsError = null;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"IsError", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int IsError
        {
            get { return _IsError ?? default(int); }
            set { _IsError = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool IsErrorSpecified
        {
            get { return _IsError != null; }
            set
            {
                if (value == (_IsError == null))
                    _IsError = value ? this.IsError : (int?)null;
            }
        }
        private bool ShouldSerializeIsError() { return IsErrorSpecified; }
        private void ResetIsError() { IsErrorSpecified = false; }

        /// <summary>
        /// Last optional field, tag 8. Clearing HonourSpecified drops it from the next
        /// serialization.
        /// </summary>
        private int? _Honour = null;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"Honour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Honour
        {
            get { return _Honour ?? default(int); }
            set { _Honour = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool HonourSpecified
        {
            get { return _Honour != null; }
            set
            {
                if (value == (_Honour == null))
                    _Honour = value ? this.Honour : (int?)null;
            }
        }
        private bool ShouldSerializeHonour() { return HonourSpecified; }
        private void ResetHonour() { HonourSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// 上报Info信息
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CSReportPVPInfoReq")]
    [global::System.Serializable]
    public class CSReportPVPInfoReq : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Repeated nested messages under tag 1, each written as a length-delimited sub-message.
        /// Add entries to the existing list, since there is no setter.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CSBattleCard> _BattleCards = new global::System.Collections.Generic.List<CSBattleCard>();
        [global::ProtoBuf.ProtoMember(1, Name = @"BattleCards", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CSBattleCard> BattleCards
        {
            get { return _BattleCards; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Reply with no declared fields. Receiving it carries no data beyond whatever lands in the
    /// extension store.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CSReportPVPInfoRes")]
    [global::System.Serializable]
    public class CSReportPVPInfoRes : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// 开始PVP战斗 - 请求完整的玩家战斗数据 
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CSStartPVPFightReq")]
    [global::System.Serializable]
    public class CSStartPVPFightReq : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Carries no fields, so sending this message is the whole request.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::ProtoBuf.ProtoContract(Name = @"CSStartPVPFightRes")]
    [global::System.Serializable]
    public class CSStartPVPFightRes : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Repeated nested fighter entries, decoded in wire order into the existing list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CSFighterInfo> _FighterList = new global::System.Collections.Generic.List<CSFighterInfo>();
        [global::ProtoBuf.ProtoMember(1, Name = @"FighterList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CSFighterInfo> FighterList
        {
            get { return _FighterList; }
        }

        /// <summary>
        /// Optional here, unlike the required RoomID in CSPVPBattleInfo and CSGetPVPDownAddrReq. A
        /// reply without tag 2 reads RoomID as 0 with RoomIDSpecified false.
        /// </summary>
        private ulong? _RoomID = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"RoomID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong RoomID
        {
            get { return _RoomID ?? default(ulong); }
            set { _RoomID = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool RoomIDSpecified
        {
            get { return _RoomID != null; }
            set
            {
                // The (ulong?) cast lets the conditional mix a ulong branch with null. Turning the
                // flag on while unset stores 0.
                if (value == (_RoomID == null))
                    _RoomID = value ? this.RoomID : (ulong?)null;
            }
        }
        private bool ShouldSerializeRoomID() { return RoomIDSpecified; }
        private void ResetRoomID() { RoomIDSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
