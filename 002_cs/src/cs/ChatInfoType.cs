/*
 * Protobuf-net message contract for a single chat entry with four optional fields: Msg (1), Body
 * (2), RecvTS (3) and ChatSeqID (4). Each is stored as a nullable or a reference where null means
 * absent. When unset, the getters fall back to an empty string for Msg, null for Body and 0 for
 * the two unsigned values. Specified properties report and toggle presence, and the
 * ShouldSerialize methods make the serializer write only fields that were set.
 */
namespace cs
{
	[ProtoBuf.ProtoContract(Name="ChatInfoType")]
	[global::System.Serializable]
	public class ChatInfoType : global::ProtoBuf.IExtensible
  {
    public ChatInfoType() {}
    
    private string _Msg;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="Msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Msg
    {
      // Unset and empty both read as "", so check MsgSpecified to tell them apart.
      get { return _Msg ?? ""; }
      set { _Msg = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool MsgSpecified
    {
      get { return _Msg != null; }
      set { if (value == (_Msg == null)) _Msg = value ? this.Msg : (string)null; }
    }
    private bool ShouldSerializeMsg() { return MsgSpecified; }
    private void ResetMsg() { MsgSpecified = false; }
  
    private byte[] _Body;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="Body", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] Body
    {
      // No fallback: an unset payload reads as null, and setting BodySpecified to true cannot
      // create one.
      get { return _Body; }
    set { _Body = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool BodySpecified
    {
      get { return _Body != null; }
      set { if (value == (_Body == null)) _Body = value ? this.Body : (byte[])null; }
    }
    private bool ShouldSerializeBody() { return BodySpecified; }
    private void ResetBody() { BodySpecified = false; }

    /// <summary>
    /// Unsigned value written as a plain varint. An explicit 0 is still sent, because presence is
    /// tracked by null and not by value.
    /// </summary>
    private uint? _RecvTS;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="RecvTS", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint RecvTS
    {
      get { return _RecvTS ?? default(uint); }
      set { _RecvTS = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool RecvTSSpecified
    {
      get { return _RecvTS != null; }
      // Setting true on an unset RecvTS stores 0 and marks it present, and setting false clears
      // it.
      set { if (value == (_RecvTS == null)) _RecvTS = value ? this.RecvTS : (uint?)null; }
    }
    private bool ShouldSerializeRecvTS() { return RecvTSSpecified; }
    private void ResetRecvTS() { RecvTSSpecified = false; }

    private uint? _ChatSeqID;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="ChatSeqID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint ChatSeqID
    {
      get { return _ChatSeqID ?? default(uint); }
      set { _ChatSeqID = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool ChatSeqIDSpecified
    {
      get { return _ChatSeqID != null; }
      // Enabling on an unset id stores 0, and disabling clears it. Repeating the current state
      // does nothing.
      set { if (value == (_ChatSeqID == null)) _ChatSeqID = value ? this.ChatSeqID : (uint?)null; }
    }
    private bool ShouldSerializeChatSeqID() { return ChatSeqIDSpecified; }
    private void ResetChatSeqID() { ChatSeqIDSpecified = false; }
  
    /// <summary>
    /// Holds fields read from the wire that this contract does not define. It is created only when
    /// GetExtensionObject is called with createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
