/*
 * Defines one id-to-text entry with the same layout as dictionary: a required string key and
 * optional text.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace dataconfig
{
	[Serializable, ProtoContract(Name="language")]
	public class language : IExtensible
	{
		/// <summary>
		/// This required key is null on a new instance until set.
		/// </summary>
		private string _id;
		[ProtoMember(1, IsRequired=true, Name="id", DataFormat = DataFormat.Default)]
		public string id
		{
			get { return _id; }
			set { _id = value; }
		}

		private string _text = string.Empty;
		/// <summary>
		/// Empty text is omitted on write because of DefaultValue(""), and a missing tag keeps
		/// string.Empty.
		/// </summary>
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
