/*
 * Defines protobuf-net message contracts for a boot response, a match-target request and response,
 * and the player entry that the match response carries. CSBootRes nests the VersionCheckType,
 * FeatureSwitchType, ResourceHotdateType and ColorRewardType messages from the companion type
 * file. Each optional scalar keeps a nullable backing field. Its public getter hides absence
 * behind a default value, while a paired Specified property and private ShouldSerialize/Reset
 * methods expose and control presence for the serializer. Repeated members are get-only lists
 * created with each instance, and every class keeps an extension object so that fields outside the
 * contract survive a read followed by a write.
 */
namespace cs
{
    using global::System;
    using global::System.IO;
    using global::System.Text;
    using global::System.Collections.Generic;
    using global::ProtoBuf;
    
    /// <summary>
    /// The contract name, not the CLR type name, identifies this message to protobuf-net. The
    /// ProtoMember numbers below are the wire keys, so renumbering any of them breaks compatibility
    /// with peers that already use the old numbers.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSBootRes")]
    public class CSBootRes : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Null means the version-check message was absent. Unlike the scalar fields below it has
        /// no Specified pair; DefaultValue(null) on its property marks null as the value not to
        /// write.
        /// </summary>
        private VersionCheckType _VersionCheck;
        /// <summary>
        /// The nullable backing fields keep presence apart from value: null means not received or
        /// not set, and the public getters turn that into false, 0 or an empty string.
        /// </summary>
        private bool? _IsPopNotice;
        private int? _ResourceVersion;
        private string _ShopImageUrl;
        /// <summary>
        /// Filled lazily through GetExtensionObject when the serializer meets field numbers this
        /// contract does not declare, so that data is kept instead of dropped.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"VersionCheck", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public VersionCheckType VersionCheck
        {
            get { return _VersionCheck; }
            set { _VersionCheck = value; }
        }
        
