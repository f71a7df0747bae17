/*
 * Defines the protobuf-net message contracts exchanged with the game servers. Paired Req and Res
 * classes cover base info, quests, PvP skills, VIP awards and gift bags, power, activities, redeem
 * codes, the tech tree, battle and defence units, boss awards, debug commands and guided matching,
 * along with the records nested in them. Each ProtoMember number is the field tag on the wire and
 * must stay fixed. Through IExtensible, every class keeps fields its contract does not declare in
 * an extension object instead of dropping them, so they are written back when the message is
 * serialised again.
 */
namespace cs {

	/// <summary>
	/// A list of quests plus an int Time. The list exists from construction, so a reply with no
	/// quests gives an empty list, never null.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSQuestList")]
	public class CSQuestList : global::ProtoBuf.IExtensible {
		public CSQuestList() {
		}
		/// <summary>
		/// The readonly list is created with the object and the property has no setter, so
		/// protobuf-net adds decoded entries to this instance in place.
		/// </summary>
		private readonly global::System.Collections.Generic.List<QuestInfo> _Quests = new global::System.Collections.Generic.List<QuestInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"Quests", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<QuestInfo> Quests {
			get { return _Quests; }
		}
		/// <summary>
		/// Optional varint: a value of 0 is the implicit default and is not written, so the
		/// receiver reads 0 either way. A value of 300 is written as the tag byte 0x10 (field 2,
		/// varint) followed by AC 02. A negative value takes ten bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Time { get; set; }
		/// <summary>
		/// Holds fields read from the wire that this contract does not declare. GetExtensionObject
		/// creates it only when createIfMissing is true, so a message with no unknown fields never
		/// allocates one.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSPVPSkillInfo")]
	public class CSPVPSkillInfo : global::ProtoBuf.IExtensible {
		public CSPVPSkillInfo() {
		}
		/// <summary>
		/// Both fields are required, so they are written even when zero. For example, Id 0 and
		/// Level 3 encode as 08 00 10 03, whereas the optional ints elsewhere skip zeros.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Id { get; set; }
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Level { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Has no fields and serialises to zero bytes. The request is told apart only by the command it
	/// is sent under.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetBaseInfoReq")]
	public class CSGetBaseInfoReq : global::ProtoBuf.IExtensible {
		public CSGetBaseInfoReq() {
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// BaseInfo and Quest are nested messages and are null when the reply omits them. Achieves and
	/// Skill are lists that exist from construction and are simply empty.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetBaseInfoRes")]
	public class CSGetBaseInfoRes : global::ProtoBuf.IExtensible {
		public CSGetBaseInfoRes() {
		}
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"BaseInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public BaseInfoType BaseInfo { get; set; }
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Quest", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public CSQuestList Quest { get; set; }
		private readonly global::System.Collections.Generic.List<AchievementData> _Achieves = new global::System.Collections.Generic.List<AchievementData>();
		[global::ProtoBuf.ProtoMember(3, Name=@"Achieves", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<AchievementData> Achieves {
			get { return _Achieves; }
		}
		/// <summary>
		/// Skill reuses CSPVPSkillInfo, the same record CSGetPVPSkillInfoRes returns in Info. Each
		/// entry is its own length-prefixed field with tag 4.
		/// </summary>
		private readonly global::System.Collections.Generic.List<CSPVPSkillInfo> _Skill = new global::System.Collections.Generic.List<CSPVPSkillInfo>();
		[global::ProtoBuf.ProtoMember(4, Name=@"Skill", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<CSPVPSkillInfo> Skill {
			get { return _Skill; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetPVPSkillInfoReq")]
	public class CSGetPVPSkillInfoReq : global::ProtoBuf.IExtensible {
		public CSGetPVPSkillInfoReq() {
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetPVPSkillInfoRes")]
	public class CSGetPVPSkillInfoRes : global::ProtoBuf.IExtensible {
		public CSGetPVPSkillInfoRes() {
		}
		/// <summary>
		/// The whole skill list; a reply with no skills still gives an empty list, never null.
		/// </summary>
		private readonly global::System.Collections.Generic.List<CSPVPSkillInfo> _Info = new global::System.Collections.Generic.List<CSPVPSkillInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"Info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<CSPVPSkillInfo> Info {
			get { return _Info; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// One award entry. IsAward travels as a varint 0 or 1 and, being optional, is left off when
	/// false. A true value on field 1 encodes as 08 01.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AwardInfo")]
	public class AwardInfo : global::ProtoBuf.IExtensible {
		public AwardInfo() {
		}
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"IsAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public bool IsAward { get; set; }
		/// <summary>
		/// The enum is written as its numeric value in varint form.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"CurrencyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public EnmCurrencyType CurrencyType { get; set; }
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"AwardNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int AwardNum { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Four separate optional amounts instead of a list. Zero amounts and a false IsAward are not
	/// written, so a gift with every field at its default serialises to zero bytes.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GiftInfo")]
	public class GiftInfo : global::ProtoBuf.IExtensible {
		public GiftInfo() {
		}
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"IsAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public bool IsAward { get; set; }
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Diamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Diamond { get; set; }
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Gold { get; set; }
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Dye", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Dye { get; set; }
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Alloy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Alloy { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetVipInfoReq")]
	public class CSGetVipInfoReq : global::ProtoBuf.IExtensible {
		public CSGetVipInfoReq() {
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetVipInfoRes")]
	public class CSGetVipInfoRes : global::ProtoBuf.IExtensible {
		public CSGetVipInfoRes() {
		}
		/// <summary>
		/// The award entries of the VIP reply, empty rather than null when none are sent.
		/// </summary>
		private readonly global::System.Collections.Generic.List<AwardInfo> _AwardData = new global::System.Collections.Generic.List<AwardInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"AwardData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<AwardInfo> AwardData {
			get { return _AwardData; }
		}
		/// <summary>
		/// Gift is null when the reply carries none, so it needs a null check before its amounts
		/// are read.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Gift", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public GiftInfo Gift { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetVipAwardReq")]
	public class CSGetVipAwardReq : global::ProtoBuf.IExtensible {
		public CSGetVipAwardReq() {
		}
		/// <summary>
		/// Required, so it is written even when 0. Its numbers are plain ints and are not tied to
		/// an enum in this contract.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"AwardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int AwardType { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Has no fields; it serialises to zero bytes and is identified only by its command.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSBuyVipGiftbagReq")]
	public class CSBuyVipGiftbagReq : global::ProtoBuf.IExtensible {
		public CSBuyVipGiftbagReq() {
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// BuyCount and MaxBuyCount are optional varints, so either one is absent on the wire when it
	/// is 0.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSPowerInfo")]
	public class CSPowerInfo : global::ProtoBuf.IExtensible {
		public CSPowerInfo() {
		}
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"BuyCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int BuyCount { get; set; }
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"MaxBuyCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int MaxBuyCount { get; set; }
		/// <summary>
		/// A float in FixedSize format: the tag byte 0x1D (field 3, 32-bit) followed by four bytes,
		/// whatever the value. Being optional, it is omitted when 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"CurrentNumber", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float CurrentNumber { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetPowerInfoReq")]
	public class CSGetPowerInfoReq : global::ProtoBuf.IExtensible {
		public CSGetPowerInfoReq() {
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetPowerInfoRes")]
	public class CSGetPowerInfoRes : global::ProtoBuf.IExtensible {
		public CSGetPowerInfoRes() {
		}
		/// <summary>
		/// Null when the reply omits it. The query reply and the buy reply below carry the same
		/// CSPowerInfo record.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"PowerInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public CSPowerInfo PowerInfo { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSBuyPowerReq")]
	public class CSBuyPowerReq : global::ProtoBuf.IExtensible {
		public CSBuyPowerReq() {
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSBuyPowerRes")]
	public class CSBuyPowerRes : global::ProtoBuf.IExtensible {
		public CSBuyPowerRes() {
		}
		/// <summary>
		/// Same record as in CSGetPowerInfoRes, so both replies decode into one shape.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"PowerInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public CSPowerInfo PowerInfo { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// One activity, keyed by a required string id. value and state are optional ints that read
	/// back as 0 when absent.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ActivityInfo")]
	public class ActivityInfo : global::ProtoBuf.IExtensible {
		public ActivityInfo() {
		}
		/// <summary>
		/// A Default-format string is length-prefixed UTF-8. An id "AB" on field 1 encodes as 0A 02
		/// 41 42.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string id { get; set; }
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int value { get; set; }
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int state { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetActivityInfoReq")]
	public class CSGetActivityInfoReq : global::ProtoBuf.IExtensible {
		public CSGetActivityInfoReq() {
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetActivityInfoRes")]
	public class CSGetActivityInfoRes : global::ProtoBuf.IExtensible {
		public CSGetActivityInfoRes() {
		}
		/// <summary>
		/// The list and its contract Name are lower case, and the schema matches the Name exactly.
		/// It is empty, not null, when no activities come back.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ActivityInfo> _activities = new global::System.Collections.Generic.List<ActivityInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"activities", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ActivityInfo> activities {
			get { return _activities; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetActivityAwardReq")]
	public class CSGetActivityAwardReq : global::ProtoBuf.IExtensible {
		public CSGetActivityAwardReq() {
		}
		/// <summary>
		/// Names the activity by the same string id that ActivityInfo carries.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string id { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetActivityAwardRes")]
	public class CSGetActivityAwardRes : global::ProtoBuf.IExtensible {
		public CSGetActivityAwardRes() {
		}
		/// <summary>
		/// A single ActivityInfo, or null when the reply leaves it out.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"activity", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public ActivityInfo activity { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Code is the only field and is required.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSReedemCodeReq")]
	public class CSReedemCodeReq : global::ProtoBuf.IExtensible {
		public CSReedemCodeReq() {
		}
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Code { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Declares no fields, so the reply's body carries no outcome; only the status code its handler
	/// receives does.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSReedemCodeRes")]
	public class CSReedemCodeRes : global::ProtoBuf.IExtensible {
		public CSReedemCodeRes() {
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Has no fields; the whole tree comes back in CSGetTechTreeInfoRes.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetTechTreeInfoReq")]
	public class CSGetTechTreeInfoReq : global::ProtoBuf.IExtensible {
		public CSGetTechTreeInfoReq() {
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetTechTreeInfoRes")]
	public class CSGetTechTreeInfoRes : global::ProtoBuf.IExtensible {
		public CSGetTechTreeInfoRes() {
		}
		/// <summary>
		/// The full tree as a list of TechInfo, which is empty rather than null when there are
		/// none.
		/// </summary>
		private readonly global::System.Collections.Generic.List<TechInfo> _PlayerTechInfo = new global::System.Collections.Generic.List<TechInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"PlayerTechInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<TechInfo> PlayerTechInfo {
			get { return _PlayerTechInfo; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSRefreshTechInfoReq")]
	public class CSRefreshTechInfoReq : global::ProtoBuf.IExtensible {
		public CSRefreshTechInfoReq() {
		}
		/// <summary>
		/// The refresh, upgrade and rapid-upgrade requests each name one tech by this required
		/// string key. Each of their replies returns a single TechInfo, unlike the list in
		/// CSGetTechTreeInfoRes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"TechKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string TechKey { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSRefreshTechInfoRes")]
	public class CSRefreshTechInfoRes : global::ProtoBuf.IExtensible {
		public CSRefreshTechInfoRes() {
		}
		/// <summary>
		/// Null when the reply omits it, as in the two other single-tech replies.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"PlayerTechInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public TechInfo PlayerTechInfo { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSUpgradeTechReq")]
	public class CSUpgradeTechReq : global::ProtoBuf.IExtensible {
		public CSUpgradeTechReq() {
		}
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"TechKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string TechKey { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSUpgradeTechRes")]
	public class CSUpgradeTechRes : global::ProtoBuf.IExtensible {
		public CSUpgradeTechRes() {
		}
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"PlayerTechInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public TechInfo PlayerTechInfo { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSRapidupGradeTechReq")]
	public class CSRapidupGradeTechReq : global::ProtoBuf.IExtensible {
		public CSRapidupGradeTechReq() {
		}
		/// <summary>
		/// Same key field as the refresh and upgrade requests, so one tech is addressed the same
		/// way in all three.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"TechKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string TechKey { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSRapidupGradeTechRes")]
	public class CSRapidupGradeTechRes : global::ProtoBuf.IExtensible {
		public CSRapidupGradeTechRes() {
		}
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"PlayerTechInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public TechInfo PlayerTechInfo { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A unit kind and level. The same record appears in the battle-unit list, the defence-unit
	/// list and the unlock and upgrade replies.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSBattleUnitInfo")]
	public class CSBattleUnitInfo : global::ProtoBuf.IExtensible {
		public CSBattleUnitInfo() {
		}
		/// <summary>
		/// Required, so it is written even when 0, as is Level.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Type { get; set; }
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Level { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetBattleUnitInfoReq")]
	public class CSGetBattleUnitInfoReq : global::ProtoBuf.IExtensible {
		public CSGetBattleUnitInfoReq() {
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetBattleUnitInfoRes")]
	public class CSGetBattleUnitInfoRes : global::ProtoBuf.IExtensible {
		public CSGetBattleUnitInfoRes() {
		}
		/// <summary>
		/// The battle-unit list, empty rather than null when no units are sent.
		/// </summary>
		private readonly global::System.Collections.Generic.List<CSBattleUnitInfo> _info = new global::System.Collections.Generic.List<CSBattleUnitInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<CSBattleUnitInfo> info {
			get { return _info; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSUnlockBattleUnitReq")]
	public class CSUnlockBattleUnitReq : global::ProtoBuf.IExtensible {
		public CSUnlockBattleUnitReq() {
		}
		/// <summary>
		/// Only Type is required. payType and CostFlag are optional, so when they are 0 they are
		/// left off the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Type { get; set; }
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"payType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int payType { get; set; }
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"CostFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int CostFlag { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSUnlockBattleUnitRes")]
	public class CSUnlockBattleUnitRes : global::ProtoBuf.IExtensible {
		public CSUnlockBattleUnitRes() {
		}
		/// <summary>
		/// The single unit after unlocking, or null when the reply omits it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"unit", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public CSBattleUnitInfo unit { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSUpgradeBattleUnitReq")]
	public class CSUpgradeBattleUnitReq : global::ProtoBuf.IExtensible {
		public CSUpgradeBattleUnitReq() {
		}
		/// <summary>
		/// This field is spelled type in lower case, while the unlock request uses Type. Each
		/// contract's own Name is what the wire schema matches.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type { get; set; }
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"CostFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int CostFlag { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSUpgradeBattleUnitRes")]
	public class CSUpgradeBattleUnitRes : global::ProtoBuf.IExtensible {
		public CSUpgradeBattleUnitRes() {
		}
		/// <summary>
		/// The single unit after upgrading, or null when omitted.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"unit", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public CSBattleUnitInfo unit { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Has no fields; the reply lists the defence units.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetDefenceUnitInfoReq")]
	public class CSGetDefenceUnitInfoReq : global::ProtoBuf.IExtensible {
		public CSGetDefenceUnitInfoReq() {
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetDefenceUnitInfoRes")]
	public class CSGetDefenceUnitInfoRes : global::ProtoBuf.IExtensible {
		public CSGetDefenceUnitInfoRes() {
		}
		/// <summary>
		/// Defence units use the same CSBattleUnitInfo record, here in a list named Unit.
		/// </summary>
		private readonly global::System.Collections.Generic.List<CSBattleUnitInfo> _Unit = new global::System.Collections.Generic.List<CSBattleUnitInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"Unit", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<CSBattleUnitInfo> Unit {
			get { return _Unit; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetBossAwardReq")]
	public class CSGetBossAwardReq : global::ProtoBuf.IExtensible {
		public CSGetBossAwardReq() {
		}
		/// <summary>
		/// A boss is named by a required string rather than an int.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"BossId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string BossId { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetBossAwardRes")]
	public class CSGetBossAwardRes : global::ProtoBuf.IExtensible {
		public CSGetBossAwardRes() {
		}
		/// <summary>
		/// A nested message, null when the reply leaves it out.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"PlayerBossInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public CSPlayerBossInfo PlayerBossInfo { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GmDebugReq")]
	public class GmDebugReq : global::ProtoBuf.IExtensible {
		public GmDebugReq() {
		}
		/// <summary>
		/// Action is required and Attr optional. A null Attr is simply not written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Action", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Action { get; set; }
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Attr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Attr { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GmDebugRes")]
	public class GmDebugRes : global::ProtoBuf.IExtensible {
		public GmDebugRes() {
		}
		/// <summary>
		/// Type is an optional string. Id is a list of strings, each entry written as its own
		/// length-prefixed field with tag 2, so an empty list adds no bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Type { get; set; }
		private readonly global::System.Collections.Generic.List<string> _Id = new global::System.Collections.Generic.List<string>();
		[global::ProtoBuf.ProtoMember(2, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<string> Id {
			get { return _Id; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGuidanceMatchTargetReq")]
	public class CSGuidanceMatchTargetReq : global::ProtoBuf.IExtensible {
		public CSGuidanceMatchTargetReq() {
		}
		/// <summary>
		/// PlayerId is required and always written. MatchSeqNum is optional, so 0 is not sent and
		/// reads back as 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"PlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int PlayerId { get; set; }
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"MatchSeqNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int MatchSeqNum { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
