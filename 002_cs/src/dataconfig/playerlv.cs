/*
 * Defines a protobuf-net row with a required lv and xp and an optional terri int. It also defines
 * playerlvArray, whose items list receives one row per embedded record when the list is decoded.
 * Both classes only hold data and do no level arithmetic.
 */
namespace dataconfig
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="playerlv")]
	public class playerlv : global::ProtoBuf.IExtensible
	{
		public playerlv() {}
		
		private int _lv;
		/// <summary>
		/// This is a required varint under key 0x08, and rows are neither sorted nor checked for
		/// gaps, so items keep whatever order the stream had.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int lv
		{
			get { return _lv; }
			set { _lv = value; }
		}
		private int _xp;
		/// <summary>
		/// This field is required, so it is written even when 0, under key 0x10.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"xp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int xp
		{
			get { return _xp; }
			set { _xp = value; }
		}
		private int _terri;
		/// <summary>
		/// This field is optional, so 0 is not written and an absent field reads back as 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"terri", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int terri
		{
			get { return _terri; }
			set { _terri = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="playerlvArray")]
	public class playerlvArray : global::ProtoBuf.IExtensible
	{
		public playerlvArray() {}
		
		/// <summary>
		/// The deserializer fills this readonly list in place, with one length-prefixed row per
		/// tag-1 record.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::dataconfig.playerlv> _items = new global::System.Collections.Generic.List<global::dataconfig.playerlv>();
		[global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::dataconfig.playerlv> items
		{
			get { return _items; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
