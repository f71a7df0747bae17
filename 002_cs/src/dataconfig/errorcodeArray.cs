/*
 * Packs errorcode records into repeated field 1 for a single-message table.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace dataconfig
{
	[Serializable, ProtoContract(Name="errorcodeArray")]
	public class errorcodeArray : IExtensible
	{
		/// <summary>
		/// The list has no setter, so reading into a populated instance appends rather than
		/// replaces.
		/// </summary>
		private readonly List<errorcode> _items = new List<errorcode>();
		[ProtoMember(1, Name="items", DataFormat = DataFormat.Default)]
		public List<errorcode> items
		{
			get { return _items; }
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
