/*
 * Defines a protobuf-net message describing one quest entry: a string quest id followed by five
 * required integers for state, value, offset colour, task level and VIP flag. No field is
 * nullable, so every integer is always written, and a receiver cannot tell a deliberate 0 from a
 * value nobody set.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace cs {
	#region Messages
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"QuestInfo")]
	public class QuestInfo : global::ProtoBuf.IExtensible {
		public QuestInfo() {
		}
		
		private string _QuestId;
		/// <summary>
		/// With Default format, this string is written as length-prefixed UTF-8 text under field
		/// number 1.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"QuestId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string QuestId {
			get { return _QuestId; }
			set { _QuestId = value; }
		}
		private int _State;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"State", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int State {
			get { return _State; }
			set { _State = value; }
		}
		private int _Value;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Value {
			get { return _Value; }
			set { _Value = value; }
		}
		private int _OffsetColor;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"OffsetColor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int OffsetColor {
			get { return _OffsetColor; }
			set { _OffsetColor = value; }
		}
		private int _TaskLv;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"TaskLv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int TaskLv {
			get { return _TaskLv; }
			set { _TaskLv = value; }
		}
		private int _IsVip;
		/// <summary>
		/// IsVip is an int rather than a bool, so any integer value round-trips; nothing in this
		/// class limits it to 0 or 1.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"IsVip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int IsVip {
			get { return _IsVip; }
			set { _IsVip = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	#endregion

}
