/*
 * Stores one record of tuning values, keyed by a required id, as a protobuf-net message with
 * fields 1 to 18. Most members fall into groups, each opening with an int time point followed by
 * one or more values, types or strings. Only id is always written. Every other field is skipped on
 * write when it equals its zero or empty default, and a field absent from the data keeps that
 * default on read. Floats go out as fixed four-byte values and ints as varints.
 */
#pragma warning disable CS1591, CS0612, CS3021
namespace dataconfig
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TvTEnvironment")]
  public partial class TvTEnvironment : global::ProtoBuf.IExtensible
  {
    private int _id;
    /// <summary>
    /// IsRequired = true makes protobuf-net write id even when it is 0, so every serialized record
    /// carries field 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// The initializer and the DefaultValue attribute below must agree, because protobuf-net omits
    /// a value equal to DefaultValue: if this started at 5 while DefaultValue stayed 0, a value set
    /// to 0 would not be written and would read back as 5.
    /// </summary>
    private int _EnhanceTimePoint = default(int);
    /// <summary>
    /// TwosComplement encodes the int as a plain varint: 100 takes one byte plus the tag, but any
    /// negative value takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"EnhanceTimePoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int EnhanceTimePoint
    {
      get { return _EnhanceTimePoint; }
      set { _EnhanceTimePoint = value; }
    }
    private float _AttackEnhanceValue = default(float);
    /// <summary>
    /// FixedSize writes the float as four bytes whatever its value; as with the ints, 0.0 equals
    /// the default and is not written at all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"AttackEnhanceValue", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float AttackEnhanceValue
    {
      get { return _AttackEnhanceValue; }
      set { _AttackEnhanceValue = value; }
    }
    private float _DefenceEnhanceValue = default(float);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"DefenceEnhanceValue", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float DefenceEnhanceValue
    {
      get { return _DefenceEnhanceValue; }
      set { _DefenceEnhanceValue = value; }
    }
    private float _LifeEnhanceValue = default(float);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"LifeEnhanceValue", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float LifeEnhanceValue
    {
      get { return _LifeEnhanceValue; }
      set { _LifeEnhanceValue = value; }
    }
    private int _PopulationTimePoint = default(int);
    /// <summary>
    /// Field numbers, not names, identify members on the wire, so renumbering a member or reusing a
    /// number breaks reading of data already written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"PopulationTimePoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int PopulationTimePoint
    {
      get { return _PopulationTimePoint; }
      set { _PopulationTimePoint = value; }
    }
    private int _PopulationValue = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"PopulationValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int PopulationValue
    {
      get { return _PopulationValue; }
      set { _PopulationValue = value; }
    }
    private int _EnergySpdTimePoint = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"EnergySpdTimePoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int EnergySpdTimePoint
    {
      get { return _EnergySpdTimePoint; }
      set { _EnergySpdTimePoint = value; }
    }
    private int _EnergySpdValue = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"EnergySpdValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int EnergySpdValue
    {
      get { return _EnergySpdValue; }
      set { _EnergySpdValue = value; }
    }
    private int _SoldierTimePoint = default(int);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"SoldierTimePoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int SoldierTimePoint
    {
      get { return _SoldierTimePoint; }
      set { _SoldierTimePoint = value; }
    }
    private int _SoldierSpdValue = default(int);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"SoldierSpdValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int SoldierSpdValue
    {
      get { return _SoldierSpdValue; }
      set { _SoldierSpdValue = value; }
    }
    private int _SoldierType = default(int);
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"SoldierType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int SoldierType
    {
      get { return _SoldierType; }
      set { _SoldierType = value; }
    }
    /// <summary>
    /// Starts as empty rather than null, so readers get an empty string when field 13 is absent; an
    /// empty value is not written.
    /// </summary>
    private string _soldierFormation = "";
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"soldierFormation", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string soldierFormation
    {
      get { return _soldierFormation; }
      set { _soldierFormation = value; }
    }
    /// <summary>
    /// Read and written as a plain UTF-8 string; nothing in this class parses its content.
    /// </summary>
    private string _mixInfo = "";
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"mixInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mixInfo
    {
      get { return _mixInfo; }
      set { _mixInfo = value; }
    }
    /// <summary>
    /// Field 15 is the highest number whose tag still fits in one byte; fields 16 to 18 below each
    /// take a two-byte tag.
    /// </summary>
    private int _TowerTimePoint = default(int);
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"TowerTimePoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int TowerTimePoint
    {
      get { return _TowerTimePoint; }
      set { _TowerTimePoint = value; }
    }
    private int _TowerType = default(int);
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"TowerType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int TowerType
    {
      get { return _TowerType; }
      set { _TowerType = value; }
    }
    private int _TipsTimePoint = default(int);
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"TipsTimePoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int TipsTimePoint
    {
      get { return _TipsTimePoint; }
      set { _TipsTimePoint = value; }
    }
    /// <summary>
    /// Last declared field; a new member must take a number not used above, such as 19, so data
    /// already written still maps to the right members.
    /// </summary>
    private string _TipsContent = "";
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"TipsContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string TipsContent
    {
      get { return _TipsContent; }
      set { _TipsContent = value; }
    }
    /// <summary>
    /// Holds fields whose numbers this class does not declare, created by protobuf-net when such
    /// data is read, so writing the record again keeps them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// With createIfMissing false this returns the stored extension or null; with true it first
    /// creates one if none exists.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#pragma warning restore CS1591, CS0612, CS3021
