/*
 * Wraps itemlist records in repeated field 1 as one message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace dataconfig
{
	[Serializable, ProtoContract(Name="itemlistArray")]
	public class itemlistArray : IExtensible
	{
		/// <summary>
		/// There is no setter, so deserializing into a non-empty instance appends records.
		/// </summary>
		private readonly List<itemlist> _items = new List<itemlist>();
		[ProtoMember(1, Name="items", DataFormat = DataFormat.Default)]
		public List<itemlist> items
		{
			get { return _items; }
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