        /// <summary>
        /// Repeated field 2. The readonly list is created with the object and has no setter, so
        /// callers and the deserializer add items to this one instance. An empty list puts no bytes
        /// on the wire.
        /// </summary>
        private readonly global::System.Collections.Generic.List<FeatureSwitchType> _FeatureSwitch = new global::System.Collections.Generic.List<FeatureSwitchType>();
        [global::ProtoBuf.ProtoMember(2, Name=@"FeatureSwitch", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<FeatureSwitchType> FeatureSwitch
        {
            get { return _FeatureSwitch; }
        }
        
        /// <summary>
        /// Field 3, using the same get-only list pattern as FeatureSwitch.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ResourceHotdateType> _ResourceHotdate = new global::System.Collections.Generic.List<ResourceHotdateType>();
        [global::ProtoBuf.ProtoMember(3, Name=@"ResourceHotdate", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ResourceHotdateType> ResourceHotdate
        {
            get { return _ResourceHotdate; }
        }
        
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"IsPopNotice", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool IsPopNotice
        {
            // Reads false both when the field is unset and when it was set to false; only
            // IsPopNoticeSpecified tells these two cases apart.
            get { return _IsPopNotice ?? default(bool); }
            // Any assignment, including false, marks the field present, so it will be written.
            set { _IsPopNotice = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool IsPopNoticeSpecified
        {
            get { return _IsPopNotice != null; }
            // Changes state only when the requested presence differs from the current one. Setting
            // true on an unset field stores the getter's default, so the field becomes present
            // with value false. Setting false clears it to null. Setting true when already present
            // keeps the stored value.
            set { if (value == (_IsPopNotice == null)) _IsPopNotice = value ? IsPopNotice : (bool?)null; }
        }
        /// <summary>
        /// protobuf-net finds ShouldSerialize and Reset methods by name, so these private members
        /// take effect although nothing in this class calls them. Renaming the property without
        /// renaming them loses the presence check.
        /// </summary>
        private bool ShouldSerializeIsPopNotice() { return IsPopNoticeSpecified; }
        private void ResetIsPopNotice() { IsPopNoticeSpecified = false; }
        
        /// <summary>
        /// TwosComplement writes the int as a plain varint, so a negative value costs ten bytes on
        /// the wire while small positive values take one or two.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"ResourceVersion", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ResourceVersion
        {
            get { return _ResourceVersion ?? default(int); }
            set { _ResourceVersion = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool ResourceVersionSpecified
        {
            get { return _ResourceVersion != null; }
            // Example: after ResourceVersion = 5 this reads true. Setting it to false stores null,
            // after which ResourceVersion reads 0 and the field is skipped on write.
            set { if (value == (_ResourceVersion == null)) _ResourceVersion = value ? ResourceVersion : (int?)null; }
        }
        private bool ShouldSerializeResourceVersion() { return ResourceVersionSpecified; }
        private void ResetResourceVersion() { ResourceVersionSpecified = false; }
        
        /// <summary>
        /// Field 6, a get-only list of ColorRewardType entries that follows the same pattern as the
        /// two lists above.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ColorRewardType> _ColorReward = new global::System.Collections.Generic.List<ColorRewardType>();
        [global::ProtoBuf.ProtoMember(6, Name=@"ColorReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ColorRewardType> ColorReward
        {
            get { return _ColorReward; }
        }
        
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"ShopImageUrl", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string ShopImageUrl
        {
            // An empty string here can mean unset or set to empty. Only assigning null makes the
            // field absent; assigning an empty string marks it present and writes a zero-length
            // string.
            get { return _ShopImageUrl ?? ""; }
            set { _ShopImageUrl = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool ShopImageUrlSpecified
        {
            get { return _ShopImageUrl != null; }
            set { if (value == (_ShopImageUrl == null)) _ShopImageUrl = value ? ShopImageUrl : (string)null; }
        }
        private bool ShouldSerializeShopImageUrl() { return ShopImageUrlSpecified; }
        private void ResetShopImageUrl() { ShopImageUrlSpecified = false; }
        
        /// <summary>
        /// protobuf-net calls this with createIfMissing true when it has unknown data to store and
        /// false when it only reads, so extensionObject stays null for messages with no extra
        /// fields.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Declares no fields of its own, so a serialized request is empty apart from any retained
    /// unknown fields.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSMatchtargetReq")]
    public class CSMatchtargetReq : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSMatchtargetRes")]
    public class CSMatchtargetRes : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Field 1, repeated. An empty response writes no bytes for it and reads back as an empty
        /// list, never null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PlayerMatchPlayerItem> _PlayerList = new global::System.Collections.Generic.List<PlayerMatchPlayerItem>();
        [global::ProtoBuf.ProtoMember(1, Name=@"PlayerList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PlayerMatchPlayerItem> PlayerList
        {
            get { return _PlayerList; }
        }
        
        private global::ProtoBuf.IExtension extensionObject;
        
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// The first seven fields here are required. They have no nullable backing and no Specified
    /// pair, so they are written even when zero and their presence cannot be queried. Fields 8 to
    /// 13 are optional and follow the nullable pattern.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerMatchPlayerItem")]
    public class PlayerMatchPlayerItem : global::ProtoBuf.IExtensible
    {
        private int _PlayerId;
        
        /// <summary>
        /// A required string whose getter has no empty-string fallback, unlike the optional strings
        /// elsewhere, so it reads as null on a fresh instance.
        /// </summary>
        private string _Name;

        private int _PlayerLevel;
        
        private int _PlayerElo;
        
        private int _PlayerHardCurrency;
        
        private int _PlayerColor;
        
        private int _PillageGold;
        
        /// <summary>
        /// Null until set or received; the public getter then reports 0.
        /// </summary>
        private int? _SceneId;
        
        private int? _RankSection;
        
        private int? _RankSubsection;
        
        private int? _UnlockedMaxTerritoryID;
        
        private int? _PillageStone;
        
        private int? _PillageSteel;
        
        private global::ProtoBuf.IExtension extensionObject;
		
        /// <summary>
        /// IsRequired = true makes protobuf-net emit this key on every write, whatever its value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"PlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PlayerId
        {
            get { return _PlayerId; }
            set { _PlayerId = value; }
        }
		
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"PlayerLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PlayerLevel
        {
            get { return _PlayerLevel; }
            set { _PlayerLevel = value; }
        }
        
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"PlayerElo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PlayerElo
        {
            get { return _PlayerElo; }
            set { _PlayerElo = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"PlayerHardCurrency", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PlayerHardCurrency
        {
            get { return _PlayerHardCurrency; }
            set { _PlayerHardCurrency = value; }
        }
        
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"PlayerColor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PlayerColor
        {
            get { return _PlayerColor; }
            set { _PlayerColor = value; }
        }
        
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"PillageGold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PillageGold
        {
            get { return _PillageGold; }
            set { _PillageGold = value; }
        }

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"SceneId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int SceneId
        {
            // Reads 0 when absent; check SceneIdSpecified when 0 could also be a real value.
            get { return _SceneId ?? default(int); }
            set { _SceneId = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool SceneIdSpecified
        {
            get { return _SceneId != null; }
            set { if (value == (_SceneId == null)) _SceneId = value ? SceneId : (int?)null; }
        }
        private bool ShouldSerializeSceneId() { return SceneIdSpecified; }
        private void ResetSceneId() { SceneIdSpecified = false; }
        
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"RankSection", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int RankSection
        {
            get { return _RankSection ?? default(int); }
            set { _RankSection = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool RankSectionSpecified
        {
            get { return _RankSection != null; }
            // Setting true on an absent field records 0, which is then written as an explicit zero
            // rather than skipped.
            set { if (value == (_RankSection == null)) _RankSection = value ? RankSection : (int?)null; }
        }
        private bool ShouldSerializeRankSection() { return RankSectionSpecified; }
        private void ResetRankSection() { RankSectionSpecified = false; }
        
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"RankSubsection", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int RankSubsection
        {
            get { return _RankSubsection ?? default(int); }
            set { _RankSubsection = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool RankSubsectionSpecified
        {
            get { return _RankSubsection != null; }
            // Same presence toggle as RankSectionSpecified: it has an effect only when it flips
            // presence, and setting false discards any stored value.
            set { if (value == (_RankSubsection == null)) _RankSubsection = value ? RankSubsection : (int?)null; }
        }
        private bool ShouldSerializeRankSubsection() { return RankSubsectionSpecified; }
        private void ResetRankSubsection() { RankSubsectionSpecified = false; }
        
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"UnlockedMaxTerritoryID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int UnlockedMaxTerritoryID
        {
            get { return _UnlockedMaxTerritoryID ?? default(int); }
            set { _UnlockedMaxTerritoryID = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool UnlockedMaxTerritoryIDSpecified
        {
            get { return _UnlockedMaxTerritoryID != null; }
            // Example: a value of 3 followed by setting this to false leaves
            // UnlockedMaxTerritoryID reading 0, and field 11 is no longer written.
            set { if (value == (_UnlockedMaxTerritoryID == null)) _UnlockedMaxTerritoryID = value ? UnlockedMaxTerritoryID : (int?)null; }
        }
        private bool ShouldSerializeUnlockedMaxTerritoryID() { return UnlockedMaxTerritoryIDSpecified; }
        private void ResetUnlockedMaxTerritoryID() { UnlockedMaxTerritoryIDSpecified = false; }
        
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"PillageStone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PillageStone
        {
            get { return _PillageStone ?? default(int); }
            set { _PillageStone = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool PillageStoneSpecified
        {
            get { return _PillageStone != null; }
            // Same pattern: presence changes only on a flip, and setting true keeps any value
            // already stored.
            set { if (value == (_PillageStone == null)) _PillageStone = value ? PillageStone : (int?)null; }
        }
        private bool ShouldSerializePillageStone() { return PillageStoneSpecified; }
        private void ResetPillageStone() { PillageStoneSpecified = false; }
        
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"PillageSteel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PillageSteel
        {
            get { return _PillageSteel ?? default(int); }
            set { _PillageSteel = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool PillageSteelSpecified
        {
            get { return _PillageSteel != null; }
            // Setting false after PillageSteel = 7 clears it to null, so the getter reports 0 and
            // field 13 is omitted.
            set { if (value == (_PillageSteel == null)) _PillageSteel = value ? PillageSteel : (int?)null; }
        }
        private bool ShouldSerializePillageSteel() { return PillageSteelSpecified; }
        private void ResetPillageSteel() { PillageSteelSpecified = false; }
        
        /// <summary>
        /// Gives protobuf-net the slot for unknown fields of a player entry, so a reader built
        /// against this contract can keep fields added to the entry elsewhere when it writes the
        /// entry again.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
