/*
 * Defines one errorcode record: required integer id and messageType, optional title, text and
 * button text strings, and an optional exit_client integer.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace dataconfig
{
	[Serializable, ProtoContract(Name="errorcode")]
	public class errorcode : IExtensible
	{
		private int _id;
		/// <summary>
		/// Tags 1 and 3 are required plain varints, written even when 0.
		/// </summary>
		[ProtoMember(1, IsRequired=true, Name="id", DataFormat = DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}

		private string _title = string.Empty;
		/// <summary>
		/// Tags 2, 4 and 5 start empty with DefaultValue(""). Empty strings are not written, and a
		/// missing tag leaves them empty.
		/// </summary>
		[DefaultValue("")]
		[ProtoMember(2, IsRequired=false, Name="title", DataFormat = DataFormat.Default)]
		public string title
		{
			get { return _title; }
			set { _title = value; }
		}

		private int _messageType;
		[ProtoMember(3, IsRequired=true, Name="messageType", DataFormat = DataFormat.TwosComplement)]
		public int messageType
		{
			get { return _messageType; }
			set { _messageType = value; }
		}

		private string _text = string.Empty;
		[DefaultValue("")]
		[ProtoMember(4, IsRequired=false, Name="text", DataFormat = DataFormat.Default)]
		public string text
		{
			get { return _text; }
			set { _text = value; }
		}

		private string _btn_text = string.Empty;
		[DefaultValue("")]
		[ProtoMember(5, IsRequired=false, Name="btn_text", DataFormat = DataFormat.Default)]
		public string btn_text
		{
			get { return _btn_text; }
			set { _btn_text = value; }
		}

		private int _exit_client;
		/// <summary>
		/// Tag 6 defaults to 0 and is skipped when 0, so a record without it reads back as 0.
		/// </summary>
		[DefaultValue(default(int))]
		[ProtoMember(6, IsRequired=false, Name="exit_client", DataFormat = DataFormat.TwosComplement)]
		public int exit_client
		{
			get { return _exit_client; }
			set { _exit_client = value; }
		}

		/// <summary>
		/// Stores unknown tags lazily so a rewrite keeps them.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
