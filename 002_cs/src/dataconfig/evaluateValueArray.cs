/*
 * Collects evaluateValue records as repeated field 1 so a full table serializes at once.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace dataconfig
{
	[Serializable, ProtoContract(Name="evaluateValueArray")]
	public class evaluateValueArray : IExtensible
	{
		/// <summary>
		/// Get-only: protobuf-net adds to this list, so a second read into one instance appends.
		/// </summary>
		private readonly List<evaluateValue> _items = new List<evaluateValue>();
		[ProtoMember(1, Name="items", DataFormat = DataFormat.Default)]
		public List<evaluateValue> items
		{
			get { return _items; }
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
