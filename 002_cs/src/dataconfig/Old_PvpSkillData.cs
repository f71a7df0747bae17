/*
 * Defines the protobuf-net contracts for one PVP skill configuration row and for a list of such
 * rows. Deserializing an Old_PvpSkillDataArray fills its items list with one Old_PvpSkillData per
 * encoded entry. Each property is bound to a fixed wire tag through ProtoMember, and only the tag
 * number identifies a field in the encoded bytes, not the property name or declaration order. Tags
 * 1 to 4 are required and always written. Tags 6 to 34 are optional and omitted when they hold
 * their DefaultValue. Neither class does anything beyond storing values and extension data.
 */
namespace dataconfig
{
	/// <summary>
	/// The contract name is the message name protobuf-net uses for this type, while Serializable
	/// also opts the class into .NET runtime serialization.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Old_PvpSkillData")]
	public class Old_PvpSkillData : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The public parameterless constructor lets the serializer create an instance before
		/// filling it from the stream, so any field missing from the input keeps its initializer
		/// value.
		/// </summary>
		public Old_PvpSkillData() {}
		
		private int _id;
		/// <summary>
		/// Required with TwosComplement means the value is always written as a varint, even when it
		/// is 0; for example, id 300 becomes key byte 0x08 followed by 0xAC 0x02, while a negative
		/// id takes ten bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		private int _level;
		/// <summary>
		/// This field uses the same required varint encoding as id, and field 2 is keyed by byte
		/// 0x10, which is (2 &lt;&lt; 3) | 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private int _dropArea;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"dropArea", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int dropArea
		{
			get { return _dropArea; }
			set { _dropArea = value; }
		}
		private int _skillType;
		/// <summary>
		/// This is the last required field, so anything from tag 5 onward may be missing from the
		/// input and then keeps its default.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"skillType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int skillType
		{
			get { return _skillType; }
			set { _skillType = value; }
		}
		/// <summary>
		/// The list is created once and has no setter, so protobuf-net adds decoded values to this
		/// same instance; merging into an already populated object therefore appends rather than
		/// replaces.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _attackTime = new global::System.Collections.Generic.List<int>();
		/// <summary>
		/// The list is not packed, so each element is written as its own key plus varint; three
		/// entries produce three separate field-5 records, and an empty list writes nothing.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, Name=@"attackTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> attackTime
		{
			get { return _attackTime; }
		}
	
