/*
 * Holds ItemInfo records as repeated field 1 so the table serializes as a single message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace dataconfig
{
	[Serializable, ProtoContract(Name="ItemInfoArray")]
	public class ItemInfoArray : IExtensible
	{
		/// <summary>
		/// The list is get-only, so protobuf-net adds to it and a second read into the same
		/// instance appends.
		/// </summary>
		private readonly List<ItemInfo> _items = new List<ItemInfo>();
		[ProtoMember(1, Name="items", DataFormat = DataFormat.Default)]
		public List<ItemInfo> items
		{
			get { return _items; }
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
