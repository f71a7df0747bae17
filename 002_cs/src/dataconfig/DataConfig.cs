/*
 * Defines protobuf-net message contracts for PVP configuration tables: AI setups, AI parameter
 * sets, arena settings, environment timelines, final values by rank, a text dictionary and guide
 * steps. Each row type pairs with an Array type whose single repeated field, items under tag 1,
 * holds all rows, so a whole table is read or written as one message. The properties only store
 * values. The ProtoMember tag numbers, not the property names or declaration order, fix the wire
 * layout, so changing a tag breaks data already written. Every type implements IExtensible, so
 * fields these contracts do not know are kept in a lazily created extension object instead of
 * being discarded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace dataconfig
{
  /// <summary>
  /// One row of the AI config table. Tags 1 to 7 are required ints, tags 8 to 12 are five repeated
  /// int lists, and tags 13 to 17 are optional ints that read back as zero when absent.
  /// </summary>
  [ProtoContract(Name="PVPAIConfig")]
  [Serializable]
  public class PVPAIConfig : IExtensible
  {
    /// <summary>
    /// protobuf-net calls this parameterless constructor to create the instance before it fills
    /// fields during deserialization.
    /// </summary>
    public PVPAIConfig() {}
    
    private int _id;
    /// <summary>
    /// IsRequired = true makes the serializer write this tag even when the value is zero.
    /// TwosComplement encodes the int as a plain varint, so 5 takes one byte but a negative value
    /// such as -1 takes ten.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name="id", DataFormat = DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _aiType;
    [ProtoMember(2, IsRequired = true, Name="aiType", DataFormat = DataFormat.TwosComplement)]
    public int aiType
    {
      get { return _aiType; }
      set { _aiType = value; }
    }
    private int _difficulty;
    [ProtoMember(3, IsRequired = true, Name="difficulty", DataFormat = DataFormat.TwosComplement)]
    public int difficulty
    {
      get { return _difficulty; }
      set { _difficulty = value; }
    }
    private int _pointMin;
    [ProtoMember(4, IsRequired = true, Name="pointMin", DataFormat = DataFormat.TwosComplement)]
    public int pointMin
    {
      get { return _pointMin; }
      set { _pointMin = value; }
    }
    private int _pointMax;
    [ProtoMember(5, IsRequired = true, Name="pointMax", DataFormat = DataFormat.TwosComplement)]
    public int pointMax
    {
      get { return _pointMax; }
      set { _pointMax = value; }
    }
    private int _pointCaculate;
    [ProtoMember(6, IsRequired = true, Name="pointCaculate", DataFormat = DataFormat.TwosComplement)]
    public int pointCaculate
    {
      get { return _pointCaculate; }
      set { _pointCaculate = value; }
    }
    private int _level;
    [ProtoMember(7, IsRequired = true, Name="level", DataFormat = DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// Readonly and getter-only, so the deserializer adds decoded elements to this existing list.
    /// Merging into an instance that already has entries appends to them rather than replacing
    /// them. The list is not packed, so each element carries its own tag; for example, [3, 7] is
    /// written as two tag-8 varints.
    /// </summary>
    private readonly List<int> _slot1 = new List<int>();
    [ProtoMember(8, Name="slot1", DataFormat = DataFormat.TwosComplement)]
    public List<int> slot1
    {
      get { return _slot1; }
    }
  
    /// <summary>
    /// Same list handling as slot1, under tag 9.
    /// </summary>
    private readonly List<int> _slot2 = new List<int>();
    [ProtoMember(9, Name="slot2", DataFormat = DataFormat.TwosComplement)]
    public List<int> slot2
    {
      get { return _slot2; }
    }
  
    /// <summary>
    /// Same list handling as slot1, under tag 10.
    /// </summary>
    private readonly List<int> _slot3 = new List<int>();
    [ProtoMember(10, Name="slot3", DataFormat = DataFormat.TwosComplement)]
    public List<int> slot3
    {
      get { return _slot3; }
    }
  
    /// <summary>
    /// Same list handling as slot1, under tag 11.
    /// </summary>
    private readonly List<int> _slot4 = new List<int>();
    [ProtoMember(11, Name="slot4", DataFormat = DataFormat.TwosComplement)]
    public List<int> slot4
    {
      get { return _slot4; }
    }
  
    /// <summary>
    /// Same list handling as slot1, under tag 12.
    /// </summary>
    private readonly List<int> _slot5 = new List<int>();
    [ProtoMember(12, Name="slot5", DataFormat = DataFormat.TwosComplement)]
    public List<int> slot5
    {
      get { return _slot5; }
    }
  
    private int _param_id;
    /// <summary>
    /// With IsRequired false and a declared default of zero, a zero value is not written. A missing
    /// tag leaves the field at zero, so a reader cannot tell an explicit zero from an absent value.
    /// </summary>
    [DefaultValue(default(int))]
    [ProtoMember(13, IsRequired = false, Name="param_id", DataFormat = DataFormat.TwosComplement)]
    public int param_id
    {
      get { return _param_id; }
      set { _param_id = value; }
    }
    /// <summary>
    /// These optional tags 14 to 17 share property names with PvpArenaConfig, but there they use
    /// tags 4 to 7 and are required, so the two messages are not interchangeable on the wire.
    /// </summary>
    private int _FrontTowerType;
    [DefaultValue(default(int))]
    [ProtoMember(14, IsRequired = false, Name="FrontTowerType", DataFormat = DataFormat.TwosComplement)]
    public int FrontTowerType
    {
      get { return _FrontTowerType; }
      set { _FrontTowerType = value; }
    }
    private int _BackTowerType;
    [DefaultValue(default(int))]
    [ProtoMember(15, IsRequired = false, Name="BackTowerType", DataFormat = DataFormat.TwosComplement)]
    public int BackTowerType
    {
      get { return _BackTowerType; }
      set { _BackTowerType = value; }
    }
    private int _FirstTwoMinSpawnTime;
    [DefaultValue(default(int))]
    [ProtoMember(16, IsRequired = false, Name="FirstTwoMinSpawnTime", DataFormat = DataFormat.TwosComplement)]
    public int FirstTwoMinSpawnTime
    {
      get { return _FirstTwoMinSpawnTime; }
      set { _FirstTwoMinSpawnTime = value; }
    }
    private int _LastMinSpawnTime;
    [DefaultValue(default(int))]
    [ProtoMember(17, IsRequired = false, Name="LastMinSpawnTime", DataFormat = DataFormat.TwosComplement)]
    public int LastMinSpawnTime
    {
      get { return _LastMinSpawnTime; }
      set { _LastMinSpawnTime = value; }
    }
    /// <summary>
    /// Holds fields that arrived under tags this contract does not declare. It stays null until
    /// GetExtensionObject is called with createIfMissing true.
    /// </summary>
    private IExtension extensionObject;
    /// <summary>
    /// The explicit interface implementation hides this method from ordinary callers. The field is
    /// passed by ref so the library helper can create the extension object and store it back into
    /// the field.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Table wrapper for PVPAIConfig rows; it has no fields besides items and the extension slot.
  /// </summary>
  [ProtoContract(Name="PVPAIConfigArray")]
  [Serializable]
  public class PVPAIConfigArray : IExtensible
  {
    public PVPAIConfigArray() {}
    
    /// <summary>
    /// Each row is written as a length-delimited nested message under tag 1, in list order. Nothing
    /// here rejects two rows with the same id.
    /// </summary>
    private readonly List<dataconfig.PVPAIConfig> _items = new List<dataconfig.PVPAIConfig>();
    [ProtoMember(1, Name="items", DataFormat = DataFormat.Default)]
    public List<dataconfig.PVPAIConfig> items
    {
      get { return _items; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Named parameter set: a required id, an optional name, and a repeated list of name/value pairs
  /// declared as a nested type.
  /// </summary>
  [ProtoContract(Name="PVPAIParam")]
  [Serializable]
  public class PVPAIParam : IExtensible
  {
    public PVPAIParam() {}
    
    private int _id;
    [ProtoMember(1, IsRequired = true, Name="id", DataFormat = DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Initialised to empty to match DefaultValue(""). An empty name is therefore never written,
    /// and an absent one reads back as an empty string, not null.
    /// </summary>
    private string _ai_name = string.Empty;
    [DefaultValue("")]
    [ProtoMember(2, IsRequired = false, Name="ai_name", DataFormat = DataFormat.Default)]
    public string ai_name
    {
      get { return _ai_name; }
      set { _ai_name = value; }
    }
    /// <summary>
    /// Getter-only list filled by the deserializer in wire order. Duplicate names are kept as
    /// separate entries.
    /// </summary>
    private readonly List<dataconfig.PVPAIParam.InternalType_param> _param = new List<dataconfig.PVPAIParam.InternalType_param>();
    [ProtoMember(3, Name="param", DataFormat = DataFormat.Default)]
    public List<dataconfig.PVPAIParam.InternalType_param> param
    {
      get { return _param; }
    }
  
    /// <summary>
    /// Single name/value pair. Both fields are optional, so an entry whose name is empty and value
    /// is 0 serialises as an empty nested message.
    /// </summary>
    [ProtoContract(Name="InternalType_param")]
    [Serializable]
    public class InternalType_param : IExtensible
    {
      public InternalType_param() {}
      
      private string _name = string.Empty;
      [DefaultValue("")]
      [ProtoMember(1, IsRequired = false, Name="name", DataFormat = DataFormat.Default)]
      public string name
      {
        get { return _name; }
        set { _name = value; }
      }
      /// <summary>
      /// FixedSize stores the float as four little-endian bytes, so every non-default value costs
      /// the same size. A value of exactly 0.0 matches the declared default and is omitted.
      /// </summary>
      private float _value;
      [DefaultValue(default(float))]
      [ProtoMember(2, IsRequired = false, Name="value", DataFormat = DataFormat.FixedSize)]
      public float value
      {
        get { return _value; }
        set { _value = value; }
      }
      /// <summary>
      /// Each nested pair keeps its own unknown fields, separate from those of its parent.
      /// </summary>
      private IExtension extensionObject;
      IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Table wrapper for PVPAIParam rows, built the same way as the other Array types.
  /// </summary>
  [ProtoContract(Name="PVPAIParamArray")]
  [Serializable]
  public class PVPAIParamArray : IExtensible
  {
    public PVPAIParamArray() {}
    
    /// <summary>
    /// Rows are written under tag 1 in list order and read back in the same order.
    /// </summary>
    private readonly List<dataconfig.PVPAIParam> _items = new List<dataconfig.PVPAIParam>();
    [ProtoMember(1, Name="items", DataFormat = DataFormat.Default)]
    public List<dataconfig.PVPAIParam> items
    {
      get { return _items; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Arena settings row. All seven tags are required, so every field is written on each row even
  /// when its value is zero.
  /// </summary>
  [ProtoContract(Name="PvpArenaConfig")]
  [Serializable]
  public class PvpArenaConfig : IExtensible
  {
    public PvpArenaConfig() {}
    
    private int _Id;
    [ProtoMember(1, IsRequired = true, Name="Id", DataFormat = DataFormat.TwosComplement)]
    public int Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    /// <summary>
    /// Plain required int stored as a varint; nothing in this class limits its range.
    /// </summary>
    private int _Elo;
    [ProtoMember(2, IsRequired = true, Name="Elo", DataFormat = DataFormat.TwosComplement)]
    public int Elo
    {
      get { return _Elo; }
      set { _Elo = value; }
    }
    private int _SoldierType;
    [ProtoMember(3, IsRequired = true, Name="SoldierType", DataFormat = DataFormat.TwosComplement)]
    public int SoldierType
    {
      get { return _SoldierType; }
      set { _SoldierType = value; }
    }
    /// <summary>
    /// Tag 4 here versus tag 14 in PVPAIConfig. Code that copies between the two types must map by
    /// property, not by tag.
    /// </summary>
    private int _FrontTowerType;
    [ProtoMember(4, IsRequired = true, Name="FrontTowerType", DataFormat = DataFormat.TwosComplement)]
    public int FrontTowerType
    {
      get { return _FrontTowerType; }
      set { _FrontTowerType = value; }
    }
    private int _BackTowerType;
    [ProtoMember(5, IsRequired = true, Name="BackTowerType", DataFormat = DataFormat.TwosComplement)]
    public int BackTowerType
    {
      get { return _BackTowerType; }
      set { _BackTowerType = value; }
    }
    private int _FirstTwoMinSpawnTime;
    [ProtoMember(6, IsRequired = true, Name="FirstTwoMinSpawnTime", DataFormat = DataFormat.TwosComplement)]
    public int FirstTwoMinSpawnTime
    {
      get { return _FirstTwoMinSpawnTime; }
      set { _FirstTwoMinSpawnTime = value; }
    }
    private int _LastMinSpawnTime;
    [ProtoMember(7, IsRequired = true, Name="LastMinSpawnTime", DataFormat = DataFormat.TwosComplement)]
    public int LastMinSpawnTime
    {
      get { return _LastMinSpawnTime; }
      set { _LastMinSpawnTime = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Table wrapper for PvpArenaConfig rows.
  /// </summary>
  [ProtoContract(Name="PvpArenaConfigArray")]
  [Serializable]
  public class PvpArenaConfigArray : IExtensible
  {
    public PvpArenaConfigArray() {}
    
    /// <summary>
    /// Getter-only so the deserializer fills the list in place; rows are written under tag 1 in
    /// list order.
    /// </summary>
    private readonly List<dataconfig.PvpArenaConfig> _items = new List<dataconfig.PvpArenaConfig>();
    [ProtoMember(1, Name="items", DataFormat = DataFormat.Default)]
    public List<dataconfig.PvpArenaConfig> items
    {
      get { return _items; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Environment row. Only id is required; the other seventeen fields are optional and fall back to
  /// zero or an empty string when absent.
  /// </summary>
  [ProtoContract(Name="PvpEnvironment")]
  [Serializable]
  public class PvpEnvironment : IExtensible
  {
    public PvpEnvironment() {}
    
    private int _id;
    [ProtoMember(1, IsRequired = true, Name="id", DataFormat = DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Optional int with default zero, so it is not written when zero, the same as the other
    /// TimePoint and Value ints in this class.
    /// </summary>
    private int _EnhanceTimePoint;
    [DefaultValue(default(int))]
    [ProtoMember(2, IsRequired = false, Name="EnhanceTimePoint", DataFormat = DataFormat.TwosComplement)]
    public int EnhanceTimePoint
    {
      get { return _EnhanceTimePoint; }
      set { _EnhanceTimePoint = value; }
    }
    /// <summary>
    /// Fixed four-byte float. At its default of 0.0 the tag is omitted, and a missing tag reads
    /// back as 0.0.
    /// </summary>
    private float _AttackEnhanceValue;
    [DefaultValue(default(float))]
    [ProtoMember(3, IsRequired = false, Name="AttackEnhanceValue", DataFormat = DataFormat.FixedSize)]
    public float AttackEnhanceValue
    {
      get { return _AttackEnhanceValue; }
      set { _AttackEnhanceValue = value; }
    }
    private float _DefenceEnhanceValue;
    [DefaultValue(default(float))]
    [ProtoMember(4, IsRequired = false, Name="DefenceEnhanceValue", DataFormat = DataFormat.FixedSize)]
    public float DefenceEnhanceValue
    {
      get { return _DefenceEnhanceValue; }
      set { _DefenceEnhanceValue = value; }
    }
    private float _LifeEnhanceValue;
    [DefaultValue(default(float))]
    [ProtoMember(5, IsRequired = false, Name="LifeEnhanceValue", DataFormat = DataFormat.FixedSize)]
    public float LifeEnhanceValue
    {
      get { return _LifeEnhanceValue; }
      set { _LifeEnhanceValue = value; }
    }
    private int _PopulationTimePoint;
    [DefaultValue(default(int))]
    [ProtoMember(6, IsRequired = false, Name="PopulationTimePoint", DataFormat = DataFormat.TwosComplement)]
    public int PopulationTimePoint
    {
      get { return _PopulationTimePoint; }
      set { _PopulationTimePoint = value; }
    }
    private int _PopulationValue;
    [DefaultValue(default(int))]
    [ProtoMember(7, IsRequired = false, Name="PopulationValue", DataFormat = DataFormat.TwosComplement)]
    public int PopulationValue
    {
      get { return _PopulationValue; }
      set { _PopulationValue = value; }
    }
    private int _EnergySpdTimePoint;
    [DefaultValue(default(int))]
    [ProtoMember(8, IsRequired = false, Name="EnergySpdTimePoint", DataFormat = DataFormat.TwosComplement)]
    public int EnergySpdTimePoint
    {
      get { return _EnergySpdTimePoint; }
      set { _EnergySpdTimePoint = value; }
    }
    private int _EnergySpdValue;
    [DefaultValue(default(int))]
    [ProtoMember(9, IsRequired = false, Name="EnergySpdValue", DataFormat = DataFormat.TwosComplement)]
    public int EnergySpdValue
    {
      get { return _EnergySpdValue; }
      set { _EnergySpdValue = value; }
    }
    private int _SoldierTimePoint;
    [DefaultValue(default(int))]
    [ProtoMember(10, IsRequired = false, Name="SoldierTimePoint", DataFormat = DataFormat.TwosComplement)]
    public int SoldierTimePoint
    {
      get { return _SoldierTimePoint; }
      set { _SoldierTimePoint = value; }
    }
    private int _SoldierSpdValue;
    [DefaultValue(default(int))]
    [ProtoMember(11, IsRequired = false, Name="SoldierSpdValue", DataFormat = DataFormat.TwosComplement)]
    public int SoldierSpdValue
    {
      get { return _SoldierSpdValue; }
      set { _SoldierSpdValue = value; }
    }
    private int _SoldierType;
    [DefaultValue(default(int))]
    [ProtoMember(12, IsRequired = false, Name="SoldierType", DataFormat = DataFormat.TwosComplement)]
    public int SoldierType
    {
      get { return _SoldierType; }
      set { _SoldierType = value; }
    }
    /// <summary>
    /// Kept as a raw string; this class does not parse or validate its contents. It starts empty to
    /// match its declared default.
    /// </summary>
    private string _soldierFormation = string.Empty;
    [DefaultValue("")]
    [ProtoMember(13, IsRequired = false, Name="soldierFormation", DataFormat = DataFormat.Default)]
    public string soldierFormation
    {
      get { return _soldierFormation; }
      set { _soldierFormation = value; }
    }
    /// <summary>
    /// Raw string with the same empty-default handling as soldierFormation.
    /// </summary>
    private string _mixInfo = string.Empty;
    [DefaultValue("")]
    [ProtoMember(14, IsRequired = false, Name="mixInfo", DataFormat = DataFormat.Default)]
    public string mixInfo
    {
      get { return _mixInfo; }
      set { _mixInfo = value; }
    }
    private int _TowerTimePoint;
    [DefaultValue(default(int))]
    [ProtoMember(15, IsRequired = false, Name="TowerTimePoint", DataFormat = DataFormat.TwosComplement)]
    public int TowerTimePoint
    {
      get { return _TowerTimePoint; }
      set { _TowerTimePoint = value; }
    }
    private int _TowerType;
    [DefaultValue(default(int))]
    [ProtoMember(16, IsRequired = false, Name="TowerType", DataFormat = DataFormat.TwosComplement)]
    public int TowerType
    {
      get { return _TowerType; }
      set { _TowerType = value; }
    }
    private int _TipsTimePoint;
    [DefaultValue(default(int))]
    [ProtoMember(17, IsRequired = false, Name="TipsTimePoint", DataFormat = DataFormat.TwosComplement)]
    public int TipsTimePoint
    {
      get { return _TipsTimePoint; }
      set { _TipsTimePoint = value; }
    }
    /// <summary>
    /// Free text held as given; an empty value is not written.
    /// </summary>
    private string _TipsContent = string.Empty;
    [DefaultValue("")]
    [ProtoMember(18, IsRequired = false, Name="TipsContent", DataFormat = DataFormat.Default)]
    public string TipsContent
    {
      get { return _TipsContent; }
      set { _TipsContent = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Table wrapper for PvpEnvironment rows.
  /// </summary>
  [ProtoContract(Name="PvpEnvironmentArray")]
  [Serializable]
  public class PvpEnvironmentArray : IExtensible
  {
    public PvpEnvironmentArray() {}
    
    /// <summary>
    /// Rows are nested messages under tag 1, in list order.
    /// </summary>
    private readonly List<dataconfig.PvpEnvironment> _items = new List<dataconfig.PvpEnvironment>();
    [ProtoMember(1, Name="items", DataFormat = DataFormat.Default)]
    public List<dataconfig.PvpEnvironment> items
    {
      get { return _items; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Maps a rank, held as a string, to an int value. Both fields are required.
  /// </summary>
  [ProtoContract(Name="PvpFinalValue")]
  [Serializable]
  public class PvpFinalValue : IExtensible
  {
    public PvpFinalValue() {}
    
    /// <summary>
    /// Has no initialiser, unlike the optional strings, so a new instance holds null here until it
    /// is set or filled by deserialization.
    /// </summary>
    private string _rank;
    [ProtoMember(1, IsRequired = true, Name="rank", DataFormat = DataFormat.Default)]
    public string rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    /// <summary>
    /// Required varint, so a zero is still written.
    /// </summary>
    private int _finalvalue;
    [ProtoMember(2, IsRequired = true, Name="finalvalue", DataFormat = DataFormat.TwosComplement)]
    public int finalvalue
    {
      get { return _finalvalue; }
      set { _finalvalue = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Table wrapper for PvpFinalValue rows. Lookups by rank must scan the items list or build their
  /// own index; this class provides none.
  /// </summary>
  [ProtoContract(Name="PvpFinalValueArray")]
  [Serializable]
  public class PvpFinalValueArray : IExtensible
  {
    public PvpFinalValueArray() {}
    
    /// <summary>
    /// Order follows the wire, and a rank that appears twice stays as two rows.
    /// </summary>
    private readonly List<dataconfig.PvpFinalValue> _items = new List<dataconfig.PvpFinalValue>();
    [ProtoMember(1, Name="items", DataFormat = DataFormat.Default)]
    public List<dataconfig.PvpFinalValue> items
    {
      get { return _items; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// String-keyed text entry: a required id and an optional text.
  /// </summary>
  [ProtoContract(Name="PvpGeneralDic")]
  [Serializable]
  public class PvpGeneralDic : IExtensible
  {
    public PvpGeneralDic() {}
    
    /// <summary>
    /// Required string with no initialiser, so it stays null on a new instance until assigned.
    /// </summary>
    private string _id;
    [ProtoMember(1, IsRequired = true, Name="id", DataFormat = DataFormat.Default)]
    public string id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Starts empty to match DefaultValue(""), so an entry with no text reads back as an empty
    /// string rather than null.
    /// </summary>
    private string _text = string.Empty;
    [DefaultValue("")]
    [ProtoMember(2, IsRequired = false, Name="text", DataFormat = DataFormat.Default)]
    public string text
    {
      get { return _text; }
      set { _text = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Table wrapper for PvpGeneralDic rows.
  /// </summary>
  [ProtoContract(Name="PvpGeneralDicArray")]
  [Serializable]
  public class PvpGeneralDicArray : IExtensible
  {
    public PvpGeneralDicArray() {}
    
    /// <summary>
    /// Rows are kept in wire order. Duplicate ids are not merged here, so any keyed lookup built
    /// from this list decides which duplicate wins.
    /// </summary>
    private readonly List<dataconfig.PvpGeneralDic> _items = new List<dataconfig.PvpGeneralDic>();
    [ProtoMember(1, Name="items", DataFormat = DataFormat.Default)]
    public List<dataconfig.PvpGeneralDic> items
    {
      get { return _items; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Guide step row. The required guide_step and guide_substep ints, a required behavior string
  /// with five optional parameters, and a required condition string with five optional parameters.
  /// </summary>
  [ProtoContract(Name="PVPGuide")]
  [Serializable]
  public class PVPGuide : IExtensible
  {
    public PVPGuide() {}
    
    /// <summary>
    /// Required int, written even when zero.
    /// </summary>
    private int _guide_step;
    [ProtoMember(1, IsRequired = true, Name="guide_step", DataFormat = DataFormat.TwosComplement)]
    public int guide_step
    {
      get { return _guide_step; }
      set { _guide_step = value; }
    }
    private int _guide_substep;
    [ProtoMember(2, IsRequired = true, Name="guide_substep", DataFormat = DataFormat.TwosComplement)]
    public int guide_substep
    {
      get { return _guide_substep; }
      set { _guide_substep = value; }
    }
    /// <summary>
    /// Required string with no initialiser; it is null on a new instance until set or read from
    /// data.
    /// </summary>
    private string _behavior;
    [ProtoMember(3, IsRequired = true, Name="behavior", DataFormat = DataFormat.Default)]
    public string behavior
    {
      get { return _behavior; }
      set { _behavior = value; }
    }
    /// <summary>
    /// The five behavior parameters are optional strings that start empty; empty values are not
    /// written and absent ones read back as empty.
    /// </summary>
    private string _behavior_param_1 = string.Empty;
    [DefaultValue("")]
    [ProtoMember(4, IsRequired = false, Name="behavior_param_1", DataFormat = DataFormat.Default)]
    public string behavior_param_1
    {
      get { return _behavior_param_1; }
      set { _behavior_param_1 = value; }
    }
    private string _behavior_param_2 = string.Empty;
    [DefaultValue("")]
    [ProtoMember(5, IsRequired = false, Name="behavior_param_2", DataFormat = DataFormat.Default)]
    public string behavior_param_2
    {
      get { return _behavior_param_2; }
      set { _behavior_param_2 = value; }
    }
    private string _behavior_param_3 = string.Empty;
    [DefaultValue("")]
    [ProtoMember(6, IsRequired = false, Name="behavior_param_3", DataFormat = DataFormat.Default)]
    public string behavior_param_3
    {
      get { return _behavior_param_3; }
      set { _behavior_param_3 = value; }
    }
    private string _behavior_param_4 = string.Empty;
    [DefaultValue("")]
    [ProtoMember(7, IsRequired = false, Name="behavior_param_4", DataFormat = DataFormat.Default)]
    public string behavior_param_4
    {
      get { return _behavior_param_4; }
      set { _behavior_param_4 = value; }
    }
    private string _behavior_param_5 = string.Empty;
    [DefaultValue("")]
    [ProtoMember(8, IsRequired = false, Name="behavior_param_5", DataFormat = DataFormat.Default)]
    public string behavior_param_5
    {
      get { return _behavior_param_5; }
      set { _behavior_param_5 = value; }
    }
    /// <summary>
    /// Second required string, also null until assigned, like behavior.
    /// </summary>
    private string _condition;
    [ProtoMember(9, IsRequired = true, Name="condition", DataFormat = DataFormat.Default)]
    public string condition
    {
      get { return _condition; }
      set { _condition = value; }
    }
    /// <summary>
    /// Condition parameters follow the same empty-default rule as the behavior parameters, under
    /// tags 10 to 14.
    /// </summary>
    private string _condition_param_1 = string.Empty;
    [DefaultValue("")]
    [ProtoMember(10, IsRequired = false, Name="condition_param_1", DataFormat = DataFormat.Default)]
    public string condition_param_1
    {
      get { return _condition_param_1; }
      set { _condition_param_1 = value; }
    }
    private string _condition_param_2 = string.Empty;
    [DefaultValue("")]
    [ProtoMember(11, IsRequired = false, Name="condition_param_2", DataFormat = DataFormat.Default)]
    public string condition_param_2
    {
      get { return _condition_param_2; }
      set { _condition_param_2 = value; }
    }
    private string _condition_param_3 = string.Empty;
    [DefaultValue("")]
    [ProtoMember(12, IsRequired = false, Name="condition_param_3", DataFormat = DataFormat.Default)]
    public string condition_param_3
    {
      get { return _condition_param_3; }
      set { _condition_param_3 = value; }
    }
    private string _condition_param_4 = string.Empty;
    [DefaultValue("")]
    [ProtoMember(13, IsRequired = false, Name="condition_param_4", DataFormat = DataFormat.Default)]
    public string condition_param_4
    {
      get { return _condition_param_4; }
      set { _condition_param_4 = value; }
    }
    private string _condition_param_5 = string.Empty;
    [DefaultValue("")]
    [ProtoMember(14, IsRequired = false, Name="condition_param_5", DataFormat = DataFormat.Default)]
    public string condition_param_5
    {
      get { return _condition_param_5; }
      set { _condition_param_5 = value; }
    }
    /// <summary>
    /// Unknown tags on a guide row are kept here, separately for each row.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
