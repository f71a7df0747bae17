/*
 * Defines protobuf-net contracts for a PVP skill entry, holding text fields, int lists, effect
 * strings, priorities, and cooldown and cost values, plus a list of such entries. Decoding an
 * Old_PvpSkillInfoArray fills its items list with one Old_PvpSkillInfo per embedded record. Tags
 * 12 to 24 are declared before tags 8 to 11, but the encoded form follows the tag numbers.
 * Reordering declarations therefore leaves the format unchanged, while renumbering a tag changes
 * it. Tags 1 to 4 and 8 to 11 are required, tags 5 to 7 are lists, and the rest are optional with
 * defaults.
 */
namespace dataconfig
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Old_PvpSkillInfo")]
	public class Old_PvpSkillInfo : global::ProtoBuf.IExtensible
	{
		public Old_PvpSkillInfo() {}
		
		private int _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		/// <summary>
		/// Required strings have no initializer, so they stay null until assigned or read, unlike
		/// the optional strings further down, which start as "".
		/// </summary>
		private string _name;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		private string _short_description;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"short_description", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string short_description
		{
			get { return _short_description; }
			set { _short_description = value; }
		}
		private string _description;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"description", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string description
		{
			get { return _description; }
			set { _description = value; }
		}
		/// <summary>
		/// The deserializer fills this get-only list in place, writing each element as a separate
		/// unpacked varint record under tag 5, and an empty list writes no bytes.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _unlocked = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(5, Name=@"unlocked", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> unlocked
		{
			get { return _unlocked; }
		}
	
		/// <summary>
		/// This list follows the same append-in-place rules as unlocked, under tag 6, and nothing
		/// here ties its entries to attrs_exhibtion by index or length.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _attrs = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(6, Name=@"attrs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> attrs
		{
			get { return _attrs; }
		}
	
		private readonly global::System.Collections.Generic.List<int> _attrs_exhibtion = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(7, Name=@"attrs_exhibtion", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> attrs_exhibtion
		{
			get { return _attrs_exhibtion; }
		}
	
		private string _skillIcon = string.Empty;
		/// <summary>
		/// As an optional string, this field is skipped on write when it is "", and an absent field
		/// reads back as "" rather than null; tag 12 still fits a one-byte key, 0x62, which is (12
		/// &lt;&lt; 3) | 2.
		/// </summary>
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"skillIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string skillIcon
		{
			get { return _skillIcon; }
			set { _skillIcon = value; }
		}
		private string _skillType = string.Empty;
		/// <summary>
		/// This skillType is a string, whereas Old_PvpSkillData declares skillType as a required
		/// int at tag 4, so values cannot pass between the two classes without conversion.
		/// </summary>
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"skillType", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string skillType
		{
			get { return _skillType; }
			set { _skillType = value; }
		}
		private string _effectRange_Des = string.Empty;
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"effectRange_Des", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string effectRange_Des
		{
			get { return _effectRange_Des; }
			set { _effectRange_Des = value; }
		}
		private string _AvailableRange_Des = string.Empty;
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"AvailableRange_Des", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string AvailableRange_Des
		{
			get { return _AvailableRange_Des; }
			set { _AvailableRange_Des = value; }
		}
		private string _warningEffect = string.Empty;
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"warningEffect", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string warningEffect
		{
			get { return _warningEffect; }
			set { _warningEffect = value; }
		}
		private int _warningTime;
		/// <summary>
		/// This is an optional int at tag 17, so it needs a two-byte key; a value of 0 is not
		/// written and cannot be told apart from an absent one.
		/// </summary>
		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"warningTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int warningTime
		{
			get { return _warningTime; }
			set { _warningTime = value; }
		}
		private int _judgeSize;
		[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"judgeSize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int judgeSize
		{
			get { return _judgeSize; }
			set { _judgeSize = value; }
		}
		private string _damageEffect = string.Empty;
		[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"damageEffect", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string damageEffect
		{
			get { return _damageEffect; }
			set { _damageEffect = value; }
		}
		private int _manualPriority;
		/// <summary>
		/// Tags 20 to 24 hold five optional priority ints that follow the same omit-when-zero rule,
		/// and this class does no comparison or ordering among them.
		/// </summary>
		[global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"manualPriority", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int manualPriority
		{
			get { return _manualPriority; }
			set { _manualPriority = value; }
		}
		private int _soldierPriority;
		[global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"soldierPriority", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int soldierPriority
		{
			get { return _soldierPriority; }
			set { _soldierPriority = value; }
		}
		private int _summonPriority;
		[global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"summonPriority", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int summonPriority
		{
			get { return _summonPriority; }
			set { _summonPriority = value; }
		}
		private int _towerPriority;
		[global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"towerPriority", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int towerPriority
		{
			get { return _towerPriority; }
			set { _towerPriority = value; }
		}
		private int _wildsPriority;
		[global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"wildsPriority", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int wildsPriority
		{
			get { return _wildsPriority; }
			set { _wildsPriority = value; }
		}
		private bool _isHandRelease;
		/// <summary>
		/// Although declared after tag 24, this field carries tag 8 and is required, so it is
		/// always written, false included, as a one-byte varint of 0 or 1 after key 0x40.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"isHandRelease", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool isHandRelease
		{
			get { return _isHandRelease; }
			set { _isHandRelease = value; }
		}
		private int _precooldown;
		/// <summary>
		/// Tags 9 to 11 are required ints, always written even when 0; nothing here relates
		/// precooldown, cooldown and energyCost, so zero or negative values pass through unchanged,
		/// with a negative value taking ten bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"precooldown", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int precooldown
		{
			get { return _precooldown; }
			set { _precooldown = value; }
		}
		private int _cooldown;
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"cooldown", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int cooldown
		{
			get { return _cooldown; }
			set { _cooldown = value; }
		}
		private int _energyCost;
		[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"energyCost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int energyCost
		{
			get { return _energyCost; }
			set { _energyCost = value; }
		}
		/// <summary>
		/// This is a lazily created store for tags the contract does not declare, such as any tag
		/// above 24 found in the input.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// This is the message for a whole list of entries, and its only field is the repeated items
	/// list at tag 1.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Old_PvpSkillInfoArray")]
	public class Old_PvpSkillInfoArray : global::ProtoBuf.IExtensible
	{
		public Old_PvpSkillInfoArray() {}
		
		/// <summary>
		/// Entries are appended to this readonly list in stream order, and because the list is
		/// never replaced, any code holding a reference to it sees later merges.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::dataconfig.Old_PvpSkillInfo> _items = new global::System.Collections.Generic.List<global::dataconfig.Old_PvpSkillInfo>();
		/// <summary>
		/// Each Old_PvpSkillInfo is written as a length-prefixed embedded message under key 0x0A.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::dataconfig.Old_PvpSkillInfo> items
		{
			get { return _items; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
