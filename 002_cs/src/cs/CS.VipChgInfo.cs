/*
 * Defines a protobuf-net message for one VIP change record, holding two optional integers: a VIP
 * type and a change time. These records are the entries of PlayerVipList's VipChg list. Each value
 * is stored as nullable, and its Specified flag with the conventionally named ShouldSerialize and
 * Reset methods decides whether protobuf-net writes it.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace cs {
	#region Messages
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"VipChgInfo")]
	public class VipChgInfo : global::ProtoBuf.IExtensible {
		public VipChgInfo() {
		}
		
		private int? _VipType;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"VipType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int VipType {
			get { return _VipType ?? default(int); }
			set { _VipType = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool VipTypeSpecified {
			get { return _VipType != null; }
			// The flag only switches presence. Setting true on an unset type stores 0, and setting
			// false on a set type clears it. Setting the flag to its current state leaves the
			// stored value alone, so VipType 3 stays 3 after VipTypeSpecified = true.
			set { if (value == (_VipType == null)) _VipType = value ? this.VipType : (int?)null; }
		}
		private bool ShouldSerializeVipType() { return VipTypeSpecified; }
		private void ResetVipType() { VipTypeSpecified = false; }
		
		private int? _ChgTime;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ChgTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int ChgTime {
			get { return _ChgTime ?? default(int); }
			set { _ChgTime = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool ChgTimeSpecified {
			get { return _ChgTime != null; }
			set { if (value == (_ChgTime == null)) _ChgTime = value ? this.ChgTime : (int?)null; }
		}
		private bool ShouldSerializeChgTime() { return ChgTimeSpecified; }
		private void ResetChgTime() { ChgTimeSpecified = false; }
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	#endregion

}
