/*
 * Packs a whole table of Guide records into one message as repeated field 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace dataconfig
{
	[Serializable, ProtoContract(Name="GuideArray")]
	public class GuideArray : IExtensible
	{
		/// <summary>
		/// The list has no setter, so deserializing into a populated instance appends records.
		/// </summary>
		private readonly List<Guide> _items = new List<Guide>();
		[ProtoMember(1, Name="items", DataFormat = DataFormat.Default)]
		public List<Guide> items
		{
			get { return _items; }
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
