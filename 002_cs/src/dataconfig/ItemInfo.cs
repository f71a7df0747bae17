/*
 * Defines one item record: four required integers plus an optional data1. itemlist declares the
 * same five tags but makes data1 required.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace dataconfig
{
	[Serializable, ProtoContract(Name="ItemInfo")]
	public class ItemInfo : IExtensible
	{
		private int _item_id;
		/// <summary>
		/// Tags 1, 3 and 4 are plain varints under TwosComplement. A negative value costs ten bytes
		/// on the wire.
		/// </summary>
		[ProtoMember(1, IsRequired=true, Name="item_id", DataFormat = DataFormat.TwosComplement)]
		public int item_id
		{
			get { return _item_id; }
			set { _item_id = value; }
		}

		private string _description;
		/// <summary>
		/// This required string has no initializer and stays null until assigned.
		/// </summary>
		[ProtoMember(2, IsRequired=true, Name="description", DataFormat = DataFormat.Default)]
		public string description
		{
			get { return _description; }
			set { _description = value; }
		}

		private int _ref_type;
		[ProtoMember(3, IsRequired=true, Name="ref_type", DataFormat = DataFormat.TwosComplement)]
		public int ref_type
		{
			get { return _ref_type; }
			set { _ref_type = value; }
		}

		private int _ref_key;
		[ProtoMember(4, IsRequired=true, Name="ref_key", DataFormat = DataFormat.TwosComplement)]
		public int ref_key
		{
			get { return _ref_key; }
			set { _ref_key = value; }
		}

		/// <summary>
		/// DefaultValue(default(int)) means 0 is not written. A record read without tag 5 keeps 0,
		/// so 0 and absent cannot be told apart.
		/// </summary>
		private int _data1;
		[DefaultValue(default(int))]
		[ProtoMember(5, IsRequired=false, Name="data1", DataFormat = DataFormat.TwosComplement)]
		public int data1
		{
			get { return _data1; }
			set { _data1 = value; }
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
