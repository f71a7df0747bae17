/*
 * Defines protobuf-net contracts for configuration tables: PVP shop goods, second-level and
 * top-level shop categories, skills, summons and a territory mapping. The shop, skill and summon
 * rows each have an ...Array wrapper whose only member is repeated field 1. When a table is
 * deserialized, protobuf-net appends each decoded row to that wrapper's read-only items list, and
 * callers then read the rows through plain properties. The tag numbers, not the order in which
 * members are declared, set the wire layout. Every contract keeps unrecognized fields in a private
 * extension object, so those fields survive a read followed by a rewrite.
 */
using System;
using System.Collections.Generic;

namespace dataconfig
{
	#region shopPvp

	/// <summary>
	/// Table: shopPvp
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"shopPvp")]
	public class shopPvp : global::ProtoBuf.IExtensible
	{

		#region Private Fields

		/// <summary>
		/// Optional string with an empty-string initializer. If tag 4 is absent, goodsName reads
		/// back as "" rather than null. Because DefaultValue("") matches that initializer,
		/// protobuf-net skips writing an empty name, so an empty name and a missing one look the
		/// same after a round trip.
		/// </summary>
		private string _goodsName = string.Empty;

		/// <summary>
		/// GoodsName
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"goodsName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string goodsName
		{
			// Plain field access; nothing here trims or validates the name.
			get { return _goodsName; }
			set { _goodsName = value; }
		}

		/// <summary>
		/// Same optional-string pattern as goodsName: "" when tag 5 is missing, and not written
		/// while it stays "".
		/// </summary>
		private string _pic = string.Empty;

		/// <summary>
		/// Pic
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"pic", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string pic
		{
			// The value is returned exactly as decoded; no path resolution happens in this class.
			get { return _pic; }
			set { _pic = value; }
		}

		/// <summary>
		/// Tag 6 follows the tag 5 pic in number even though both are declared before the required
		/// members.
		/// </summary>
		private string _desc = string.Empty;

		/// <summary>
		/// 物品描述
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string desc
		{
			get { return _desc; }
			set { _desc = value; }
		}

		/// <summary>
		/// Tag 11 sits between the required price2 (10) and itemId (12), so tags interleave with
		/// the required members rather than following declaration order.
		/// </summary>
		private string _dropmote = string.Empty;

		/// <summary>
		/// 物品来源
		/// </summary>
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"dropmote", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string dropmote
		{
			get { return _dropmote; }
			set { _dropmote = value; }
		}

		/// <summary>
		/// Required int at tag 1, encoded as a varint through TwosComplement. IsRequired makes
		/// protobuf-net write it even when it is 0, so a zero id still appears on the wire. A
		/// negative id costs the full ten varint bytes.
		/// </summary>
		private int _goodsId;
		/// <summary>
		/// Id
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"goodsId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int goodsId
		{
			get { return _goodsId; }
			set { _goodsId = value; }
		}

		/// <summary>
		/// Required tag 2. The items list keeps rows in the order they were decoded, and this value
		/// does not reorder them here.
		/// </summary>
		private int _sortId;
		/// <summary>
		/// 顺序
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"sortId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int sortId
		{
			get { return _sortId; }
			set { _sortId = value; }
		}

		/// <summary>
		/// Required string with no initializer, so it is null until it is assigned or decoded. An
		/// optional string, by contrast, starts as "". Code that compares it should allow for null.
		/// </summary>
		private string _identify;
		/// <summary>
		/// 类型
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"identify", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string identify
		{
			// Returns null, not "", for a row that never received tag 3.
			get { return _identify; }
			set { _identify = value; }
		}

		/// <summary>
		/// Required tag 7, which pairs with price at tag 8. Like identify, it starts as null.
		/// </summary>
		private string _currency;
		/// <summary>
		/// 货币
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"currency", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string currency
		{
			get { return _currency; }
			set { _currency = value; }
		}

		/// <summary>
		/// Required varint at tag 8, written even when 0, so a price of 0 is stored explicitly
		/// rather than dropped.
		/// </summary>
		private int _price;
		/// <summary>
		/// 兑换金额
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int price
		{
			get { return _price; }
			set { _price = value; }
		}

		/// <summary>
		/// Second currency slot at tag 9, independent of currency. Both are required, so both are
		/// written for every row.
		/// </summary>
		private string _currency2;
		/// <summary>
		/// 货币2
		/// </summary>
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"currency2", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string currency2
		{
			get { return _currency2; }
			set { _currency2 = value; }
		}

		/// <summary>
		/// Required tag 10. It is written even when 0, so a row with only one real price still
		/// carries price2 = 0 on the wire.
		/// </summary>
		private int _price2;
		/// <summary>
		/// 兑换金额2
		/// </summary>
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"price2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int price2
		{
			get { return _price2; }
			set { _price2 = value; }
		}

		/// <summary>
		/// Optional int whose DefaultValue(0) matches its initializer. A 0 is skipped on write and
		/// an absent tag 12 reads as 0, so 0 cannot be told apart from "not set".
		/// </summary>
		private int _itemId = default(int);

		/// <summary>
		/// 物品代号
		/// </summary>
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int itemId
		{
			// No range check is applied; negative values pass through unchanged.
			get { return _itemId; }
			set { _itemId = value; }
		}

		/// <summary>
		/// Optional tag 13 with the same zero-omission rule: count = 0 is never written and reads
		/// back as 0.
		/// </summary>
		private int _count = default(int);

		/// <summary>
		/// 个数
		/// </summary>
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int count
		{
			get { return _count; }
			set { _count = value; }
		}

		/// <summary>
		/// Optional tag 14. The value is stored as is, and this class gives it no meaning.
		/// </summary>
		private int _varA = default(int);

		/// <summary>
		/// 值A
		/// </summary>
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"varA", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int varA
		{
			get { return _varA; }
			set { _varA = value; }
		}

		/// <summary>
		/// Optional tag 15, the companion of varA. It is also omitted when 0.
		/// </summary>
		private int _varB = default(int);

		/// <summary>
		/// 值B
		/// </summary>
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"varB", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int varB
		{
			get { return _varB; }
			set { _varB = value; }
		}

		/// <summary>
		/// Optional tag 16 that defaults to 0, so rows without the tag read as level 0.
		/// TerritorConfig declares a member with the same name but makes it required at tag 1.
		/// </summary>
		private int _centerLevel = default(int);

		/// <summary>
		/// 限制军团等级
		/// </summary>
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"centerLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int centerLevel
		{
			get { return _centerLevel; }
			set { _centerLevel = value; }
		}

		/// <summary>
		/// Optional string at tag 17, kept as raw text and empty when absent. Nothing in this class
		/// splits or parses it.
		/// </summary>
		private string _Rank = string.Empty;

		/// <summary>
		/// 数字以上有效数  Rank,A,B
		/// </summary>
		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"Rank", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string Rank
		{
			get { return _Rank; }
			set { _Rank = value; }
		}
		#endregion
		/// <summary>
		/// Holds the wire fields whose tags this contract does not declare. It starts as null and
		/// is filled only on demand.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Explicit IExtensible implementation that protobuf-net calls while reading and writing.
		/// With createIfMissing false it returns the current object, possibly null. With true, the
		/// helper creates one and stores it back into extensionObject through ref, so later calls
		/// reuse the same instance.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}
	#endregion

	#region shopPvpArray

	/// <summary>
	/// Table: shopPvpArray
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"shopPvpArray")]
	public class shopPvpArray : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Created once with the object and readonly, so items is never null and an empty table is
		/// an empty list. The property has no setter, so protobuf-net adds each decoded row into
		/// this same list. Merging more data into an existing instance therefore appends rows
		/// rather than replacing them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<shopPvp> _items = new global::System.Collections.Generic.List<shopPvp>();
		/// <summary>
		/// Items
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<shopPvp> items
		{
			// Exposes the live list. Rows that callers add or remove change what is serialized
			// next.
			get { return _items; }
		}
		#region Implement IExtensible
		/// <summary>
		/// Per-instance store for unknown fields, kept apart from the rows' own extension objects.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Same lazy create-or-return behaviour as the row types.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}
	#endregion

	#region shopSencondCategory

	/// <summary>
	/// Table: shopSencondCategory
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"shopSencondCategory")]
	public class shopSencondCategory : global::ProtoBuf.IExtensible
	{

		#region Private Fields

		/// <summary>
		/// Optional string at tag 3, "" when absent and skipped on write while it stays "".
		/// </summary>
		private string _defencesubType = string.Empty;

		/// <summary>
		/// 防后台
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"defencesubType", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string defencesubType
		{
			// Returned exactly as decoded.
			get { return _defencesubType; }
			set { _defencesubType = value; }
		}

		/// <summary>
		/// Optional tag 4; not written while it stays "".
		/// </summary>
		private string _pic = string.Empty;

		/// <summary>
		/// 图片
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"pic", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string pic
		{
			get { return _pic; }
			set { _pic = value; }
		}

		/// <summary>
		/// Tag 6 is declared here, while tag 5 belongs to the required goodsName further down.
		/// </summary>
		private string _desc = string.Empty;

		/// <summary>
		/// 描述
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string desc
		{
			get { return _desc; }
			set { _desc = value; }
		}

		/// <summary>
		/// Second description string at tag 7. It is independent of desc, and either one may be
		/// empty.
		/// </summary>
		private string _desc1 = string.Empty;

		/// <summary>
		/// 描述1
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"desc1", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string desc1
		{
			get { return _desc1; }
			set { _desc1 = value; }
		}

		/// <summary>
		/// Optional tag 10. It shares its name with shopPvp.dropmote, but the tag differs (11
		/// there).
		/// </summary>
		private string _dropmote = string.Empty;

		/// <summary>
		/// 掉落说明
		/// </summary>
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"dropmote", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string dropmote
		{
			get { return _dropmote; }
			set { _dropmote = value; }
		}

		/// <summary>
		/// Tag 14 is the highest optional string. Tags 13, 15 and 16 belong to the goods list and
		/// the two nested messages.
		/// </summary>
		private string _laber = string.Empty;

		/// <summary>
		/// 标签
		/// </summary>
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"laber", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string laber
		{
			get { return _laber; }
			set { _laber = value; }
		}

		/// <summary>
		/// Required tag 1, always written, including a 0.
		/// </summary>
		private int _goodsId;
		/// <summary>
		/// 商品 Id
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"goodsId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int goodsId
		{
			get { return _goodsId; }
			set { _goodsId = value; }
		}

		/// <summary>
		/// Required tag 2. No lookup against other tables happens here; the value is kept only as a
		/// number.
		/// </summary>
		private int _categoryId;
		/// <summary>
		/// 二级菜单ID
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"categoryId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int categoryId
		{
			get { return _categoryId; }
			set { _categoryId = value; }
		}

		/// <summary>
		/// Here goodsName is required with no initializer, so it is null until set. In shopPvp the
		/// same name is optional and starts as "".
		/// </summary>
		private string _goodsName;
		/// <summary>
		/// 商品名字
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"goodsName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string goodsName
		{
			get { return _goodsName; }
			set { _goodsName = value; }
		}

		/// <summary>
		/// Required tag 8. This is the undiscounted price; any discounted value lives in the nested
		/// discount message.
		/// </summary>
		private int _price;
		/// <summary>
		/// 价格
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int price
		{
			get { return _price; }
			set { _price = value; }
		}

		/// <summary>
		/// Required string at tag 9, null until set. Unlike shopPvp, this contract has no second
		/// currency.
		/// </summary>
		private string _currency;
		/// <summary>
		/// 货币
		/// </summary>
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"currency", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string currency
		{
			get { return _currency; }
			set { _currency = value; }
		}

		/// <summary>
		/// The start time is kept as raw text. Nothing here parses it or compares it with
		/// buyEndTime, so its format is whatever the data supplies.
		/// </summary>
		private string _buyStartTime;
		/// <summary>
		/// 购买开始时间
		/// </summary>
		[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"buyStartTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string buyStartTime
		{
			get { return _buyStartTime; }
			set { _buyStartTime = value; }
		}

		/// <summary>
		/// Required tag 12, stored unparsed like buyStartTime.
		/// </summary>
		private string _buyEndTime;
		/// <summary>
		/// 购买结束时间
		/// </summary>
		[global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"buyEndTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string buyEndTime
		{
			get { return _buyEndTime; }
			set { _buyEndTime = value; }
		}

		/// <summary>
		/// Repeated tag 13 made of nested InternalType_goods entries. The list always exists, is
		/// empty when the tag is absent, and has decoded entries appended to it in wire order.
		/// </summary>
		private readonly global::System.Collections.Generic.List<shopSencondCategory.InternalType_goods> _goods = new global::System.Collections.Generic.List<shopSencondCategory.InternalType_goods>();
		/// <summary>
		/// 礼品组成
		/// </summary>
		[global::ProtoBuf.ProtoMember(13, Name = @"goods", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<shopSencondCategory.InternalType_goods> goods
		{
			// No setter; callers edit the returned list in place.
			get { return _goods; }
		}

		/// <summary>
		/// Nested message at tag 15. It stays null when absent, and a null reference is not
		/// written. Code reading present must check for null before touching its members.
		/// </summary>
		private shopSencondCategory.InternalType_present _present = null;
		/// <summary>
		/// 赠送物品
		/// </summary>
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"present", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public shopSencondCategory.InternalType_present present
		{
			// The setter accepts null, which removes the present from the next serialization.
			get { return _present; }
			set { _present = value; }
		}

		/// <summary>
		/// Nested message at tag 16 with the same null rules as present. The nested type also has
		/// an int member named discount, so shopSencondCategory.discount.discount is the int.
		/// </summary>
		private shopSencondCategory.InternalType_discount _discount = null;

		/// <summary>
		/// 折后价
		/// </summary>
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"discount", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public shopSencondCategory.InternalType_discount discount
		{
			// Returns null for rows whose data has no tag 16.
			get { return _discount; }
			set { _discount = value; }
		}
		#endregion
		/// <summary>
		/// Unknown fields of this row, held apart from those of its nested messages.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Creates the store lazily when protobuf-net asks for it with createIfMissing set.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		#region Nested Type "InternalType_discount"
		/// <summary>
		/// Message type for the discount property. All four members are optional, so an empty
		/// message decodes to two empty strings and two zeros.
		/// </summary>
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"InternalType_discount")]
		public class InternalType_discount : global::ProtoBuf.IExtensible
		{

			#region Private Fields
			/// <summary>
			/// Optional tag 3, kept as raw text and not checked against discountEndTime.
			/// </summary>
			private string _discountStartTime = string.Empty;

			/// <summary>
			/// 开始时间
			/// </summary>
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"discountStartTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
			[global::System.ComponentModel.DefaultValue("")]
			public string discountStartTime
			{
				// Returned unparsed.
				get { return _discountStartTime; }
				set { _discountStartTime = value; }
			}

			/// <summary>
			/// Optional tag 4. Empty means no end time was supplied.
			/// </summary>
			private string _discountEndTime = string.Empty;

			/// <summary>
			/// 结束时间
			/// </summary>
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"discountEndTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
			[global::System.ComponentModel.DefaultValue("")]
			public string discountEndTime
			{
				// Returned unparsed.
				get { return _discountEndTime; }
				set { _discountEndTime = value; }
			}

			/// <summary>
			/// Optional tag 1 that defaults to 0. A discount of 0 is not written and reads back as
			/// 0.
			/// </summary>
			private int _discount = default(int);
			/// <summary>
			/// 优惠(折扣)
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"discount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int discount
			{
				// Returned as stored; no price is computed from it here.
				get { return _discount; }
				set { _discount = value; }
			}

			/// <summary>
			/// Optional tag 2, kept separately from discount. Neither value is derived from the
			/// other or from the outer price in this class.
			/// </summary>
			private int _discountPrice = default(int);
			/// <summary>
			/// 折后价
			/// </summary>
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"discountPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int discountPrice
			{
				// A 0 here may mean either an explicit zero or an absent tag.
				get { return _discountPrice; }
				set { _discountPrice = value; }
			}
			#endregion
			/// <summary>
			/// Unknown-field store for each discount message.
			/// </summary>
			private global::ProtoBuf.IExtension extensionObject;
			/// <summary>
			/// Same lazy helper call as the outer types.
			/// </summary>
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}
		#endregion

		#region Nested Type "InternalType_goods"
		/// <summary>
		/// Message type for each entry of the goods list. All three ints are optional and default
		/// to 0.
		/// </summary>
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"InternalType_goods")]
		public class InternalType_goods : global::ProtoBuf.IExtensible
		{

			#region Private Fields

			/// <summary>
			/// Optional tag 1. An entry that lacks it reads as id 0.
			/// </summary>
			private int _itemTypeId = default(int);

			/// <summary>
			/// 物品Id
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"itemTypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int itemTypeId
			{
				// Returned as decoded.
				get { return _itemTypeId; }
				set { _itemTypeId = value; }
			}

			/// <summary>
			/// Optional tag 2. A count of 0 is omitted on write and reads back as 0.
			/// </summary>
			private int _count = default(int);

			/// <summary>
			/// 个数
			/// </summary>
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int count
			{
				// No lower bound is enforced.
				get { return _count; }
				set { _count = value; }
			}

			/// <summary>
			/// Optional int at tag 3, defaulting to 0 when absent.
			/// </summary>
			private int _measure = default(int);

			/// <summary>
			/// 类型(与 presentMeasure 统一)
			/// </summary>
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"measure", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int measure
			{
				// Returned as decoded.
				get { return _measure; }
				set { _measure = value; }
			}
			#endregion
			/// <summary>
			/// Unknown-field store for each goods entry.
			/// </summary>
			private global::ProtoBuf.IExtension extensionObject;
			/// <summary>
			/// Lazily created when protobuf-net requests it.
			/// </summary>
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}
		#endregion

		#region Nested Type "InternalType_present"
		/// <summary>
		/// Message type for the present property. Every member is optional, so a present with no
		/// fields decodes to zeros and empty strings.
		/// </summary>
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"InternalType_present")]
		public class InternalType_present : global::ProtoBuf.IExtensible
		{

			#region Private Fields
			/// <summary>
			/// Optional tag 1, 0 when absent.
			/// </summary>
			private int _presentItemTypeId = default(int);

			/// <summary>
			/// 物品Id
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"presentItemTypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int presentItemTypeId
			{
				// Returned as decoded.
				get { return _presentItemTypeId; }
				set { _presentItemTypeId = value; }
			}

			/// <summary>
			/// Optional tag 2, omitted on write when 0.
			/// </summary>
			private int _presentItemCount = default(int);

			/// <summary>
			/// 个数
			/// </summary>
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"presentItemCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int presentItemCount
			{
				// Returned as decoded.
				get { return _presentItemCount; }
				set { _presentItemCount = value; }
			}

			/// <summary>
			/// Optional string at tag 3, whereas the goods entry's measure is an int at the same
			/// tag number.
			/// </summary>
			private string _presentMeasure = string.Empty;

			/// <summary>
			/// 类型
			/// </summary>
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"presentMeasure", DataFormat = global::ProtoBuf.DataFormat.Default)]
			[global::System.ComponentModel.DefaultValue("")]
			public string presentMeasure
			{
				// Returned as stored.
				get { return _presentMeasure; }
				set { _presentMeasure = value; }
			}

			/// <summary>
			/// Optional tag 4, "" when absent.
			/// </summary>
			private string _presentName = string.Empty;

			/// <summary>
			/// 物品名字
			/// </summary>
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"presentName", DataFormat = global::ProtoBuf.DataFormat.Default)]
			[global::System.ComponentModel.DefaultValue("")]
			public string presentName
			{
				// Returned as stored.
				get { return _presentName; }
				set { _presentName = value; }
			}

			/// <summary>
			/// Optional tag 5, "" when absent.
			/// </summary>
			private string _presentdesc = string.Empty;

			/// <summary>
			/// 物品描述
			/// </summary>
			[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"presentdesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
			[global::System.ComponentModel.DefaultValue("")]
			public string presentdesc
			{
				// Returned as stored.
				get { return _presentdesc; }
				set { _presentdesc = value; }
			}

			/// <summary>
			/// Optional tag 6 that defaults to 0. A present of type 0 is never written explicitly,
			/// so reading a present without tag 6 gives 0 just as an explicit 0 would. A present of
			/// type 1 always carries the tag.
			/// </summary>
			private int _presentType = default(int);

			/// <summary>
			/// 类型 0 赠送 1 随机
			/// </summary>
			[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"presentType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int presentType
			{
				// No check limits the value to 0 or 1.
				get { return _presentType; }
				set { _presentType = value; }
			}

			/// <summary>
			/// Optional tag 7, omitted when 0.
			/// </summary>
			private int _presentCount = default(int);

			/// <summary>
			/// 次数
			/// </summary>
			[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"presentCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int presentCount
			{
				// Returned as decoded.
				get { return _presentCount; }
				set { _presentCount = value; }
			}

			/// <summary>
			/// Optional tag 8, stored as unparsed text.
			/// </summary>
			private string _presentStarTime = string.Empty;

			/// <summary>
			/// 开始时间
			/// </summary>
			[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"presentStarTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
			[global::System.ComponentModel.DefaultValue("")]
			public string presentStarTime
			{
				// Returned as stored.
				get { return _presentStarTime; }
				set { _presentStarTime = value; }
			}

			/// <summary>
			/// Optional tag 9, not compared with presentStarTime here.
			/// </summary>
			private string _presentEndTime = string.Empty;

			/// <summary>
			/// 结束时间
			/// </summary>
			[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"presentEndTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
			[global::System.ComponentModel.DefaultValue("")]
			public string presentEndTime
			{
				// Returned as stored.
				get { return _presentEndTime; }
				set { _presentEndTime = value; }
			}
			#endregion
			/// <summary>
			/// Unknown-field store for each present message.
			/// </summary>
			private global::ProtoBuf.IExtension extensionObject;
			/// <summary>
			/// Same lazy create-or-return call as the other contracts.
			/// </summary>
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}
		#endregion
	}
	#endregion

	#region shopSencondCategoryArray

	/// <summary>
	/// Table: shopSencondCategoryArray
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"shopSencondCategoryArray")]
	public class shopSencondCategoryArray : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Never-null list that protobuf-net fills row by row through the getter, appending when it
		/// merges into an existing instance.
		/// </summary>
		private readonly global::System.Collections.Generic.List<shopSencondCategory> _items = new global::System.Collections.Generic.List<shopSencondCategory>();
		/// <summary>
		/// Items
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<shopSencondCategory> items
		{
			// The live list, shared with the caller.
			get { return _items; }
		}
		#region Implement IExtensible
		/// <summary>
		/// Wrapper-level unknown-field store.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Explicit interface method, reached only through IExtensible.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}
	#endregion

	#region shopTopCategory

	/// <summary>
	/// Table: shopTopCategory
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"shopTopCategory")]
	public class shopTopCategory : global::ProtoBuf.IExtensible
	{

		#region Private Fields

		/// <summary>
		/// Required tag 1, always written.
		/// </summary>
		private int _categoryId;
		/// <summary>
		/// Id
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"categoryId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int categoryId
		{
			get { return _categoryId; }
			set { _categoryId = value; }
		}

		/// <summary>
		/// Required string with no initializer, so it is null until set.
		/// </summary>
		private string _categoryName;
		/// <summary>
		/// 一级菜单名称
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"categoryName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string categoryName
		{
			get { return _categoryName; }
			set { _categoryName = value; }
		}

		/// <summary>
		/// Required tag 3, null until set.
		/// </summary>
		private string _categoryPic;
		/// <summary>
		/// 一级菜单图片
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"categoryPic", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string categoryPic
		{
			get { return _categoryPic; }
			set { _categoryPic = value; }
		}

		/// <summary>
		/// Required varint at tag 4, written even when 0.
		/// </summary>
		private int _categoryType;
		/// <summary>
		/// 菜单类型
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"categoryType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int categoryType
		{
			get { return _categoryType; }
			set { _categoryType = value; }
		}

		/// <summary>
		/// Required string at tag 5 with no summary. It is stored as raw text and is null until
		/// set.
		/// </summary>
		private string _TransformIndex;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"TransformIndex", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string TransformIndex
		{
			// Returned exactly as decoded.
			get { return _TransformIndex; }
			set { _TransformIndex = value; }
		}
		#endregion
		/// <summary>
		/// Unknown-field store for each top-level category.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Creates the store on request.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	#endregion

	#region shopTopCategoryArray

	/// <summary>
	/// Table: shopTopCategoryArray
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"shopTopCategoryArray")]
	public class shopTopCategoryArray : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Holds the top-level category rows in decoded order. It is never null.
		/// </summary>
		private readonly global::System.Collections.Generic.List<shopTopCategory> _items = new global::System.Collections.Generic.List<shopTopCategory>();
		/// <summary>
		/// Items
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<shopTopCategory> items
		{
			// Getter only; edits go to this list.
			get { return _items; }
		}
		#region Implement IExtensible
		/// <summary>
		/// Wrapper-level unknown-field store.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Same lazy helper call.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}
	#endregion

	#region skill

	/// <summary>
	/// Table: skill
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"skill")]
	public class skill : global::ProtoBuf.IExtensible
	{

		#region Private Fields

		/// <summary>
		/// Every skill member is required, so each one is written even at 0, and the string members
		/// start as null.
		/// </summary>
		private int _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// Required string at tag 2, null until set.
		/// </summary>
		private string _icon;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string icon
		{
			get { return _icon; }
			set { _icon = value; }
		}

		/// <summary>
		/// Required tag 3. The value is not interpreted in this class.
		/// </summary>
		private int _type;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}

		/// <summary>
		/// Required string at tag 4, separate from the int mercenaryID at tag 13.
		/// </summary>
		private string _mercenaryType;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"mercenaryType", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string mercenaryType
		{
			get { return _mercenaryType; }
			set { _mercenaryType = value; }
		}

		/// <summary>
		/// Required tag 5. Nothing here orders skills by it.
		/// </summary>
		private int _priority;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"priority", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int priority
		{
			get { return _priority; }
			set { _priority = value; }
		}

		/// <summary>
		/// Required string at tag 6, null until set.
		/// </summary>
		private string _describe;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"describe", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string describe
		{
			get { return _describe; }
			set { _describe = value; }
		}

		/// <summary>
		/// Required tag 7. The value is stored as is, with no scaling applied here.
		/// </summary>
		private int _countRatio;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"countRatio", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int countRatio
		{
			get { return _countRatio; }
			set { _countRatio = value; }
		}

		/// <summary>
		/// Required tag 8, stored as a raw int.
		/// </summary>
		private int _countType;
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"countType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int countType
		{
			get { return _countType; }
			set { _countType = value; }
		}

		/// <summary>
		/// Required tag 9. No unit is applied here; timeType at tag 10 is kept separately.
		/// </summary>
		private int _time;
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int time
		{
			get { return _time; }
			set { _time = value; }
		}

		/// <summary>
		/// Required tag 10, stored as a raw int.
		/// </summary>
		private int _timeType;
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"timeType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int timeType
		{
			get { return _timeType; }
			set { _timeType = value; }
		}

		/// <summary>
		/// Required tag 11.
		/// </summary>
		private int _clickType;
		[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"clickType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int clickType
		{
			get { return _clickType; }
			set { _clickType = value; }
		}

		/// <summary>
		/// Required tag 12.
		/// </summary>
		private int _timeAddType;
		[global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"timeAddType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int timeAddType
		{
			get { return _timeAddType; }
			set { _timeAddType = value; }
		}

		/// <summary>
		/// Required int at tag 13, separate from the string mercenaryType.
		/// </summary>
		private int _mercenaryID;
		[global::ProtoBuf.ProtoMember(13, IsRequired = true, Name = @"mercenaryID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int mercenaryID
		{
			get { return _mercenaryID; }
			set { _mercenaryID = value; }
		}

		/// <summary>
		/// Required tag 14, which is the highest tag in skill.
		/// </summary>
		private int _releaseType;
		[global::ProtoBuf.ProtoMember(14, IsRequired = true, Name = @"releaseType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int releaseType
		{
			get { return _releaseType; }
			set { _releaseType = value; }
		}
		#endregion
		/// <summary>
		/// Unknown-field store for each skill row.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Lazily created through the shared helper.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}
	#endregion

	#region skillArray

	/// <summary>
	/// Table: skillArray
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"skillArray")]
	public class skillArray : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Never-null list of skill rows that is filled in wire order.
		/// </summary>
		private readonly global::System.Collections.Generic.List<skill> _items = new global::System.Collections.Generic.List<skill>();
		/// <summary>
		/// Items
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<skill> items
		{
			// The live list, shared with the caller.
			get { return _items; }
		}
		#region Implement IExtensible
		/// <summary>
		/// Wrapper-level unknown-field store.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Same lazy helper call.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}
	#endregion

	#region summon

	/// <summary>
	/// Table: summon
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"summon")]
	public class summon : global::ProtoBuf.IExtensible
	{

		#region Private Fields

		/// <summary>
		/// Like skill, every summon member is required and written even when 0.
		/// </summary>
		private int _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// Required string at tag 2, null until set.
		/// </summary>
		private string _describe;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"describe", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string describe
		{
			get { return _describe; }
			set { _describe = value; }
		}

		/// <summary>
		/// Required string at tag 3, null until set.
		/// </summary>
		private string _icon;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string icon
		{
			get { return _icon; }
			set { _icon = value; }
		}

		/// <summary>
		/// Required tag 4, stored as a raw int.
		/// </summary>
		private int _summonType;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"summonType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int summonType
		{
			get { return _summonType; }
			set { _summonType = value; }
		}

		/// <summary>
		/// Required tag 5. No cost check happens here.
		/// </summary>
		private int _summonCost;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"summonCost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int summonCost
		{
			get { return _summonCost; }
			set { _summonCost = value; }
		}

		/// <summary>
		/// Required tag 6, which is the highest tag in summon.
		/// </summary>
		private int _summonCount;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"summonCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int summonCount
		{
			get { return _summonCount; }
			set { _summonCount = value; }
		}
		#endregion
		/// <summary>
		/// Unknown-field store for each summon row.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Lazily created on request.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}
	#endregion

	#region summonArray

	/// <summary>
	/// Table: summonArray
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"summonArray")]
	public class summonArray : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Never-null list of summon rows.
		/// </summary>
		private readonly global::System.Collections.Generic.List<summon> _items = new global::System.Collections.Generic.List<summon>();
		/// <summary>
		/// Items
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<summon> items
		{
			// The live list, shared with the caller.
			get { return _items; }
		}
		#region Implement IExtensible
		/// <summary>
		/// Wrapper-level unknown-field store.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Same lazy helper call.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		#endregion
	}
	#endregion

	#region TerritorConfig

	/// <summary>
	/// Table: TerritorConfig
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"TerritorConfig")]
	public class TerritorConfig : global::ProtoBuf.IExtensible
	{

		#region Private Fields

		/// <summary>
		/// Required tag 1 that is always written. shopPvp has an optional centerLevel at tag 16
		/// that skips zeros.
		/// </summary>
		private int _centerLevel;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"centerLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int centerLevel
		{
			get { return _centerLevel; }
			set { _centerLevel = value; }
		}

		/// <summary>
		/// Required tag 2. No lookup against another table happens here.
		/// </summary>
		private int _territorId;
		/// <summary>
		/// 领地表ID
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"territorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int territorId
		{
			get { return _territorId; }
			set { _territorId = value; }
		}
		#endregion
		/// <summary>
		/// Unknown-field store for each TerritorConfig row.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}
	#endregion
}
