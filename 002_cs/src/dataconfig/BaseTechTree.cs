#pragma warning disable 1591
#region Designer generated code

namespace dataconfig {
  
  #region Messages
  [global::System.SerializableAttribute()]
  [global::ProtoBuf.ProtoContract(Name=@"BaseTechTree")]
  public class BaseTechTree : global::ProtoBuf.IExtensible {
    /// <summary>
    /// protobuf-net can use this parameterless constructor to create the instance before filling
    /// it, so ints start at 0 and strings without an initializer start as null until set or read.
    /// </summary>
    public BaseTechTree() {}
    /// <summary>
    /// TwosComplement stores the int as a plain varint, so small non-negative values are short (300
    /// takes 2 bytes) while any negative value such as -1 always takes 10 bytes.
    /// </summary>
    private int _uniq_id;
    /// <summary>
    /// The key byte is (field number &lt;&lt; 3) | wire type, here (1 &lt;&lt; 3) | 0 = 8, which
    /// fits in one byte for field numbers 1 to 15.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"uniq_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int uniq_id {
      get { return _uniq_id; }
      set { _uniq_id = value; }
    }
    /// <summary>
    /// Unlike explain, this string has no initializer, so reading it from a fresh instance returns
    /// null.
    /// </summary>
    private string _Tech_name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Tech_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Tech_name {
      get { return _Tech_name; }
      set { _Tech_name = value; }
    }
    private string _name_explain;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"name_explain", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name_explain {
      get { return _name_explain; }
      set { _name_explain = value; }
    }
    private string _img_icon;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"img_icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string img_icon {
      get { return _img_icon; }
      set { _img_icon = value; }
    }
    private int _tech_id;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"tech_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int tech_id {
      get { return _tech_id; }
      set { _tech_id = value; }
    }
    /// <summary>
    /// The list is readonly with a getter only, so deserialization adds elements to this same
    /// instance rather than replacing it; reading into an object that already holds items appends
    /// to them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<float> _tech_rgb = new global::System.Collections.Generic.List<float>();
    /// <summary>
    /// FixedSize writes each float as 4 bytes, and with no IsPacked option each element gets its
    /// own key: three floats take 3 × (1 key byte + 4) = 15 bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name=@"tech_rgb", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public global::System.Collections.Generic.List<float> tech_rgb {
      get { return _tech_rgb; }
    }
  
    /// <summary>
    /// As with every field here, changing this ProtoMember number or its DataFormat makes
    /// previously stored data decode into the wrong property or fail.
    /// </summary>
    private int _techtree_id;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"techtree_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int techtree_id {
      get { return _techtree_id; }
      set { _techtree_id = value; }
    }
    private int _tech_typeId;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"tech_typeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int tech_typeId {
      get { return _tech_typeId; }
      set { _tech_typeId = value; }
    }
    private string _Tech_typename;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"Tech_typename", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Tech_typename {
      get { return _Tech_typename; }
      set { _Tech_typename = value; }
    }
    private int _tech_branchId;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"tech_branchId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int tech_branchId {
      get { return _tech_branchId; }
      set { _tech_branchId = value; }
    }
    private string _Tech_branchname;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"Tech_branchname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Tech_branchname {
      get { return _Tech_branchname; }
      set { _Tech_branchname = value; }
    }
    private string _tech_branchIcon;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"tech_branchIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string tech_branchIcon {
      get { return _tech_branchIcon; }
      set { _tech_branchIcon = value; }
    }
    private int _tech_spotId;
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"tech_spotId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int tech_spotId {
      get { return _tech_spotId; }
      set { _tech_spotId = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// Nothing in this class checks that level stays within max_level; both are independent ints as
    /// far as serialization is concerned.
    /// </summary>
    private int _max_level;
    [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"max_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int max_level {
      get { return _max_level; }
      set { _max_level = value; }
    }
    /// <summary>
    /// From field 16 onward the key no longer fits in one byte: (16 &lt;&lt; 3) | 2 = 130, which
    /// needs a two-byte varint.
    /// </summary>
    private string _Tech_dec;
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"Tech_dec", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Tech_dec {
      get { return _Tech_dec; }
      set { _Tech_dec = value; }
    }
    private string _dec_explain;
    [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"dec_explain", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string dec_explain {
      get { return _dec_explain; }
      set { _dec_explain = value; }
    }
    private string _Tech_lv_dec;
    [global::ProtoBuf.ProtoMember(18, IsRequired = true, Name=@"Tech_lv_dec", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Tech_lv_dec {
      get { return _Tech_lv_dec; }
      set { _Tech_lv_dec = value; }
    }
    private string _lv_dec_explain;
    [global::ProtoBuf.ProtoMember(19, IsRequired = true, Name=@"lv_dec_explain", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string lv_dec_explain {
      get { return _lv_dec_explain; }
      set { _lv_dec_explain = value; }
    }
    private int _need_build_id;
    [global::ProtoBuf.ProtoMember(20, IsRequired = true, Name=@"need_build_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int need_build_id {
      get { return _need_build_id; }
      set { _need_build_id = value; }
    }
    private int _need_build_level;
    [global::ProtoBuf.ProtoMember(21, IsRequired = true, Name=@"need_build_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int need_build_level {
      get { return _need_build_level; }
      set { _need_build_level = value; }
    }
    /// <summary>
    /// Like need_build_id and need_build_level above, this is a bare int; the class holds no
    /// reference to another record and does no lookup itself.
    /// </summary>
    private int _pre_tech_id;
    [global::ProtoBuf.ProtoMember(22, IsRequired = true, Name=@"pre_tech_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pre_tech_id {
      get { return _pre_tech_id; }
      set { _pre_tech_id = value; }
    }
    private int _pre_tech_lv;
    [global::ProtoBuf.ProtoMember(23, IsRequired = true, Name=@"pre_tech_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pre_tech_lv {
      get { return _pre_tech_lv; }
      set { _pre_tech_lv = value; }
    }
    private int _use_coin;
    [global::ProtoBuf.ProtoMember(24, IsRequired = true, Name=@"use_coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int use_coin {
      get { return _use_coin; }
      set { _use_coin = value; }
    }
    private int _study_time;
    [global::ProtoBuf.ProtoMember(25, IsRequired = true, Name=@"study_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int study_time {
      get { return _study_time; }
      set { _study_time = value; }
    }
    /// <summary>
    /// ref_type, ref_key and ref_num are three separate lists; nothing in this class keeps their
    /// lengths equal or pairs their elements, so any pairing by index is up to the code that reads
    /// them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _ref_type = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// Without IsPacked, each int in the list is written as its own key plus varint, so an empty
    /// list writes nothing at all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(26, Name=@"ref_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> ref_type {
      get { return _ref_type; }
    }
  
    private readonly global::System.Collections.Generic.List<int> _ref_key = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(27, Name=@"ref_key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> ref_key {
      get { return _ref_key; }
    }
  
    /// <summary>
    /// After deserialization this list is empty, not null, when the data holds no entries for field
    /// 28, because the field initializer always creates it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _ref_num = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(28, Name=@"ref_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> ref_num {
      get { return _ref_num; }
    }
  
    private int _attri_num;
    [global::ProtoBuf.ProtoMember(29, IsRequired = true, Name=@"attri_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int attri_num {
      get { return _attri_num; }
      set { _attri_num = value; }
    }
    private int _uniqNo;
    [global::ProtoBuf.ProtoMember(30, IsRequired = true, Name=@"uniqNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int uniqNo {
      get { return _uniqNo; }
      set { _uniqNo = value; }
    }
    private int _attri_kind_1;
    [global::ProtoBuf.ProtoMember(31, IsRequired = true, Name=@"attri_kind_1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int attri_kind_1 {
      get { return _attri_kind_1; }
      set { _attri_kind_1 = value; }
    }
    private int _attri_kind_2;
    [global::ProtoBuf.ProtoMember(32, IsRequired = true, Name=@"attri_kind_2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int attri_kind_2 {
      get { return _attri_kind_2; }
      set { _attri_kind_2 = value; }
    }
    private int _attri_kind_3;
    [global::ProtoBuf.ProtoMember(33, IsRequired = true, Name=@"attri_kind_3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int attri_kind_3 {
      get { return _attri_kind_3; }
      set { _attri_kind_3 = value; }
    }
    private int _state_soldier;
    [global::ProtoBuf.ProtoMember(34, IsRequired = true, Name=@"state_soldier", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state_soldier {
      get { return _state_soldier; }
      set { _state_soldier = value; }
    }
    private int _attri_pos;
    [global::ProtoBuf.ProtoMember(35, IsRequired = true, Name=@"attri_pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int attri_pos {
      get { return _attri_pos; }
      set { _attri_pos = value; }
    }
    /// <summary>
    /// Fixed 4-byte encoding is used for this float whatever its value, so 0.0 costs the same as
    /// any other number once written.
    /// </summary>
    private float _attri_realnum;
    [global::ProtoBuf.ProtoMember(36, IsRequired = true, Name=@"attri_realnum", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float attri_realnum {
      get { return _attri_realnum; }
      set { _attri_realnum = value; }
    }
    /// <summary>
    /// The initializer makes "" the starting value, matching the DefaultValue attribute so a fresh
    /// object and a decoded one without field 37 agree.
    /// </summary>
    private string _explain = "";
    /// <summary>
    /// Because the field is optional and its default is "", protobuf-net skips writing it when the
    /// value is "", and reading data without field 37 leaves it at "".
    /// </summary>
    [global::ProtoBuf.ProtoMember(37, IsRequired = false, Name=@"explain", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string explain {
      get { return _explain; }
      set { _explain = value; }
    }
    /// <summary>
    /// Holds fields the reader meets but cannot map to a property, so unknown data can be carried
    /// along on a later write; it stays null until first needed.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Delegates to protobuf-net, which creates the extension store through the ref field only when
    /// createIfMissing is true and otherwise may return null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Wraps a sequence of records in one message so a whole set can be written or read in a single
  /// call.
  /// </summary>
  [global::System.SerializableAttribute()]
  [global::ProtoBuf.ProtoContract(Name=@"BaseTechTreeArray")]
  public class BaseTechTreeArray : global::ProtoBuf.IExtensible {
    public BaseTechTreeArray() {}
    
    /// <summary>
    /// Each item is written under field 1 as a length-prefixed sub-message with key (1 &lt;&lt; 3)
    /// | 2 = 10; decoding appends to this readonly list in the order the entries appear.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::dataconfig.BaseTechTree> _items = new global::System.Collections.Generic.List<global::dataconfig.BaseTechTree>();
    [global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::dataconfig.BaseTechTree> items {
      get { return _items; }
    }
    /// <summary>
    /// Separate from the one in the record type, so unknown fields at the array level are kept
    /// apart from those inside each item.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  #endregion
  
}

#endregion Designer generated code
