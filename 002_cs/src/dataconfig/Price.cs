/*
 * Protobuf-net message contracts for a price table: PriceArray carries a list of Price records,
 * each pairing a string key with integer currency and price values, and both types keep
 * unrecognised wire fields in an extension object.
 */
namespace dataconfig
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Price")]
	public class Price : global::ProtoBuf.IExtensible
	{
		public Price() {}
		
		private string _key;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string key
		{
			get { return _key; }
			set { _key = value; }
		}
		private int _currency;
		/// <summary>
		/// TwosComplement writes a plain varint, so a negative currency or price costs ten bytes;
		/// IsRequired makes the field written even when it is zero.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"currency", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int currency
		{
			get { return _currency; }
			set { _currency = value; }
		}
		private int _price;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int price
		{
			get { return _price; }
			set { _price = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// The extension store is created lazily, only when protobuf-net asks with createIfMissing
		/// true.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PriceArray")]
	public class PriceArray : global::ProtoBuf.IExtensible
	{
		public PriceArray() {}
		
		/// <summary>
		/// The list is created once and has no setter, so items is never null and deserialized
		/// entries are appended to it.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::dataconfig.Price> _items = new global::System.Collections.Generic.List<global::dataconfig.Price>();
		[global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::dataconfig.Price> items
		{
			get { return _items; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
