/*
 * Defines a protobuf-net message wrapping a single required integer skill id under field number 1.
 * An extension slot keeps any fields the class does not declare, so they survive a
 * read-and-rewrite round trip.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace cs {
	#region Messages
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SkillsInfo")]
	public class SkillsInfo : global::ProtoBuf.IExtensible {
		public SkillsInfo() {
		}
		
		private int _SkillId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SkillId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int SkillId {
			get { return _SkillId; }
			set { _SkillId = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	#endregion

}
