/*
 * Holds a protobuf-net request message with a required channel field (tag 1) and two optional
 * unsigned fields (tags 2 and 3), each of whose presence is tracked by a nullable backing field.
 * Each optional getter returns 0 when unset, so callers read the matching Specified flag to tell
 * an absent value from an explicit 0. The ShouldSerialize methods expose that flag, so only the
 * set optional fields are written.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace cs
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSPullChatReq")]
  public class CSPullChatReq : global::ProtoBuf.IExtensible
  {
    public CSPullChatReq() {}
    
    private EnmChatChannel _ChannelID;
    /// <summary>
    /// Required, so the field is always written, even when ChannelID holds the enum's default
    /// value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ChannelID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public EnmChatChannel ChannelID
    {
      get { return _ChannelID; }
      set { _ChannelID = value; }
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
      // Setting true on an unset field stores 0 (the getter's default), so a 0 is then sent;
      // setting false clears it back to null; setting the flag to its current state changes
      // nothing.
      set { if (value == (_ChatNum == null)) _ChatNum = value ? this.ChatNum : (uint?)null; }
    }
    private bool ShouldSerializeChatNum() { return ChatNumSpecified; }
    private void ResetChatNum() { ChatNumSpecified = false; }

    private uint? _AllianceID;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"AllianceID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint AllianceID
    {
      get { return _AllianceID ?? default(uint); }
      set { _AllianceID = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool AllianceIDSpecified
    {
      get { return _AllianceID != null; }
      set { if (value == (_AllianceID == null)) _AllianceID = value ? this.AllianceID : (uint?)null; }
    }
    private bool ShouldSerializeAllianceID() { return AllianceIDSpecified; }
    private void ResetAllianceID() { AllianceIDSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
