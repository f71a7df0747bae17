/*
 * Defines protobuf-net contracts for two territory tables and their array wrappers.
 * AreaLevelConfig rows are keyed by the pair areaId and areaLv and carry unlock conditions.
 * AreaAiConfig rows add aiId under the same pair and point at a level through levelId. All key
 * fields are required, so they are written even when 0. The condition lists are kept as raw
 * strings whose format is not parsed here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace dataconfig
{
	/// <summary>
	/// One difficulty level of a PVE territory. lvCondition lists what unlocking it needs.
	/// </summary>
	[Serializable, ProtoContract(Name="AreaLevelConfig")]
	public class AreaLevelConfig : IExtensible
	{
		/// <summary>
		/// areaId and areaLv together pick a row; for example, areaId 3 with areaLv 2 is the second
		/// difficulty of territory 3.
		/// </summary>
		private int _areaId;
		[ProtoMember(1, IsRequired=true, Name="areaId", DataFormat = DataFormat.TwosComplement)]
		public int areaId
		{
			get { return _areaId; }
			set { _areaId = value; }
		}

		private int _areaLv;
		[ProtoMember(2, IsRequired=true, Name="areaLv", DataFormat = DataFormat.TwosComplement)]
		public int areaLv
		{
			get { return _areaLv; }
			set { _areaLv = value; }
		}

		/// <summary>
		/// Each string is one condition, stored as written in the table; an absent list reads back
		/// empty, never null.
		/// </summary>
		private readonly List<string> _lvCondition = new List<string>();
		[ProtoMember(3, Name="lvCondition", DataFormat = DataFormat.Default)]
		public List<string> lvCondition
		{
			get { return _lvCondition; }
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Wrapper for the AreaLevelConfig table: each record is one repeated entry in field 1.
	/// </summary>
	[Serializable, ProtoContract(Name="AreaLevelConfigArray")]
	public class AreaLevelConfigArray : IExtensible
	{
		private readonly List<AreaLevelConfig> _items = new List<AreaLevelConfig>();
		[ProtoMember(1, Name="items", DataFormat = DataFormat.Default)]
		public List<AreaLevelConfig> items
		{
			get { return _items; }
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// One AI choice of a territory difficulty. levelId names the levelinfo/LevelAIConfig level it fights.
	/// </summary>
	[Serializable, ProtoContract(Name="AreaAiConfig")]
	public class AreaAiConfig : IExtensible
	{
		private int _areaId;
		[ProtoMember(1, IsRequired=true, Name="areaId", DataFormat = DataFormat.TwosComplement)]
		public int areaId
		{
			get { return _areaId; }
			set { _areaId = value; }
		}

		private int _areaLv;
		[ProtoMember(2, IsRequired=true, Name="areaLv", DataFormat = DataFormat.TwosComplement)]
		public int areaLv
		{
			get { return _areaLv; }
			set { _areaLv = value; }
		}

		/// <summary>
		/// Distinguishes the AI choices that share one areaId and areaLv.
		/// </summary>
		private int _aiId;
		[ProtoMember(3, IsRequired=true, Name="aiId", DataFormat = DataFormat.TwosComplement)]
		public int aiId
		{
			get { return _aiId; }
			set { _aiId = value; }
		}

		private int _levelId;
		[ProtoMember(4, IsRequired=true, Name="levelId", DataFormat = DataFormat.TwosComplement)]
		public int levelId
		{
			get { return _levelId; }
			set { _levelId = value; }
		}

		/// <summary>
		/// Repeated strings kept in table order; the list object is created with the row and filled
		/// in place.
		/// </summary>
		private readonly List<string> _levelCondition = new List<string>();
		[ProtoMember(5, Name="levelCondition", DataFormat = DataFormat.Default)]
		public List<string> levelCondition
		{
			get { return _levelCondition; }
		}

		/// <summary>
		/// DefaultValue 0 matches the initializer, so a 0 is omitted when written and reads back as
		/// 0.
		/// </summary>
		private int _levelDependent;
		[DefaultValue(default(int))]
		[ProtoMember(6, IsRequired=false, Name="levelDependent", DataFormat = DataFormat.TwosComplement)]
		public int levelDependent
		{
			get { return _levelDependent; }
			set { _levelDependent = value; }
		}

		/// <summary>
		/// Keeps unknown fields so a read-and-write round trip does not drop them.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Wrapper for the AreaAiConfig table: each record is one repeated entry in field 1.
	/// </summary>
	[Serializable, ProtoContract(Name="AreaAiConfigArray")]
	public class AreaAiConfigArray : IExtensible
	{
		/// <summary>
		/// Appended in data order, and empty rather than null when the table has no rows.
		/// </summary>
		private readonly List<AreaAiConfig> _items = new List<AreaAiConfig>();
		[ProtoMember(1, Name="items", DataFormat = DataFormat.Default)]
		public List<AreaAiConfig> items
		{
			get { return _items; }
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