		private int _attackFrequency;
		/// <summary>
		/// This field is optional with a DefaultValue of 0, so protobuf-net skips it when the value
		/// is 0; a reader cannot tell an explicit 0 from an absent field, since both leave the
		/// property at 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"attackFrequency", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int attackFrequency
		{
			get { return _attackFrequency; }
			set { _attackFrequency = value; }
		}
		private int _lastTime;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"lastTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int lastTime
		{
			get { return _lastTime; }
			set { _lastTime = value; }
		}
		private float _effectRange;
		/// <summary>
		/// FixedSize stores the float as four little-endian bytes after key 0x45, which is (8
		/// &lt;&lt; 3) | 5, whatever its magnitude; a value of 0.0f equals the default and is not
		/// written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"effectRange", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float effectRange
		{
			get { return _effectRange; }
			set { _effectRange = value; }
		}
		private float _AvailableRange;
		/// <summary>
		/// This uses the same four-byte float encoding as effectRange, keyed by 0x4D, which is (9
		/// &lt;&lt; 3) | 5.
		/// </summary>
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"AvailableRange", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float AvailableRange
		{
			get { return _AvailableRange; }
			set { _AvailableRange = value; }
		}
		private int _PercentDamage;
		/// <summary>
		/// From here on, every optional int follows the attackFrequency rules: it is written as a
		/// varint when nonzero and omitted when 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"PercentDamage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int PercentDamage
		{
			get { return _PercentDamage; }
			set { _PercentDamage = value; }
		}
		private int _RealDamage;
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"RealDamage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int RealDamage
		{
			get { return _RealDamage; }
			set { _RealDamage = value; }
		}
		private int _ToTowerDamage;
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"ToTowerDamage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int ToTowerDamage
		{
			get { return _ToTowerDamage; }
			set { _ToTowerDamage = value; }
		}
		private int _ToSoldierDamage;
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"ToSoldierDamage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int ToSoldierDamage
		{
			get { return _ToSoldierDamage; }
			set { _ToSoldierDamage = value; }
		}
		private int _ToAiDamage;
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"ToAiDamage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int ToAiDamage
		{
			get { return _ToAiDamage; }
			set { _ToAiDamage = value; }
		}
		private int _ToWildsDamage;
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"ToWildsDamage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int ToWildsDamage
		{
			get { return _ToWildsDamage; }
			set { _ToWildsDamage = value; }
		}
		private int _ToSummonDamage;
		/// <summary>
		/// Tags 16 and above need a two-byte key, so field 16 starts with 0x80 0x01 on the wire,
		/// whereas tags 1 to 15 fit in one byte.
		/// </summary>
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"ToSummonDamage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int ToSummonDamage
		{
			get { return _ToSummonDamage; }
			set { _ToSummonDamage = value; }
		}
		private int _SummonType;
		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"SummonType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int SummonType
		{
			get { return _SummonType; }
			set { _SummonType = value; }
		}
		/// <summary>
		/// The field starts as an empty string rather than null, matching DefaultValue(""), so an
		/// absent field reads back as "" and an empty value is not written.
		/// </summary>
		private string _CammonTexture = string.Empty;
		/// <summary>
		/// The Default format for a string means length-prefixed UTF-8 after the key, and the key
		/// here takes two bytes, 0x92 0x01, because (18 &lt;&lt; 3) | 2 is 146.
		/// </summary>
		[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"CammonTexture", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string CammonTexture
		{
			get { return _CammonTexture; }
			set { _CammonTexture = value; }
		}
		private string _SummonFormation = string.Empty;
		/// <summary>
		/// This follows the same string rules as CammonTexture: it is length-prefixed when set and
		/// skipped when "".
		/// </summary>
		[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"SummonFormation", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string SummonFormation
		{
			get { return _SummonFormation; }
			set { _SummonFormation = value; }
		}
		private int _SummonGap;
		[global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"SummonGap", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int SummonGap
		{
			get { return _SummonGap; }
			set { _SummonGap = value; }
		}
		private int _MoveSpeed;
		[global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"MoveSpeed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int MoveSpeed
		{
			get { return _MoveSpeed; }
			set { _MoveSpeed = value; }
		}
		private int _AttackSpeed;
		[global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"AttackSpeed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int AttackSpeed
		{
			get { return _AttackSpeed; }
			set { _AttackSpeed = value; }
		}
		private int _TempLife;
		[global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"TempLife", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int TempLife
		{
			get { return _TempLife; }
			set { _TempLife = value; }
		}
		private int _Defense;
		[global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"Defense", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int Defense
		{
			get { return _Defense; }
			set { _Defense = value; }
		}
		private int _Attack;
		[global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"Attack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int Attack
		{
			get { return _Attack; }
			set { _Attack = value; }
		}
		private int _Speed;
		[global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"Speed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int Speed
		{
			get { return _Speed; }
			set { _Speed = value; }
		}
		private int _buildingLevel;
		/// <summary>
		/// Tags 27 to 33 are further optional varint ints, and a value of 0 in any of them cannot
		/// be told apart from a field the data never set.
		/// </summary>
		[global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"buildingLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int buildingLevel
		{
			get { return _buildingLevel; }
			set { _buildingLevel = value; }
		}
		private int _needHonor;
		[global::ProtoBuf.ProtoMember(28, IsRequired = false, Name=@"needHonor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int needHonor
		{
			get { return _needHonor; }
			set { _needHonor = value; }
		}
		private int _needGold;
		[global::ProtoBuf.ProtoMember(29, IsRequired = false, Name=@"needGold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int needGold
		{
			get { return _needGold; }
			set { _needGold = value; }
		}
		private int _needAlloy;
		[global::ProtoBuf.ProtoMember(30, IsRequired = false, Name=@"needAlloy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int needAlloy
		{
			get { return _needAlloy; }
			set { _needAlloy = value; }
		}
		private int _needDye;
		[global::ProtoBuf.ProtoMember(31, IsRequired = false, Name=@"needDye", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int needDye
		{
			get { return _needDye; }
			set { _needDye = value; }
		}
		private int _needDiamond;
		[global::ProtoBuf.ProtoMember(32, IsRequired = false, Name=@"needDiamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int needDiamond
		{
			get { return _needDiamond; }
			set { _needDiamond = value; }
		}
		private int _RankLevel;
		[global::ProtoBuf.ProtoMember(33, IsRequired = false, Name=@"RankLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int RankLevel
		{
			get { return _RankLevel; }
			set { _RankLevel = value; }
		}
		private string _description = string.Empty;
		/// <summary>
		/// This is the highest tag in the message, and like the other optional strings it is never
		/// null after construction unless a caller assigns null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(34, IsRequired = false, Name=@"description", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string description
		{
			get { return _description; }
			set { _description = value; }
		}
		/// <summary>
		/// This holds data for tags the class does not declare, so such fields are carried through
		/// a read and write instead of being dropped; it stays null until something requests
		/// creation.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// This is an explicit IExtensible implementation: passing true creates the extension store
		/// on first use, while passing false leaves a missing store absent.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// This is the message for a whole list of rows, and its only field is the repeated items list
	/// at tag 1.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Old_PvpSkillDataArray")]
	public class Old_PvpSkillDataArray : global::ProtoBuf.IExtensible
	{
		public Old_PvpSkillDataArray() {}
		
		/// <summary>
		/// The list is readonly and get-only, so decoded rows are appended to it in stream order;
		/// duplicate ids stay as separate entries because nothing here indexes by id.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::dataconfig.Old_PvpSkillData> _items = new global::System.Collections.Generic.List<global::dataconfig.Old_PvpSkillData>();
		/// <summary>
		/// Each row is written as a length-prefixed embedded message under tag 1 (key 0x0A), so a
		/// list of 50 rows is encoded as 50 consecutive field-1 records.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::dataconfig.Old_PvpSkillData> items
		{
			get { return _items; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// This provides the same lazy extension storage as Old_PvpSkillData, here for unknown tags
		/// at the list level.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
