/*
 * Defines protobuf-net message contracts for shop purchase requests and responses, plus an empty
 * request whose reply carries two integer lists. Each optional scalar is held in a nullable
 * backing field, so a message can tell a field that was never set from one set to its default. The
 * public getter hides this by returning 0, false or "", while the paired Specified property and
 * the ShouldSerialize/Reset methods expose presence to the serializer. Each class also keeps an
 * extension object in which protobuf-net preserves fields it does not recognise.
 */
namespace cs
{    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "CSShopBuyReq")]
    public class CSShopBuyReq : global::ProtoBuf.IExtensible
    {
        public CSShopBuyReq() {}
        /// <summary>
        /// Null means field 1 was neither received nor assigned. Any assignment through GoodsId,
        /// including 0, marks the field present so it will be written.
        /// </summary>
        private int? _GoodsId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "GoodsId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int GoodsId
        {
            // A missing field reads as 0, the same as an explicit 0, so callers that must tell the
            // two apart check GoodsIdSpecified.
            get { return _GoodsId ?? default(int); }
            set { _GoodsId = value; }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.Xml.Serialization.XmlIgnore]
        public bool GoodsIdSpecified
        {
            get { return _GoodsId != null; }
            // Acts only when the requested state differs from the current one. Setting true on an
            // absent field stores the getter's fallback of 0, and setting false discards the
            // stored value. Setting true on a field that is already present keeps its value, so 42
            // stays 42.
            set { if (value == (_GoodsId == null)) _GoodsId = value ? this.GoodsId : (int?)null; }
        }
        /// <summary>
        /// protobuf-net finds this method and ResetGoodsId by name and leaves an absent field out
        /// of the output rather than writing 0, so renaming them changes what is sent.
        /// </summary>
        private bool ShouldSerializeGoodsId() { return GoodsIdSpecified; }
        private void ResetGoodsId() { GoodsIdSpecified = false; }
        private bool? _AutoConvHD;
        /// <summary>
        /// When present, this field is encoded as a varint 0 or 1. It uses the same presence scheme
        /// as GoodsId, with false as the fallback.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "AutoConvHD", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool AutoConvHD
        {
            get { return _AutoConvHD ?? default(bool); }
            set { _AutoConvHD = value; }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.Xml.Serialization.XmlIgnore]
        public bool AutoConvHDSpecified
        {
            get { return _AutoConvHD != null; }
            set { if (value == (_AutoConvHD == null)) _AutoConvHD = value ? this.AutoConvHD : (bool?)null; }
        }
        private bool ShouldSerializeAutoConvHD() { return AutoConvHDSpecified; }
        private void ResetAutoConvHD() { AutoConvHDSpecified = false; }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// The ref lets the library helper create the extension store only when createIfMissing is
        /// true and cache it in extensionObject for later calls.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

      [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "CSShopBuyRes")]
    public class CSShopBuyRes : global::ProtoBuf.IExtensible
    {
        public CSShopBuyRes() {}
        private int? _Status;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "Status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Status
        {
            get { return _Status ?? default(int); }
            set { _Status = value; }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.Xml.Serialization.XmlIgnore]
        public bool StatusSpecified
        {
            get { return _Status != null; }
            set { if (value == (_Status == null)) _Status = value ? this.Status : (int?)null; }
        }
        private bool ShouldSerializeStatus() { return StatusSpecified; }
        private void ResetStatus() { StatusSpecified = false; }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

      /// <summary>
      /// Has no fields, so apart from any preserved extension data it serializes to an empty
      /// payload.
      /// </summary>
      [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "CSSGetBuyDenfenceReq")]
    public class CSSGetBuyDenfenceReq : global::ProtoBuf.IExtensible
    {
        public CSSGetBuyDenfenceReq() {}
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

      [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "CSSGetBuyDenfenceRes")]
    public class CSSGetBuyDenfenceRes : global::ProtoBuf.IExtensible
    {
        public CSSGetBuyDenfenceRes() {}
        
        /// <summary>
        /// The list is readonly and getter-only, so deserialization appends to this existing list
        /// and callers fill it with Add. An empty list writes nothing. Because the field is not
        /// marked packed, each element is written as its own varint entry.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _ItemTypeId = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name = "ItemTypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> ItemTypeId
        {
            get { return _ItemTypeId; }
        }
        /// <summary>
        /// This list is independent of ItemTypeId, and nothing here ties their lengths or order
        /// together.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _ItemId = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(2, Name = "ItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> ItemId
        {
            get { return _ItemId; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

      [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "CSShoppvpBuyReq")]
    public class CSShoppvpBuyReq : global::ProtoBuf.IExtensible
    {
        public CSShoppvpBuyReq() {}
        private int? _GoodsId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "GoodsId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int GoodsId
        {
            get { return _GoodsId ?? default(int); }
            set { _GoodsId = value; }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.Xml.Serialization.XmlIgnore]
        public bool GoodsIdSpecified
        {
            get { return _GoodsId != null; }
            set { if (value == (_GoodsId == null)) _GoodsId = value ? this.GoodsId : (int?)null; }
        }
        private bool ShouldSerializeGoodsId() { return GoodsIdSpecified; }
        private void ResetGoodsId() { GoodsIdSpecified = false; }
        private string _Currency;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "Currency", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Currency
        {
            // Unlike the numeric fields, an absent currency reads as an empty string, so "" and a
            // missing value look the same to callers.
            get { return _Currency ?? ""; }
            set { _Currency = value; }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.Xml.Serialization.XmlIgnore]
        public bool CurrencySpecified
        {
            get { return _Currency != null; }
            // Turning presence on for an absent field stores "", which is then written as a
            // zero-length string. Assigning null through Currency clears presence.
            set { if (value == (_Currency == null)) _Currency = value ? this.Currency : (string)null; }
        }
        private bool ShouldSerializeCurrency() { return CurrencySpecified; }
        private void ResetCurrency() { CurrencySpecified = false; }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

      /// <summary>
      /// Has the same shape as CSShopBuyRes, so the wire bytes alone do not say which response they
      /// are. The contract type chosen when deserializing decides that.
      /// </summary>
      [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "CSShoppvpBuyRes")]
    public class CSShoppvpBuyRes : global::ProtoBuf.IExtensible
    {
        public CSShoppvpBuyRes() {}
        private int? _Status;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "Status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Status
        {
            get { return _Status ?? default(int); }
            set { _Status = value; }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.Xml.Serialization.XmlIgnore]
        public bool StatusSpecified
        {
            get { return _Status != null; }
            set { if (value == (_Status == null)) _Status = value ? this.Status : (int?)null; }
        }
        private bool ShouldSerializeStatus() { return StatusSpecified; }
        private void ResetStatus() { StatusSpecified = false; }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
