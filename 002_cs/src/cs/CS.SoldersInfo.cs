/*
 * Defines a protobuf-net message pairing a required soldier id with a required level, both
 * varint-encoded. An extension slot holds any undeclared fields that are received.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace cs {
	#region Messages
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SoldersInfo")]
	public class SoldersInfo : global::ProtoBuf.IExtensible {
		public SoldersInfo() {
		}
		
		private int _SolderId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SolderId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int SolderId {
			get { return _SolderId; }
			set { _SolderId = value; }
		}
		private int _SolderLevel;
		/// <summary>
		/// Because it is required, the level is written even when it is 0, so field 2 is always
		/// present in the output.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"SolderLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int SolderLevel {
			get { return _SolderLevel; }
			set { _SolderLevel = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	#endregion

}
