/*
 * Defines the protobuf-net contract for one achievement table row, and the array wrapper that a
 * loader reads the whole table into. Required fields are written even at zero or empty values.
 * Optional scalars carry a DefaultValue equal to their initializer, so a zero or empty value is
 * left off the wire and reads back the same. The three reward lists are filled in place from
 * repeated fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace dataconfig
{
	/// <summary>
	/// One step (index) of an achievement. The three reward lists are parallel.
	/// </summary>
	[Serializable, ProtoContract(Name="AchievementConfig")]
	public class AchievementConfig : IExtensible
	{
		/// <summary>
		/// Starts as string.Empty rather than null, so a row built in code has a non-null id before
		/// one is assigned.
		/// </summary>
		private string _id = string.Empty;
		[ProtoMember(1, IsRequired=true, Name="id", DataFormat = DataFormat.Default)]
		public string id
		{
			get { return _id; }
			set { _id = value; }
		}

		private int _index;
		[ProtoMember(2, IsRequired=true, Name="index", DataFormat = DataFormat.TwosComplement)]
		public int index
		{
			get { return _index; }
			set { _index = value; }
		}

		private int _type;
		/// <summary>
		/// DefaultValue matches the field's initial 0, so a type of 0 is omitted when written and
		/// restored by the initializer when read.
		/// </summary>
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired=false, Name="type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}

		private string _name = string.Empty;
		/// <summary>
		/// An empty name is omitted when written; a missing one reads back as string.Empty, not
		/// null.
		/// </summary>
		[DefaultValue("")]
		[ProtoMember(4, IsRequired=false, Name="name", DataFormat = DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}

		private string _description = string.Empty;
		[DefaultValue("")]
		[ProtoMember(5, IsRequired=false, Name="description", DataFormat = DataFormat.Default)]
		public string description
		{
			get { return _description; }
			set { _description = value; }
		}

		private int _needValue;
		[DefaultValue(default(int))]
		[ProtoMember(6, IsRequired=false, Name="needValue", DataFormat = DataFormat.TwosComplement)]
		public int needValue
		{
			get { return _needValue; }
			set { _needValue = value; }
		}

		private string _extends = string.Empty;
		[DefaultValue("")]
		[ProtoMember(7, IsRequired=false, Name="extends", DataFormat = DataFormat.Default)]
		public string extends
		{
			get { return _extends; }
			set { _extends = value; }
		}

		private int _count;
		[DefaultValue(default(int))]
		[ProtoMember(8, IsRequired=false, Name="count", DataFormat = DataFormat.TwosComplement)]
		public int count
		{
			get { return _count; }
			set { _count = value; }
		}

		private int _order;
		[DefaultValue(default(int))]
		[ProtoMember(9, IsRequired=false, Name="order", DataFormat = DataFormat.TwosComplement)]
		public int order
		{
			get { return _order; }
			set { _order = value; }
		}

		/// <summary>
		/// Reward i is rewardTypes[i], rewardKeys[i] and rewardCount[i]. For example, types [1, 2],
		/// keys [10, 20] and counts [5, 1] give two rewards, (1, 10, 5) and (2, 20, 1).
		/// </summary>
		private readonly List<int> _rewardTypes = new List<int>();
		[ProtoMember(10, Name="rewardTypes", DataFormat = DataFormat.TwosComplement)]
		public List<int> rewardTypes
		{
			get { return _rewardTypes; }
		}

		private readonly List<int> _rewardKeys = new List<int>();
		[ProtoMember(11, Name="rewardKeys", DataFormat = DataFormat.TwosComplement)]
		public List<int> rewardKeys
		{
			get { return _rewardKeys; }
		}

		private readonly List<int> _rewardCount = new List<int>();
		[ProtoMember(12, Name="rewardCount", DataFormat = DataFormat.TwosComplement)]
		public List<int> rewardCount
		{
			get { return _rewardCount; }
		}

		/// <summary>
		/// Holds fields that are not in this contract, so they survive a read and rewrite.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Wrapper for the AchievementConfig table: each record is one repeated entry in field 1.
	/// </summary>
	[Serializable, ProtoContract(Name="AchievementConfigArray")]
	public class AchievementConfigArray : IExtensible
	{
		/// <summary>
		/// Records are appended in the order they appear in the data, so list position follows the
		/// table's row order.
		/// </summary>
		private readonly List<AchievementConfig> _items = new List<AchievementConfig>();
		[ProtoMember(1, Name="items", DataFormat = DataFormat.Default)]
		public List<AchievementConfig> items
		{
			get { return _items; }
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
