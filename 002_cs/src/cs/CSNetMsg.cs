/*
 * Protobuf-net message contracts for the client–server protocol: a directory reply listing game
 * server hosts, TCP heartbeat, secret-key refresh, ping echo, UDP/KCP setup and login, and a
 * wrapper for named HTTP-style calls with a JSON answer. Each class is a plain data holder that
 * protobuf-net reads and writes through its ProtoContract and ProtoMember attributes, so the
 * member numbers, not the property names, are the wire identity. Changing a number breaks
 * compatibility with the other side. Every class implements IExtensible, keeping fields it does
 * not recognise in a per-instance extension object so they survive a read–write round trip.
 * Request classes without members are sent for their type alone.
 */
namespace cs {

	/// <summary>
	/// One game server address in the directory reply.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameSvrHost")]
	public class GameSvrHost : global::ProtoBuf.IExtensible {
		public GameSvrHost() {
		}
		/// <summary>
		/// IsRequired makes protobuf-net write Ip even when it holds the type's default, so the
		/// field is always present on the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Ip { get; set; }
		/// <summary>
		/// TwosComplement is a plain varint, not zigzag: port 8080 takes two bytes, but a negative
		/// value would take ten.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Port", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Port { get; set; }
		/// <summary>
		/// Stays null until a deserialise meets an unknown field or GetExtensionObject is called
		/// with createIfMissing true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Passes the field by ref so the library can create the extension store on first need and
		/// keep it on this instance.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetGameSvrMinLoadRes")]
	public class CSGetGameSvrMinLoadRes : global::ProtoBuf.IExtensible {
		public CSGetGameSvrMinLoadRes() {
		}
		/// <summary>
		/// The list is created here and has no setter, so Hosts is never null. protobuf-net adds
		/// each decoded GameSvrHost to this same list, and a reply with no hosts reads back as an
		/// empty list.
		/// </summary>
		private readonly global::System.Collections.Generic.List<GameSvrHost> _Hosts = new global::System.Collections.Generic.List<GameSvrHost>();
		/// <summary>
		/// A repeated message field: each host is written as its own length-delimited entry under
		/// tag 1, in list order.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name=@"Hosts", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<GameSvrHost> Hosts {
			get { return _Hosts; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// No members, so it serialises to zero bytes unless extension data was attached.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSHeartbeatReq")]
	public class CSHeartbeatReq : global::ProtoBuf.IExtensible {
		public CSHeartbeatReq() {
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// TickSec: seconds until the next heartbeat.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSHeartbeatRes")]
	public class CSHeartbeatRes : global::ProtoBuf.IExtensible {
		public CSHeartbeatRes() {
		}
		/// <summary>
		/// Optional with an int default of 0, so a TickSec of 0 is left off the wire and reads back
		/// the same as an absent value.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"TickSec", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int TickSec { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSUpdateSecretKeyReq")]
	public class CSUpdateSecretKeyReq : global::ProtoBuf.IExtensible {
		public CSUpdateSecretKeyReq() {
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSUpdateSecretKeyRes")]
	public class CSUpdateSecretKeyRes : global::ProtoBuf.IExtensible {
		public CSUpdateSecretKeyRes() {
		}
		/// <summary>
		/// Length-delimited bytes. A null key is not written, and a reply without the field leaves
		/// SecretKey null rather than an empty array.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"SecretKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public byte[] SecretKey { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSPingReq")]
	public class CSPingReq : global::ProtoBuf.IExtensible {
		public CSPingReq() {
		}
		/// <summary>
		/// An unsigned varint: any uint fits in at most five bytes, for example 300 encodes in two.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ClientTm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ClientTm { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Echoes the request's ClientTm.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSPingRes")]
	public class CSPingRes : global::ProtoBuf.IExtensible {
		public CSPingRes() {
		}
		/// <summary>
		/// Same tag, type and format as CSPingReq.ClientTm, so a request and a response carrying
		/// the same value have identical bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ClientTm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint ClientTm { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetUdpInfoReq")]
	public class CSGetUdpInfoReq : global::ProtoBuf.IExtensible {
		public CSGetUdpInfoReq() {
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The PvP (KCP) server address; ConndIdx is the KCP conversation id.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetUdpInfoRes")]
	public class CSGetUdpInfoRes : global::ProtoBuf.IExtensible {
		public CSGetUdpInfoRes() {
		}
		/// <summary>
		/// The wire name here is IP while GameSvrHost uses Ip; only tag 1 matters for decoding.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"IP", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string IP { get; set; }
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Port", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Port { get; set; }
		/// <summary>
		/// Required and varint-encoded like Port; a negative value would take ten bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"ConndIdx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int ConndIdx { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// No members, so it serialises to zero bytes unless extension data was attached.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSCreateKcpReq")]
	public class CSCreateKcpReq : global::ProtoBuf.IExtensible {
		public CSCreateKcpReq() {
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// No members; the message type alone carries the request.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSLoginUdpReq")]
	public class CSLoginUdpReq : global::ProtoBuf.IExtensible {
		public CSLoginUdpReq() {
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// No members; the message type alone carries the request.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSLogoutUdpReq")]
	public class CSLogoutUdpReq : global::ProtoBuf.IExtensible {
		public CSLogoutUdpReq() {
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// No members; the message type alone carries the request.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSUdpHeartbeatReq")]
	public class CSUdpHeartbeatReq : global::ProtoBuf.IExtensible {
		public CSUdpHeartbeatReq() {
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A named HTTP-style call (CS_PHP_REQ): Params is a JSON object of the arguments, Query a GET
	/// query string, SessionDevice the device id unless the call goes without it.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSPhpReq")]
	public class CSPhpReq : global::ProtoBuf.IExtensible {
		public CSPhpReq() {
		}
		/// <summary>
		/// Required, so Api is written on every request, even when empty.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Api", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Api { get; set; }
		/// <summary>
		/// Params carries JSON as plain text; the contract does not parse or check it, and a null
		/// value is simply omitted.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Params", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Params { get; set; }
		/// <summary>
		/// Optional like Params; a null Query is not sent and reads back as null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Query", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Query { get; set; }
		/// <summary>
		/// Left null when the call goes without a device id, which drops tag 4 from the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"SessionDevice", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string SessionDevice { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The call's JSON answer.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSPhpRes")]
	public class CSPhpRes : global::ProtoBuf.IExtensible {
		public CSPhpRes() {
		}
		/// <summary>
		/// Optional: a response with no body reads back with Body null, not an empty string, so
		/// callers must handle both.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Body", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Body { get; set; }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
