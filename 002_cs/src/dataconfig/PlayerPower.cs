/*
 * Defines a protobuf-net row with a required buy_count and optional diamond and power ints. It
 * also defines PowerArray, whose items list collects such rows in stream order when a whole list
 * is decoded.
 */
namespace dataconfig
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Power")]
	public class Power : global::ProtoBuf.IExtensible
	{
		public Power() {}
		
		private int _buy_count;
		/// <summary>
		/// This field is always written as a varint under key 0x08, even when it is 0, and no other
		/// row is checked for a matching count, so duplicates stay as separate items.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"buy_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int buy_count
		{
			get { return _buy_count; }
			set { _buy_count = value; }
		}
		private int _diamond;
		/// <summary>
		/// This field is optional, so 0 is skipped on write and an absent value reads as 0, which
		/// makes a row without this field look the same as one set to 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"diamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int diamond
		{
			get { return _diamond; }
			set { _diamond = value; }
		}
		private int _power;
		/// <summary>
		/// The same omit-when-zero rule applies to power at tag 3.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int power
		{
			get { return _power; }
			set { _power = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PowerArray")]
	public class PowerArray : global::ProtoBuf.IExtensible
	{
		public PowerArray() {}
		
		/// <summary>
		/// The deserializer appends to this get-only list, with each row arriving as a
		/// length-prefixed message at tag 1.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::dataconfig.Power> _items = new global::System.Collections.Generic.List<global::dataconfig.Power>();
		[global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::dataconfig.Power> items
		{
			get { return _items; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
