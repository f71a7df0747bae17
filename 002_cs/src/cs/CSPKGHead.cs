/*
 * Defines protobuf-net message contracts for a packet header and a server-to-client body wrapper.
 * CSPkgHead carries required uint fields with tags 1, 2, 3 and 6, plus optional fields with tags
 * 4, 5 and 7 whose presence is tracked by null backing fields. CSPKGBody_S2C holds a required byte
 * array and an optional nested common-data message. Both implement IExtensible, so fields with
 * unknown tags read from the wire are kept in an extension object.
 */
namespace cs {
  using System;
  using ProtoBuf;
  
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSPkgHead")]
  public class CSPkgHead : ProtoBuf.IExtensible
  {
    public CSPkgHead() {}
    
    private uint _CmdID;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"CmdID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint CmdID
    {
      get { return _CmdID; }
      set { _CmdID = value; }
    }
    private uint _MsgSeqID;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"MsgSeqID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint MsgSeqID
    {
      get { return _MsgSeqID; }
      set { _MsgSeqID = value; }
    }
    private uint _EncryptType;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"EncryptType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint EncryptType
    {
      get { return _EncryptType; }
      set { _EncryptType = value; }
    }
    /// <summary>
    /// The backing field is nullable so that "not sent" differs from 0. The getter returns 0 in
    /// both cases, so read RetCodeSpecified to tell them apart.
    /// </summary>
    private uint? _RetCode;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"RetCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint RetCode
    {
      get { return _RetCode ?? default(uint); }
      set { _RetCode = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool RetCodeSpecified
    {
      get { return _RetCode != null; }
      set
      {
        // This acts only when the requested state differs from the current one. Setting true on an
        // unset field stores the getter's value, 0, so the field becomes present with value 0.
        // Setting false clears it. Setting true when the field is already set keeps its value.
        if (value == (_RetCode == null))
          _RetCode = value ? RetCode : (uint?)null;
      }
    }
    /// <summary>
    /// protobuf-net finds ShouldSerializeX and ResetX by their name pattern. ShouldSerializeRetCode
    /// leaves an unset field out of the output, and ResetRetCode clears it.
    /// </summary>
    private bool ShouldSerializeRetCode() { return RetCodeSpecified; }
    private void ResetRetCode() { RetCodeSpecified = false; }

    private string _ErrMessage;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"ErrMessage", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string ErrMessage
    {
      // Returns "" when unset. An empty string read here does not show that the field was sent;
      // use ErrMessageSpecified for that.
      get { return _ErrMessage ?? ""; }
      set { _ErrMessage = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool ErrMessageSpecified
    {
      get { return _ErrMessage != null; }
      set
      {
        // Marking the field specified while it is null stores "", making it present but empty.
        if (value == (_ErrMessage == null))
          _ErrMessage = value ? ErrMessage : null;
      }
    }
    private bool ShouldSerializeErrMessage() { return ErrMessageSpecified; }
    private void ResetErrMessage() { ErrMessageSpecified = false; }

    private uint _CompressType;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"CompressType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint CompressType
    {
      get { return _CompressType; }
      set { _CompressType = value; }
    }
    private uint? _NotifyMsgSeqID;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"NotifyMsgSeqID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint NotifyMsgSeqID
    {
      // Follows the same nullable-presence pattern as RetCode: it reads 0 when absent.
      get { return _NotifyMsgSeqID ?? default(uint); }
      set { _NotifyMsgSeqID = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool NotifyMsgSeqIDSpecified
    {
      get { return _NotifyMsgSeqID != null; }
      set
      {
        if (value == (_NotifyMsgSeqID == null))
          _NotifyMsgSeqID = value ? NotifyMsgSeqID : (uint?)null;
      }
    }
    private bool ShouldSerializeNotifyMsgSeqID() { return NotifyMsgSeqIDSpecified; }
    private void ResetNotifyMsgSeqID() { NotifyMsgSeqIDSpecified = false; }

    /// <summary>
    /// Created lazily by Extensible.GetExtensionObject, and only when createIfMissing is true.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSPKGBody_S2C")]
  public class CSPKGBody_S2C : ProtoBuf.IExtensible
  {
    public CSPKGBody_S2C() {}
    /// <summary>
    /// Required tag 1. Its bytes are carried opaquely; nothing in this class interprets them.
    /// </summary>
    private byte[] _Body;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Body", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] Body
    {
      get { return _Body; }
      set { _Body = value; }
    }
    /// <summary>
    /// Null means the optional tag 2 is absent. The DefaultValue attribute declares null as its
    /// default.
    /// </summary>
    private CSPKGBody_S2C_Common _CommonData = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"CommonData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(CSPKGBody_S2C_Common))]
    public CSPKGBody_S2C_Common CommonData
    {
      get { return _CommonData; }
      set { _CommonData = value; }
    }

    private ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
