/*
 * Holds a protobuf-net message with one player's PvP summary: uint counters, a float win rate,
 * season and open-time strings, an Open flag, a uint named Ho, and two repeated lists of
 * SoldersInfo and CSPVPSkillInfo. Each optional scalar or string sits in a nullable backing field,
 * where null means absent on the wire. The public getter hides that null behind 0, 0f, false or an
 * empty string. The Specified property, ShouldSerialize method and Reset method of a member all
 * read or clear that one field, so presence and value stay tied together. The two lists are
 * created once and exposed only through getters, so code fills them in place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
using System.Xml.Serialization;
namespace cs
{
    /// <summary>
    /// The wire layout is set by the field numbers below, not by the property names, so renumbering
    /// a member breaks exchange with peers that still use the old number.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = "CSGetPvPPlayerBaseInfoRes")]
    [global::System.Serializable]
    public class CSGetPvPPlayerBaseInfoRes : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Field 1 is written as a varint, since TwosComplement on a uint gives plain varint
        /// encoding: values 0 to 127 take one byte, and the top of the uint range takes five.
        /// IsRequired = false lets ShouldSerializeWinCount leave it out while it is unset.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "WinCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint WinCount
        {
            get
            {
                // Unset reads as 0, so an absent count and a real zero look the same unless
                // WinCountSpecified is checked.
                return (this._WinCount != null) ? this._WinCount.Value : 0u;
            }
            set
            {
                // Any assignment, 0 included, marks the field present, and it will then be
                // written.
                this._WinCount = new global::System.Nullable<uint>(value);
            }
        }

        /// <summary>
        /// XmlIgnore keeps XmlSerializer from emitting this flag as its own element, and
        /// Browsable(false) hides it from property grids.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool WinCountSpecified
        {
            get
            {
                return this._WinCount != null;
            }
            set
            {
                // flag is true only when the request changes presence, that is true while the
                // field is null or false while it holds a value. Otherwise the setter does
                // nothing, so a present value is kept as it is.
                bool flag = value == (this._WinCount == null);
                if (flag)
                {
                    // On a fresh object, WinCountSpecified = true stores 0 (the getter's default),
                    // so 0 is then sent. After WinCount = 7, WinCountSpecified = false stores null
                    // and WinCount reads 0 again.
                    this._WinCount = (value ? new global::System.Nullable<uint>(this.WinCount) : default(global::System.Nullable<uint>));
                }
            }
        }

        /// <summary>
        /// protobuf-net looks this up by name (ShouldSerialize plus the member name) to decide
        /// whether to write field 1, so it must agree with the Specified getter.
        /// </summary>
        private bool ShouldSerializeWinCount()
        {
            return this.WinCountSpecified;
        }

        /// <summary>
        /// Clears presence by going through the Specified setter, which nulls the field; the getter
        /// then returns 0.
        /// </summary>
        private void ResetWinCount()
        {
            this.WinCountSpecified = false;
        }

        /// <summary>
        /// FixedSize writes the float as a 4-byte fixed32 whatever its magnitude, unlike the varint
        /// counters around it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "WinPercentage", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float WinPercentage
        {
            get
            {
                // Absent reads as 0f. NaN or infinity given to the setter are stored as they are
                // and count as present.
                return (this._WinPercentage != null) ? this._WinPercentage.Value : 0f;
            }
            set
            {
                this._WinPercentage = new global::System.Nullable<float>(value);
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool WinPercentageSpecified
        {
            get
            {
                return this._WinPercentage != null;
            }
            set
            {
                // Same presence toggle as the other flags: true on an unset field stores 0f, which
                // is then written explicitly.
                bool flag = value == (this._WinPercentage == null);
                if (flag)
                {
                    this._WinPercentage = (value ? new global::System.Nullable<float>(this.WinPercentage) : default(global::System.Nullable<float>));
                }
            }
        }

        private bool ShouldSerializeWinPercentage()
        {
            return this.WinPercentageSpecified;
        }

        private void ResetWinPercentage()
        {
            this.WinPercentageSpecified = false;
        }

        /// <summary>
        /// Field 3 follows the same optional-uint pattern as WinCount: a varint on the wire and 0
        /// when absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "LongestWin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint LongestWin
        {
            get
            {
                return (this._LongestWin != null) ? this._LongestWin.Value : 0u;
            }
            set
            {
                this._LongestWin = new global::System.Nullable<uint>(value);
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool LongestWinSpecified
        {
            get
            {
                return this._LongestWin != null;
            }
            set
            {
                bool flag = value == (this._LongestWin == null);
                if (flag)
                {
                    this._LongestWin = (value ? new global::System.Nullable<uint>(this.LongestWin) : default(global::System.Nullable<uint>));
                }
            }
        }

        private bool ShouldSerializeLongestWin()
        {
            return this.LongestWinSpecified;
        }

        private void ResetLongestWin()
        {
            this.LongestWinSpecified = false;
        }

        /// <summary>
        /// Field 4. As with every uint here, assigning 0 still counts as present and is written,
        /// while leaving it unset omits it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "LeftChallengeCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint LeftChallengeCount
        {
            get
            {
                return (this._LeftChallengeCount != null) ? this._LeftChallengeCount.Value : 0u;
            }
            set
            {
                this._LeftChallengeCount = new global::System.Nullable<uint>(value);
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool LeftChallengeCountSpecified
        {
            get
            {
                return this._LeftChallengeCount != null;
            }
            set
            {
                bool flag = value == (this._LeftChallengeCount == null);
                if (flag)
                {
                    this._LeftChallengeCount = (value ? new global::System.Nullable<uint>(this.LeftChallengeCount) : default(global::System.Nullable<uint>));
                }
            }
        }

        private bool ShouldSerializeLeftChallengeCount()
        {
            return this.LeftChallengeCountSpecified;
        }

        private void ResetLeftChallengeCount()
        {
            this.LeftChallengeCountSpecified = false;
        }

        /// <summary>
        /// Fields 5 and 6 are independent uints. Nothing here checks one against the other, so any
        /// pair of values round-trips unchanged.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "RankPvpSection", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint RankPvpSection
        {
            get
            {
                return (this._RankPvpSection != null) ? this._RankPvpSection.Value : 0u;
            }
            set
            {
                this._RankPvpSection = new global::System.Nullable<uint>(value);
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool RankPvpSectionSpecified
        {
            get
            {
                return this._RankPvpSection != null;
            }
            set
            {
                bool flag = value == (this._RankPvpSection == null);
                if (flag)
                {
                    this._RankPvpSection = (value ? new global::System.Nullable<uint>(this.RankPvpSection) : default(global::System.Nullable<uint>));
                }
            }
        }

        private bool ShouldSerializeRankPvpSection()
        {
            return this.RankPvpSectionSpecified;
        }

        private void ResetRankPvpSection()
        {
            this.RankPvpSectionSpecified = false;
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = "RankPvpSubSection", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint RankPvpSubSection
        {
            get
            {
                return (this._RankPvpSubSection != null) ? this._RankPvpSubSection.Value : 0u;
            }
            set
            {
                this._RankPvpSubSection = new global::System.Nullable<uint>(value);
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool RankPvpSubSectionSpecified
        {
            get
            {
                return this._RankPvpSubSection != null;
            }
            set
            {
                bool flag = value == (this._RankPvpSubSection == null);
                if (flag)
                {
                    this._RankPvpSubSection = (value ? new global::System.Nullable<uint>(this.RankPvpSubSection) : default(global::System.Nullable<uint>));
                }
            }
        }

        private bool ShouldSerializeRankPvpSubSection()
        {
            return this.RankPvpSubSectionSpecified;
        }

        private void ResetRankPvpSubSection()
        {
            this.RankPvpSubSectionSpecified = false;
        }

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = "Points", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint Points
        {
            get
            {
                return (this._Points != null) ? this._Points.Value : 0u;
            }
            set
            {
                this._Points = new global::System.Nullable<uint>(value);
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool PointsSpecified
        {
            get
            {
                return this._Points != null;
            }
            set
            {
                bool flag = value == (this._Points == null);
                if (flag)
                {
                    this._Points = (value ? new global::System.Nullable<uint>(this.Points) : default(global::System.Nullable<uint>));
                }
            }
        }

        private bool ShouldSerializePoints()
        {
            return this.PointsSpecified;
        }

        private void ResetPoints()
        {
            this.PointsSpecified = false;
        }

        /// <summary>
        /// Field 8 has no tie to WinCount in this code: nothing checks wins against battles, and
        /// WinPercentage is carried as its own value rather than computed from them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = "BattleCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint BattleCount
        {
            get
            {
                return (this._BattleCount != null) ? this._BattleCount.Value : 0u;
            }
            set
            {
                this._BattleCount = new global::System.Nullable<uint>(value);
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool BattleCountSpecified
        {
            get
            {
                return this._BattleCount != null;
            }
            set
            {
                bool flag = value == (this._BattleCount == null);
                if (flag)
                {
                    this._BattleCount = (value ? new global::System.Nullable<uint>(this.BattleCount) : default(global::System.Nullable<uint>));
                }
            }
        }

        private bool ShouldSerializeBattleCount()
        {
            return this.BattleCountSpecified;
        }

        private void ResetBattleCount()
        {
            this.BattleCountSpecified = false;
        }

        /// <summary>
        /// DataFormat.Default on a string gives the length-prefixed UTF-8 encoding. The text is
        /// passed through as is and is not parsed into a time type here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = "SeasonStartTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string SeasonStartTime
        {
            get
            {
                // Unset reads as an empty string, so "" can mean either absent or an explicitly
                // sent empty string; SeasonStartTimeSpecified tells them apart.
                return this._SeasonStartTime ?? "";
            }
            set
            {
                // Assigning null clears presence. Assigning "" marks the field present, so an
                // empty field is written.
                this._SeasonStartTime = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool SeasonStartTimeSpecified
        {
            get
            {
                return this._SeasonStartTime != null;
            }
            set
            {
                bool flag = value == (this._SeasonStartTime == null);
                if (flag)
                {
                    // Turning presence on for an unset string stores the getter's "", so a
                    // zero-length string is written. Turning it off drops the stored text.
                    this._SeasonStartTime = (value ? this.SeasonStartTime : null);
                }
            }
        }

        private bool ShouldSerializeSeasonStartTime()
        {
            return this.SeasonStartTimeSpecified;
        }

        private void ResetSeasonStartTime()
        {
            this.SeasonStartTimeSpecified = false;
        }

        /// <summary>
        /// Field 10 follows the same presence and empty-string rules as field 9.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = "SeasonEndTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string SeasonEndTime
        {
            get
            {
                return this._SeasonEndTime ?? "";
            }
            set
            {
                this._SeasonEndTime = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool SeasonEndTimeSpecified
        {
            get
            {
                return this._SeasonEndTime != null;
            }
            set
            {
                bool flag = value == (this._SeasonEndTime == null);
                if (flag)
                {
                    this._SeasonEndTime = (value ? this.SeasonEndTime : null);
                }
            }
        }

        private bool ShouldSerializeSeasonEndTime()
        {
            return this.SeasonEndTimeSpecified;
        }

        private void ResetSeasonEndTime()
        {
            this.SeasonEndTimeSpecified = false;
        }

        /// <summary>
        /// Field 11 gets the same optional-uint handling as the counters above, reading 0 when
        /// absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = "Ho", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint Ho
        {
            get
            {
                return (this._Ho != null) ? this._Ho.Value : 0u;
            }
            set
            {
                this._Ho = new global::System.Nullable<uint>(value);
            }
        }

        /// <summary>
        /// The attribute order differs from the other flags but has no effect on behaviour.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [global::System.Xml.Serialization.XmlIgnore]
        public bool HoSpecified
        {
            get
            {
                return this._Ho != null;
            }
            set
            {
                bool flag = value == (this._Ho == null);
                if (flag)
                {
                    this._Ho = (value ? new global::System.Nullable<uint>(this.Ho) : default(global::System.Nullable<uint>));
                }
            }
        }

        private bool ShouldSerializeHo()
        {
            return this.HoSpecified;
        }

        private void ResetHo()
        {
            this.HoSpecified = false;
        }

        /// <summary>
        /// Repeated field 12 has no Specified flag and no ShouldSerialize method. An empty list
        /// writes nothing, and each element is written as its own field-12 record.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, Name = "PlayerSoldersInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<SoldersInfo> PlayerSoldersInfo
        {
            get
            {
                // Returns the one list this instance owns. With no setter, callers and the
                // deserializer add to it rather than replace it, and it is never null.
                return this._PlayerSoldersInfo;
            }
        }

        /// <summary>
        /// Repeated field 13 is handled exactly like field 12.
        /// </summary>
        [global::ProtoBuf.ProtoMember(13, Name = "PlayerSkills", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CSPVPSkillInfo> PlayerSkills
        {
            get
            {
                return this._PlayerSkills;
            }
        }

        /// <summary>
        /// Fields 14 and 15 are optional strings with the same empty-string default and presence
        /// rules as the season times.
        /// </summary>
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = "OpenTime1", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string OpenTime1
        {
            get
            {
                return this._OpenTime1 ?? "";
            }
            set
            {
                this._OpenTime1 = value;
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.Xml.Serialization.XmlIgnore]
        public bool OpenTime1Specified
        {
            get
            {
                return this._OpenTime1 != null;
            }
            set
            {
                bool flag = value == (this._OpenTime1 == null);
                if (flag)
                {
                    this._OpenTime1 = (value ? this.OpenTime1 : null);
                }
            }
        }

        private bool ShouldSerializeOpenTime1()
        {
            return this.OpenTime1Specified;
        }

        private void ResetOpenTime1()
        {
            this.OpenTime1Specified = false;
        }

        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = "OpenTime2", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string OpenTime2
        {
            get
            {
                return this._OpenTime2 ?? "";
            }
            set
            {
                this._OpenTime2 = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool OpenTime2Specified
        {
            get
            {
                return this._OpenTime2 != null;
            }
            set
            {
                bool flag = value == (this._OpenTime2 == null);
                if (flag)
                {
                    this._OpenTime2 = (value ? this.OpenTime2 : null);
                }
            }
        }

        private bool ShouldSerializeOpenTime2()
        {
            return this.OpenTime2Specified;
        }

        private void ResetOpenTime2()
        {
            this.OpenTime2Specified = false;
        }

        /// <summary>
        /// For a bool, DataFormat.Default writes a varint of 0 or 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = "Open", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Open
        {
            get
            {
                // Absent reads as false, so an unset flag and an explicit false look the same
                // unless OpenSpecified is checked.
                return this._Open != null && this._Open.Value;
            }
            set
            {
                this._Open = new global::System.Nullable<bool>(value);
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.Xml.Serialization.XmlIgnore]
        public bool OpenSpecified
        {
            get
            {
                return this._Open != null;
            }
            set
            {
                bool flag = value == (this._Open == null);
                if (flag)
                {
                    // On an unset field, true stores false, so an explicit false is then sent.
                    this._Open = (value ? new global::System.Nullable<bool>(this.Open) : default(global::System.Nullable<bool>));
                }
            }
        }

        private bool ShouldSerializeOpen()
        {
            return this.OpenSpecified;
        }

        private void ResetOpen()
        {
            this.OpenSpecified = false;
        }

        /// <summary>
        /// This explicit IExtensible implementation lets protobuf-net keep fields it does not
        /// recognise in extensionObject. When createIfMissing is true,
        /// Extensible.GetExtensionObject creates that store on first use.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// In these backing fields, null means the member is absent and is skipped on
        /// serialization; the public getters never expose that null.
        /// </summary>
        private global::System.Nullable<uint> _WinCount;

        private global::System.Nullable<float> _WinPercentage;

        private global::System.Nullable<uint> _LongestWin;

        private global::System.Nullable<uint> _LeftChallengeCount;

        private global::System.Nullable<uint> _RankPvpSection;

        private global::System.Nullable<uint> _RankPvpSubSection;

        private global::System.Nullable<uint> _Points;

        private global::System.Nullable<uint> _BattleCount;

        private string _SeasonStartTime;

        private string _SeasonEndTime;

        private global::System.Nullable<uint> _Ho;

        /// <summary>
        /// Readonly and created at construction, which is why the PlayerSoldersInfo getter can
        /// never return null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<SoldersInfo> _PlayerSoldersInfo = new global::System.Collections.Generic.List<SoldersInfo>();

        private readonly global::System.Collections.Generic.List<CSPVPSkillInfo> _PlayerSkills = new global::System.Collections.Generic.List<CSPVPSkillInfo>();

        private string _OpenTime1;

        private string _OpenTime2;

        private global::System.Nullable<bool> _Open;

        /// <summary>
        /// Created lazily by GetExtensionObject, and stays null while no unknown fields have been
        /// met.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
    }
}
