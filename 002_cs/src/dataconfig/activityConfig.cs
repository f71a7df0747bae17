/*
 * Defines the protobuf-net contract for one reward event row, keyed by the required string act_id,
 * and the wrapper that holds the whole table. Optional strings default to empty and optional
 * integers to 0. Those values are left out when written and restored by the initializers when
 * read. The reward lists are repeated fields filled in place, so their order follows the data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace dataconfig
{
	/// <summary>
	/// One reward event. The three reward lists are parallel.
	/// </summary>
	[Serializable, ProtoContract(Name="activityConfig")]
	public class activityConfig : IExtensible
	{
		/// <summary>
		/// Starts as string.Empty, so a row built in code has a non-null id before one is assigned.
		/// </summary>
		private string _act_id = string.Empty;
		[ProtoMember(1, IsRequired=true, Name="act_id", DataFormat = DataFormat.Default)]
		public string act_id
		{
			get { return _act_id; }
			set { _act_id = value; }
		}

		private int _act_type;
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired=false, Name="act_type", DataFormat = DataFormat.TwosComplement)]
		public int act_type
		{
			get { return _act_type; }
			set { _act_type = value; }
		}

		private string _act_type_name = string.Empty;
		[DefaultValue("")]
		[ProtoMember(3, IsRequired=false, Name="act_type_name", DataFormat = DataFormat.Default)]
		public string act_type_name
		{
			get { return _act_type_name; }
			set { _act_type_name = value; }
		}

		private string _title = string.Empty;
		[DefaultValue("")]
		[ProtoMember(4, IsRequired=false, Name="title", DataFormat = DataFormat.Default)]
		public string title
		{
			get { return _title; }
			set { _title = value; }
		}

		private string _content = string.Empty;
		[DefaultValue("")]
		[ProtoMember(5, IsRequired=false, Name="content", DataFormat = DataFormat.Default)]
		public string content
		{
			get { return _content; }
			set { _content = value; }
		}

		/// <summary>
		/// An empty image name is omitted when written and reads back as string.Empty.
		/// </summary>
		private string _act_board_img = string.Empty;
		[DefaultValue("")]
		[ProtoMember(6, IsRequired=false, Name="act_board_img", DataFormat = DataFormat.Default)]
		public string act_board_img
		{
			get { return _act_board_img; }
			set { _act_board_img = value; }
		}

		/// <summary>
		/// con_id and con_value are separate optional integers; each reads back as 0 when absent.
		/// </summary>
		private int _con_id;
		[DefaultValue(default(int))]
		[ProtoMember(7, IsRequired=false, Name="con_id", DataFormat = DataFormat.TwosComplement)]
		public int con_id
		{
			get { return _con_id; }
			set { _con_id = value; }
		}

		private int _con_value;
		[DefaultValue(default(int))]
		[ProtoMember(8, IsRequired=false, Name="con_value", DataFormat = DataFormat.TwosComplement)]
		public int con_value
		{
			get { return _con_value; }
			set { _con_value = value; }
		}

		/// <summary>
		/// Reward i is reward_type[i], reward_key[i] and reward_count[i]; for example, types [3],
		/// keys [7] and counts [100] describe one reward, (3, 7, 100).
		/// </summary>
		private readonly List<int> _reward_type = new List<int>();
		[ProtoMember(9, Name="reward_type", DataFormat = DataFormat.TwosComplement)]
		public List<int> reward_type
		{
			get { return _reward_type; }
		}

		private readonly List<int> _reward_key = new List<int>();
		[ProtoMember(10, Name="reward_key", DataFormat = DataFormat.TwosComplement)]
		public List<int> reward_key
		{
			get { return _reward_key; }
		}

		private readonly List<int> _reward_count = new List<int>();
		[ProtoMember(11, Name="reward_count", DataFormat = DataFormat.TwosComplement)]
		public List<int> reward_count
		{
			get { return _reward_count; }
		}

		/// <summary>
		/// Optional integer that reads back as 0 when absent, so rows without an order tie at 0.
		/// </summary>
		private int _order;
		[DefaultValue(default(int))]
		[ProtoMember(12, IsRequired=false, Name="order", DataFormat = DataFormat.TwosComplement)]
		public int order
		{
			get { return _order; }
			set { _order = value; }
		}

		/// <summary>
		/// Keeps unknown fields; Extensible.GetExtensionObject creates the store only when
		/// createIfMissing is true.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Wrapper for the activityConfig table: each record is one repeated entry in field 1.
	/// </summary>
	[Serializable, ProtoContract(Name="activityConfigArray")]
	public class activityConfigArray : IExtensible
	{
		/// <summary>
		/// Rows are appended in data order; the list is never null.
		/// </summary>
		private readonly List<activityConfig> _items = new List<activityConfig>();
		[ProtoMember(1, Name="items", DataFormat = DataFormat.Default)]
		public List<activityConfig> items
		{
			get { return _items; }
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
