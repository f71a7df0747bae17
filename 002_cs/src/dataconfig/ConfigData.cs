/*
 * Declares protobuf-net message contracts for configuration tables. There are five row types
 * (BattleUnit, BattleUnitShop, BoostInstantlyDone, BoostSpeedDone, BuildConfig), and each is
 * paired with an ...Array type whose only member, field 1, is a list of those rows, so a whole
 * table travels as one message. Each row is a set of properties over private fields. The
 * attributes alone decide the wire layout, and field numbers, not names, identify each value.
 * protobuf-net does the writing and reading from outside; no type here holds logic or calls
 * another, apart from each wrapper owning its row list. Every type also keeps an extension object,
 * so fields that match no member survive a read and write.
 */
namespace dataconfig
{
	/// <summary>
	/// The contract name is used by protobuf-net when it describes the schema; it does not appear
	/// in the encoded bytes, where only numbered members are written. The Serializable flag
	/// separately allows .NET runtime serialization of the same object.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattleUnit")]
	public class BattleUnit : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The public parameterless constructor lets protobuf-net create an empty row before it
		/// fills members from the stream. Every field keeps its initializer until a matching field
		/// number arrives.
		/// </summary>
		public BattleUnit() {}
		
		/// <summary>
		/// Field 1 is written as a varint because of TwosComplement. An id of 5 is encoded as tag
		/// byte 8, which is (1 &lt;&lt; 3) | 0, followed by byte 5. IsRequired makes the serializer
		/// write it even when it is 0, so a zero id still appears in the output; mainType and
		/// subType behave the same way.
		/// </summary>
		private int _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		private int _mainType;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"mainType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int mainType
		{
			get { return _mainType; }
			set { _mainType = value; }
		}
		private int _subType;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"subType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int subType
		{
			get { return _subType; }
			set { _subType = value; }
		}
		/// <summary>
		/// Optional members pair IsRequired = false with a DefaultValue equal to the field
		/// initializer. A level of 0 is not written at all, and a row read without field 4 keeps
		/// the initializer, so it comes back as 0. If either value is changed without the other, a
		/// value equal to DefaultValue is dropped on write and then reads back as the initializer
		/// instead.
		/// </summary>
		private int _level = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		/// <summary>
		/// Floats use FixedSize, so each takes four bytes after its tag whatever the value. Field 5
		/// gets tag byte 45, which is (5 &lt;&lt; 3) | 5, followed by the little-endian IEEE
		/// single.
		/// </summary>
		private float _life;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"life", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float life
		{
			get { return _life; }
			set { _life = value; }
		}
		private float _leaderLife = default(float);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"leaderLife", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float leaderLife
		{
			get { return _leaderLife; }
			set { _leaderLife = value; }
		}

