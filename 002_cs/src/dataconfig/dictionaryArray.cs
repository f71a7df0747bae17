/*
 * Wraps dictionary entries in repeated field 1 so the whole table is one message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace dataconfig
{
	[Serializable, ProtoContract(Name="dictionaryArray")]
	public class dictionaryArray : IExtensible
	{
		/// <summary>
		/// Being get-only, the list is filled by adding, so reading twice into one instance
		/// appends.
		/// </summary>
		private readonly List<dictionary> _items = new List<dictionary>();
		[ProtoMember(1, Name="items", DataFormat = DataFormat.Default)]
		public List<dictionary> items
		{
			get { return _items; }
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
