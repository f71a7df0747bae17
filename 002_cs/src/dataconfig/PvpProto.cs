/*
 * Declares protobuf-net message contracts for PvP configuration tables: population steps,
 * per-level skill data, skill display info, skill unlocks, and time and tower result rows. Each
 * row type has an Array wrapper that holds its rows as a repeated field 1. Deserializing a wrapper
 * with protobuf-net reads each field-1 entry into a new row and appends it to the wrapper's
 * get-only list. Members are matched on the wire by their ProtoMember numbers, so numbers must
 * stay fixed while property names may change. Every class implements IExtensible, so fields these
 * contracts do not know are kept and written back on reserialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace dataconfig
{
    /// <summary>
    /// Wrapper for a list of PVPGuide rows. The list is readonly and created with the object, so
    /// protobuf-net fills it with Add instead of replacing it. Deserializing into an instance that
    /// already holds rows appends to them.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PVPGuideArray")]
    public class PVPGuideArray : global::ProtoBuf.IExtensible
    {
        private readonly System.Collections.Generic.List<PVPGuide> _items = new System.Collections.Generic.List<PVPGuide>();
        /// <summary>
        /// Field 1 is repeated and not packed, so each row is written as its own length-delimited
        /// submessage after tag byte 0x0A (field 1, wire type 2). An empty list writes nothing and
        /// reads back as empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = "items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<PVPGuide> items
        {
            get { return _items; }
        }
        /// <summary>
        /// Holds wire fields that match no member of this class. It stays null until protobuf-net
        /// asks for it with createIfMissing true, so rows without unknown fields carry no extra
        /// object.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// This is an explicit interface implementation, so it is reachable only through
		/// IExtensible. Extensible.GetExtensionObject stores a newly created object back through
		/// the ref, so later calls reuse the same extension.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One population row with a required Level and two optional ints that default to zero.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PvpPopulation")]
    public class PvpPopulation : global::ProtoBuf.IExtensible
    {
        public PvpPopulation() {}
        
        private int _Level;
        /// <summary>
        /// IsRequired makes protobuf-net write Level even when it is 0. For example, Level 5
        /// encodes as 0x08 (field 1, varint) followed by 0x05.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Level
        {
            get { return _Level; }
            set { _Level = value; }
        }
        private int _ExtraPopulation;
        /// <summary>
        /// Optional with DefaultValue 0, so a value of 0 is skipped on write. A row without this
        /// field reads back as 0 because the backing field starts at 0, which means "absent" and
        /// "zero" cannot be told apart.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="ExtraPopulation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ExtraPopulation
        {
            get { return _ExtraPopulation; }
            set { _ExtraPopulation = value; }
        }
        private int _EnergyCost;
        /// <summary>
        /// TwosComplement writes the int as a plain varint. A cost of 3 takes one byte, but any
        /// negative cost such as -1 takes ten bytes. Switching this member to another DataFormat
        /// would change its bytes and break existing data.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="EnergyCost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int EnergyCost
        {
            get { return _EnergyCost; }
            set { _EnergyCost = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Wrapper for PvpPopulation rows. Rows keep their wire order, and nothing here sorts them or
    /// rejects two rows with the same Level.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PvpPopulationArray")]
    public class PvpPopulationArray : global::ProtoBuf.IExtensible
    {
        private readonly System.Collections.Generic.List<PvpPopulation> _items = new System.Collections.Generic.List<PvpPopulation>();
        [global::ProtoBuf.ProtoMember(1, Name = "items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<PvpPopulation> items
        {
            get { return _items; }
        }
        private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Per-level skill numbers with 28 members. id, level, dropArea and skillType are required; the
    /// rest are optional and fall back to 0, empty strings or empty lists when absent.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PvpSkillData")]
    public class PvpSkillData : global::ProtoBuf.IExtensible
    {
        public PvpSkillData() {}
        
        private int _id;
        /// <summary>
        /// Required, so id is written even at 0. Fields 1 to 15 fit in a one-byte tag, such as 0x08
        /// here, while fields 16 and up need two bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _level;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private int _dropArea;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="dropArea", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dropArea
        {
            get { return _dropArea; }
            set { _dropArea = value; }
        }
        private int _skillType;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="skillType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int skillType
        {
            get { return _skillType; }
            set { _skillType = value; }
        }
        private readonly System.Collections.Generic.List<int> _attackTime = new System.Collections.Generic.List<int>();
        /// <summary>
        /// Repeated int without IsPacked, so each entry is its own field-5 varint after tag 0x28.
        /// For example, [100, 200] is written as 0x28 0x64 0x28 0xC8 0x01, because 200 needs two
        /// varint bytes. Entry order is kept.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name = "attackTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> attackTime
        {
            get { return _attackTime; }
        }
  
        private int _attackFrequency;
        /// <summary>
        /// This is the first of the optional int members in this class. Each one is skipped on
        /// write when it is 0 and reads back as 0 when missing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="attackFrequency", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int attackFrequency
        {
            get { return _attackFrequency; }
            set { _attackFrequency = value; }
        }
        private int _lastTime;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="lastTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int lastTime
        {
            get { return _lastTime; }
            set { _lastTime = value; }
        }
        private float _effectRange;
        /// <summary>
        /// FixedSize writes the float as four little-endian bytes with wire type 5. For example,
        /// 2.5 becomes tag 0x45 followed by 00 00 20 40. A value of 0 is skipped.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name="effectRange", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float effectRange
        {
            get { return _effectRange; }
            set { _effectRange = value; }
        }
        private float _AvailableRange;
        /// <summary>
        /// Uses the same four-byte float encoding as effectRange, at field 9 with tag 0x4D. A range
        /// set to 0 and a missing range both read back as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="AvailableRange", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float AvailableRange
        {
            get { return _AvailableRange; }
            set { _AvailableRange = value; }
        }
        private int _PercentDamage;
        /// <summary>
        /// Fields 10 to 16 are independent optional ints. Nothing in this contract combines
        /// PercentDamage, RealDamage and the per-target values, or checks their ranges.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name="PercentDamage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int PercentDamage
        {
            get { return _PercentDamage; }
            set { _PercentDamage = value; }
        }
        private int _RealDamage;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name="RealDamage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int RealDamage
        {
            get { return _RealDamage; }
            set { _RealDamage = value; }
        }
        private int _ToTowerDamage;
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name="ToTowerDamage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ToTowerDamage
        {
            get { return _ToTowerDamage; }
            set { _ToTowerDamage = value; }
        }
        private int _ToSoldierDamage;
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name="ToSoldierDamage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ToSoldierDamage
        {
            get { return _ToSoldierDamage; }
            set { _ToSoldierDamage = value; }
        }
        private int _ToAiDamage;
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name="ToAiDamage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ToAiDamage
        {
            get { return _ToAiDamage; }
            set { _ToAiDamage = value; }
        }
        private int _ToWildsDamage;
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name="ToWildsDamage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ToWildsDamage
        {
            get { return _ToWildsDamage; }
            set { _ToWildsDamage = value; }
        }
        private int _ToSummonDamage;
        /// <summary>
        /// Field 16 is the first whose tag needs two bytes (0x80 0x01 for a varint). Each set
        /// member from here to field 28 therefore costs one byte more than the members above.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name="ToSummonDamage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ToSummonDamage
        {
            get { return _ToSummonDamage; }
            set { _ToSummonDamage = value; }
        }
        private int _SummonType;
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name="SummonType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int SummonType
        {
            get { return _SummonType; }
            set { _SummonType = value; }
        }
        /// <summary>
        /// The backing field starts as string.Empty to match DefaultValue(""). An empty string is
        /// skipped on write, and a missing field reads back as empty rather than null.
        /// </summary>
        private string _CammonTexture = string.Empty;
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name="CammonTexture", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string CammonTexture
        {
            get { return _CammonTexture; }
            set { _CammonTexture = value; }
        }
        private string _SummonFormation = string.Empty;
        /// <summary>
        /// Kept as one raw string; this contract neither parses nor validates its contents.
        /// </summary>
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name="SummonFormation", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string SummonFormation
        {
            get { return _SummonFormation; }
            set { _SummonFormation = value; }
        }
        private int _SummonGap;
        /// <summary>
        /// SummonGap through Speed are more optional ints with zero defaults. A value of 0 is never
        /// written, so a deliberate 0 reads back the same as no value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name="SummonGap", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int SummonGap
        {
            get { return _SummonGap; }
            set { _SummonGap = value; }
        }
        private int _MoveSpeed;
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name="MoveSpeed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int MoveSpeed
        {
            get { return _MoveSpeed; }
            set { _MoveSpeed = value; }
        }
        private int _AttackSpeed;
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name="AttackSpeed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int AttackSpeed
        {
            get { return _AttackSpeed; }
            set { _AttackSpeed = value; }
        }
        private int _TempLife;
        [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name="TempLife", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int TempLife
        {
            get { return _TempLife; }
            set { _TempLife = value; }
        }
        private int _Defense;
        [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name="Defense", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Defense
        {
            get { return _Defense; }
            set { _Defense = value; }
        }
        private int _Attack;
        [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name="Attack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Attack
        {
            get { return _Attack; }
            set { _Attack = value; }
        }
        private int _Speed;
        [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name="Speed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Speed
        {
            get { return _Speed; }
            set { _Speed = value; }
        }
        private readonly System.Collections.Generic.List<string> _upgradeMode1 = new System.Collections.Generic.List<string>();
        /// <summary>
        /// upgradeMode1 and upgradeMode2 are separate repeated string fields (27 and 28). Nothing
        /// keeps their lengths equal, and either may be empty. Field 27's tag takes two bytes, 0xDA
        /// 0x01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(27, Name = "upgradeMode1", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<string> upgradeMode1
        {
            get { return _upgradeMode1; }
        }

        private readonly System.Collections.Generic.List<string> _upgradeMode2 = new System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMember(28, Name = "upgradeMode2", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<string> upgradeMode2
        {
            get { return _upgradeMode2; }
        }
        private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Wrapper for PvpSkillData rows. Rows that share an id at different levels are just separate
    /// list entries; no lookup by id or level is built here.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PvpSkillDataArray")]
    public class PvpSkillDataArray : global::ProtoBuf.IExtensible
    {
        private readonly System.Collections.Generic.List<PvpSkillData> _items = new System.Collections.Generic.List<PvpSkillData>();
        [global::ProtoBuf.ProtoMember(1, Name = "items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<PvpSkillData> items
        {
            get { return _items; }
        }
        private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Display and control data for a skill. Members 1 to 4 and 9 to 12 are required; the rest are
    /// optional with zero or empty defaults.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PvpSkillInfo")]
    public class PvpSkillInfo : global::ProtoBuf.IExtensible
    {

        public PvpSkillInfo() {}
        private int _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _name;
        /// <summary>
        /// Required strings with no initialiser start as null, unlike the optional strings further
        /// down that start empty. A PvpSkillInfo built in code therefore has null name,
        /// short_description and description until they are set.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _short_description;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="short_description", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string short_description
        {
            get { return _short_description; }
            set { _short_description = value; }
        }
        private string _description;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="description", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string description
        {
            get { return _description; }
            set { _description = value; }
        }
        private int _SkillAiType;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="SkillAiType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int SkillAiType
        {
            get { return _SkillAiType; }
            set { _SkillAiType = value; }
        }
        private readonly System.Collections.Generic.List<int> _unlocked = new System.Collections.Generic.List<int>();
        /// <summary>
        /// unlocked, attrs and attrs_exhibtion are unpacked repeated ints at fields 6, 7 and 8,
        /// with one varint per entry. Order is kept, and nothing here ties any two of them to the
        /// same length.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, Name = "unlocked", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> unlocked
        {
            get { return _unlocked; }
        }
        private readonly System.Collections.Generic.List<int> _attrs = new System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(7, Name = "attrs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> attrs
        {
            get { return _attrs; }
        }
        private readonly System.Collections.Generic.List<int> _attrs_exhibtion = new System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(8, Name = "attrs_exhibtion", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> attrs_exhibtion
        {
            get { return _attrs_exhibtion; }
        }
        private bool _isHandRelease;
        /// <summary>
        /// Required bool, written every time as tag 0x48 followed by a one-byte varint: 0 for
        /// false, 1 for true.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name="isHandRelease", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool isHandRelease
        {
            get { return _isHandRelease; }
            set { _isHandRelease = value; }
        }
        private int _precooldown;
        /// <summary>
        /// precooldown and cooldown are required ints, written even when 0. Nothing here checks
        /// that either is non-negative or how the two relate.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name="precooldown", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int precooldown
        {
            get { return _precooldown; }
            set { _precooldown = value; }
        }
        private int _cooldown;
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name="cooldown", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int cooldown
        {
            get { return _cooldown; }
            set { _cooldown = value; }
        }
        private int _energyCost;
        [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name="energyCost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int energyCost
        {
            get { return _energyCost; }
            set { _energyCost = value; }
        }
        private string _skillIcon = string.Empty;
        /// <summary>
        /// Optional display strings from here on start empty and are skipped on write while empty,
        /// following the same rule as CammonTexture.
        /// </summary>
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name="skillIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string skillIcon
        {
            get { return _skillIcon; }
            set { _skillIcon = value; }
        }
        private string _skillIcon1 = string.Empty;
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name="skillIcon1", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string skillIcon1
        {
            get { return _skillIcon1; }
            set { _skillIcon1 = value; }
        }
        private string _skillType = string.Empty;
        /// <summary>
        /// This skillType is a string at field 15, while PvpSkillData.skillType is an int at field
        /// 4. The two share a name only, so their values are not directly comparable.
        /// </summary>
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name="skillType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string skillType
        {
            get { return _skillType; }
            set { _skillType = value; }
        }
        private string _effectRange_Des = string.Empty;
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name="effectRange_Des", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string effectRange_Des
        {
            get { return _effectRange_Des; }
            set { _effectRange_Des = value; }
        }
        private string _AvailableRange_Des = string.Empty;
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name="AvailableRange_Des", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string AvailableRange_Des
        {
            get { return _AvailableRange_Des; }
            set { _AvailableRange_Des = value; }
        }
        private string _warningEffect = string.Empty;
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name="warningEffect", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string warningEffect
        {
            get { return _warningEffect; }
            set { _warningEffect = value; }
        }
        private int _warningTime;
        /// <summary>
        /// warningTime and judgeSize are optional ints at fields 19 and 20. When absent they read
        /// back as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name="warningTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int warningTime
        {
            get { return _warningTime; }
            set { _warningTime = value; }
        }
        private int _judgeSize;
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name="judgeSize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int judgeSize
        {
            get { return _judgeSize; }
            set { _judgeSize = value; }
        }
        private string _damageEffect = string.Empty;
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name="damageEffect", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string damageEffect
        {
            get { return _damageEffect; }
            set { _damageEffect = value; }
        }
        private int _manualPriority;
        /// <summary>
        /// manualPriority through wildsPriority are five optional ints at fields 22 to 26. An unset
        /// priority reads back as 0, the same as an explicit 0, and nothing here defines whether a
        /// higher or lower value wins.
        /// </summary>
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name="manualPriority", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int manualPriority
        {
            get { return _manualPriority; }
            set { _manualPriority = value; }
        }
        private int _soldierPriority;
        [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name="soldierPriority", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int soldierPriority
        {
            get { return _soldierPriority; }
            set { _soldierPriority = value; }
        }
        private int _summonPriority;
        [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name="summonPriority", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int summonPriority
        {
            get { return _summonPriority; }
            set { _summonPriority = value; }
        }
        private int _towerPriority;
        [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name="towerPriority", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int towerPriority
        {
            get { return _towerPriority; }
            set { _towerPriority = value; }
        }
        private int _wildsPriority;
        [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name="wildsPriority", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int wildsPriority
        {
            get { return _wildsPriority; }
            set { _wildsPriority = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Wrapper for PvpSkillInfo rows. Rows keep their wire order, and duplicates by id are neither
    /// merged nor rejected.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PvpSkillInfoArray")]
    public class PvpSkillInfoArray : global::ProtoBuf.IExtensible
    {
        private readonly System.Collections.Generic.List<PvpSkillInfo> _items = new System.Collections.Generic.List<PvpSkillInfo>();
        [global::ProtoBuf.ProtoMember(1, Name = "items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<PvpSkillInfo> items
        {
            get { return _items; }
        }
        private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Unlock row for a skill id. getWay is an optional int defaulting to 0, and rank is an
    /// optional string defaulting to empty.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PvpSkillUnlock")]
    public class PvpSkillUnlock : global::ProtoBuf.IExtensible
    {
        public PvpSkillUnlock() {}
        
        private int _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _getWay;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="getWay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int getWay
        {
            get { return _getWay; }
            set { _getWay = value; }
        }
        private string _rank = string.Empty;
        /// <summary>
        /// rank is optional and starts empty here, whereas PvpTimeValue and PvpTowerValue declare
        /// rank as a required string that starts null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="rank", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PvpSkillUnlockArray")]
    public class PvpSkillUnlockArray : global::ProtoBuf.IExtensible
    {
        private readonly System.Collections.Generic.List<PvpSkillUnlock> _items = new System.Collections.Generic.List<PvpSkillUnlock>();
        [global::ProtoBuf.ProtoMember(1, Name = "items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<PvpSkillUnlock> items
        {
            get { return _items; }
        }
        private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Result row with four required members, so serializing it always writes all four fields, even
    /// when the ints are 0.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PvpTimeValue")]
    public class PvpTimeValue : global::ProtoBuf.IExtensible
    {
        public PvpTimeValue() {}
        private int _result;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }
        private string _rank;
        /// <summary>
        /// Required string with no initialiser, so it starts null on a row built in code, unlike
        /// the empty default of PvpSkillUnlock.rank.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="rank", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        private int _score;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int score
        {
            get { return _score; }
            set { _score = value; }
        }
        private int _lefttime;
        /// <summary>
        /// Field 4 is lefttime here, while PvpTowerValue puts number at the same field 4. Because
        /// only numbers travel on the wire, bytes of one type parse as the other, with lefttime
        /// landing in number.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="lefttime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int lefttime
        {
            get { return _lefttime; }
            set { _lefttime = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Wrapper for PvpTimeValue rows. Entries keep their wire order; nothing here sorts them by
    /// result, score or rank.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PvpTimeValueArray")]
    public class PvpTimeValueArray : global::ProtoBuf.IExtensible
    {
        private readonly System.Collections.Generic.List<PvpTimeValue> _items = new System.Collections.Generic.List<PvpTimeValue>();
        [global::ProtoBuf.ProtoMember(1, Name = "items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<PvpTimeValue> items
        {
            get { return _items; }
        }
        private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Same layout as PvpTimeValue for fields 1 to 3. Field 4 carries number, and all four members
    /// are required.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PvpTowerValue")]
    public class PvpTowerValue : global::ProtoBuf.IExtensible
    {
        public PvpTowerValue() {}
        private int _result;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }
        private string _rank;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="rank", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        private int _score;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int score
        {
            get { return _score; }
            set { _score = value; }
        }
        private int _number;
        /// <summary>
        /// Required, so number is written even at 0. A value of 0 cannot be told apart from an
        /// unset row built in code, since both hold 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int number
        {
            get { return _number; }
            set { _number = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Wrapper for PvpTowerValue rows. Its single repeated field 1 matches every other Array
    /// wrapper in this file.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PvpTowerValueArray")]
    public class PvpTowerValueArray : global::ProtoBuf.IExtensible
    {
        private readonly System.Collections.Generic.List<PvpTowerValue> _items = new System.Collections.Generic.List<PvpTowerValue>();
        [global::ProtoBuf.ProtoMember(1, Name = "items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<PvpTowerValue> items
        {
            get { return _items; }
        }
        private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
