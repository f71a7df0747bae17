/*
 * Defines protobuf-net message contracts, mostly as request and response pairs, for battle
 * reports, player previews, revenge battles, battle download checks and boss attacks. The classes
 * only hold data. The serializer reads and writes each member by its ProtoMember tag number, not
 * by its position in the source or its property name. Required scalars use plain backing fields
 * and are always written. Optional scalars keep a nullable backing field, so an absent value can
 * be told apart from a sent zero or empty string. Repeated fields are get-only lists filled in
 * place, and every class keeps an extension store so fields with undeclared tags survive a read
 * and rewrite.
 */
using System.Collections.Generic;

namespace cs {
/// <summary>
/// Award entry with two required ints under tags 1 and 2, which are always written, and four
/// optional ints under tags 3 to 6, which are written only once they have been set.
/// </summary>
[System.Serializable, ProtoBuf.ProtoContract(Name=@"CSBRAward")]
  public class CSBRAward : ProtoBuf.IExtensible
  {
    public CSBRAward() {}
    
    /// <summary>
    /// Plain int backing: a required field has no absent state, so 0 is both the default and a
    /// value that gets written.
    /// </summary>
    private int _CountMoney;
    /// <summary>
    /// TwosComplement encodes as a plain varint. Small non-negative values take one or a few bytes,
    /// while any negative value takes ten bytes because it is sign-extended to 64 bits.
    /// </summary>
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"CountMoney", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int CountMoney
    {
      get { return _CountMoney; }
      set { _CountMoney = value; }
    }
    private int _CountElo;
    [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"CountElo", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int CountElo
    {
      get { return _CountElo; }
      set { _CountElo = value; }
    }
    /// <summary>
    /// The nullable backing is the optional-field state: null means not set and not written, while
    /// any value, including 0, means set and written.
    /// </summary>
    private int? _CountExp;
    [ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"CountExp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int CountExp
    {
      // Reads as 0 when unset, so a caller that must tell absence from zero has to check
      // CountExpSpecified instead.
      get { return _CountExp ?? default(int); }
      // Any assignment, even of 0, makes the field present, so it will be serialized.
      set { _CountExp = value; }
    }
    /// <summary>
    /// Presence flag for CountExp. XmlIgnore keeps it from being written as its own element, and
    /// Browsable(false) hides it from property grids.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool CountExpSpecified
    {
      get { return _CountExp != null; }
      // Acts only when the requested state differs from the current one. With _CountExp null,
      // setting true stores this.CountExp, which is 0, giving a present zero. Setting false on a
      // present value clears it to null and drops the value. Setting true while a value such as 7
      // is present leaves the 7 untouched.
      set { if (value == (_CountExp == null)) _CountExp = value ? this.CountExp : (int?)null; }
    }
    /// <summary>
    /// protobuf-net and System.ComponentModel find ShouldSerialize and Reset methods by name
    /// through reflection, so these private members must keep names matching their property.
    /// </summary>
    private bool ShouldSerializeCountExp() { return CountExpSpecified; }
    /// <summary>
    /// Resets to absent rather than to a stored 0, so after a reset the field is no longer written
    /// at all.
    /// </summary>
    private void ResetCountExp() { CountExpSpecified = false; }

    /// <summary>
    /// Same optional pattern as CountExp, under tag 4: null until assigned, and read as 0 while
    /// absent.
    /// </summary>
    private int? _CountAlloy;
    [ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"CountAlloy", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int CountAlloy
    {
      get { return _CountAlloy ?? default(int); }
      set { _CountAlloy = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool CountAlloySpecified
    {
      get { return _CountAlloy != null; }
      // Same state-change rule: enabling presence on an unset field stores 0, and disabling it
      // discards any stored amount.
      set { if (value == (_CountAlloy == null)) _CountAlloy = value ? this.CountAlloy : (int?)null; }
    }
    private bool ShouldSerializeCountAlloy() { return CountAlloySpecified; }
    private void ResetCountAlloy() { CountAlloySpecified = false; }

    /// <summary>
    /// Optional tag 5, with the same nullable backing and presence handling as the fields above.
    /// </summary>
    private int? _CountDye;
    [ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"CountDye", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int CountDye
    {
      get { return _CountDye ?? default(int); }
      set { _CountDye = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool CountDyeSpecified
    {
      get { return _CountDye != null; }
      set { if (value == (_CountDye == null)) _CountDye = value ? this.CountDye : (int?)null; }
    }
    private bool ShouldSerializeCountDye() { return CountDyeSpecified; }
    private void ResetCountDye() { CountDyeSpecified = false; }

    /// <summary>
    /// Optional tag 6 with the same pattern. Nothing here limits the range, so any int read from
    /// the wire is kept as is, negatives included.
    /// </summary>
    private int? _VipRate;
    [ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"VipRate", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int VipRate
    {
      get { return _VipRate ?? default(int); }
      set { _VipRate = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool VipRateSpecified
    {
      get { return _VipRate != null; }
      set { if (value == (_VipRate == null)) _VipRate = value ? this.VipRate : (int?)null; }
    }
    private bool ShouldSerializeVipRate() { return VipRateSpecified; }
    private void ResetVipRate() { VipRateSpecified = false; }

    /// <summary>
    /// Holds data for tags this contract does not declare. It stays null until protobuf-net asks
    /// for it with createIfMissing true, so a message with no unknown fields carries no extra
    /// object.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// An explicit interface implementation, reachable only through IExtensible. The shared helper
    /// creates the store on demand and writes it back through the ref field.
    /// </summary>
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request with one required int, so its encoded body is a single tag followed by a varint.
  /// </summary>
  [System.Serializable, ProtoBuf.ProtoContract(Name=@"CSBattleReportReq")]
  public class CSBattleReportReq : ProtoBuf.IExtensible
  {
    public CSBattleReportReq() {}
    
    private int _ReportType;
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ReportType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int ReportType
    {
      get { return _ReportType; }
      set { _ReportType = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Response made only of four repeated message fields. Each list item is written as its own
  /// length-prefixed entry under its tag, so an empty list writes nothing.
  /// </summary>
  [System.Serializable, ProtoBuf.ProtoContract(Name=@"CSBattleReportRes")]
  public class CSBattleReportRes : ProtoBuf.IExtensible
  {
    public CSBattleReportRes() {}
    
    /// <summary>
    /// Created with the object and get-only. Deserialization adds items to this same list instead
    /// of replacing it, so reading a second message into an existing instance appends to what is
    /// already there.
    /// </summary>
    private readonly System.Collections.Generic.List<CSBRPlayerInfo> _BRPlayerInfo = new System.Collections.Generic.List<CSBRPlayerInfo>();
    /// <summary>
    /// No IsRequired, because a repeated field may hold zero entries. The list itself is never
    /// null, so callers can iterate it without a null check.
    /// </summary>
    [ProtoBuf.ProtoMember(1, Name=@"BRPlayerInfo", DataFormat = ProtoBuf.DataFormat.Default)]
    public List<CSBRPlayerInfo> BRPlayerInfo
    {
      get { return _BRPlayerInfo; }
    }
  
    private readonly System.Collections.Generic.List<CSBRRelevantInfo> _BRRelevantInfo = new System.Collections.Generic.List<CSBRRelevantInfo>();
    [ProtoBuf.ProtoMember(2, Name=@"BRRelevantInfo", DataFormat = ProtoBuf.DataFormat.Default)]
    public List<CSBRRelevantInfo> BRRelevantInfo
    {
      get { return _BRRelevantInfo; }
    }
  
    /// <summary>
    /// Each CSBRAward entry carries its own required and optional counts as defined above.
    /// </summary>
    private readonly System.Collections.Generic.List<CSBRAward> _BRAward = new System.Collections.Generic.List<CSBRAward>();
    [ProtoBuf.ProtoMember(3, Name=@"BRAward", DataFormat = ProtoBuf.DataFormat.Default)]
    public List<CSBRAward> BRAward
    {
      get { return _BRAward; }
    }
  
    /// <summary>
    /// Nothing in this class keeps the four lists the same length or links an entry in one list to
    /// an entry in another.
    /// </summary>
    private readonly System.Collections.Generic.List<CSBattleReportSourceData> _BRSD = new System.Collections.Generic.List<CSBattleReportSourceData>();
    [ProtoBuf.ProtoMember(4, Name=@"BRSD", DataFormat = ProtoBuf.DataFormat.Default)]
    public List<CSBattleReportSourceData> BRSD
    {
      get { return _BRSD; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request naming a player by an int id under required tag 1.
  /// </summary>
  [System.Serializable, ProtoBuf.ProtoContract(Name=@"CSPreviewPlayerReq")]
  public class CSPreviewPlayerReq : ProtoBuf.IExtensible
  {
    public CSPreviewPlayerReq() {}
    
    private int _PlayerID;
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"PlayerID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int PlayerID
    {
      get { return _PlayerID; }
      set { _PlayerID = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Response with two required nested player records and a repeated list of areas.
  /// </summary>
  [System.Serializable, ProtoBuf.ProtoContract(Name=@"CSPreviewPlayerRes")]
  public class CSPreviewPlayerRes : ProtoBuf.IExtensible
  {
    public CSPreviewPlayerRes() {}
    
    /// <summary>
    /// A reference-typed required member that starts null and stays null until assigned or read, so
    /// a freshly constructed response has no player info.
    /// </summary>
    private BaseInfoType _CurrentPlayerInfo;
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"CurrentPlayerInfo", DataFormat = ProtoBuf.DataFormat.Default)]
    public BaseInfoType CurrentPlayerInfo
    {
      get { return _CurrentPlayerInfo; }
      set { _CurrentPlayerInfo = value; }
    }
    private BaseInfoType _TargetPlayerInfo;
    [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"TargetPlayerInfo", DataFormat = ProtoBuf.DataFormat.Default)]
    public BaseInfoType TargetPlayerInfo
    {
      get { return _TargetPlayerInfo; }
      set { _TargetPlayerInfo = value; }
    }
    /// <summary>
    /// TerritoryArea entries, appended in wire order on read.
    /// </summary>
    private readonly System.Collections.Generic.List<TerritoryArea> _CurAreaList = new System.Collections.Generic.List<TerritoryArea>();
    [ProtoBuf.ProtoMember(3, Name=@"CurAreaList", DataFormat = ProtoBuf.DataFormat.Default)]
    public List<TerritoryArea> CurAreaList
    {
      get { return _CurAreaList; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Same shape as CSPreviewPlayerReq, so equal ids encode to identical bytes. It is still a
  /// distinct type, and the two cannot be swapped where a specific type is expected.
  /// </summary>
  [System.Serializable, ProtoBuf.ProtoContract(Name=@"CSBatteRevengeReq")]
  public class CSBatteRevengeReq : ProtoBuf.IExtensible
  {
    public CSBatteRevengeReq() {}
    
    private int _PlayerID;
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"PlayerID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int PlayerID
    {
      get { return _PlayerID; }
      set { _PlayerID = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Flag is always written. The three optional ints read as 0 when absent, so check their
  /// Specified flags before treating a 0 as sent.
  /// </summary>
  [System.Serializable, ProtoBuf.ProtoContract(Name=@"CSBatteRevengeRes")]
  public class CSBatteRevengeRes : ProtoBuf.IExtensible
  {
    public CSBatteRevengeRes() {}
    
    private int _Flag;
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Flag", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int Flag
    {
      get { return _Flag; }
      set { _Flag = value; }
    }
    /// <summary>
    /// Optional tag 2. A present 0 and an absent value both read as 0 through the property.
    /// </summary>
    private int? _UnlockedMaxTerritoryID;
    [ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"UnlockedMaxTerritoryID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int UnlockedMaxTerritoryID
    {
      get { return _UnlockedMaxTerritoryID ?? default(int); }
      set { _UnlockedMaxTerritoryID = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool UnlockedMaxTerritoryIDSpecified
    {
      get { return _UnlockedMaxTerritoryID != null; }
      // Setting true on an absent field stores 0, and setting false drops any stored id.
      set { if (value == (_UnlockedMaxTerritoryID == null)) _UnlockedMaxTerritoryID = value ? this.UnlockedMaxTerritoryID : (int?)null; }
    }
    private bool ShouldSerializeUnlockedMaxTerritoryID() { return UnlockedMaxTerritoryIDSpecified; }
    private void ResetUnlockedMaxTerritoryID() { UnlockedMaxTerritoryIDSpecified = false; }

    /// <summary>
    /// Optional tag 3, following the same nullable pattern.
    /// </summary>
    private int? _AreaDifficulty;
    [ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"AreaDifficulty", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int AreaDifficulty
    {
      get { return _AreaDifficulty ?? default(int); }
      set { _AreaDifficulty = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool AreaDifficultySpecified
    {
      get { return _AreaDifficulty != null; }
      set { if (value == (_AreaDifficulty == null)) _AreaDifficulty = value ? this.AreaDifficulty : (int?)null; }
    }
    private bool ShouldSerializeAreaDifficulty() { return AreaDifficultySpecified; }
    private void ResetAreaDifficulty() { AreaDifficultySpecified = false; }

    /// <summary>
    /// Optional tag 4, following the same nullable pattern.
    /// </summary>
    private int? _AreaAI;
    [ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"AreaAI", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int AreaAI
    {
      get { return _AreaAI ?? default(int); }
      set { _AreaAI = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool AreaAISpecified
    {
      get { return _AreaAI != null; }
      set { if (value == (_AreaAI == null)) _AreaAI = value ? this.AreaAI : (int?)null; }
    }
    private bool ShouldSerializeAreaAI() { return AreaAISpecified; }
    private void ResetAreaAI() { AreaAISpecified = false; }

    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request with one required string. Strings are encoded as length-prefixed UTF-8, so the id has
  /// no fixed wire size.
  /// </summary>
  [System.Serializable, ProtoBuf.ProtoContract(Name=@"CSBattleCheckDownloadReq")]
  public class CSBattleCheckDownloadReq : ProtoBuf.IExtensible
  {
    public CSBattleCheckDownloadReq() {}
    
    /// <summary>
    /// Starts null and, unlike the optional strings further on, has no fallback to an empty string
    /// in its getter.
    /// </summary>
    private string _BattleId;
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"BattleId", DataFormat = ProtoBuf.DataFormat.Default)]
    public string BattleId
    {
      get { return _BattleId; }
      set { _BattleId = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Response pairing a required int with an optional string.
  /// </summary>
  [System.Serializable, ProtoBuf.ProtoContract(Name=@"CSBattleCheckDownloadRes")]
  public class CSBattleCheckDownloadRes : ProtoBuf.IExtensible
  {
    public CSBattleCheckDownloadRes() {}
    
    private int _BattleVersion;
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"BattleVersion", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int BattleVersion
    {
      get { return _BattleVersion; }
      set { _BattleVersion = value; }
    }
    private string _BattleUrl;
    [ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"BattleUrl", DataFormat = ProtoBuf.DataFormat.Default)]
    public string BattleUrl
    {
      // Returns an empty fallback when unset, so the getter never yields null. A sent empty string
      // reads the same way, and only BattleUrlSpecified tells the two apart.
      get { return _BattleUrl ?? ""; }
      set { _BattleUrl = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool BattleUrlSpecified
    {
      get { return _BattleUrl != null; }
      // For a string, enabling presence on an unset field stores the getter's empty fallback,
      // which turns an absent value into a present empty one.
      set { if (value == (_BattleUrl == null)) _BattleUrl = value ? this.BattleUrl : (string)null; }
    }
    private bool ShouldSerializeBattleUrl() { return BattleUrlSpecified; }
    private void ResetBattleUrl() { BattleUrlSpecified = false; }

    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Card entry with three required members, each written even when it holds 0.
  /// </summary>
  [System.Serializable, ProtoBuf.ProtoContract(Name=@"CSBattleCard")]
  public class CSBattleCard : ProtoBuf.IExtensible
  {
    public CSBattleCard() {}
    
    /// <summary>
    /// An enum written as its numeric value in a varint, so renumbering the enum's members changes
    /// what is sent.
    /// </summary>
    private BattleCardType _CardType;
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"CardType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public BattleCardType CardType
    {
      get { return _CardType; }
      set { _CardType = value; }
    }
    private int _Id;
    [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    private int _Level;
    [ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int Level
    {
      get { return _Level; }
      set { _Level = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request naming a boss by a string id.
  /// </summary>
  [System.Serializable, ProtoBuf.ProtoContract(Name=@"CSStartBossAttackReq")]
  public class CSStartBossAttackReq : ProtoBuf.IExtensible
  {
    public CSStartBossAttackReq() {}
    
    private string _BossId;
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"BossId", DataFormat = ProtoBuf.DataFormat.Default)]
    public string BossId
    {
      get { return _BossId; }
      set { _BossId = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Members are declared out of tag order, with tags 2 and 3 first, then 1, 4 and 5. protobuf-net
  /// matches members by tag, so moving them around in the source changes nothing on the wire, while
  /// changing a tag number does.
  /// </summary>
  [System.Serializable, ProtoBuf.ProtoContract(Name=@"CSStartBossAttackRes")]
  public class CSStartBossAttackRes : ProtoBuf.IExtensible
  {
    public CSStartBossAttackRes() {}
    
    /// <summary>
    /// Tag 2. The list is filled in place on read, like every other repeated field here.
    /// </summary>
    private readonly System.Collections.Generic.List<TechInfo> _PlayerTechInfo = new System.Collections.Generic.List<TechInfo>();
    [ProtoBuf.ProtoMember(2, Name=@"PlayerTechInfo", DataFormat = ProtoBuf.DataFormat.Default)]
    public List<TechInfo> PlayerTechInfo
    {
      get { return _PlayerTechInfo; }
    }
  
    /// <summary>
    /// Tag 3, a separate list with no length tie to PlayerTechInfo in this class.
    /// </summary>
    private readonly System.Collections.Generic.List<SoldersInfo> _PlayerSoldersInfo = new System.Collections.Generic.List<SoldersInfo>();
    [ProtoBuf.ProtoMember(3, Name=@"PlayerSoldersInfo", DataFormat = ProtoBuf.DataFormat.Default)]
    public List<SoldersInfo> PlayerSoldersInfo
    {
      get { return _PlayerSoldersInfo; }
    }
  
    /// <summary>
    /// Required tag 1, declared after tags 2 and 3. A value of 0 is written like any other.
    /// </summary>
    private int _CurrentHp;
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"CurrentHp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int CurrentHp
    {
      get { return _CurrentHp; }
      set { _CurrentHp = value; }
    }
    /// <summary>
    /// Nested message that stays null until assigned or read.
    /// </summary>
    private CSBossInfo _BossInfo;
    [ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"BossInfo", DataFormat = ProtoBuf.DataFormat.Default)]
    public CSBossInfo BossInfo
    {
      get { return _BossInfo; }
      set { _BossInfo = value; }
    }
    /// <summary>
    /// Required string that starts null, with no empty fallback.
    /// </summary>
    private string _BossBattleId;
    [ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"BossBattleId", DataFormat = ProtoBuf.DataFormat.Default)]
    public string BossBattleId
    {
      get { return _BossBattleId; }
      set { _BossBattleId = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Mixes members marked required (BossId, Hp, BossBattleId) with a summon list that may be empty
  /// and an optional DropIds string that may be absent.
  /// </summary>
  [System.Serializable, ProtoBuf.ProtoContract(Name=@"CSBossBattleAwardReq")]
  public class CSBossBattleAwardReq : ProtoBuf.IExtensible
  {
    public CSBossBattleAwardReq() {}
    
    private string _BossId;
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"BossId", DataFormat = ProtoBuf.DataFormat.Default)]
    public string BossId
    {
      get { return _BossId; }
      set { _BossId = value; }
    }
    /// <summary>
    /// Repeated SummonInfo entries under tag 2. An empty list adds nothing to the encoded message.
    /// </summary>
    private readonly System.Collections.Generic.List<SummonInfo> _SummonInfo = new System.Collections.Generic.List<SummonInfo>();
    [ProtoBuf.ProtoMember(2, Name=@"SummonInfo", DataFormat = ProtoBuf.DataFormat.Default)]
    public List<SummonInfo> SummonInfo
    {
      get { return _SummonInfo; }
    }
  
    /// <summary>
    /// Optional string: absent and empty both read as an empty string, so check DropIdsSpecified to
    /// tell them apart.
    /// </summary>
    private string _DropIds;
    [ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"DropIds", DataFormat = ProtoBuf.DataFormat.Default)]
    public string DropIds
    {
      get { return _DropIds ?? ""; }
      set { _DropIds = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool DropIdsSpecified
    {
      get { return _DropIds != null; }
      // Enabling presence on an absent value stores the empty fallback, and disabling it drops the
      // text.
      set { if (value == (_DropIds == null)) _DropIds = value ? this.DropIds : (string)null; }
    }
    private bool ShouldSerializeDropIds() { return DropIdsSpecified; }
    private void ResetDropIds() { DropIdsSpecified = false; }

    private int _Hp;
    [ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Hp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int Hp
    {
      get { return _Hp; }
      set { _Hp = value; }
    }
    private string _BossBattleId;
    [ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"BossBattleId", DataFormat = ProtoBuf.DataFormat.Default)]
    public string BossBattleId
    {
      get { return _BossBattleId; }
      set { _BossBattleId = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Response with a repeated int list and two required ints. The list is declared first but
  /// carries tag 3.
  /// </summary>
  [System.Serializable, ProtoBuf.ProtoContract(Name=@"CSBossBattleAwardRes")]
  public class CSBossBattleAwardRes : ProtoBuf.IExtensible
  {
    public CSBossBattleAwardRes() {}
    
    /// <summary>
    /// Repeated ints without IsPacked, so each entry is written as its own tag-plus-varint pair.
    /// For example, three ids cost three tags.
    /// </summary>
    private readonly System.Collections.Generic.List<int> _PlayerId = new System.Collections.Generic.List<int>();
    [ProtoBuf.ProtoMember(3, Name=@"PlayerId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public List<int> PlayerId
    {
      get { return _PlayerId; }
    }
  
    private int _Gold;
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Gold", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int Gold
    {
      get { return _Gold; }
      set { _Gold = value; }
    }
    /// <summary>
    /// An int, not a bool: nothing here limits it to 0 or 1.
    /// </summary>
    private int _IsKill;
    [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"IsKill", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
    public int IsKill
    {
      get { return _IsKill; }
      set { _IsKill = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request with no declared fields, so a fresh instance encodes to zero bytes.
  /// </summary>
  [System.Serializable, ProtoBuf.ProtoContract(Name=@"CSGetBossListInfoReq")]
  public class CSGetBossListInfoReq : ProtoBuf.IExtensible
  {
    public CSGetBossListInfoReq() {}
    
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Response holding a repeated list of boss info entries, empty when none were sent.
  /// </summary>
  [System.Serializable, ProtoBuf.ProtoContract(Name=@"CSGetBossListInfoRes")]
  public class CSGetBossListInfoRes : ProtoBuf.IExtensible
  {
    public CSGetBossListInfoRes() {}
    
    private readonly System.Collections.Generic.List<CSPlayerBossInfo> _PlayerBossInfo = new System.Collections.Generic.List<CSPlayerBossInfo>();
    [ProtoBuf.ProtoMember(1, Name=@"PlayerBossInfo", DataFormat = ProtoBuf.DataFormat.Default)]
    public List<CSPlayerBossInfo> PlayerBossInfo
    {
      get { return _PlayerBossInfo; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request naming one boss by a string id.
  /// </summary>
  [System.Serializable, ProtoBuf.ProtoContract(Name=@"CSGetBossSingleInfoReq")]
  public class CSGetBossSingleInfoReq : ProtoBuf.IExtensible
  {
    public CSGetBossSingleInfoReq() {}
    
    private string _BossId;
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"BossId", DataFormat = ProtoBuf.DataFormat.Default)]
    public string BossId
    {
      get { return _BossId; }
      set { _BossId = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Response with a single required nested entry, of the same element type as the list response
  /// above.
  /// </summary>
  [System.Serializable, ProtoBuf.ProtoContract(Name=@"CSGetBossSingleInfoRes")]
  public class CSGetBossSingleInfoRes : ProtoBuf.IExtensible
  {
    public CSGetBossSingleInfoRes() {}
    
    /// <summary>
    /// Null until assigned or read from a message.
    /// </summary>
    private CSPlayerBossInfo _PlayerBossInfo;
    [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"PlayerBossInfo", DataFormat = ProtoBuf.DataFormat.Default)]
    public CSPlayerBossInfo PlayerBossInfo
    {
      get { return _PlayerBossInfo; }
      set { _PlayerBossInfo = value; }
    }
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
