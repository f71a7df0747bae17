/*
 * Defines one protobuf-net message holding an achievement record: a string identifier and three
 * integers, each marked required, plus an extension slot that keeps fields this class does not
 * declare. Instances are plain mutable holders with no logic.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace cs {
	#region Messages
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AchievementData")]
	public class AchievementData : global::ProtoBuf.IExtensible {
		public AchievementData() {
		}
		
		private string _Id;
		/// <summary>
		/// Field numbers 1 to 4 fix the wire layout. Renaming a property changes nothing on the
		/// wire, but changing a number breaks exchange with the other side. Required members are
		/// written even when they are 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Id {
			get { return _Id; }
			set { _Id = value; }
		}
		private int _Index;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Index {
			get { return _Index; }
			set { _Index = value; }
		}
		private int _Status;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Status {
			get { return _Status; }
			set { _Status = value; }
		}
		private int _Store;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Store", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Store {
			get { return _Store; }
			set { _Store = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	#endregion

}
