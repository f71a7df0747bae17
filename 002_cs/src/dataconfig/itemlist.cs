/*
 * Defines one itemlist record with the same five tags as ItemInfo, except that data1 is required,
 * so it is written even when 0.
 */
using System;
using ProtoBuf;

namespace dataconfig
{
	[Serializable, ProtoContract(Name="itemlist")]
	public class itemlist : IExtensible
	{
		private int _item_id;
		/// <summary>
		/// Tags 1, 3, 4 and 5 are plain varints. A negative value is sign-extended to ten bytes.
		/// </summary>
		[ProtoMember(1, IsRequired=true, Name="item_id", DataFormat = DataFormat.TwosComplement)]
		public int item_id
		{
			get { return _item_id; }
			set { _item_id = value; }
		}

		private string _description;
		/// <summary>
		/// This required string has no initializer and is null until assigned.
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

		private int _data1;
		[ProtoMember(5, IsRequired=true, Name="data1", DataFormat = DataFormat.TwosComplement)]
		public int data1
		{
			get { return _data1; }
			set { _data1 = value; }
		}

		/// <summary>
		/// Keeps fields with undeclared tags. The store is created only when createIfMissing is
		/// true.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
