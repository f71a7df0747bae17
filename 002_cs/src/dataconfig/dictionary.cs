/*
 * Defines one id-to-text entry: a required string key and an optional text.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace dataconfig
{
	[Serializable, ProtoContract(Name="dictionary")]
	public class dictionary : IExtensible
	{
		/// <summary>
		/// This required key has no initializer and is null until set.
		/// </summary>
		private string _id;
		[ProtoMember(1, IsRequired=true, Name="id", DataFormat = DataFormat.Default)]
		public string id
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// With DefaultValue(""), empty text is omitted on write, and a missing tag leaves the
		/// empty initializer.
		/// </summary>
		private string _text = string.Empty;
		[DefaultValue("")]
		[ProtoMember(2, IsRequired=false, Name="text", DataFormat = DataFormat.Default)]
		public string text
		{
			get { return _text; }
			set { _text = value; }
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
