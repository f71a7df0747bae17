/*
 * Describes one shop entry as a protobuf-net message. Required fields: id, cateagory, subtitle,
 * description, currency and price. It also has six optional strings (CostRealId, PNGKey,
 * picturesURL, start_time, end_time and sale_day), an optional nested promo message, and a
 * repeated list of nested reference messages. The optional strings start as string.Empty and
 * declare DefaultValue(""), so an empty value is not written and an absent field reads back as
 * empty, not null. The nested classes InternalType_promo and InternalType_reference follow the
 * same pattern with all-optional fields. ShopArray carries many Shop records.
 */
namespace dataconfig
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    [Serializable, ProtoContract(Name="Shop")]
    public class Shop : IExtensible
    {
        /// <summary>
        /// Lazily created store for unknown-tag fields. They survive a read-then-write of this
        /// record.
        /// </summary>
        private IExtension extensionObject;
        private int _id;
        private int _cateagory;
        /// <summary>
        /// This initializer must match the property's DefaultValue(""). protobuf-net skips writing
        /// a value equal to the declared default, so if they differed, an empty string written out
        /// would read back as the initializer's value.
        /// </summary>
        private string _CostRealId = string.Empty;
        private string _subtitle;
        private string _description;
        private int _currency;
        private int _price;
        private string _PNGKey = string.Empty;
        private string _picturesURL = string.Empty;
        private string _start_time = string.Empty;
        private string _end_time = string.Empty;
        private string _sale_day = string.Empty;
        /// <summary>
        /// Null means no promo. A null nested message is not written, and on read it stays null
        /// unless tag 13 is present.
        /// </summary>
        private InternalType_promo _promo = null;
        /// <summary>
        /// Repeated nested messages under tag 14. The list starts empty and is filled in place
        /// during deserialization.
        /// </summary>
        private readonly List<InternalType_reference> _reference = new List<InternalType_reference>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Required, so it is always written, including an id of 0.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public int id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        /// <summary>
        /// The property and its Name are both spelled cateagory. Serialized data is matched by tag
        /// 2, not by this spelling.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="cateagory", DataFormat=DataFormat.TwosComplement)]
        public int cateagory
        {
            get
            {
                return this._cateagory;
            }
            set
            {
                this._cateagory = value;
            }
        }

        /// <summary>
        /// Optional with default "". Leaving it empty keeps it off the wire, and a reader gets ""
        /// back, so empty and absent cannot be told apart.
        /// </summary>
        [DefaultValue(""), ProtoMember(3, IsRequired=false, Name="CostRealId", DataFormat=DataFormat.Default)]
        public string CostRealId
        {
            get
            {
                return this._CostRealId;
            }
            set
            {
                this._CostRealId = value;
            }
        }

        [ProtoMember(4, IsRequired=true, Name="subtitle", DataFormat=DataFormat.Default)]
        public string subtitle
        {
            get
            {
                return this._subtitle;
            }
            set
            {
                this._subtitle = value;
            }
        }

        [ProtoMember(5, IsRequired=true, Name="description", DataFormat=DataFormat.Default)]
        public string description
        {
            get
            {
                return this._description;
            }
            set
            {
                this._description = value;
            }
        }

        [ProtoMember(6, IsRequired=true, Name="currency", DataFormat=DataFormat.TwosComplement)]
        public int currency
        {
            get
            {
                return this._currency;
            }
            set
            {
                this._currency = value;
            }
        }

        /// <summary>
        /// Stored as a plain int with no scaling in this class. How price relates to currency is
        /// left to the code that reads them.
        /// </summary>
        [ProtoMember(7, IsRequired=true, Name="price", DataFormat=DataFormat.TwosComplement)]
        public int price
        {
            get
            {
                return this._price;
            }
            set
            {
                this._price = value;
            }
        }

        [DefaultValue(""), ProtoMember(8, IsRequired=false, Name="PNGKey", DataFormat=DataFormat.Default)]
        public string PNGKey
        {
            get
            {
                return this._PNGKey;
            }
            set
            {
                this._PNGKey = value;
            }
        }

        [DefaultValue(""), ProtoMember(9, IsRequired=false, Name="picturesURL", DataFormat=DataFormat.Default)]
        public string picturesURL
        {
            get
            {
                return this._picturesURL;
            }
            set
            {
                this._picturesURL = value;
            }
        }

        /// <summary>
        /// start_time, end_time and sale_day are kept exactly as stored strings. This class does no
        /// parsing or validation, so bad formats only show up in code that reads them.
        /// </summary>
        [ProtoMember(10, IsRequired=false, Name="start_time", DataFormat=DataFormat.Default), DefaultValue("")]
        public string start_time
        {
            get
            {
                return this._start_time;
            }
            set
            {
                this._start_time = value;
            }
        }

        [DefaultValue(""), ProtoMember(11, IsRequired=false, Name="end_time", DataFormat=DataFormat.Default)]
        public string end_time
        {
            get
            {
                return this._end_time;
            }
            set
            {
                this._end_time = value;
            }
        }

        [DefaultValue(""), ProtoMember(12, IsRequired=false, Name="sale_day", DataFormat=DataFormat.Default)]
        public string sale_day
        {
            get
            {
                return this._sale_day;
            }
            set
            {
                this._sale_day = value;
            }
        }

        /// <summary>
        /// A null promo is skipped when writing. Setting one writes tag 13 as a nested message
        /// containing its own type and value fields.
        /// </summary>
        [ProtoMember(13, IsRequired=false, Name="promo", DataFormat=DataFormat.Default), DefaultValue((string) null)]
        public InternalType_promo promo
        {
            get
            {
                return this._promo;
            }
            set
            {
                this._promo = value;
            }
        }

        /// <summary>
        /// Get-only, so add InternalType_reference items to the existing list. Each item becomes
        /// one tag-14 entry; for example, 3 references are written as 3 nested messages in list
        /// order.
        /// </summary>
        [ProtoMember(14, Name="reference", DataFormat=DataFormat.Default)]
        public List<InternalType_reference> reference
        {
            get
            {
                return this._reference;
            }
        }

        /// <summary>
        /// Nested promo message with two optional fields. A type of 0 and a value of "" equal their
        /// defaults and are not written. A promo with both unset therefore serializes as an empty
        /// nested message, yet it is still present, unlike a null promo.
        /// </summary>
        [Serializable, ProtoContract(Name="InternalType_promo")]
        public class InternalType_promo : IExtensible
        {
            private IExtension extensionObject;
            private int _type;
            private string _value = string.Empty;

            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
            }

            /// <summary>
            /// DefaultValue(0) matches the int field's starting value, so a missing type and a type
            /// of 0 read back the same.
            /// </summary>
            [ProtoMember(1, IsRequired=false, Name="type", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
            public int type
            {
                get
                {
                    return this._type;
                }
                set
                {
                    this._type = value;
                }
            }

            [ProtoMember(2, IsRequired=false, Name="value", DataFormat=DataFormat.Default), DefaultValue("")]
            public string value
            {
                get
                {
                    return this._value;
                }
                set
                {
                    this._value = value;
                }
            }
        }

        /// <summary>
        /// One reference entry in the outer shop record. Every field is optional and defaults to 0
        /// or "", so a zero quantity or rarity is indistinguishable on the wire from a missing one.
        /// </summary>
        [Serializable, ProtoContract(Name="InternalType_reference")]
        public class InternalType_reference : IExtensible
        {
            private IExtension extensionObject;
            private int _type;
            private int _quantity;
            /// <summary>
            /// The only string field here. Like the outer optional strings, it starts as
            /// string.Empty to match its DefaultValue("").
            /// </summary>
            private string _refkey = string.Empty;
            private int _itemtype;
            private int _upgrade;
            private int _rarity;

            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
            }

            /// <summary>
            /// Each nested message has its own tag space, so tag 1 here is independent of tag 1 in
            /// Shop and in InternalType_promo.
            /// </summary>
            [ProtoMember(1, IsRequired=false, Name="type", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
            public int type
            {
                get
                {
                    return this._type;
                }
                set
                {
                    this._type = value;
                }
            }

            [ProtoMember(2, IsRequired=false, Name="quantity", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
            public int quantity
            {
                get
                {
                    return this._quantity;
                }
                set
                {
                    this._quantity = value;
                }
            }

            [DefaultValue(""), ProtoMember(3, IsRequired=false, Name="refkey", DataFormat=DataFormat.Default)]
            public string refkey
            {
                get
                {
                    return this._refkey;
                }
                set
                {
                    this._refkey = value;
                }
            }

            [ProtoMember(4, IsRequired=false, Name="itemtype", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
            public int itemtype
            {
                get
                {
                    return this._itemtype;
                }
                set
                {
                    this._itemtype = value;
                }
            }

            [ProtoMember(5, IsRequired=false, Name="upgrade", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
            public int upgrade
            {
                get
                {
                    return this._upgrade;
                }
                set
                {
                    this._upgrade = value;
                }
            }

            /// <summary>
            /// Tag 6 is the last one used in this nested message. A new field here needs tag 7 or
            /// above.
            /// </summary>
            [ProtoMember(6, IsRequired=false, Name="rarity", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
            public int rarity
            {
                get
                {
                    return this._rarity;
                }
                set
                {
                    this._rarity = value;
                }
            }
        }
    }
}
