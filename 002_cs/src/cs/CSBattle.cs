/*
 * Defines protobuf-net message contracts for battle traffic: a defence layout entry, building
 * data, a request and response pair that fetches a battle preview, a request and response pair
 * that starts a landing, building status, and report source data. Each class only holds data, and
 * protobuf-net reads and writes it by the ProtoMember field numbers, so those numbers, not the
 * property names, fix the wire format. Each optional scalar sits in a nullable backing field with
 * a Specified flag and ShouldSerialize/Reset hooks, which together decide whether the field
 * reaches the wire. Repeated fields are get-only lists filled in place, and each class keeps an
 * extension store so that fields it does not declare survive a read followed by a re-write.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Serializer = ProtoBuf.Serializer;
using System;
using ProtoBuf;

namespace cs
{
	/// <summary>
	/// ProtoContract Name sets the message name used in the schema, apart from the C# class name;
	/// Serializable also allows .NET binary serialization of the same object.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSDefenceLayoutItem")]
	public class CSDefenceLayoutItem : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// protobuf-net creates instances through this parameterless constructor before it assigns
		/// the members read from the wire.
		/// </summary>
		public CSDefenceLayoutItem() { }

		private global::cs.EnmCorpsType _CorpsType;
		/// <summary>
		/// Required, so the serializer writes field 1 on every pass, even when it holds the enum's
		/// zero member; TwosComplement sends the underlying integer as a plain varint, so a
		/// negative value costs ten bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"CorpsType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::cs.EnmCorpsType CorpsType
		{
			get { return _CorpsType; }
			set { _CorpsType = value; }
		}
		private CSVector3 _Position;
		/// <summary>
		/// Also required, so it is written on every pass instead of being skipped when it equals a
		/// default.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public CSVector3 Position
		{
			get { return _Position; }
			set { _Position = value; }
		}
		/// <summary>
		/// Readonly and created with the object, so the list is never replaced: deserializing
		/// appends decoded points to it, and merging into an instance that already has points adds
		/// to them. An empty list writes no field 3 at all.
		/// </summary>
		private readonly global::System.Collections.Generic.List<CSVector3> _PointList = new global::System.Collections.Generic.List<CSVector3>();
		[global::ProtoBuf.ProtoMember(3, Name = @"PointList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<CSVector3> PointList
		{
			get { return _PointList; }
		}

		/// <summary>
		/// IsPacked is not set, so each bool goes out with its own field-4 tag instead of as one
		/// packed block.
		/// </summary>
		private readonly global::System.Collections.Generic.List<bool> _BooleanTagList = new global::System.Collections.Generic.List<bool>();
		[global::ProtoBuf.ProtoMember(4, Name = @"BooleanTagList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<bool> BooleanTagList
		{
			get { return _BooleanTagList; }
		}

		/// <summary>
		/// Null means field 5 is absent; the nullable is what lets an absent value be told apart
		/// from an explicit 0.
		/// </summary>
		private int? _BattleAreaID;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"BattleAreaID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int BattleAreaID
		{
			// An unset value reads as 0, so callers must check BattleAreaIDSpecified to know
			// whether a 0 actually came from the wire.
			get { return _BattleAreaID ?? default(int); }
			// Any assignment, including 0, marks the field as present.
			set { _BattleAreaID = value; }
		}
		/// <summary>
		/// Kept out of XML serialization and property grids because it mirrors the backing field
		/// rather than holding state of its own.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool BattleAreaIDSpecified
		{
			get { return _BattleAreaID != null; }
			set
			{
				// Acts only when the requested state differs from the current one. Example: with
				// _BattleAreaID = 7, setting true does nothing and 7 stays; setting false clears
				// it to null; setting true again stores this.BattleAreaID, which is then 0.
				if (value == (_BattleAreaID == null))
					_BattleAreaID = value ? this.BattleAreaID : (int?)null;
			}
		}
		/// <summary>
		/// protobuf-net finds this private method by its ShouldSerialize name pattern and leaves
		/// field 5 off the wire when it returns false.
		/// </summary>
		private bool ShouldSerializeBattleAreaID() { return BattleAreaIDSpecified; }
		/// <summary>
		/// Found by the Reset name pattern; clearing through the Specified setter returns the field
		/// to the absent state, not to an explicit 0.
		/// </summary>
		private void ResetBattleAreaID() { BattleAreaIDSpecified = false; }
		/// <summary>
		/// Holds fields read from the wire that this contract does not declare, so they are written
		/// back out when the object is serialized again.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Explicit IExtensible implementation: Extensible.GetExtensionObject creates the store on
		/// first use only when createIfMissing is true, and otherwise may hand back null.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Building id and level are always sent, and the stored amount only when it has been assigned.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BuildingItem")]
	public class BuildingItem : global::ProtoBuf.IExtensible
	{
		public BuildingItem() { }

		private int _BuildingId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"BuildingId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int BuildingId
		{
			get { return _BuildingId; }
			set { _BuildingId = value; }
		}
		private int _BuildingLevel;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"BuildingLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int BuildingLevel
		{
			get { return _BuildingLevel; }
			set { _BuildingLevel = value; }
		}
		private int? _BuildingStore;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"BuildingStore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int BuildingStore
		{
			// As with every optional int here, an unset store reads as 0; BuildingStoreSpecified
			// tells that apart from a stored 0.
			get { return _BuildingStore ?? default(int); }
			set { _BuildingStore = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool BuildingStoreSpecified
		{
			get { return _BuildingStore != null; }
			set
			{
				if (value == (_BuildingStore == null))
					_BuildingStore = value ? this.BuildingStore : (int?)null;
			}
		}
		private bool ShouldSerializeBuildingStore() { return BuildingStoreSpecified; }
		private void ResetBuildingStore() { BuildingStoreSpecified = false; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Request for a battle preview against a defender player; the guidance flag and area id stay
	/// off the wire unless assigned.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSPullBattlePreviewInfoReq")]
	public class CSPullBattlePreviewInfoReq : global::ProtoBuf.IExtensible
	{
		public CSPullBattlePreviewInfoReq() { }

		private int _DefenderPlayerID;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"DefenderPlayerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int DefenderPlayerID
		{
			get { return _DefenderPlayerID; }
			set { _DefenderPlayerID = value; }
		}
		/// <summary>
		/// The guidance flag is an int on the wire, not a bool; unset and an explicit 0 read the
		/// same unless IsGuidanceSpecified is checked.
		/// </summary>
		private int? _IsGuidance;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"IsGuidance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int IsGuidance
		{
			get { return _IsGuidance ?? default(int); }
			set { _IsGuidance = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool IsGuidanceSpecified
		{
			get { return _IsGuidance != null; }
			set
			{
				if (value == (_IsGuidance == null))
					_IsGuidance = value ? this.IsGuidance : (int?)null;
			}
		}
		private bool ShouldSerializeIsGuidance() { return IsGuidanceSpecified; }
		private void ResetIsGuidance() { IsGuidanceSpecified = false; }

		/// <summary>
		/// Field 3 follows the same nullable-plus-Specified scheme, so a request can omit the area
		/// entirely.
		/// </summary>
		private int? _DefenderAreaId;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"DefenderAreaId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int DefenderAreaId
		{
			get { return _DefenderAreaId ?? default(int); }
			set { _DefenderAreaId = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool DefenderAreaIdSpecified
		{
			get { return _DefenderAreaId != null; }
			set
			{
				if (value == (_DefenderAreaId == null))
					_DefenderAreaId = value ? this.DefenderAreaId : (int?)null;
			}
		}
		private bool ShouldSerializeDefenderAreaId() { return DefenderAreaIdSpecified; }
		private void ResetDefenderAreaId() { DefenderAreaIdSpecified = false; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Preview reply: base info for both sides, three pillage caps, the player's defence layout,
	/// area difficulty and AI, and four soldier lists split by side and role.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSPullBattlePreviewInfoRes")]
	public class CSPullBattlePreviewInfoRes : global::ProtoBuf.IExtensible
	{
		public CSPullBattlePreviewInfoRes() { }

		private BaseInfoType _PlayerBaseInfo;
		/// <summary>
		/// DefaultValue(null) matches the field's start value; a null reference writes nothing for
		/// field 1, and a reply without it leaves the property null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"PlayerBaseInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public BaseInfoType PlayerBaseInfo
		{
			get { return _PlayerBaseInfo; }
			set { _PlayerBaseInfo = value; }
		}
		private BaseInfoType _DefenderBaseInfo;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"DefenderBaseInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public BaseInfoType DefenderBaseInfo
		{
			get { return _DefenderBaseInfo; }
			set { _DefenderBaseInfo = value; }
		}
		/// <summary>
		/// The three pillage caps (fields 3 to 5) are independent optional ints; each one present
		/// on the wire has its Specified flag true after a read.
		/// </summary>
		private int? _PillageMaxMoney;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"PillageMaxMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int PillageMaxMoney
		{
			get { return _PillageMaxMoney ?? default(int); }
			set { _PillageMaxMoney = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool PillageMaxMoneySpecified
		{
			get { return _PillageMaxMoney != null; }
			set
			{
				// Example: after a read that carried PillageMaxMoney = 500, setting
				// PillageMaxMoneySpecified to false drops the value, and a later write omits field
				// 3.
				if (value == (_PillageMaxMoney == null))
					_PillageMaxMoney = value ? this.PillageMaxMoney : (int?)null;
			}
		}
		private bool ShouldSerializePillageMaxMoney() { return PillageMaxMoneySpecified; }
		private void ResetPillageMaxMoney() { PillageMaxMoneySpecified = false; }

		private int? _PillageMaxDye;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"PillageMaxDye", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int PillageMaxDye
		{
			get { return _PillageMaxDye ?? default(int); }
			set { _PillageMaxDye = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool PillageMaxDyeSpecified
		{
			get { return _PillageMaxDye != null; }
			set
			{
				if (value == (_PillageMaxDye == null))
					_PillageMaxDye = value ? this.PillageMaxDye : (int?)null;
			}
		}
		private bool ShouldSerializePillageMaxDye() { return PillageMaxDyeSpecified; }
		private void ResetPillageMaxDye() { PillageMaxDyeSpecified = false; }

		private int? _PillageMaxAlloy;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"PillageMaxAlloy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int PillageMaxAlloy
		{
			get { return _PillageMaxAlloy ?? default(int); }
			set { _PillageMaxAlloy = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool PillageMaxAlloySpecified
		{
			get { return _PillageMaxAlloy != null; }
			set
			{
				if (value == (_PillageMaxAlloy == null))
					_PillageMaxAlloy = value ? this.PillageMaxAlloy : (int?)null;
			}
		}
		private bool ShouldSerializePillageMaxAlloy() { return PillageMaxAlloySpecified; }
		private void ResetPillageMaxAlloy() { PillageMaxAlloySpecified = false; }

		/// <summary>
		/// Optional nested layout; like the base info fields, it stays null unless the reply
		/// carries field 6.
		/// </summary>
		private LevelDefenseLayout _PlayerDefenseLayout;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"PlayerDefenseLayout", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public LevelDefenseLayout PlayerDefenseLayout
		{
			get { return _PlayerDefenseLayout; }
			set { _PlayerDefenseLayout = value; }
		}
		/// <summary>
		/// The four soldier lists (fields 7, 8, 11, 12) are get-only and append on read, so reusing
		/// one response object for a second reply mixes old and new entries.
		/// </summary>
		private readonly global::System.Collections.Generic.List<SoldersInfo> _PlayerAttackSoldersInfo = new global::System.Collections.Generic.List<SoldersInfo>();
		[global::ProtoBuf.ProtoMember(7, Name = @"PlayerAttackSoldersInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<SoldersInfo> PlayerAttackSoldersInfo
		{
			get { return _PlayerAttackSoldersInfo; }
		}

		private readonly global::System.Collections.Generic.List<SoldersInfo> _PlayerDefenceSoldersInfo = new global::System.Collections.Generic.List<SoldersInfo>();
		[global::ProtoBuf.ProtoMember(8, Name = @"PlayerDefenceSoldersInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<SoldersInfo> PlayerDefenceSoldersInfo
		{
			get { return _PlayerDefenceSoldersInfo; }
		}

		private int? _AreaDifficulty;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"AreaDifficulty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int AreaDifficulty
		{
			get { return _AreaDifficulty ?? default(int); }
			set { _AreaDifficulty = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool AreaDifficultySpecified
		{
			get { return _AreaDifficulty != null; }
			set
			{
				if (value == (_AreaDifficulty == null))
					_AreaDifficulty = value ? this.AreaDifficulty : (int?)null;
			}
		}
		private bool ShouldSerializeAreaDifficulty() { return AreaDifficultySpecified; }
		private void ResetAreaDifficulty() { AreaDifficultySpecified = false; }

		/// <summary>
		/// Optional int read as 0 when absent; its value set is not defined in this file.
		/// </summary>
		private int? _AreaAI;
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"AreaAI", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int AreaAI
		{
			get { return _AreaAI ?? default(int); }
			set { _AreaAI = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool AreaAISpecified
		{
			get { return _AreaAI != null; }
			set
			{
				if (value == (_AreaAI == null))
					_AreaAI = value ? this.AreaAI : (int?)null;
			}
		}
		private bool ShouldSerializeAreaAI() { return AreaAISpecified; }
		private void ResetAreaAI() { AreaAISpecified = false; }

		/// <summary>
		/// Fields 11 and 12 sit after the two area ints; the order of declaration has no effect on
		/// the wire, only the numbers do.
		/// </summary>
		private readonly global::System.Collections.Generic.List<SoldersInfo> _DefenderAttackSoldersInfo = new global::System.Collections.Generic.List<SoldersInfo>();
		[global::ProtoBuf.ProtoMember(11, Name = @"DefenderAttackSoldersInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<SoldersInfo> DefenderAttackSoldersInfo
		{
			get { return _DefenderAttackSoldersInfo; }
		}

		private readonly global::System.Collections.Generic.List<SoldersInfo> _DefenderDefenceSoldersInfo = new global::System.Collections.Generic.List<SoldersInfo>();
		[global::ProtoBuf.ProtoMember(12, Name = @"DefenderDefenceSoldersInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<SoldersInfo> DefenderDefenceSoldersInfo
		{
			get { return _DefenderDefenceSoldersInfo; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Same shape as the preview request for fields 1 and 2; field 3 is an optional scene id
	/// instead of an area id.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSStartLandReq")]
	public class CSStartLandReq : global::ProtoBuf.IExtensible
	{
		public CSStartLandReq() { }

		private int _DefenderPlayerID;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"DefenderPlayerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int DefenderPlayerID
		{
			get { return _DefenderPlayerID; }
			set { _DefenderPlayerID = value; }
		}
		private int? _IsGuidance;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"IsGuidance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int IsGuidance
		{
			get { return _IsGuidance ?? default(int); }
			set { _IsGuidance = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool IsGuidanceSpecified
		{
			get { return _IsGuidance != null; }
			set
			{
				if (value == (_IsGuidance == null))
					_IsGuidance = value ? this.IsGuidance : (int?)null;
			}
		}
		private bool ShouldSerializeIsGuidance() { return IsGuidanceSpecified; }
		private void ResetIsGuidance() { IsGuidanceSpecified = false; }

		/// <summary>
		/// Omitted from the request unless assigned, and read back as 0 when absent.
		/// </summary>
		private int? _SceneId;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"SceneId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int SceneId
		{
			get { return _SceneId ?? default(int); }
			set { _SceneId = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool SceneIdSpecified
		{
			get { return _SceneId != null; }
			set
			{
				if (value == (_SceneId == null))
					_SceneId = value ? this.SceneId : (int?)null;
			}
		}
		private bool ShouldSerializeSceneId() { return SceneIdSpecified; }
		private void ResetSceneId() { SceneIdSpecified = false; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Both members are required, so a reply always carries the server time and the battle id.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSStartLandRes")]
	public class CSStartLandRes : global::ProtoBuf.IExtensible
	{
		public CSStartLandRes() { }

		private int _ServerTime;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ServerTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int ServerTime
		{
			get { return _ServerTime; }
			set { _ServerTime = value; }
		}
		/// <summary>
		/// Strings are sent length-delimited as UTF-8 under DataFormat.Default.
		/// </summary>
		private string _BattleId;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"BattleId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string BattleId
		{
			get { return _BattleId; }
			set { _BattleId = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A pair of required ints for one building; the meaning of status values is not defined in
	/// this file.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSBuildingInfo")]
	public class CSBuildingInfo : global::ProtoBuf.IExtensible
	{
		public CSBuildingInfo() { }

		private int _BuildingId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"BuildingId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int BuildingId
		{
			get { return _BuildingId; }
			set { _BuildingId = value; }
		}
		private int _BuildingStatus;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"BuildingStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int BuildingStatus
		{
			get { return _BuildingStatus; }
			set { _BuildingStatus = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Three required ints, each written on every pass even when 0.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSBattleReportSourceData")]
	public class CSBattleReportSourceData : global::ProtoBuf.IExtensible
	{
		public CSBattleReportSourceData() { }

		private int _UnlockLevel;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"UnlockLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int UnlockLevel
		{
			get { return _UnlockLevel; }
			set { _UnlockLevel = value; }
		}
		private int _HqPosition;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"HqPosition", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int HqPosition
		{
			get { return _HqPosition; }
			set { _HqPosition = value; }
		}

		private int _FinalPosition;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"FinalPosition", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int FinalPosition
		{
			get { return _FinalPosition; }
			set { _FinalPosition = value; }
		}

		/// <summary>
		/// Same lazily created extension store as the other messages, keeping undeclared fields
		/// through a read and write.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
