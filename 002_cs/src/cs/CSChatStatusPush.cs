/*
 * Protobuf-net message contract combining a repeated list of chat channel enums (field 1) with
 * optional ChatCount, Msg and Body fields. Each optional field uses null for absence. When unset,
 * ChatCount reads as 0 and Msg as an empty string, while Body reads as null. Specified properties
 * expose and toggle presence, and the ShouldSerialize methods let the serializer skip absent
 * fields.
 */
namespace cs
{
	[ProtoBuf.ProtoContract(Name="CSChatStatusPush")]
	[global::System.Serializable]
	public class CSChatStatusPush : global::ProtoBuf.IExtensible
  {
    public CSChatStatusPush() {}
    
    /// <summary>
    /// Each channel is written as a separate varint of its enum value. The list is created once and
    /// is empty, not null, when nothing was received.
    /// </summary>
    private readonly global::System.Collections.Generic.List<EnmChatChannel> _ChannelID = new global::System.Collections.Generic.List<EnmChatChannel>();
    [global::ProtoBuf.ProtoMember(1, Name="ChannelID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<EnmChatChannel> ChannelID
    {
      get { return _ChannelID; }
    }

    private int? _ChatCount;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="ChatCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ChatCount
    {
      get { return _ChatCount ?? default(int); }
      set { _ChatCount = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool ChatCountSpecified
    {
      get { return _ChatCount != null; }
      // If ChatCount is unset, setting this true stores 0, so a zero count is then sent
      // explicitly.
      set { if (value == (_ChatCount == null)) _ChatCount = value ? this.ChatCount : (int?)null; }
    }
    private bool ShouldSerializeChatCount() { return ChatCountSpecified; }
    private void ResetChatCount() { ChatCountSpecified = false; }
  
    private string _Msg;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="Msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Msg
    {
      get { return _Msg ?? ""; }
      set { _Msg = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool MsgSpecified
    {
      get { return _Msg != null; }
      // Setting true on an unset Msg stores the getter's empty string, so an empty field is then
      // written.
      set { if (value == (_Msg == null)) _Msg = value ? this.Msg : (string)null; }
    }
    private bool ShouldSerializeMsg() { return MsgSpecified; }
    private void ResetMsg() { MsgSpecified = false; }
  
    private byte[] _Body;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="Body", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] Body
    {
      get { return _Body; }
    set { _Body = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool BodySpecified
    {
      get { return _Body != null; }
      // Setting true while Body is null keeps it null, because the getter has no fallback value.
      set { if (value == (_Body == null)) _Body = value ? this.Body : (byte[])null; }
    }
    private bool ShouldSerializeBody() { return BodySpecified; }
    private void ResetBody() { BodySpecified = false; }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
