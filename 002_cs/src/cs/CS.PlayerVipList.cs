/*
 * Defines a protobuf-net message with two optional integer times, SuperVipTime and VipTime, and a
 * repeated list of VipChgInfo entries. Each time uses a nullable backing field. Its Specified flag
 * and its ShouldSerialize and Reset members work together so that only times that were assigned
 * get written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace cs {
	#region Messages
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerVipList")]
	public class PlayerVipList : global::ProtoBuf.IExtensible {
		public PlayerVipList() {
		}
		
		/// <summary>
		/// Reading SuperVipTime when it is unset yields 0, the same as an explicit 0; check
		/// SuperVipTimeSpecified to tell the two apart.
		/// </summary>
		private int? _SuperVipTime;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"SuperVipTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int SuperVipTime {
			get { return _SuperVipTime ?? default(int); }
			set { _SuperVipTime = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool SuperVipTimeSpecified {
			get { return _SuperVipTime != null; }
			set { if (value == (_SuperVipTime == null)) _SuperVipTime = value ? this.SuperVipTime : (int?)null; }
		}
		private bool ShouldSerializeSuperVipTime() { return SuperVipTimeSpecified; }
		private void ResetSuperVipTime() { SuperVipTimeSpecified = false; }
		
		private int? _VipTime;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"VipTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int VipTime {
			get { return _VipTime ?? default(int); }
			set { _VipTime = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool VipTimeSpecified {
			get { return _VipTime != null; }
			set { if (value == (_VipTime == null)) _VipTime = value ? this.VipTime : (int?)null; }
		}
		private bool ShouldSerializeVipTime() { return VipTimeSpecified; }
		private void ResetVipTime() { VipTimeSpecified = false; }
		
		/// <summary>
		/// The list has no setter, so callers add entries to it. protobuf-net appends each decoded
		/// VipChgInfo to this same list, so reusing an instance for a second decode accumulates
		/// entries. An empty list writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<VipChgInfo> _VipChg = new global::System.Collections.Generic.List<VipChgInfo>();
		[global::ProtoBuf.ProtoMember(3, Name=@"VipChg", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<VipChgInfo> VipChg {
			get { return _VipChg; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	#endregion

}
