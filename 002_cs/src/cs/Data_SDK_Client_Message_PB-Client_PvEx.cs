/*
 * Defines the protobuf-net wire contracts for the client's matchmaking target list, guidance step,
 * info update and PvP messages. Each class only holds data: the ProtoBuf attributes map each
 * member to a field number, and the serializer reads and writes instances by those numbers.
 * Required scalars are always written. Optional scalars sit in nullable backing fields with a
 * Specified, ShouldSerialize and Reset trio, so "absent" stays distinct from zero. Repeated
 * members are read-only lists that deserialization fills in place. Every class keeps unrecognised
 * fields in its own extension object, so they survive a read-then-write round trip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace cs {
	#region Messages

    /// <summary>
    /// One entry of the match target list carried by CSGuidanceMatchTargetRes. Fields 1 to 7 are
    /// required and fields 8 to 13 are optional. The wire format identifies a member only by its
    /// number. Renumbering a member, or reusing a number, breaks compatibility with peers that
    /// still use the old layout.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MatchPlayerItem")]
  	public class MatchPlayerItem : global::ProtoBuf.IExtensible
  	{
    		/// <summary>
    		/// Deserialization creates the instance through this parameterless constructor and then
    		/// assigns members as they arrive. Any field missing from the input keeps its default:
    		/// 0 for ints and null for the string.
    		/// </summary>
    		public MatchPlayerItem() {}
    	
    	private int _PlayerId;
    	/// <summary>
    	/// IsRequired makes the serializer write this field even when it holds 0. TwosComplement
    	/// encodes it as a plain varint, so small positive values are short but negatives are not:
    	/// 5 takes one byte, while -1 takes ten.
    	/// </summary>
    	[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"PlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	public int PlayerId
    	{
      			get { return _PlayerId; }
      			set { _PlayerId = value; }
    	}
      	  	private string _Name;
      	  	/// <summary>
      	  	/// Strings travel as length-prefixed UTF-8 under field 2. Because the field is
      	  	/// required, it is written on every serialization.
      	  	/// </summary>
      	  	[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        	public string Name
      	  	{
      			get { return _Name; }
      			set { _Name = value; }
      	  	}
      	    	private int _PlayerLevel;
      	    	[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"PlayerLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	    	public int PlayerLevel
    	    	{
      			get { return _PlayerLevel; }
      			set { _PlayerLevel = value; }
    	    	}
    	  	/// <summary>
    	  	/// Same encoding as the other required ints. An Elo of 1500 needs two varint bytes,
    	  	/// since 1500 is above 127 and below 16384.
    	  	/// </summary>
    	  	private int _PlayerElo;
    	  	[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"PlayerElo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	  	public int PlayerElo
    	  	{
      			get { return _PlayerElo; }
      			set { _PlayerElo = value; }
    	  	}
    	      	private int _PlayerHardCurrency;
    	      	[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"PlayerHardCurrency", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	      	public int PlayerHardCurrency
    	      	{
      			get { return _PlayerHardCurrency; }
      			set { _PlayerHardCurrency = value; }
    	      	}
      	  	private int _PlayerColor;
      	  	[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"PlayerColor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      	  	public int PlayerColor
      	  	{
      			get { return _PlayerColor; }
      			set { _PlayerColor = value; }
      	  	}
      	    	/// <summary>
      	    	/// This is the last required field. Everything from field 8 onward can be left out
      	    	/// of the message entirely.
      	    	/// </summary>
      	    	private int _PillageGold;
      	    	[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"PillageGold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	    	public int PillageGold
    	    	{
      			get { return _PillageGold; }
      			set { _PillageGold = value; }
    	    	}
    	  	/// <summary>
    	  	/// Null here means the field was never set or was not on the wire. The int getter hides
    	  	/// that distinction by returning 0, so callers that must tell "absent" from "zero" have
    	  	/// to read SceneIdSpecified instead.
    	  	/// </summary>
    	  	private int? _SceneId;
    	  	[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"SceneId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	  	public int SceneId
    	  	{
      			get { return _SceneId ?? default(int); }
      			// Any assignment, including 0, marks the field as present. For example, SceneId =
      			// 0 makes SceneIdSpecified true, and a 0 is then written under field 8.
      			set { _SceneId = value; }
    	  	}
      	  	[global::System.Xml.Serialization.XmlIgnore]
      	  	[global::System.ComponentModel.Browsable(false)]
      	  	public bool SceneIdSpecified
      	  	{
        		get { return _SceneId != null; }
        		// The assignment runs only when the requested state differs from the current one.
        		// Setting true while null stores this.SceneId, which is 0 at that moment, so the
        		// field becomes present with value 0. Setting false while a value is held puts
        		// null back. Setting true while a value is already held changes nothing.
        		set { if (value == (_SceneId== null)) _SceneId = value ? this.SceneId : (int?)null; }
        	  	}
        	  	/// <summary>
        	  	/// protobuf-net consults ShouldSerialize methods to decide whether to write a
        	  	/// member, so field 8 is omitted whenever it is absent. Reset follows the
        	  	/// component-model naming pattern and clears the field back to absent.
        	  	/// </summary>
        	  	private bool ShouldSerializeSceneId() { return SceneIdSpecified; }
        	  	private void ResetSceneId() { SceneIdSpecified = false; }
        	    	/// <summary>
        	    	/// Optional field 9 uses the same nullable-backed pattern as SceneId, so
        	    	/// present and absent stay distinguishable.
        	    	/// </summary>
        	    	private int? _RankSection;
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
        		// Worked trace: when RankSection holds 3, setting RankSectionSpecified to true
        		// leaves the 3 in place, while setting it to false discards the 3 and the field is
        		// no longer written.
        		set { if (value == (_RankSection== null)) _RankSection = value ? this.RankSection : (int?)null; }
      	    	}
      	    	private bool ShouldSerializeRankSection() { return RankSectionSpecified; }
      	    	private void ResetRankSection() { RankSectionSpecified = false; }
      	    	private int? _RankSubsection;
      	    	[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"RankSubsection", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        	public int RankSubsection
        	{
        		// After ResetRankSubsection this getter returns 0, which is the same value a
        		// peer-sent 0 would give. Only the Specified flag separates the two cases.
        		get { return _RankSubsection ?? default(int); }
        		set { _RankSubsection = value; }
        	}
        	[global::System.Xml.Serialization.XmlIgnore]
        	[global::System.ComponentModel.Browsable(false)]
        	public bool RankSubsectionSpecified
        	{
        		get { return _RankSubsection != null; }
        		set { if (value == (_RankSubsection== null)) _RankSubsection = value ? this.RankSubsection : (int?)null; }
        	}
        	private bool ShouldSerializeRankSubsection() { return RankSubsectionSpecified; }
        	private void ResetRankSubsection() { RankSubsectionSpecified = false; }
        	/// <summary>
        	/// Optional field 11. The capitalised ID suffix is part of the names that the pattern
        	/// members are built from, so the Specified, ShouldSerialize and Reset names must match
        	/// it exactly.
        	/// </summary>
        	private int? _UnlockedMaxTerritoryID;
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
			// The same transition rule applies as for the other flags: turning the flag on while
			// the field is absent stores 0, not an earlier value.
			set { if (value == (_UnlockedMaxTerritoryID== null)) _UnlockedMaxTerritoryID = value ? this.UnlockedMaxTerritoryID : (int?)null; }
		}
		private bool ShouldSerializeUnlockedMaxTerritoryID() { return UnlockedMaxTerritoryIDSpecified; }
		private void ResetUnlockedMaxTerritoryID() { UnlockedMaxTerritoryIDSpecified = false; }
    	    	/// <summary>
    	    	/// Optional counterpart to the required PillageGold. It is written under field 12
    	    	/// only when it has been assigned.
    	    	/// </summary>
    	    	private int? _PillageStone;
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
			set { if (value == (_PillageStone== null)) _PillageStone = value ? this.PillageStone : (int?)null; }
      	    	}
      	    	private bool ShouldSerializePillageStone() { return PillageStoneSpecified; }
      	    	private void ResetPillageStone() { PillageStoneSpecified = false; }
      	    	private int? _PillageSteel;
      	    	/// <summary>
      	    	/// Field 13 is the highest number in this message. A peer sending a higher number
      	    	/// has it kept in extensionObject instead of being dropped.
      	    	/// </summary>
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
        		set { if (value == (_PillageSteel== null)) _PillageSteel = value ? this.PillageSteel : (int?)null; }
        	}
        	private bool ShouldSerializePillageSteel() { return PillageSteelSpecified; }
        	private void ResetPillageSteel() { PillageSteelSpecified = false; }
	
	   	/// <summary>
	   	/// Lazily created holder for fields whose numbers match no member here. It stays null until
	   	/// the serializer first needs it, and with createIfMissing false the call below can return
	   	/// null when nothing was stored.
	   	/// </summary>
	   	private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

    /// <summary>
    /// Response carrying zero or more MatchPlayerItem records under repeated field 1.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSGuidanceMatchTargetRes")]
  	public class CSGuidanceMatchTargetRes : global::ProtoBuf.IExtensible
  	{
    		public CSGuidanceMatchTargetRes() {}
    	/// <summary>
    	/// The list is created with the object and never replaced, so PlayerList is never null.
    	/// Deserialization appends to it. Deserializing into an instance that already holds items
    	/// therefore adds to them, so clear it first when reusing an instance.
    	/// </summary>
    	private readonly global::System.Collections.Generic.List<cs.MatchPlayerItem> _PlayerList = new global::System.Collections.Generic.List<cs.MatchPlayerItem>();
    	/// <summary>
    	/// Repeated field: each item is written as its own length-delimited sub-message under tag
    	/// 1, in list order. An empty list writes nothing at all.
    	/// </summary>
    	[global::ProtoBuf.ProtoMember(1, Name=@"PlayerList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	public global::System.Collections.Generic.List<cs.MatchPlayerItem> PlayerList
    	{
      			get { return _PlayerList; }
    	}
  
	   	private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

    /// <summary>
    /// Request carrying a single required guidance id. That id is always written, even when it is
    /// 0.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSSetGuidanceIdReq")]
  	public class CSSetGuidanceIdReq : global::ProtoBuf.IExtensible
  	{
    		public CSSetGuidanceIdReq() {}
    	private int _GuidanceId;
    	[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"GuidanceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	public int GuidanceId
    	{
      			get { return _GuidanceId; }
      			set { _GuidanceId = value; }
    	}
  
	   	private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSSetGuidanceIdRes")]
  	public class CSSetGuidanceIdRes : global::ProtoBuf.IExtensible
  	{
    		public CSSetGuidanceIdRes() {}
    	/// <summary>
    	/// Optional status: a reply without field 1 reads back as 0 here, exactly like an explicit
    	/// 0. Check statusSpecified when the difference matters.
    	/// </summary>
    	private int? _status;
    	[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	public int status
    	{
      			get { return _status ?? default(int); }
      			set { _status = value; }
    	}
    	[global::System.Xml.Serialization.XmlIgnore]
    	[global::System.ComponentModel.Browsable(false)]
    	public bool statusSpecified
    	{
      			get { return _status != null; }
      			set { if (value == (_status== null)) _status = value ? this.status : (int?)null; }
    	}
    	private bool ShouldSerializestatus() { return statusSpecified; }
    	/// <summary>
    	/// The lowercase member name fixes the pattern names ShouldSerializestatus and Resetstatus.
    	/// Renaming the property without renaming these methods stops the serializer from finding
    	/// them.
    	/// </summary>
    	private void Resetstatus() { statusSpecified = false; }
  
	   	private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

    /// <summary>
    /// Request with no members. Its serialized body is empty unless unknown fields were kept in
    /// extensionObject.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSGetGuidanceIdReq")]
  	public class CSGetGuidanceIdReq : global::ProtoBuf.IExtensible
  	{
    		public CSGetGuidanceIdReq() {}
  
	   	private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSGetGuidanceIdRes")]
  	public class CSGetGuidanceIdRes : global::ProtoBuf.IExtensible
  	{
    		public CSGetGuidanceIdRes() {}
    	/// <summary>
    	/// Unlike the required GuidanceId in CSSetGuidanceIdReq, this reply field is optional. A
    	/// missing value reads as 0, and GuidanceIdSpecified is false.
    	/// </summary>
    	private int? _GuidanceId;
    	[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"GuidanceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	public int GuidanceId
    	{
      			get { return _GuidanceId ?? default(int); }
      			set { _GuidanceId = value; }
    	}
    	[global::System.Xml.Serialization.XmlIgnore]
    	[global::System.ComponentModel.Browsable(false)]
    	public bool GuidanceIdSpecified
    	{
      			get { return _GuidanceId != null; }
      			set { if (value == (_GuidanceId== null)) _GuidanceId = value ? this.GuidanceId : (int?)null; }
    	}
    	private bool ShouldSerializeGuidanceId() { return GuidanceIdSpecified; }
    	private void ResetGuidanceId() { GuidanceIdSpecified = false; }
  
	   	private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

    /// <summary>
    /// Another request with no fields. An instance with no stored extensions serializes to zero
    /// bytes.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSInfoUpdateReq")]
  	public class CSInfoUpdateReq : global::ProtoBuf.IExtensible
  	{
    		public CSInfoUpdateReq() {}
  
	   	private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSInfoUpdateRes")]
  	public class CSInfoUpdateRes : global::ProtoBuf.IExtensible
  	{
    		public CSInfoUpdateRes() {}
    	/// <summary>
    	/// This is declared as an int rather than a bool, so the wire accepts any integer value,
    	/// not just 0 and 1. Absent reads as 0, with BattleReportIsUpdateSpecified false.
    	/// </summary>
    	private int? _BattleReportIsUpdate;
    	[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"BattleReportIsUpdate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	public int BattleReportIsUpdate
    	{
      			get { return _BattleReportIsUpdate ?? default(int); }
      			set { _BattleReportIsUpdate = value; }
    	}
    	[global::System.Xml.Serialization.XmlIgnore]
    	[global::System.ComponentModel.Browsable(false)]
    	public bool BattleReportIsUpdateSpecified
    	{
      			get { return _BattleReportIsUpdate != null; }
      			set { if (value == (_BattleReportIsUpdate== null)) _BattleReportIsUpdate = value ? this.BattleReportIsUpdate : (int?)null; }
    	}
    	private bool ShouldSerializeBattleReportIsUpdate() { return BattleReportIsUpdateSpecified; }
    	private void ResetBattleReportIsUpdate() { BattleReportIsUpdateSpecified = false; }
    	    	/// <summary>
    	    	/// Optional field 2. It is independent of field 1, so a reply may carry either one,
    	    	/// both, or neither.
    	    	/// </summary>
    	    	private int? _VipAwardIsUpdate;
    	    	[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"VipAwardIsUpdate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	    	public int VipAwardIsUpdate
    	    	{
      			get { return _VipAwardIsUpdate ?? default(int); }
      			set { _VipAwardIsUpdate = value; }
    	    	}
    	    	[global::System.Xml.Serialization.XmlIgnore]
    	    	[global::System.ComponentModel.Browsable(false)]
    	    	public bool VipAwardIsUpdateSpecified
    	    	{
      			get { return _VipAwardIsUpdate != null; }
      			set { if (value == (_VipAwardIsUpdate== null)) _VipAwardIsUpdate = value ? this.VipAwardIsUpdate : (int?)null; }
    	    	}
    	    	private bool ShouldSerializeVipAwardIsUpdate() { return VipAwardIsUpdateSpecified; }
    	    	private void ResetVipAwardIsUpdate() { VipAwardIsUpdateSpecified = false; }
  
	   	private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

    /// <summary>
    /// Members are declared out of tag order, with field 1 placed last. The tag numbers, not the
    /// declaration order, decide how each member is matched on the wire.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSPVPPlayerInfo")]
  	public class CSPVPPlayerInfo : global::ProtoBuf.IExtensible
  	{
    		public CSPVPPlayerInfo() {}
    	
    	/// <summary>
    	/// Repeated field 2. The list is created here, so it is never null, and it is appended to
    	/// during deserialization.
    	/// </summary>
    	private readonly global::System.Collections.Generic.List<cs.SkillsInfo> _SkillsInfo = new global::System.Collections.Generic.List<cs.SkillsInfo>();
    	[global::ProtoBuf.ProtoMember(2, Name=@"SkillsInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	public global::System.Collections.Generic.List<cs.SkillsInfo> SkillsInfo
    	{
      			get { return _SkillsInfo; }
    	}
      	    	/// <summary>
      	    	/// Repeated field 3, which follows the same read-only list rules as SkillsInfo.
      	    	/// </summary>
      	    	private readonly global::System.Collections.Generic.List<cs.SoldersInfo> _SoldersInfo = new global::System.Collections.Generic.List<cs.SoldersInfo>();
      	    	[global::ProtoBuf.ProtoMember(3, Name=@"SoldersInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
      	    	public global::System.Collections.Generic.List<cs.SoldersInfo> SoldersInfo
      	    	{
      			get { return _SoldersInfo; }
      	    	}
		
		/// <summary>
		/// Optional nested message under field 1. A null value is left out, and DefaultValue(null)
		/// tells the serializer that null is the default. Any non-null instance is written as a
		/// length-delimited sub-message, even when all of its own fields are empty.
		/// </summary>
		private CSFighterInfo _FighterInfo = null;
    		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"FighterInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    		[global::System.ComponentModel.DefaultValue(null)]
    		public CSFighterInfo FighterInfo
    		{
      			get { return _FighterInfo; }
      			set { _FighterInfo = value; }
    		}
  	
  	   	private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSPVPPlayerListInfo")]
  	public class CSPVPPlayerListInfo : global::ProtoBuf.IExtensible
  	{
    		public CSPVPPlayerListInfo() {}
    	/// <summary>
    	/// Each entry is an opaque byte array written as its own length-delimited field 1. This
    	/// class attaches no type to the bytes, so callers must decode each entry themselves. Entry
    	/// order is preserved.
    	/// </summary>
    	private readonly global::System.Collections.Generic.List<byte[]> _PVPPlayerInfo = new global::System.Collections.Generic.List<byte[]>();
    	[global::ProtoBuf.ProtoMember(1, Name=@"PVPPlayerInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	public global::System.Collections.Generic.List<byte[]> PVPPlayerInfo
    	{
      			get { return _PVPPlayerInfo; }
    	}
  
	   	private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

    /// <summary>
    /// Playback message pairing one optional blob under field 1 with a repeated list of blobs under
    /// field 2. Both hold raw bytes that this class never interprets.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSPVPBattlePlaybackInfo")]
  	public class CSPVPBattlePlaybackInfo : global::ProtoBuf.IExtensible
  	{
    		public CSPVPBattlePlaybackInfo() {}
    	/// <summary>
    	/// A null array means absent and is not written. An empty, non-null array counts as present
    	/// and is written as a zero-length field.
    	/// </summary>
    	private byte[] _PVPPlayerListInfo;
    	[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"PVPPlayerListInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	public byte[] PVPPlayerListInfo
    	{
      			get { return _PVPPlayerListInfo; }
      			set { _PVPPlayerListInfo = value; }
    	}
    	[global::System.Xml.Serialization.XmlIgnore]
    	[global::System.ComponentModel.Browsable(false)]
    	public bool PVPPlayerListInfoSpecified
    	{
      			get { return _PVPPlayerListInfo != null; }
      			// Setting the flag to false while an array is held drops the reference back to
      			// null, so field 1 is no longer written.
      			set { if (value == (_PVPPlayerListInfo == null)) _PVPPlayerListInfo = value ? this.PVPPlayerListInfo : default(byte[]); }
    	}
    	private bool ShouldSerializePVPPlayerListInfo() { return PVPPlayerListInfoSpecified; }
    	private void ResetPVPPlayerListInfo() { PVPPlayerListInfoSpecified = false; }
    	    	/// <summary>
    	    	/// Repeated raw byte chunks in field 2, kept in wire order. As with the other
    	    	/// lists, decoding into a reused instance appends to the chunks already held.
    	    	/// </summary>
    	    	private readonly global::System.Collections.Generic.List<byte[]> _Body = new global::System.Collections.Generic.List<byte[]>();
    	    	[global::ProtoBuf.ProtoMember(2, Name=@"Body", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	    	public global::System.Collections.Generic.List<byte[]> Body
    	    	{
      			get { return _Body; }
    	    	}
  
	   	private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSMatchPVPReq")]
  	public class CSMatchPVPReq : global::ProtoBuf.IExtensible
  	{
    		public CSMatchPVPReq() {}
    	/// <summary>
    	/// Required enum, written as a varint of its underlying value under field 1. It is always
    	/// written, even when it holds the value that corresponds to 0.
    	/// </summary>
    	private cs.EnmPVPNum _PVPNum;
    	[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"PVPNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	public cs.EnmPVPNum PVPNum
    	{
      			get { return _PVPNum; }
      			set { _PVPNum = value; }
    	}
    	/// <summary>
    	/// Optional field 2: only written once AiID has been assigned or AiIDSpecified has been set
    	/// to true. Otherwise a reader sees 0 with AiIDSpecified false.
    	/// </summary>
    	private int? _AiID;
    	[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"AiID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	public int AiID
    	{
      			get { return _AiID ?? default(int); }
      			set { _AiID = value; }
    	}
    	[global::System.Xml.Serialization.XmlIgnore]
    	[global::System.ComponentModel.Browsable(false)]
    	public bool AiIDSpecified
    	{
      			get { return _AiID != null; }
      			set { if (value == (_AiID== null)) _AiID = value ? this.AiID : (int?)null; }
    	}
    	private bool ShouldSerializeAiID() { return AiIDSpecified; }
    	private void ResetAiID() { AiIDSpecified = false; }
  
	   	private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

    /// <summary>
    /// Response with no fields of its own. Only extensionObject can give it a non-empty body.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSMatchPVPRes")]
  	public class CSMatchPVPRes : global::ProtoBuf.IExtensible
  	{
    		public CSMatchPVPRes() {}
  
	   	private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

    /// <summary>
    /// Push message with no fields. Any content a peer sends lands in extensionObject.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSMatchPVPPush")]
  	public class CSMatchPVPPush : global::ProtoBuf.IExtensible
  	{
    		public CSMatchPVPPush() {}
  
	   	private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

    /// <summary>
    /// Field-less request. Like the other empty messages here, it differs from its siblings only by
    /// type.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSReadyPVPReq")]
  	public class CSReadyPVPReq : global::ProtoBuf.IExtensible
  	{
    		public CSReadyPVPReq() {}
  
	   	private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSReadyPVPRes")]
  	public class CSReadyPVPRes : global::ProtoBuf.IExtensible
  	{
    		public CSReadyPVPRes() {}
  
	   	private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSPVPLogoutReq")]
  	public class CSPVPLogoutReq : global::ProtoBuf.IExtensible
  	{
    		public CSPVPLogoutReq() {}
  
	   	private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

    /// <summary>
    /// Field-less response. Unknown fields are still retained through extensionObject when a round
    /// trip occurs.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSPVPLogoutRes")]
  	public class CSPVPLogoutRes : global::ProtoBuf.IExtensible
  	{
    		public CSPVPLogoutRes() {}
  
	   	private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSGetPVPBattleInfoReq")]
  	public class CSGetPVPBattleInfoReq : global::ProtoBuf.IExtensible
  	{
    		public CSGetPVPBattleInfoReq() {}
  
	   	private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}

    /// <summary>
    /// Response whose only member is repeated field 1.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSGetPVPBattleInfoRes")]
  	public class CSGetPVPBattleInfoRes : global::ProtoBuf.IExtensible
  	{
    		public CSGetPVPBattleInfoRes() {}
    	/// <summary>
    	/// The list is never null and is appended to on deserialization. An empty list writes no
    	/// bytes, so a reply with no entries has an empty body.
    	/// </summary>
    	private readonly global::System.Collections.Generic.List<cs.CSPVPBattleInfo> _PVPBattleInfoList = new global::System.Collections.Generic.List<cs.CSPVPBattleInfo>();
    	[global::ProtoBuf.ProtoMember(1, Name=@"PVPBattleInfoList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	public global::System.Collections.Generic.List<cs.CSPVPBattleInfo> PVPBattleInfoList
    	{
      			get { return _PVPBattleInfoList; }
    	}
  
	   	private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  	}
	
  #endregion
}
