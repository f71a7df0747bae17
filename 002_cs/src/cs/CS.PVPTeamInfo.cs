/*
 * Defines a protobuf-net message pairing a player id with a team id and an integer robot type. All
 * three are required and varint-encoded, and an extension slot preserves unknown fields.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace cs {
	#region Messages
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PVPTeamInfo")]
	public class PVPTeamInfo : global::ProtoBuf.IExtensible {
		public PVPTeamInfo() {
		}
		
		private int _PlayerID;
		/// <summary>
		/// TwosComplement is plain varint encoding: small non-negative ids take one or two bytes,
		/// while any negative value takes ten.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"PlayerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int PlayerID {
			get { return _PlayerID; }
			set { _PlayerID = value; }
		}
		private int _TeamID;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"TeamID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int TeamID {
			get { return _TeamID; }
			set { _TeamID = value; }
		}
		private int _RobotType;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"RobotType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int RobotType {
			get { return _RobotType; }
			set { _RobotType = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	#endregion

}
