/*
 * Defines protobuf-net message contracts for several configuration tables, each as a row class
 * paired with a wrapper class whose only member is a repeated items field of that row type. A
 * serializer reads or writes a wrapper as one message and fills its items list with row objects
 * whose properties map to fixed field numbers. The wire identifies each field by its number, not
 * by the Name text, so numbers must stay stable once data exists. Optional scalar members carry a
 * DefaultValue equal to their field initializer, so a value left off the wire reads back
 * unchanged. Every class also keeps an extension object, so fields not declared here are kept when
 * data is read and written again.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;
namespace dataconfig
{

    /// <summary>
    /// Row of one level's settings: members 1, 2 and 6 through 20 are required, 3, 4, 5 and 9 are
    /// optional, and 21 is a repeated list. Required members are written on every serialization
    /// even when they hold 0, while optional ones are skipped when equal to their default.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"levelinfo")]
  public class levelinfo : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// TwosComplement writes the int as a plain varint, so 5 costs one byte after the key, while
    /// any negative value is sign-extended to 64 bits and costs ten bytes.
    /// </summary>
    private int _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
    /// <summary>
    /// Required string with no initializer, so it is null on a freshly constructed row until it is
    /// set or read from data.
    /// </summary>
    private string _sceneName;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"sceneName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string sceneName
		{
			get { return _sceneName; }
			set { _sceneName = value; }
		}
    /// <summary>
    /// Initializer and DefaultValue must agree: an empty string is left off the wire, and a reader
    /// that never sees field 3 keeps this initializer, so if the two differed a write and read
    /// would change the value.
    /// </summary>
    private string _EnterSceneMode = string.Empty;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"EnterSceneMode", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string EnterSceneMode
		{
			get { return _EnterSceneMode; }
			set { _EnterSceneMode = value; }
		}
    /// <summary>
    /// Same optional-string rule as field 3: an empty value costs nothing on the wire.
    /// </summary>
    private string _VersusToLoad = string.Empty;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"VersusToLoad", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string VersusToLoad
		{
			get { return _VersusToLoad; }
			set { _VersusToLoad = value; }
		}
    private string _describe = string.Empty;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"describe", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string describe
		{
			get { return _describe; }
			set { _describe = value; }
		}
    /// <summary>
    /// Required string like sceneName; it also starts null rather than empty because it has no
    /// initializer.
    /// </summary>
    private string _CountDownType;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"CountDownType", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string CountDownType
		{
			get { return _CountDownType; }
			set { _CountDownType = value; }
		}
    /// <summary>
    /// Required ints from 7 onward follow the same varint rule as id; each one present costs one
    /// key byte plus its value bytes.
    /// </summary>
    private int _AIType;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"AIType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int AIType
		{
			get { return _AIType; }
			set { _AIType = value; }
		}
    private int _timeType;
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"timeType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int timeType
		{
			get { return _timeType; }
			set { _timeType = value; }
		}
    /// <summary>
    /// Only optional int in this row: 0 is omitted and comes back as 0 from the initializer, while
    /// 30 is written as two bytes, key 72 (9 shifted left by 3, wire type 0) then 30.
    /// </summary>
    private int _timeValue = default(int);
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"timeValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int timeValue
		{
			get { return _timeValue; }
			set { _timeValue = value; }
		}
    private int _defaultEnegryNum;
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"defaultEnegryNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int defaultEnegryNum
		{
			get { return _defaultEnegryNum; }
			set { _defaultEnegryNum = value; }
		}
    private int _maxEnegryNum;
		[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"maxEnegryNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int maxEnegryNum
		{
			get { return _maxEnegryNum; }
			set { _maxEnegryNum = value; }
		}
    private int _maxKillEnemyCount;
		[global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"maxKillEnemyCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int maxKillEnemyCount
		{
			get { return _maxKillEnemyCount; }
			set { _maxKillEnemyCount = value; }
		}
    private int _combokillEnegry;
		[global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"combokillEnegry", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int combokillEnegry
		{
			get { return _combokillEnegry; }
			set { _combokillEnegry = value; }
		}
    /// <summary>
    /// String members 14 and 16 and int members 15 and 17 are independent on the wire; the contract
    /// applies no link or check between a factor string and its int.
    /// </summary>
    private string _getParmFactor;
		[global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"getParmFactor", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string getParmFactor
		{
			get { return _getParmFactor; }
			set { _getParmFactor = value; }
		}
    private int _getParm;
		[global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"getParm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int getParm
		{
			get { return _getParm; }
			set { _getParm = value; }
		}
    private string _costParmFactor;
		[global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"costParmFactor", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string costParmFactor
		{
			get { return _costParmFactor; }
			set { _costParmFactor = value; }
		}
    private int _costParm;
		[global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"costParm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int costParm
		{
			get { return _costParm; }
			set { _costParm = value; }
		}
    private int _medalMaxNum;
		[global::ProtoBuf.ProtoMember(18, IsRequired = true, Name=@"medalMaxNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int medalMaxNum
		{
			get { return _medalMaxNum; }
			set { _medalMaxNum = value; }
		}
    private int _medalComboInitial;
		[global::ProtoBuf.ProtoMember(19, IsRequired = true, Name=@"medalComboInitial", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int medalComboInitial
		{
			get { return _medalComboInitial; }
			set { _medalComboInitial = value; }
		}
    private int _medalComboStep;
		[global::ProtoBuf.ProtoMember(20, IsRequired = true, Name=@"medalComboStep", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int medalComboStep
		{
			get { return _medalComboStep; }
			set { _medalComboStep = value; }
		}
    /// <summary>
    /// Repeated member with no setter: the list exists from construction and the deserializer adds
    /// to it instead of replacing it, so merging data into a row that already has entries appends.
    /// Without IsPacked each element gets its own key; key 168 for field 21 takes two varint bytes,
    /// so the values 1, 2, 3 cost nine bytes.
    /// </summary>
    private readonly List<int> _previewAISoldier = new List<int>();
		[global::ProtoBuf.ProtoMember(21, Name=@"previewAISoldier", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public List<int> previewAISoldier
		{
			get { return _previewAISoldier; }
		}
    /// <summary>
    /// Holds fields whose numbers no member here declares. Extensible.GetExtensionObject creates it
    /// only when createIfMissing is true, so it stays null for data with no unknown fields.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Implemented explicitly, so this method is reachable only through an IExtensible reference
    /// and does not appear as a public member of the row.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    /// <summary>
    /// Container for a whole levelinfo table, serialized as one message. Each row is written as a
    /// length-prefixed nested message under key 1; an empty list writes nothing and reads back as
    /// the initialized empty list.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"levelinfoArray")]
  public class levelinfoArray : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Readonly and exposed without a setter, so callers fill, sort or clear this list in place;
    /// the same instance lives as long as the wrapper.
    /// </summary>
    private readonly List<levelinfo> _items = new List<levelinfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<levelinfo> items
		{
			get { return _items; }
		}
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

    /// <summary>
    /// Row of three required ints; because all are required, a row whose values are all 0 still
    /// writes every field, one key byte plus one value byte each, six bytes in total.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"merselectionConfig")]
  public class merselectionConfig : global::ProtoBuf.IExtensible
  {
    
    private int _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
    private int _selectnum;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"selectnum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int selectnum
		{
			get { return _selectnum; }
			set { _selectnum = value; }
		}
    private int _limittime;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"limittime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int limittime
		{
			get { return _limittime; }
			set { _limittime = value; }
		}
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    /// <summary>
    /// Wrapper for merselectionConfig rows, built the same way as levelinfoArray.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"merselectionConfigArray")]
  public class merselectionConfigArray : global::ProtoBuf.IExtensible
  {
    private readonly List<merselectionConfig> _items = new List<merselectionConfig>();
		[global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<merselectionConfig> items
		{
			get { return _items; }
		}
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

    /// <summary>
    /// Row pairing an int key with three float sizes, all four members required.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ModelMutexSizeInfo")]
  public class ModelMutexSizeInfo : global::ProtoBuf.IExtensible
  {
    
    private int _corpsType;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"corpsType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int corpsType
		{
			get { return _corpsType; }
			set { _corpsType = value; }
		}
    /// <summary>
    /// FixedSize stores the float as the four little-endian bytes of its IEEE 754 form, so every
    /// value, 0 included, costs four bytes after the key, with no varint shortening as for the int
    /// members.
    /// </summary>
    private float _modelSize;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"modelSize", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float modelSize
		{
			get { return _modelSize; }
			set { _modelSize = value; }
		}
    private float _mutexSize;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"mutexSize", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float mutexSize
		{
			get { return _mutexSize; }
			set { _mutexSize = value; }
		}
    private float _touchSize;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"touchSize", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float touchSize
		{
			get { return _touchSize; }
			set { _touchSize = value; }
		}
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    /// <summary>
    /// Wrapper for ModelMutexSizeInfo rows; each row inside it is a length-prefixed message of at
    /// most 20 bytes, since each of the four fields takes one key byte and the id varint takes at
    /// most ten bytes.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ModelMutexSizeInfoArray")]
  public class ModelMutexSizeInfoArray : global::ProtoBuf.IExtensible
  {
    private readonly List<ModelMutexSizeInfo> _items = new List<ModelMutexSizeInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<ModelMutexSizeInfo> items
		{
			get { return _items; }
		}
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

    /// <summary>
    /// Row whose only required member is id at field 1; fields 2 to 18 are optional and default to
    /// 0, 0.0 or the empty string, so a row that sets just id and one other value writes only those
    /// two fields.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Old_PvpEnvironment")]
  public class Old_PvpEnvironment : global::ProtoBuf.IExtensible
  {
    
    private int _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
    /// <summary>
    /// Optional int: a value of 0 is never written, so data cannot tell an explicit 0 from an unset
    /// field, and both read back as 0.
    /// </summary>
    private int _EnhanceTimePoint = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"EnhanceTimePoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int EnhanceTimePoint
		{
			get { return _EnhanceTimePoint; }
			set { _EnhanceTimePoint = value; }
		}
    /// <summary>
    /// Optional float: 0.0 equals the default and is skipped, while any other value costs the key
    /// plus four fixed bytes.
    /// </summary>
    private float _AttackEnhanceValue = default(float);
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
    /// Strings go on the wire as a length prefix followed by UTF-8 bytes; an empty string equals
    /// the default and is omitted entirely.
    /// </summary>
    private string _soldierFormation = string.Empty;
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"soldierFormation", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string soldierFormation
		{
			get { return _soldierFormation; }
			set { _soldierFormation = value; }
		}
    private string _mixInfo = string.Empty;
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"mixInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string mixInfo
		{
			get { return _mixInfo; }
			set { _mixInfo = value; }
		}
    /// <summary>
    /// Field numbers run 1 to 18 with no gaps; a new member needs a number not used by this
    /// contract, since readers match by number only.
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
    private string _TipsContent = string.Empty;
		[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"TipsContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string TipsContent
		{
			get { return _TipsContent; }
			set { _TipsContent = value; }
		}
    /// <summary>
    /// As in the other rows, unknown fields land here rather than being dropped.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    /// <summary>
    /// Wrapper for Old_PvpEnvironment rows, one repeated field 1 like the other wrappers.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Old_PvpEnvironmentArray")]
  public class Old_PvpEnvironmentArray : global::ProtoBuf.IExtensible
  {
    private readonly List<Old_PvpEnvironment> _items = new List<Old_PvpEnvironment>();
		[global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Old_PvpEnvironment> items
		{
			get { return _items; }
		}
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

    /// <summary>
    /// Row keyed by a required string id rather than an int, with one optional text member.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Old_PvpGeneralDic")]
  public class Old_PvpGeneralDic : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// Unlike the int ids of the other rows, this id is a string and starts null on a new object,
    /// with no empty-string initializer.
    /// </summary>
    private string _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string id
		{
			get { return _id; }
			set { _id = value; }
		}
    /// <summary>
    /// Optional text: an empty value is omitted on write and reads back as the empty-string
    /// initializer, never null.
    /// </summary>
    private string _text = string.Empty;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"text", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string text
		{
			get { return _text; }
			set { _text = value; }
		}
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    /// <summary>
    /// Wrapper for Old_PvpGeneralDic rows; rows keep the order they have in the list, and the
    /// contract applies no check that ids are unique.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Old_PvpGeneralDicArray")]
  public class Old_PvpGeneralDicArray : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Same readonly list as the other wrappers: the deserializer appends to this instance, so
    /// reading into a wrapper that already holds rows adds to them.
    /// </summary>
    private readonly List<Old_PvpGeneralDic> _items = new List<Old_PvpGeneralDic>();
		[global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Old_PvpGeneralDic> items
		{
			get { return _items; }
		}
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }


}
