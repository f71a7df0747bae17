/*
 * Declares two protobuf-net message contracts: the outer frame, which pairs a head with an opaque
 * byte body, and a block of player data that a server message can carry next to its own reply.
 * Both implement IExtensible, so fields this contract does not know are kept in an extension
 * object instead of being dropped.
 */
namespace cs {

	/// <summary>
	/// The frame body on the wire: the head and the message body (packed and, per the head,
	/// compressed and encrypted).
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSPKG")]
	public class CSPKG : global::ProtoBuf.IExtensible {
		public CSPKG() {
		}
		/// <summary>
		/// Has no initializer, so it stays null until the sender assigns a head.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Head", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public CSPkgHead Head { get; set; }
		/// <summary>
		/// Carried as plain length-delimited bytes, so reading the frame leaves the inner message
		/// unparsed.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Body", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public byte[] Body { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Extensible.GetExtensionObject creates the store on first use only when createIfMissing
		/// is true; otherwise it returns the current one, which may be null.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Player state the server may attach to any reply or push.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSPKGBody_S2C_Common")]
	public class CSPKGBody_S2C_Common : global::ProtoBuf.IExtensible {
		public CSPKGBody_S2C_Common() {
		}
		/// <summary>
		/// Optional with no default: when left null it is not written, and a reader sees null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"baseInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public BaseInfoType baseInfo { get; set; }
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"itemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public ItemList itemList { get; set; }
		/// <summary>
		/// Created with the object and exposed without a setter, so the list is never null;
		/// protobuf-net fills it in place, and an empty list writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PlayerUnit> _unitList = new global::System.Collections.Generic.List<PlayerUnit>();
		[global::ProtoBuf.ProtoMember(3, Name=@"unitList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PlayerUnit> unitList {
			get { return _unitList; }
		}
		private readonly global::System.Collections.Generic.List<int> _statusList = new global::System.Collections.Generic.List<int>();
		/// <summary>
		/// TwosComplement writes each int as a plain varint, so a negative status costs ten bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, Name=@"statusList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> statusList {
			get { return _statusList; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
