/*
 * Stores one record of settings keyed by a required id. The record also has a required type, name
 * and validTime, optional ints, fixed-size floats and strings, and two repeated lists of small
 * nested records. The nested InternalType_resource and InternalType_gift classes share one layout
 * of three optional ints and are carried at fields 15 and 20. Required fields are always written.
 * Optional ones are omitted when they equal their zero or empty default and keep that default when
 * absent on read. Fields unknown to these classes are kept through a read and rewrite.
 */
#pragma warning disable CS1591, CS0612, CS3021
namespace dataconfig
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"VIPConfig")]
  public partial class VIPConfig : global::ProtoBuf.IExtensible
  {
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Required but with no initializer, so name stays null until set or read, unlike the optional
    /// strings that start empty.
    /// </summary>
    private string _name;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    /// <summary>
    /// The "" initializer matches DefaultValue(""), so an empty description is not written and an
    /// absent one reads back as empty, not null.
    /// </summary>
    private string _description = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"description", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string description
    {
      get { return _description; }
      set { _description = value; }
    }
    /// <summary>
    /// Required int written as a varint even when 0; a negative value takes ten bytes on the wire.
    /// </summary>
    private int _validTime;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"validTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int validTime
    {
      get { return _validTime; }
      set { _validTime = value; }
    }
    private string _vipIcon = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"vipIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string vipIcon
    {
      get { return _vipIcon; }
      set { _vipIcon = value; }
    }
    /// <summary>
    /// Initializer and DefaultValue must stay equal: a value equal to DefaultValue is skipped on
    /// write, so a mismatch would change the value after a round trip.
    /// </summary>
    private int _taskVIP = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"taskVIP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int taskVIP
    {
      get { return _taskVIP; }
      set { _taskVIP = value; }
    }
    private int _vitVIP = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"vitVIP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int vitVIP
    {
      get { return _vitVIP; }
      set { _vitVIP = value; }
    }
    /// <summary>
    /// FixedSize floats take four bytes plus the tag whatever their value; 0.0 matches the default
    /// and is omitted.
    /// </summary>
    private float _signInVIP = default(float);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"signInVIP", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float signInVIP
    {
      get { return _signInVIP; }
      set { _signInVIP = value; }
    }
    private float _attackResVIP = default(float);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"attackResVIP", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float attackResVIP
    {
      get { return _attackResVIP; }
      set { _attackResVIP = value; }
    }
    private float _attackExpVIP = default(float);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"attackExpVIP", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float attackExpVIP
    {
      get { return _attackExpVIP; }
      set { _attackExpVIP = value; }
    }
    private float _defenseResVIP = default(float);
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"defenseResVIP", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float defenseResVIP
    {
      get { return _defenseResVIP; }
      set { _defenseResVIP = value; }
    }
    private float _collectResVIP = default(float);
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"collectResVIP", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float collectResVIP
    {
      get { return _collectResVIP; }
      set { _collectResVIP = value; }
    }
    private string _resourcedesc = "";
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"resourcedesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string resourcedesc
    {
      get { return _resourcedesc; }
      set { _resourcedesc = value; }
    }
    /// <summary>
    /// Readonly, built here and without a setter, so it is never null; protobuf-net appends each
    /// field 15 entry it reads, in order, and writes one entry per element.
    /// </summary>
    private readonly global::System.Collections.Generic.List<InternalType_resource> _resource = new global::System.Collections.Generic.List<InternalType_resource>();
    /// <summary>
    /// Each element is written as a length-prefixed nested message, since the element type is
    /// itself a ProtoContract.
    /// </summary>
    [global::ProtoBuf.ProtoMember(15, Name=@"resource", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<InternalType_resource> resource
    {
      get { return _resource; }
    }

    /// <summary>
    /// Field 16 is the first number here needing a two-byte tag, since field 15 is the last whose
    /// tag fits in one byte.
    /// </summary>
    private int _diamondAward = default(int);
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"diamondAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int diamondAward
    {
      get { return _diamondAward; }
      set { _diamondAward = value; }
    }
    private string _diamonddesc = "";
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"diamonddesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string diamonddesc
    {
      get { return _diamonddesc; }
      set { _diamonddesc = value; }
    }
    /// <summary>
    /// Written as a varint: a price of 300 takes two bytes after the tag, one of 100 just one.
    /// </summary>
    private int _giftBagPrice = default(int);
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"giftBagPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int giftBagPrice
    {
      get { return _giftBagPrice; }
      set { _giftBagPrice = value; }
    }
    private string _giftdesc = "";
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"giftdesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string giftdesc
    {
      get { return _giftdesc; }
      set { _giftdesc = value; }
    }
    /// <summary>
    /// Same handling as resource: never null, filled by appending on read, one nested message per
    /// element at field 20; an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<InternalType_gift> _gift = new global::System.Collections.Generic.List<InternalType_gift>();
    [global::ProtoBuf.ProtoMember(20, Name=@"gift", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<InternalType_gift> gift
    {
      get { return _gift; }
    }

    /// <summary>
    /// Stores fields read from data whose numbers this class does not declare, created only when
    /// such data appears, so writing the record again keeps them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"InternalType_resource")]
    public partial class InternalType_resource : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Fields 1 to 3 of this nested record are numbered on their own, apart from the outer
      /// record's numbers; each is optional and omitted when 0.
      /// </summary>
      private int _resourceType = default(int);
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"resourceType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int resourceType
      {
        get { return _resourceType; }
        set { _resourceType = value; }
      }
      private int _rate = default(int);
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int rate
      {
        get { return _rate; }
        set { _rate = value; }
      }
      private int _base = default(int);
      [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"base", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int @base
      {
        get { return _base; }
        set { _base = value; }
      }
      /// <summary>
      /// Nested records keep their own unknown-field store, so data added to a list element
      /// survives a rewrite apart from the outer record.
      /// </summary>
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"InternalType_gift")]
    public partial class InternalType_gift : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Same three-field layout as InternalType_resource but a separate contract type, so either
      /// can change without affecting the other's data.
      /// </summary>
      private int _resourceType = default(int);
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"resourceType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int resourceType
      {
        get { return _resourceType; }
        set { _resourceType = value; }
      }
      private int _rate = default(int);
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int rate
      {
        get { return _rate; }
        set { _rate = value; }
      }
      private int _base = default(int);
      [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"base", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int @base
      {
        get { return _base; }
        set { _base = value; }
      }
      /// <summary>
      /// Unknown fields of each gift entry are kept here, per element.
      /// </summary>
      private global::ProtoBuf.IExtension extensionObject;
      /// <summary>
      /// Returns null when nothing is stored and createIfMissing is false; otherwise it creates the
      /// store on first need.
      /// </summary>
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  }
}

#pragma warning restore CS1591, CS0612, CS3021
