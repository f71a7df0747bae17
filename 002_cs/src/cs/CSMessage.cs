/*
 * Defines protobuf-net message contracts, sent as request and response pairs, plus the record
 * types (QAInfo, PushInfo, PlayerRankInfo, RankInfo) nested inside them. Each class only holds
 * data. The ProtoMember field numbers, not the property names, fix the wire layout that
 * protobuf-net reads and writes. Optional scalars store presence in nullable backing fields. The
 * serializer checks the XSpecified, ShouldSerializeX and ResetX members so that an unset value is
 * left off the wire, while reads still return 0 or "". Repeated fields are getter-only lists that
 * are filled in place on decode, and every class keeps an extension object so that unknown fields
 * survive a decode and re-encode.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using ProtoBuf;
using System.Collections.Generic;
namespace cs
{
	/// <summary>
	/// Request carrying two optional ints, Id and Flag. A new instance has neither set, so encoding
	/// it gives an empty message until a setter runs.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CSUpgradePVPSkillReq")]
	public class CSUpgradePVPSkillReq : global::ProtoBuf.IExtensible
	{
		public CSUpgradePVPSkillReq() {}
		
		/// <summary>
		/// Null means the field is absent. The nullable backing field is what tells "never set"
		/// apart from "set to 0", which the int property alone cannot do.
		/// </summary>
		private int? _Id;
		/// <summary>
		/// Field number 1 identifies Id on the wire. Renumbering breaks compatibility with peers
		/// built from the same contract, while renaming the property does not. TwosComplement
		/// encodes as a plain varint, so a negative Id costs ten bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Id
		{
			// Reads never fail on an absent value: with _Id null this returns 0, and only
			// IdSpecified can tell that 0 apart from a 0 that was sent. Any assignment, including
			// 0, marks the field present.
			get { return _Id ?? default(int); }
			set { _Id = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool IdSpecified
		{
			get { return _Id != null; }
			// Acts only when the request flips the current state. Trace: if the field is absent
			// and true is set, value == true == (null == null), so _Id becomes this.Id, which is
			// 0, and the field is now present. If it is present and false is set, _Id is nulled.
			// Setting true on a present field or false on an absent one changes nothing, so an
			// existing value is never overwritten.
			set { if (value == (_Id == null)) _Id = value ? this.Id : (int?)null; }
		}
		/// <summary>
		/// protobuf-net finds ShouldSerializeId by name and skips field 1 when it returns false, so
		/// an unset Id is omitted rather than written as 0.
		/// </summary>
		private bool ShouldSerializeId() { return IdSpecified; }
		/// <summary>
		/// Reset pattern method, also found by name. Clearing through IdSpecified takes the false
		/// branch above and leaves _Id null.
		/// </summary>
		private void ResetId() { IdSpecified = false; }
		
		private int? _Flag;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="Flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Flag
		{
			get { return _Flag ?? default(int); }
			set { _Flag = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool FlagSpecified
		{
			get { return _Flag != null; }
			set { if (value == (_Flag == null)) _Flag = value ? this.Flag : (int?)null; }
		}
		private bool ShouldSerializeFlag() { return FlagSpecified; }
		private void ResetFlag() { FlagSpecified = false; }
		
		/// <summary>
		/// Storage for fields the contract does not know. It stays null until protobuf-net asks for
		/// it with createIfMissing.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Explicit IExtensible implementation that delegates to Extensible.GetExtensionObject,
		/// which creates the store behind the ref field on demand. Unknown fields read during a
		/// decode are therefore written again on the next encode. The same pair appears in every
		/// class below.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Response whose only field is an optional nested CSPVPSkillInfo message.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CSUpgradePVPSkillRes")]
	public class CSUpgradePVPSkillRes : global::ProtoBuf.IExtensible
	{
		public CSUpgradePVPSkillRes() {}
		
		/// <summary>
		/// Message-typed members need no Specified flag because null already means absent.
		/// DefaultValue(null) marks null as the default, so a null Skill produces no field 1.
		/// </summary>
		private CSPVPSkillInfo _Skill = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="Skill", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CSPVPSkillInfo Skill
		{
			get { return _Skill; }
			set { _Skill = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Nested record whose three strings are all marked IsRequired = true, unlike the optional
	/// strings further down that fall back to "".
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="QAInfo")]
	public class QAInfo : global::ProtoBuf.IExtensible
	{
		public QAInfo() {}
		
		private string _title;
		/// <summary>
		/// There is no ?? fallback here, so an unset title reads back as null, not "". No
		/// ShouldSerialize method exists either, so presence is carried only by the reference
		/// itself.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="title", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string title
		{
			get { return _title; }
			set { _title = value; }
		}
		
		private string _content;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="content", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string content
		{
			get { return _content; }
			set { _content = value; }
		}
		
		private string _link;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="link", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string link
		{
			get { return _link; }
			set { _link = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
  /// <summary>
  /// Request with no fields of its own. It encodes to an empty message unless extension data was
  /// kept from an earlier decode.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CSGetQAInfoReq")]
	public class CSGetQAInfoReq : global::ProtoBuf.IExtensible
	{
		public CSGetQAInfoReq() {}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Response wrapping one optional QAInfo; a null QAInfo means field 1 is absent.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CSGetQAInfoRes")]
	public class CSGetQAInfoRes : global::ProtoBuf.IExtensible
	{
		public CSGetQAInfoRes() {}
		
		private QAInfo _QAInfo = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="QAInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public QAInfo QAInfo
		{
			get { return _QAInfo; }
			set { _QAInfo = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Another request without fields, so only its type tells it apart.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CSGetQuestListReq")]
	public class CSGetQuestListReq : global::ProtoBuf.IExtensible
	{
		public CSGetQuestListReq() {}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Response pairing a repeated QuestInfo list with an optional Time.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CSGetQuestListRes")]
	public class CSGetQuestListRes : global::ProtoBuf.IExtensible
	{
		public CSGetQuestListRes() {}
		
		/// <summary>
		/// The list is readonly and getter-only, so callers fill it with Add rather than assigning
		/// a new list, and protobuf-net appends decoded elements into this same instance. Repeated
		/// fields have no IsRequired or Specified: an empty list writes no field 1 entries, and a
		/// received message with none leaves the list empty rather than null.
		/// </summary>
		private readonly global::System.Collections.Generic.List<QuestInfo> _Quest = new global::System.Collections.Generic.List<QuestInfo>();
		[global::ProtoBuf.ProtoMember(1, Name="Quest", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<QuestInfo> Quest
		{
			get { return _Quest; }
		}

		/// <summary>
		/// Uses the same nullable presence scheme as CSUpgradePVPSkillReq: an unset Time reads as 0
		/// and is left off the wire.
		/// </summary>
		private int? _Time;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="Time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Time
		{
			get { return _Time ?? default(int); }
			set { _Time = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool TimeSpecified
		{
			get { return _Time != null; }
			set { if (value == (_Time == null)) _Time = value ? this.Time : (int?)null; }
		}
		private bool ShouldSerializeTime() { return TimeSpecified; }
		private void ResetTime() { TimeSpecified = false; }
		
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Request whose payload is a repeated list of PushInfo entries; an empty list yields an empty
	/// message.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CSPushQuestDataReq")]
	public class CSPushQuestDataReq : global::ProtoBuf.IExtensible
	{
		public CSPushQuestDataReq() {}
		
		/// <summary>
		/// Decoding appends to this list. Deserializing into an instance that already holds entries
		/// keeps them and adds the new ones after them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PushInfo> _Push = new global::System.Collections.Generic.List<PushInfo>();
		[global::ProtoBuf.ProtoMember(1, Name="Push", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PushInfo> Push
		{
			get { return _Push; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Same shape as CSGetQuestListRes but with an extra Status at field 2, which moves Time to
	/// field 3. The two classes are not interchangeable on the wire, even though both carry Quest
	/// and Time.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CSPushQuestDataRes")]
	public class CSPushQuestDataRes : global::ProtoBuf.IExtensible
	{
		public CSPushQuestDataRes() {}
		
		private readonly global::System.Collections.Generic.List<QuestInfo> _Quest = new global::System.Collections.Generic.List<QuestInfo>();
		[global::ProtoBuf.ProtoMember(1, Name="Quest", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<QuestInfo> Quest
		{
			get { return _Quest; }
		}

		/// <summary>
		/// An absent Status and a Status of 0 both read as 0 here; check StatusSpecified when the
		/// difference matters.
		/// </summary>
		private int? _Status;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="Status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Status
		{
			get { return _Status ?? default(int); }
			set { _Status = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool StatusSpecified
		{
			get { return _Status != null; }
			set { if (value == (_Status == null)) _Status = value ? this.Status : (int?)null; }
		}
		private bool ShouldSerializeStatus() { return StatusSpecified; }
		private void ResetStatus() { StatusSpecified = false; }
		
		private int? _Time;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="Time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Time
		{
			get { return _Time ?? default(int); }
			set { _Time = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool TimeSpecified
		{
			get { return _Time != null; }
			set { if (value == (_Time == null)) _Time = value ? this.Time : (int?)null; }
		}
		private bool ShouldSerializeTime() { return TimeSpecified; }
		private void ResetTime() { TimeSpecified = false; }
		
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Request carrying one optional string, QuestId.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CSGetQuestRewardReq")]
	public class CSGetQuestRewardReq : global::ProtoBuf.IExtensible
	{
		public CSGetQuestRewardReq() {}
		
		private string _QuestId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="QuestId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string QuestId
		{
			// Unlike the int fields, the fallback for an absent value is "", so QuestId never
			// returns null, even when nothing was received.
			get { return _QuestId ?? ""; }
			set { _QuestId = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool QuestIdSpecified
		{
			get { return _QuestId != null; }
			// Follows the same flip-only rule as the int flags, with one difference for strings.
			// Setting true on an absent field stores this.QuestId, which is "", so the field
			// becomes present and an empty string is written. Assigning null through the QuestId
			// setter is the other way to make it absent.
			set { if (value == (_QuestId == null)) _QuestId = value ? this.QuestId : (string)null; }
		}
		private bool ShouldSerializeQuestId() { return QuestIdSpecified; }
		private void ResetQuestId() { QuestIdSpecified = false; }
		
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Same field layout as CSPushQuestDataRes: the Quest list at 1, optional Status at 2 and
	/// optional Time at 3.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CSGetQuestRewardRes")]
	public class CSGetQuestRewardRes : global::ProtoBuf.IExtensible
	{
		public CSGetQuestRewardRes() {}
		
		private readonly global::System.Collections.Generic.List<QuestInfo> _Quest = new global::System.Collections.Generic.List<QuestInfo>();
		[global::ProtoBuf.ProtoMember(1, Name="Quest", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<QuestInfo> Quest
		{
			get { return _Quest; }
		}

		private int? _Status;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="Status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Status
		{
			get { return _Status ?? default(int); }
			set { _Status = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool StatusSpecified
		{
			get { return _Status != null; }
			set { if (value == (_Status == null)) _Status = value ? this.Status : (int?)null; }
		}
		private bool ShouldSerializeStatus() { return StatusSpecified; }
		private void ResetStatus() { StatusSpecified = false; }
		
		private int? _Time;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="Time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Time
		{
			get { return _Time ?? default(int); }
			set { _Time = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool TimeSpecified
		{
			get { return _Time != null; }
			set { if (value == (_Time == null)) _Time = value ? this.Time : (int?)null; }
		}
		private bool ShouldSerializeTime() { return TimeSpecified; }
		private void ResetTime() { TimeSpecified = false; }
		
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}


	/// <summary>
	/// Element type of CSPushQuestDataReq.Push: an optional QuestId string and an optional Number
	/// int, each with its own presence flag, so any of the four set/unset combinations can be sent.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PushInfo")]
	public class PushInfo : global::ProtoBuf.IExtensible
	{
		public PushInfo() {}
		
		private string _QuestId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="QuestId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string QuestId
		{
			get { return _QuestId ?? ""; }
			set { _QuestId = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool QuestIdSpecified
		{
			get { return _QuestId != null; }
			set { if (value == (_QuestId == null)) _QuestId = value ? this.QuestId : (string)null; }
		}
		private bool ShouldSerializeQuestId() { return QuestIdSpecified; }
		private void ResetQuestId() { QuestIdSpecified = false; }
		
		/// <summary>
		/// Number uses field 2. A Number of 0 that was explicitly assigned is written, while one
		/// never assigned is not.
		/// </summary>
		private int? _Number;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="Number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Number
		{
			get { return _Number ?? default(int); }
			set { _Number = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool NumberSpecified
		{
			get { return _Number != null; }
			set { if (value == (_Number == null)) _Number = value ? this.Number : (int?)null; }
		}
		private bool ShouldSerializeNumber() { return NumberSpecified; }
		private void ResetNumber() { NumberSpecified = false; }
		
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	
	/// <summary>
	/// Row type used by both rank-list responses: one required id and four optional values.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PlayerRankInfo")]
	public class PlayerRankInfo : global::ProtoBuf.IExtensible
	{
		public PlayerRankInfo() {}
		
		/// <summary>
		/// Required and non-nullable, so there is no Specified flag. PlayerID is always written,
		/// even when it is still 0 from construction.
		/// </summary>
		private int _PlayerID;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="PlayerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int PlayerID
		{
			get { return _PlayerID; }
			set { _PlayerID = value; }
		}
		
		private string _Name;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Name
		{
			// Follows the optional-string pattern: an absent Name reads as "", and NameSpecified
			// tells it apart from a received empty name.
			get { return _Name ?? ""; }
			set { _Name = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool NameSpecified
		{
			get { return _Name != null; }
			set { if (value == (_Name == null)) _Name = value ? this.Name : (string)null; }
		}
		private bool ShouldSerializeName() { return NameSpecified; }
		private void ResetName() { NameSpecified = false; }

		/// <summary>
		/// PlayerElo, Rank and PlayerColor each keep their own nullable field, so they can be set
		/// or cleared independently. Field numbers 3, 4 and 5 identify them on the wire.
		/// </summary>
		private int? _PlayerElo;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="PlayerElo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int PlayerElo
		{
			get { return _PlayerElo ?? default(int); }
			set { _PlayerElo = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool PlayerEloSpecified
		{
			get { return _PlayerElo != null; }
			set { if (value == (_PlayerElo == null)) _PlayerElo = value ? this.PlayerElo : (int?)null; }
		}
		private bool ShouldSerializePlayerElo() { return PlayerEloSpecified; }
		private void ResetPlayerElo() { PlayerEloSpecified = false; }
		
		private int? _Rank;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="Rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Rank
		{
			get { return _Rank ?? default(int); }
			set { _Rank = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool RankSpecified
		{
			get { return _Rank != null; }
			set { if (value == (_Rank == null)) _Rank = value ? this.Rank : (int?)null; }
		}
		private bool ShouldSerializeRank() { return RankSpecified; }
		private void ResetRank() { RankSpecified = false; }
		
		private int? _PlayerColor;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="PlayerColor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int PlayerColor
		{
			get { return _PlayerColor ?? default(int); }
			set { _PlayerColor = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool PlayerColorSpecified
		{
			get { return _PlayerColor != null; }
			set { if (value == (_PlayerColor == null)) _PlayerColor = value ? this.PlayerColor : (int?)null; }
		}
		private bool ShouldSerializePlayerColor() { return PlayerColorSpecified; }
		private void ResetPlayerColor() { PlayerColorSpecified = false; }
		
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// A pair of required ints. Both are always encoded, so a fresh RankInfo sends Section 0 and
	/// SubSection 0.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="RankInfo")]
	public class RankInfo : global::ProtoBuf.IExtensible
	{
		public RankInfo() {}
		
		private int _Section;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="Section", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Section
		{
			get { return _Section; }
			set { _Section = value; }
		}
		
		private int _SubSection;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="SubSection", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int SubSection
		{
			get { return _SubSection; }
			set { _SubSection = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Request with one required PlayerId. Because it is a plain int, forgetting to set it still
	/// sends 0.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CSPullMyRankListReq")]
	public class CSPullMyRankListReq : global::ProtoBuf.IExtensible
	{
		public CSPullMyRankListReq() {}
		
		private int _PlayerId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="PlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int PlayerId
		{
			get { return _PlayerId; }
			set { _PlayerId = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Response with an optional RankInfo, an optional PlayerRankInfo and a repeated list of
	/// PlayerRankInfo rows.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CSPullMyRankListRes")]
	public class CSPullMyRankListRes : global::ProtoBuf.IExtensible
	{
		public CSPullMyRankListRes() {}
		
		private RankInfo _RankDesc = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="RankDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public RankInfo RankDesc
		{
			get { return _RankDesc; }
			set { _RankDesc = value; }
		}
		
		/// <summary>
		/// Both nested members use null for absence, so a reply may carry RankDesc without
		/// PlayerRank or the other way round.
		/// </summary>
		private PlayerRankInfo _PlayerRank = null;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="PlayerRank", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public PlayerRankInfo PlayerRank
		{
			get { return _PlayerRank; }
			set { _PlayerRank = value; }
		}
		
		/// <summary>
		/// Rows are appended in the order they appear in the message; this class does not sort them
		/// or remove duplicates.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PlayerRankInfo> _RankList = new global::System.Collections.Generic.List<PlayerRankInfo>();
		[global::ProtoBuf.ProtoMember(3, Name="RankList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PlayerRankInfo> RankList
		{
			get { return _RankList; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Same shape as CSPullMyRankListReq; the two requests differ only in their contract name.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CSPullTopRankListReq")]
	public class CSPullTopRankListReq : global::ProtoBuf.IExtensible
	{
		public CSPullTopRankListReq() {}
		
		private int _PlayerId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="PlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int PlayerId
		{
			get { return _PlayerId; }
			set { _PlayerId = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Like CSPullMyRankListRes without RankDesc, so PlayerRank moves to field 1 and RankList to
	/// field 2. The field numbers do not line up between the two response types.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CSPullTopRankListRes")]
	public class CSPullTopRankListRes : global::ProtoBuf.IExtensible
	{
		public CSPullTopRankListRes() {}
		
		private PlayerRankInfo _PlayerRank = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="PlayerRank", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public PlayerRankInfo PlayerRank
		{
			get { return _PlayerRank; }
			set { _PlayerRank = value; }
		}
		
		/// <summary>
		/// Getter-only like the other lists, and nothing here resets it, so call RankList.Clear()
		/// before reusing an instance.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PlayerRankInfo> _RankList = new global::System.Collections.Generic.List<PlayerRankInfo>();
		[global::ProtoBuf.ProtoMember(2, Name="RankList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PlayerRankInfo> RankList
		{
			get { return _RankList; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
