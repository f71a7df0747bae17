/*
 * Defines protobuf-net contracts for corps records and a wrapper that carries them as one repeated
 * field. Each record is keyed by three required integers, corpType, level and unitId, followed by
 * twenty optional text, cost and ordering values and one repeated integer list. Deserializing
 * corpsConfigArray fills its items in stream order. Missing optional members keep their initial
 * values, which match the declared defaults, and both classes keep an extension object for unknown
 * tags.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace dataconfig
{
    /// <summary>
    /// Tags 1 to 3 have no default and are always written. Tags 4 to 24, except 21, are optional
    /// and skipped on write whenever they equal their declared default.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"corpsConfig")]
    public class corpsConfig : IExtensible
    {
        /// <summary>
        /// Only these three are required. A record that leaves them at 0 still writes them as three
        /// two-byte pairs, such as 0x08 0x00 for corpType.
        /// </summary>
        private int _corpType;
        private int _level;
        private int _unitId;
        /// <summary>
        /// Every string starts as string.Empty to agree with DefaultValue(""). An unset string is
        /// omitted on write and comes back empty, not null, after a read.
        /// </summary>
        private string _name = string.Empty;
        private string _specialDesc = string.Empty;
        private string _baseDesc = string.Empty;
        private string _skillName1 = string.Empty;
        private string _skillName1Descrb = string.Empty;
        private string _skillName2 = string.Empty;
        private string _skillName2Descrb = string.Empty;
        /// <summary>
        /// Integer fields start at 0, matching DefaultValue(default(int)). A stored 0 is therefore
        /// not written and reads back the same as a missing value.
        /// </summary>
        private int _Unlocked;
        private string _DesType = string.Empty;
        private string _thumbName = string.Empty;
        private string _AttackTypeRange = string.Empty;
        private string _AttackType = string.Empty;
        /// <summary>
        /// needGold, needStone and needSteel are TwosComplement varints. For example, 150 encodes
        /// as 0x96 0x01, while a negative amount always takes ten bytes.
        /// </summary>
        private int _needGold;
        private int _needStone;
        private int _needSteel;
        private int _battleType;
        private int _buildingLevel;
        /// <summary>
        /// Readonly list. protobuf-net appends each decoded tag 21 value, written unpacked behind
        /// the two-byte key 0xA8 0x01.
        /// </summary>
        private readonly List<int> _attrs = new List<int>();
        private int _UIpriority;
        private int _summonCost;
        private int _summonCount;
        private IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"corpType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int corpType
        {
            get { return _corpType; }
            set { _corpType = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"unitId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int unitId
        {
            get { return _unitId; }
            set { _unitId = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"specialDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string specialDesc
        {
            get { return _specialDesc; }
            set { _specialDesc = value; }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"baseDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string baseDesc
        {
            get { return _baseDesc; }
            set { _baseDesc = value; }
        }

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"skillName1", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string skillName1
        {
            get { return _skillName1; }
            set { _skillName1 = value; }
        }

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"skillName1Descrb", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string skillName1Descrb
        {
            get { return _skillName1Descrb; }
            set { _skillName1Descrb = value; }
        }

        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"skillName2", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string skillName2
        {
            get { return _skillName2; }
            set { _skillName2 = value; }
        }

        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"skillName2Descrb", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string skillName2Descrb
        {
            get { return _skillName2Descrb; }
            set { _skillName2Descrb = value; }
        }

        /// <summary>
        /// Unlocked is an int, not a bool. Any integer value passes through unchanged, and only 0
        /// is omitted on write.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"Unlocked", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Unlocked
        {
            get { return _Unlocked; }
            set { _Unlocked = value; }
        }

        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"DesType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string DesType
        {
            get { return _DesType; }
            set { _DesType = value; }
        }

        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"thumbName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string thumbName
        {
            get { return _thumbName; }
            set { _thumbName = value; }
        }

        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"AttackTypeRange", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string AttackTypeRange
        {
            get { return _AttackTypeRange; }
            set { _AttackTypeRange = value; }
        }

        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"AttackType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string AttackType
        {
            get { return _AttackType; }
            set { _AttackType = value; }
        }

        /// <summary>
        /// From tag 16 on, keys no longer fit in one byte. The key for tag 16 is 128, encoded as
        /// 0x80 0x01, so each of these optional values costs at least three bytes when present.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"needGold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int needGold
        {
            get { return _needGold; }
            set { _needGold = value; }
        }

        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"needStone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int needStone
        {
            get { return _needStone; }
            set { _needStone = value; }
        }

        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"needSteel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int needSteel
        {
            get { return _needSteel; }
            set { _needSteel = value; }
        }

        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"battleType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int battleType
        {
            get { return _battleType; }
            set { _battleType = value; }
        }

        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"buildingLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buildingLevel
        {
            get { return _buildingLevel; }
            set { _buildingLevel = value; }
        }

        [global::ProtoBuf.ProtoMember(21, Name = @"attrs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> attrs
        {
            get { return _attrs; }
        }

        /// <summary>
        /// Optional with default 0, so records that never set a priority read back as 0 and tie
        /// with any record that stored 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name = @"UIpriority", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int UIpriority
        {
            get { return _UIpriority; }
            set { _UIpriority = value; }
        }

        [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name = @"summonCost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int summonCost
        {
            get { return _summonCost; }
            set { _summonCost = value; }
        }

        [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name = @"summonCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int summonCount
        {
            get { return _summonCount; }
            set { _summonCount = value; }
        }

        /// <summary>
        /// Returns or lazily creates the store for tags this record does not declare, so those tags
        /// are written back unchanged.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    
    }

    /// <summary>
    /// Top-level table message for corps records. Tag 1 repeats per record, each written as a
    /// length-delimited submessage.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"corpsConfigArray")]
    public class corpsConfigArray : IExtensible
    {
        /// <summary>
        /// Deserialization appends to this readonly list. Reading twice into the same instance
        /// therefore doubles its contents.
        /// </summary>
        private readonly List<corpsConfig> _items = new List<corpsConfig>();
        [global::ProtoBuf.ProtoMember(1, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<corpsConfig> items
        {
            get { return _items; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
