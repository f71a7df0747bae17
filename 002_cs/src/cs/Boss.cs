/*
 * Defines the protobuf-net message classes for boss data. CSBossInfo carries a required string id,
 * several optional ints and an award list. CSPlayerBossStatue carries three required ints, and
 * CSPlayerBossInfo pairs one of each as its two required sub-messages. The classes hold no logic
 * of their own: protobuf-net reads the ProtoMember tags and calls the ShouldSerialize/Reset pairs
 * to decide which optional values go on the wire. Unknown fields are kept in each class's
 * extension object, so they survive a read-then-write round trip.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace cs {
	/// <summary>
	/// The contract Name fixes the message name protobuf-net uses for this type independently of
	/// the C# class name.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSBossInfo")]
	public class CSBossInfo : global::ProtoBuf.IExtensible {
		public CSBossInfo() {}
		
		private string _BossId;
		/// <summary>
		/// Tag 1 is required, so protobuf-net writes it on every serialization without consulting a
		/// ShouldSerialize method; with DataFormat.Default the string goes out length-prefixed as
		/// UTF-8.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"BossId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string BossId {
			get { return _BossId; }
			set { _BossId = value; }
		}
		/// <summary>
		/// Backed by a nullable so that "never set" and "set to 0" stay distinguishable; the public
		/// getter hides that and returns 0 for both.
		/// </summary>
		private int? _CurrentHp;
		/// <summary>
		/// TwosComplement encodes the int as a plain varint without zigzag, so a negative value
		/// costs ten bytes on the wire while small non-negative ones take one or two.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"CurrentHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int CurrentHp {
			get { return _CurrentHp ?? default(int); }
			set { _CurrentHp = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool CurrentHpSpecified {
			get { return _CurrentHp != null; }
			// Only changes state when the requested flag differs from the current one. Setting
			// true on a null field stores CurrentHp, which then reads 0, so the field becomes 0.
			// Setting false on a field holding 5 clears it to null. Setting true on 5, or false on
			// null, does nothing, so an existing value is never overwritten by 0.
			set { if (value == (_CurrentHp == null)) _CurrentHp = value ? CurrentHp : (int?)null; }
		}
		/// <summary>
		/// protobuf-net finds this method by its ShouldSerialize name pattern and omits tag 6 from
		/// the output when it returns false.
		/// </summary>
		private bool ShouldSerializeCurrentHp() { return CurrentHpSpecified; }
		/// <summary>
		/// Matched by name as the reset hook; it returns the member to the unset state through the
		/// Specified setter rather than assigning 0.
		/// </summary>
		private void ResetCurrentHp() { CurrentHpSpecified = false; }

		private int? _RemainTime;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"RemainTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int RemainTime {
			get { return _RemainTime ?? default(int); }
			set { _RemainTime = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool RemainTimeSpecified {
			get { return _RemainTime != null; }
			set { if (value == (_RemainTime == null)) _RemainTime = value ? RemainTime : (int?)null; }
		}
		private bool ShouldSerializeRemainTime() { return RemainTimeSpecified; }
		private void ResetRemainTime() { RemainTimeSpecified = false; }

		/// <summary>
		/// Same optional pattern as CurrentHp with tag 8; RemainTime, Scence and Type use it too,
		/// so the Specified setter logic above applies to each of them unchanged.
		/// </summary>
		private int? _SingeTime;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"SingeTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int SingeTime {
			get { return _SingeTime ?? default(int); }
			set { _SingeTime = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool SingeTimeSpecified {
			get { return _SingeTime != null; }
			set { if (value == (_SingeTime == null)) _SingeTime = value ? SingeTime : (int?)null; }
		}
		private bool ShouldSerializeSingeTime() { return SingeTimeSpecified; }
		private void ResetSingeTime() { SingeTimeSpecified = false; }

		private int? _Scence;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"Scence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Scence {
			get { return _Scence ?? default(int); }
			set { _Scence = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool ScenceSpecified {
			get { return _Scence != null; }
			set { if (value == (_Scence == null)) _Scence = value ? Scence : (int?)null; }
		}
		private bool ShouldSerializeScence() { return ScenceSpecified; }
		private void ResetScence() { ScenceSpecified = false; }

		
		/// <summary>
		/// Read-only and created eagerly, so Award is never null and callers add items to it rather
		/// than replacing it; on deserialization protobuf-net appends each decoded Item to this
		/// existing list.
		/// </summary>
		private readonly global::System.Collections.Generic.List<Item> _Award = new global::System.Collections.Generic.List<Item>();
		/// <summary>
		/// A repeated field with no IsRequired flag: an empty list writes nothing, and each element
		/// is written as a nested message under its own tag-11 key.
		/// </summary>
		[global::ProtoBuf.ProtoMember(11, Name=@"Award", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<Item> Award {
			get { return _Award; }
		}
  

		/// <summary>
		/// Declared after Award but given the lower tag 10; protobuf-net orders output by tag
		/// number, not declaration order, so Type is written before Award.
		/// </summary>
		private int? _Type;
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Type {
			get { return _Type ?? default(int); }
			set { _Type = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool TypeSpecified {
			get { return _Type != null; }
			set { if (value == (_Type == null)) _Type = value ? Type : (int?)null; }
		}
		private bool ShouldSerializeType() { return TypeSpecified; }
		private void ResetType() { TypeSpecified = false; }
  
		/// <summary>
		/// Lazily holds fields read from the wire whose tags this class does not declare, so they
		/// are written back out on re-serialization instead of being dropped.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Explicit interface implementation, reachable only through IExtensible; with
		/// createIfMissing false the library returns the current object without allocating one.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSPlayerBossStatue")]
	public class CSPlayerBossStatue : global::ProtoBuf.IExtensible {
		public CSPlayerBossStatue() {}
		
		/// <summary>
		/// Plain int fields with no Specified pair, so all three members of this message are always
		/// written, and an unassigned one goes out as 0.
		/// </summary>
		private int _IsShare;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"IsShare", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int IsShare {
			get { return _IsShare; }
			set { _IsShare = value; }
		}
		private int _IsFight;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"IsFight", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int IsFight {
			get { return _IsFight; }
			set { _IsFight = value; }
		}
		private int _IsAward;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"IsAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int IsAward {
			get { return _IsAward; }
			set { _IsAward = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSPlayerBossInfo")]
	public class CSPlayerBossInfo : global::ProtoBuf.IExtensible {
		public CSPlayerBossInfo() {}
		
		/// <summary>
		/// Both members are required message fields; a new CSPlayerBossInfo starts with both
		/// references null, so callers assign them before serializing.
		/// </summary>
		private CSBossInfo _BossInfo;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"BossInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public CSBossInfo BossInfo {
			get { return _BossInfo; }
			set { _BossInfo = value; }
		}
		private CSPlayerBossStatue _PlayerBossStatue;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"PlayerBossStatue", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public CSPlayerBossStatue PlayerBossStatue {
			get { return _PlayerBossStatue; }
			set { _PlayerBossStatue = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
