/*
 * Holds two protobuf-net message contracts. AllianceUserType pairs a required unsigned alliance id
 * with a repeated list of unsigned player ids. CSChatReq nests it as optional field 4, next to a
 * required channel and message, an optional byte payload and an optional target player id.
 * Required members are plain fields written on every serialize, while optional ones use null for
 * absence and rely on Specified and ShouldSerialize members to decide what is emitted. Both
 * classes keep a lazily created extension store for unknown fields.
 */
namespace cs
{
	[ProtoBuf.ProtoContract(Name="AllianceUserType")]
	[global::System.Serializable]
	public class AllianceUserType : global::ProtoBuf.IExtensible
  {
    public AllianceUserType() {}
    
    /// <summary>
    /// Required, so it is always written, and an id that was never assigned goes out as 0.
    /// </summary>
    private uint _AllianceID;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="AllianceID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint AllianceID
    {
      get { return _AllianceID; }
      set { _AllianceID = value; }
    }
    /// <summary>
    /// Repeated and not packed, so each id is written as its own tagged varint. The list is created
    /// once and is never null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _PlayerID = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(2, Name="PlayerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> PlayerID
    {
      get { return _PlayerID; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
	[ProtoBuf.ProtoContract(Name="CSChatReq")]
	[global::System.Serializable]
	public class CSChatReq : global::ProtoBuf.IExtensible
  {
    public CSChatReq() {}
    
    /// <summary>
    /// Written as the enum's underlying integer. Because the field is required, the default enum
    /// value is sent if it was never assigned.
    /// </summary>
    private EnmChatChannel _ChannelID;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="ChannelID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public EnmChatChannel ChannelID
    {
      get { return _ChannelID; }
      set { _ChannelID = value; }
    }
    /// <summary>
    /// Required string with no presence flag, so it is written on every serialize.
    /// </summary>
    private string _Msg;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="Msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Msg
    {
      get { return _Msg; }
      set { _Msg = value; }
    }
    private byte[] _Body;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="Body", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
      // The getter returns null rather than an empty array, so setting this true on an unset Body
      // leaves it null. Setting false clears a payload that is present.
      set { if (value == (_Body == null)) _Body = value ? this.Body : (byte[])null; }
    }
    private bool ShouldSerializeBody() { return BodySpecified; }
    private void ResetBody() { BodySpecified = false; }

    /// <summary>
    /// Null means the nested message is left out. A non-null instance is written as a
    /// length-delimited sub-message even when it is empty.
    /// </summary>
    private AllianceUserType _AllianceUser = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="AllianceUser", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public AllianceUserType AllianceUser
    {
      get { return _AllianceUser; }
      set { _AllianceUser = value; }
    }
    /// <summary>
    /// Nullable so that player id 0 can still be sent explicitly. When unset, the getter yields 0
    /// and the field is skipped.
    /// </summary>
    private uint? _ToPlayerID;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="ToPlayerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint ToPlayerID
    {
      get { return _ToPlayerID ?? default(uint); }
      set { _ToPlayerID = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool ToPlayerIDSpecified
    {
      get { return _ToPlayerID != null; }
      set { if (value == (_ToPlayerID == null)) _ToPlayerID = value ? this.ToPlayerID : (uint?)null; }
    }
    private bool ShouldSerializeToPlayerID() { return ToPlayerIDSpecified; }
    private void ResetToPlayerID() { ToPlayerIDSpecified = false; }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
