/*
 * Holds a protobuf-net response message carrying a repeated byte-array field (tag 1) and an
 * optional unsigned ChatNum (tag 2), whose presence is tracked by a nullable backing field and
 * exposed through ChatNumSpecified.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace cs
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSPullChatRes")]
  public class CSPullChatRes : global::ProtoBuf.IExtensible
  {
    public CSPullChatRes() {}
    

    /// <summary>
    /// The list is created once and has no setter, so callers and deserialization add to this same
    /// instance; an empty list writes no tag-1 entries.
    /// </summary>
    private readonly global::System.Collections.Generic.List<byte[]> _Body = new global::System.Collections.Generic.List<byte[]>();
    [global::ProtoBuf.ProtoMember(1, Name=@"Body", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<byte[]> Body
    {
      get { return _Body; }
    }
  
    private uint? _ChatNum;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ChatNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint ChatNum
    {
      get { return _ChatNum ?? default(uint); }
      set { _ChatNum = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool ChatNumSpecified
    {
      get { return _ChatNum != null; }
      // Same presence rule as the request: marking an unset value specified stores 0, and marking
      // it unspecified clears it.
      set { if (value == (_ChatNum == null)) _ChatNum = value ? this.ChatNum : (uint?)null; }
    }
    private bool ShouldSerializeChatNum() { return ChatNumSpecified; }
    private void ResetChatNum() { ChatNumSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