		/// <summary>
		/// Repeated members are getter-only over a readonly list created with the row, so the
		/// property is never null and callers add to it rather than assign it. Without IsPacked,
		/// each element is written with its own tag. An empty list writes nothing and reads back as
		/// an empty list. When data is merged into an existing row, elements are appended to what
		/// the list already holds.
		/// </summary>
		private readonly global::System.Collections.Generic.List<float> _attack = new global::System.Collections.Generic.List<float>();
		[global::ProtoBuf.ProtoMember(7, Name=@"attack", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public global::System.Collections.Generic.List<float> attack
		{
			get { return _attack; }
		}

		private float _attackPercent = default(float);
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"attackPercent", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float attackPercent
		{
			get { return _attackPercent; }
			set { _attackPercent = value; }
		}
		private float _defence;
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"defence", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float defence
		{
			get { return _defence; }
			set { _defence = value; }
		}
		private float _attackRange;
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"attackRange", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float attackRange
		{
			get { return _attackRange; }
			set { _attackRange = value; }
		}
		private float _attackRate;
		[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"attackRate", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float attackRate
		{
			get { return _attackRate; }
			set { _attackRate = value; }
		}
		private float _moveSpeed;
		[global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"moveSpeed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float moveSpeed
		{
			get { return _moveSpeed; }
			set { _moveSpeed = value; }
		}
		private int _peopleSize = default(int);
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"peopleSize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int peopleSize
		{
			get { return _peopleSize; }
			set { _peopleSize = value; }
		}
		private float _deadEnergy = default(float);
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"deadEnergy", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float deadEnergy
		{
			get { return _deadEnergy; }
			set { _deadEnergy = value; }
		}
		private float _killEnergy = default(float);
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"killEnergy", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float killEnergy
		{
			get { return _killEnergy; }
			set { _killEnergy = value; }
		}

		/// <summary>
		/// From field 16 on, tags no longer fit in one byte. Each int element is preceded by the
		/// two-byte varint tag for (16 &lt;&lt; 3) | 0 = 128. A negative element is sign-extended
		/// to 64 bits by TwosComplement and takes ten bytes.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _targetType = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(16, Name=@"targetType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> targetType
		{
			get { return _targetType; }
		}

		/// <summary>
		/// attackBonusType (field 17) and attackBonesNum (field 18) are separate lists, each filled
		/// from its own field number. Nothing here relates their lengths or order, so code that
		/// uses them together gets whatever counts the data holds.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _attackBonusType = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(17, Name=@"attackBonusType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> attackBonusType
		{
			get { return _attackBonusType; }
		}

		private readonly global::System.Collections.Generic.List<float> _attackBonesNum = new global::System.Collections.Generic.List<float>();
		[global::ProtoBuf.ProtoMember(18, Name=@"attackBonesNum", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public global::System.Collections.Generic.List<float> attackBonesNum
		{
			get { return _attackBonesNum; }
		}

		/// <summary>
		/// Optional strings start as "" and carry DefaultValue(""), so an unset string is left out
		/// of the output and an absent field reads back as "" rather than null. Any other value is
		/// written as length-prefixed UTF-8.
		/// </summary>
		private string _groupType = "";
		[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"groupType", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string groupType
		{
			get { return _groupType; }
			set { _groupType = value; }
		}
		/// <summary>
		/// isSoldier is held as a string rather than a bool and is encoded like the other optional
		/// strings.
		/// </summary>
		private string _isSoldier = "";
		[global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"isSoldier", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string isSoldier
		{
			get { return _isSoldier; }
			set { _isSoldier = value; }
		}
		private string _AIName = "";
		[global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"AIName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string AIName
		{
			get { return _AIName; }
			set { _AIName = value; }
		}
		/// <summary>
		/// spriteName's tag is (22 &lt;&lt; 3) | 2 = 178. Because that exceeds 127, it spills into
		/// a second varint byte before the length and text.
		/// </summary>
		private string _spriteName = "";
		[global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"spriteName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string spriteName
		{
			get { return _spriteName; }
			set { _spriteName = value; }
		}
		private string _description = "";
		[global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"description", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string description
		{
			get { return _description; }
			set { _description = value; }
		}
		private float _unitSize = default(float);
		[global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"unitSize", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float unitSize
		{
			get { return _unitSize; }
			set { _unitSize = value; }
		}

		/// <summary>
		/// guardGroup (field 25) holds ints and guardRange (field 26) holds floats. They are
		/// independent lists, so entries only line up by position if the data lists them in the
		/// same order and count.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _guardGroup = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(25, Name=@"guardGroup", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> guardGroup
		{
			get { return _guardGroup; }
		}

		private readonly global::System.Collections.Generic.List<float> _guardRange = new global::System.Collections.Generic.List<float>();
		[global::ProtoBuf.ProtoMember(26, Name=@"guardRange", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public global::System.Collections.Generic.List<float> guardRange
		{
			get { return _guardRange; }
		}

		private readonly global::System.Collections.Generic.List<int> _attackGroup = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(27, Name=@"attackGroup", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> attackGroup
		{
			get { return _attackGroup; }
		}

		/// <summary>
		/// Each areaAttack element takes a two-byte tag, since (28 &lt;&lt; 3) | 5 = 229 exceeds
		/// 127, plus four bytes. Three elements therefore cost 3 × 6 = 18 bytes.
		/// </summary>
		private readonly global::System.Collections.Generic.List<float> _areaAttack = new global::System.Collections.Generic.List<float>();
		[global::ProtoBuf.ProtoMember(28, Name=@"areaAttack", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public global::System.Collections.Generic.List<float> areaAttack
		{
			get { return _areaAttack; }
		}

		private readonly global::System.Collections.Generic.List<int> _sputterGroup = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(29, Name=@"sputterGroup", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> sputterGroup
		{
			get { return _sputterGroup; }
		}

		/// <summary>
		/// Only the number 30 matters on the wire, not where the member sits among the lists. Being
		/// required, the range is always written, even at 0: a two-byte tag (245) plus four bytes,
		/// six bytes on every row.
		/// </summary>
		private float _areaAttackRange;
		[global::ProtoBuf.ProtoMember(30, IsRequired = true, Name=@"areaAttackRange", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float areaAttackRange
		{
			get { return _areaAttackRange; }
			set { _areaAttackRange = value; }
		}

		private readonly global::System.Collections.Generic.List<int> _collideDeadGroup = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(31, Name=@"collideDeadGroup", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> collideDeadGroup
		{
			get { return _collideDeadGroup; }
		}

		private int _strength = default(int);
		[global::ProtoBuf.ProtoMember(32, IsRequired = false, Name=@"strength", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int strength
		{
			get { return _strength; }
			set { _strength = value; }
		}
		private int _UIpriority = default(int);
		[global::ProtoBuf.ProtoMember(33, IsRequired = false, Name=@"UIpriority", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int UIpriority
		{
			get { return _UIpriority; }
			set { _UIpriority = value; }
		}
		private int _status = default(int);
		[global::ProtoBuf.ProtoMember(34, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int status
		{
			get { return _status; }
			set { _status = value; }
		}
		private float _experience = default(float);
		[global::ProtoBuf.ProtoMember(35, IsRequired = false, Name=@"experience", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float experience
		{
			get { return _experience; }
			set { _experience = value; }
		}
		/// <summary>
		/// warningType is required, unlike warningRange and warningIcon after it. It is written on
		/// every row even when 0, while a 0 range or an empty icon is omitted.
		/// </summary>
		private int _warningType;
		[global::ProtoBuf.ProtoMember(36, IsRequired = true, Name=@"warningType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int warningType
		{
			get { return _warningType; }
			set { _warningType = value; }
		}
		private float _warningRange = default(float);
		[global::ProtoBuf.ProtoMember(37, IsRequired = false, Name=@"warningRange", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float warningRange
		{
			get { return _warningRange; }
			set { _warningRange = value; }
		}
		private string _warningIcon = "";
		[global::ProtoBuf.ProtoMember(38, IsRequired = false, Name=@"warningIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string warningIcon
		{
			get { return _warningIcon; }
			set { _warningIcon = value; }
		}
		/// <summary>
		/// UnitType (39) is a plain int with no range check, like mainType and subType. Unlike
		/// those two, it is optional, so a row lacking it reads as 0.
		/// </summary>
		private int _UnitType = default(int);
		[global::ProtoBuf.ProtoMember(39, IsRequired = false, Name=@"UnitType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int UnitType
		{
			get { return _UnitType; }
			set { _UnitType = value; }
		}
		/// <summary>
		/// Holds fields read from the stream whose numbers match no member of this row. It stays
		/// null until protobuf-net asks for it with createIfMissing set to true. Its contents are
		/// written back on serialization, so unknown data is kept when a row is read and written
		/// again.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// This is an explicit interface implementation, so it can only be reached through
		/// IExtensible. Passing the field by ref lets the library helper create the extension
		/// object and store it in this row's own field.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Table wrapper: one message whose repeated field 1 carries each BattleUnit as a
	/// length-prefixed sub-message. Each row is written as tag byte 10, which is (1 &lt;&lt; 3) |
	/// 2, then the row's byte length, then its bytes. Rows in items keep the order they had in the
	/// stream.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattleUnitArray")]
	public class BattleUnitArray : global::ProtoBuf.IExtensible
	{
		public BattleUnitArray() {}
		
		/// <summary>
		/// The list is fixed for the wrapper's lifetime. An empty table writes nothing for this
		/// member and reads back as an empty list. Nothing here checks ids for uniqueness, so
		/// duplicate rows are kept as separate entries.
		/// </summary>
		private readonly global::System.Collections.Generic.List<BattleUnit> _items = new global::System.Collections.Generic.List<BattleUnit>();
		[global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<BattleUnit> items
		{
			get { return _items; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// subType is the only required member. centerLevel, upNeedDiamond and upNeedMoney are optional
	/// ints that are omitted at 0 and read back as 0 when absent.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattleUnitShop")]
	public class BattleUnitShop : global::ProtoBuf.IExtensible
	{
		public BattleUnitShop() {}
		
		private int _subType;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"subType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int subType
		{
			get { return _subType; }
			set { _subType = value; }
		}
		private int _centerLevel = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"centerLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int centerLevel
		{
			get { return _centerLevel; }
			set { _centerLevel = value; }
		}
		private int _upNeedDiamond = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"upNeedDiamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int upNeedDiamond
		{
			get { return _upNeedDiamond; }
			set { _upNeedDiamond = value; }
		}
		private int _upNeedMoney = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"upNeedMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int upNeedMoney
		{
			get { return _upNeedMoney; }
			set { _upNeedMoney = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Same single-list shape as BattleUnitArray, holding BattleUnitShop rows. The number 1 can be
	/// reused because field numbers are scoped to each message.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattleUnitShopArray")]
	public class BattleUnitShopArray : global::ProtoBuf.IExtensible
	{
		public BattleUnitShopArray() {}
		
		private readonly global::System.Collections.Generic.List<BattleUnitShop> _items = new global::System.Collections.Generic.List<BattleUnitShop>();
		[global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<BattleUnitShop> items
		{
			get { return _items; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Every member is required, so all four are written on each row: type as a varint and the
	/// three consume values as fixed four-byte floats. That gives at least 2 + 5 × 3 = 17 bytes per
	/// row.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BoostInstantlyDone")]
	public class BoostInstantlyDone : global::ProtoBuf.IExtensible
	{
		public BoostInstantlyDone() {}
		
		private int _type;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// consumeVarA, consumeVarB and consumeVarC are three independent floats; this class stores
		/// them and applies no formula to them.
		/// </summary>
		private float _consumeVarA;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"consumeVarA", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float consumeVarA
		{
			get { return _consumeVarA; }
			set { _consumeVarA = value; }
		}
		private float _consumeVarB;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"consumeVarB", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float consumeVarB
		{
			get { return _consumeVarB; }
			set { _consumeVarB = value; }
		}
		private float _consumeVarC;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"consumeVarC", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float consumeVarC
		{
			get { return _consumeVarC; }
			set { _consumeVarC = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Wrapper whose field 1 holds BoostInstantlyDone rows as length-prefixed sub-messages, in
	/// stream order.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BoostInstantlyDoneArray")]
	public class BoostInstantlyDoneArray : global::ProtoBuf.IExtensible
	{
		public BoostInstantlyDoneArray() {}
		
		private readonly global::System.Collections.Generic.List<BoostInstantlyDone> _items = new global::System.Collections.Generic.List<BoostInstantlyDone>();
		[global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<BoostInstantlyDone> items
		{
			get { return _items; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// consumeHard and boostTime are required varints, so small values stay short but a negative
	/// value costs ten bytes. boostEffect always takes four bytes after its tag.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BoostSpeedDone")]
	public class BoostSpeedDone : global::ProtoBuf.IExtensible
	{
		public BoostSpeedDone() {}
		
		private int _type;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private int _consumeHard;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"consumeHard", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int consumeHard
		{
			get { return _consumeHard; }
			set { _consumeHard = value; }
		}
		private float _boostEffect;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"boostEffect", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float boostEffect
		{
			get { return _boostEffect; }
			set { _boostEffect = value; }
		}
		private int _boostTime;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"boostTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int boostTime
		{
			get { return _boostTime; }
			set { _boostTime = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Wrapper whose field 1 holds BoostSpeedDone rows, with the same append-on-read list behaviour
	/// as the other wrappers.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BoostSpeedDoneArray")]
	public class BoostSpeedDoneArray : global::ProtoBuf.IExtensible
	{
		public BoostSpeedDoneArray() {}
		
		private readonly global::System.Collections.Generic.List<BoostSpeedDone> _items = new global::System.Collections.Generic.List<BoostSpeedDone>();
		[global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<BoostSpeedDone> items
		{
			get { return _items; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Four members are required (type, name, description, level) and the rest are optional. Every
	/// optional member defaults to 0 or "", so a value left at its default is omitted from the
	/// output and comes back unchanged.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuildConfig")]
	public class BuildConfig : global::ProtoBuf.IExtensible
	{
		public BuildConfig() {}
		
		private int _type;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// Required strings have no initializer. A new BuildConfig holds null in name and
		/// description until they are set, unlike the optional strings below, which start as "".
		/// </summary>
		private string _name;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		private string _description;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"description", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string description
		{
			get { return _description; }
			set { _description = value; }
		}
		private int _level;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		/// <summary>
		/// upNeedMoney, upNeedStone, upNeedSteel and upNeedTime are optional ints. A value of 0 is
		/// never written, so on the wire a zero cost and an absent cost look the same.
		/// </summary>
		private int _upNeedMoney = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"upNeedMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int upNeedMoney
		{
			get { return _upNeedMoney; }
			set { _upNeedMoney = value; }
		}
		private int _upNeedStone = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"upNeedStone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int upNeedStone
		{
			get { return _upNeedStone; }
			set { _upNeedStone = value; }
		}
		private int _upNeedSteel = default(int);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"upNeedSteel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int upNeedSteel
		{
			get { return _upNeedSteel; }
			set { _upNeedSteel = value; }
		}
		private int _upNeedTime = default(int);
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"upNeedTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int upNeedTime
		{
			get { return _upNeedTime; }
			set { _upNeedTime = value; }
		}
		private int _hp = default(int);
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int hp
		{
			get { return _hp; }
			set { _hp = value; }
		}
		private string _effectName = "";
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"effectName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string effectName
		{
			get { return _effectName; }
			set { _effectName = value; }
		}
		private string _normalStatus = "";
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"normalStatus", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string normalStatus
		{
			get { return _normalStatus; }
			set { _normalStatus = value; }
		}
		private string _upgradeStatus = "";
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"upgradeStatus", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string upgradeStatus
		{
			get { return _upgradeStatus; }
			set { _upgradeStatus = value; }
		}
		private string _workStatus = "";
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"workStatus", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string workStatus
		{
			get { return _workStatus; }
			set { _workStatus = value; }
		}
		/// <summary>
		/// These are three separate string members rather than a list, each with its own number
		/// (14, 15, 16). Renaming them changes nothing on the wire, but renumbering one would stop
		/// existing data from reading into it.
		/// </summary>
		private string _overState1 = "";
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"overState1", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string overState1
		{
			get { return _overState1; }
			set { _overState1 = value; }
		}
		private string _overState2 = "";
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"overState2", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string overState2
		{
			get { return _overState2; }
			set { _overState2 = value; }
		}
		private string _overState3 = "";
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"overState3", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string overState3
		{
			get { return _overState3; }
			set { _overState3 = value; }
		}
		/// <summary>
		/// maxMoneyUnit, maxStoneUnit and maxSteelUnit are optional ints with no range check. A
		/// missing value and an explicit 0 read back identically.
		/// </summary>
		private int _maxMoneyUnit = default(int);
		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"maxMoneyUnit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int maxMoneyUnit
		{
			get { return _maxMoneyUnit; }
			set { _maxMoneyUnit = value; }
		}
		private int _maxStoneUnit = default(int);
		[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"maxStoneUnit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int maxStoneUnit
		{
			get { return _maxStoneUnit; }
			set { _maxStoneUnit = value; }
		}
		private int _maxSteelUnit = default(int);
		[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"maxSteelUnit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int maxSteelUnit
		{
			get { return _maxSteelUnit; }
			set { _maxSteelUnit = value; }
		}
		/// <summary>
		/// proPerNeedTime and numPerUnit follow the same optional-int rule: they are omitted at 0
		/// and read back as 0 when absent. Neither is checked for sign.
		/// </summary>
		private int _proPerNeedTime = default(int);
		[global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"proPerNeedTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int proPerNeedTime
		{
			get { return _proPerNeedTime; }
			set { _proPerNeedTime = value; }
		}
		private int _numPerUnit = default(int);
		[global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"numPerUnit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int numPerUnit
		{
			get { return _numPerUnit; }
			set { _numPerUnit = value; }
		}

		/// <summary>
		/// A repeated string. Each entry is written as its own tag plus length-prefixed text, in
		/// list order. Entries are kept as they are, including duplicates.
		/// </summary>
		private readonly global::System.Collections.Generic.List<string> _arrUpRequired = new global::System.Collections.Generic.List<string>();
		[global::ProtoBuf.ProtoMember(22, Name=@"arrUpRequired", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<string> arrUpRequired
		{
			get { return _arrUpRequired; }
		}

		/// <summary>
		/// Numbering continues across scalar and repeated members alike, so this optional int takes
		/// 23 after the list's 22.
		/// </summary>
		private int _upBuildingGainXp = default(int);
		[global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"upBuildingGainXp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int upBuildingGainXp
		{
			get { return _upBuildingGainXp; }
			set { _upBuildingGainXp = value; }
		}
		/// <summary>
		/// Collects fields from the stream that match none of the 23 members above, so they are
		/// written back instead of being lost.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Wrapper whose field 1 holds every BuildConfig row as a length-prefixed sub-message.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuildConfigArray")]
	public class BuildConfigArray : global::ProtoBuf.IExtensible
	{
		public BuildConfigArray() {}
		
		/// <summary>
		/// Rows are held in stream order. Nothing here groups, sorts or indexes them by type or
		/// level.
		/// </summary>
		private readonly global::System.Collections.Generic.List<BuildConfig> _items = new global::System.Collections.Generic.List<BuildConfig>();
		[global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<BuildConfig> items
		{
			get { return _items; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
