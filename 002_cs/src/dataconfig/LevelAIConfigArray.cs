/*
 * Collects LevelAIConfig records as repeated field 1 for serializing a full table at once.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace dataconfig
{
	[Serializable, ProtoContract(Name="LevelAIConfigArray")]
	public class LevelAIConfigArray : IExtensible
	{
		/// <summary>
		/// No setter exists. Reading into an instance that already has entries appends to them.
		/// </summary>
		private readonly List<LevelAIConfig> _items = new List<LevelAIConfig>();
		[ProtoMember(1, Name="items", DataFormat = DataFormat.Default)]
		public List<LevelAIConfig> items
		{
			get { return _items; }
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
