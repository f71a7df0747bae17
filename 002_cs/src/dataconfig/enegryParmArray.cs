/*
 * Holds enegryParm records as repeated field 1 so they serialize as one message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace dataconfig
{
	[Serializable, ProtoContract(Name="enegryParmArray")]
	public class enegryParmArray : IExtensible
	{
		/// <summary>
		/// The list cannot be replaced; deserializing into a filled instance appends more records.
		/// </summary>
		private readonly List<enegryParm> _items = new List<enegryParm>();
		[ProtoMember(1, Name="items", DataFormat = DataFormat.Default)]
		public List<enegryParm> items
		{
			get { return _items; }
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
