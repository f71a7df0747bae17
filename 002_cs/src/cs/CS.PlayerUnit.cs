/*
 * Defines a protobuf-net message with three optional integers, Type, Num and Level. Each is backed
 * by a nullable field, so that "never set" differs from zero. Each value has a companion Specified
 * flag plus ShouldSerialize and Reset methods. protobuf-net finds these by naming convention and
 * uses them to decide whether to write the field and how to clear it.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace cs {
	#region Messages
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerUnit")]
	public class PlayerUnit : global::ProtoBuf.IExtensible {
		public PlayerUnit() {
		}
		
		/// <summary>
		/// Assigning Type, even the value 0, marks it present so field 1 is written.
		/// </summary>
		private int? _Type;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Type {
			get { return _Type ?? default(int); }
			set { _Type = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool TypeSpecified {
			get { return _Type != null; }
			// Setting the flag to true on an unset value stores the getter's 0: with Type null,
			// TypeSpecified = true gives _Type = 0. Setting it to false on a set value clears it:
			// with Type 5, TypeSpecified = false makes Type read 0 again and skips field 1. The
			// other two combinations change nothing.
			set { if (value == (_Type == null)) _Type = value ? this.Type : (int?)null; }
		}
		private bool ShouldSerializeType() { return TypeSpecified; }
		private void ResetType() { TypeSpecified = false; }
		
		private int? _Num;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Num {
			get { return _Num ?? default(int); }
			set { _Num = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool NumSpecified {
			get { return _Num != null; }
			set { if (value == (_Num == null)) _Num = value ? this.Num : (int?)null; }
		}
		private bool ShouldSerializeNum() { return NumSpecified; }
		private void ResetNum() { NumSpecified = false; }
		
		private int? _Level;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Level {
			get { return _Level ?? default(int); }
			set { _Level = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool LevelSpecified {
			get { return _Level != null; }
			set { if (value == (_Level == null)) _Level = value ? this.Level : (int?)null; }
		}
		private bool ShouldSerializeLevel() { return LevelSpecified; }
		private void ResetLevel() { LevelSpecified = false; }
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	#endregion

}
