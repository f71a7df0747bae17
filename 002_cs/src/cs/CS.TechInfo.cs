/*
 * Defines a protobuf-net message for one tech entry: a required key and level and an optional
 * remaining time. Unlike the nullable pattern used in the other messages, the optional field
 * relies on a declared default value to decide whether it is written.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace cs {
	#region Messages
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TechInfo")]
	public class TechInfo : global::ProtoBuf.IExtensible {
		public TechInfo() {
		}
		
		private int _TechKey;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"TechKey", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int TechKey {
			get { return _TechKey; }
			set { _TechKey = value; }
		}
		private int _TechLevel;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"TechLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int TechLevel {
			get { return _TechLevel; }
			set { _TechLevel = value; }
		}
		private int _RemainTime;
		/// <summary>
		/// With a DefaultValue of 0, protobuf-net skips writing RemainTime when it equals 0, and a
		/// missing field reads back as 0. As a result, 0 and absent cannot be told apart.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"RemainTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int RemainTime {
			get { return _RemainTime; }
			set { _RemainTime = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	#endregion

}
