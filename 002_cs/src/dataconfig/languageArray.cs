/*
 * Holds language entries as repeated field 1 so the whole table serializes as one message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace dataconfig
{
	[Serializable, ProtoContract(Name="languageArray")]
	public class languageArray : IExtensible
	{
		/// <summary>
		/// The list is get-only and filled by adding, so a second read into one instance appends.
		/// </summary>
		private readonly List<language> _items = new List<language>();
		[ProtoMember(1, Name="items", DataFormat = DataFormat.Default)]
		public List<language> items
		{
			get { return _items; }
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
