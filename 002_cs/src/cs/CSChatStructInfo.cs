/*
 * Defines a protobuf-net message of nine optional fields, numbered 1 to 9: two strings (player
 * name and text) and seven unsigned integers. Each field is kept in a nullable backing field,
 * where null means the field is absent. The public property reads back "" or 0 when the field is
 * absent. The matching Specified property reports whether a value is present, and the private
 * ShouldSerialize and Reset methods follow the protobuf-net naming pattern so that only present
 * fields are written. Fields the contract does not declare are held in the extension object.
 */
namespace cs
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSChatStructInfo")]
  public class CSChatStructInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Null in any of these backing fields means the field is absent and will not be written. Any
    /// assigned value, even "" or 0, counts as present.
    /// </summary>
    private string _PlayerName;
    private uint? _PlayerID;
    private uint? _RankNum;
    private uint? _PlayerColor;
    private uint? _RankType;
    private uint? _Index;
    private string _Text;
    private uint? _Time;
    private uint? _LegionIndex;
    /// <summary>
    /// Stays null until GetExtensionObject is asked to create it, and then holds unknown fields
    /// read from the wire.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Field 1 is a length-prefixed string. Assigning null through the setter clears its presence,
    /// while the getter still returns "" in that case.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"PlayerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string PlayerName
    {
      get { return _PlayerName ?? ""; }
      set { _PlayerName = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool PlayerNameSpecified
    {
      get { return _PlayerName != null; }
      // The assignment runs only when it changes presence. Setting true while the field is null
      // stores the getter's fallback "", so an empty name becomes present. Setting false while a
      // value is held stores null. Setting true on a held value, or false on an absent one,
      // changes nothing.
      set { if (value == (_PlayerName == null)) _PlayerName = value ? PlayerName : (string)null; }
    }
    /// <summary>
    /// Both delegate to PlayerNameSpecified, so clearing the field and skipping it on write depend
    /// on the same null check.
    /// </summary>
    private bool ShouldSerializePlayerName() { return PlayerNameSpecified; }
    private void ResetPlayerName() { PlayerNameSpecified = false; }

    /// <summary>
    /// TwosComplement writes a plain varint. Assigning 0 still marks the field present, so it is
    /// sent as 0 rather than left out.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"PlayerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint PlayerID
    {
      get { return _PlayerID ?? default(uint); }
      set { _PlayerID = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool PlayerIDSpecified
    {
      get { return _PlayerID != null; }
      // Setting true on an absent ID stores the getter's fallback, for example 0, so a zero is
      // then serialized explicitly.
      set { if (value == (_PlayerID == null)) _PlayerID = value ? PlayerID : (uint?)null; }
    }
    private bool ShouldSerializePlayerID() { return PlayerIDSpecified; }
    private void ResetPlayerID() { PlayerIDSpecified = false; }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"RankNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint RankNum
    {
      get { return _RankNum ?? default(uint); }
      set { _RankNum = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool RankNumSpecified
    {
      get { return _RankNum != null; }
      set { if (value == (_RankNum == null)) _RankNum = value ? RankNum : (uint?)null; }
    }
    private bool ShouldSerializeRankNum() { return RankNumSpecified; }
    private void ResetRankNum() { RankNumSpecified = false; }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"PlayerColor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint PlayerColor
    {
      get { return _PlayerColor ?? default(uint); }
      set { _PlayerColor = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool PlayerColorSpecified
    {
      get { return _PlayerColor != null; }
      set { if (value == (_PlayerColor == null)) _PlayerColor = value ? PlayerColor : (uint?)null; }
    }
    private bool ShouldSerializePlayerColor() { return PlayerColorSpecified; }
    private void ResetPlayerColor() { PlayerColorSpecified = false; }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"RankType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint RankType
    {
      get { return _RankType ?? default(uint); }
      set { _RankType = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool RankTypeSpecified
    {
      get { return _RankType != null; }
      set { if (value == (_RankType == null)) _RankType = value ? RankType : (uint?)null; }
    }
    private bool ShouldSerializeRankType() { return RankTypeSpecified; }
    private void ResetRankType() { RankTypeSpecified = false; }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"Index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint Index
    {
      get { return _Index ?? default(uint); }
      set { _Index = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool IndexSpecified
    {
      get { return _Index != null; }
      set { if (value == (_Index == null)) _Index = value ? Index : (uint?)null; }
    }
    private bool ShouldSerializeIndex() { return IndexSpecified; }
    private void ResetIndex() { IndexSpecified = false; }

    /// <summary>
    /// Field 7 follows the same presence rules as PlayerName: null means absent, and the getter
    /// falls back to "".
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"Text", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Text
    {
      get { return _Text ?? ""; }
      set { _Text = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool TextSpecified
    {
      get { return _Text != null; }
      set { if (value == (_Text == null)) _Text = value ? Text : (string)null; }
    }
    private bool ShouldSerializeText() { return TextSpecified; }
    private void ResetText() { TextSpecified = false; }

    /// <summary>
    /// Field 8 holds a uint, so a value read back as 0 may be either an explicit 0 or an absent
    /// field. TimeSpecified tells the two apart.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"Time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint Time
    {
      get { return _Time ?? default(uint); }
      set { _Time = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool TimeSpecified
    {
      get { return _Time != null; }
      set { if (value == (_Time == null)) _Time = value ? Time : (uint?)null; }
    }
    private bool ShouldSerializeTime() { return TimeSpecified; }
    private void ResetTime() { TimeSpecified = false; }

    /// <summary>
    /// Field 9 is the last declared field. Any higher field numbers read from the wire go to the
    /// extension object.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"LegionIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint LegionIndex
    {
      get { return _LegionIndex ?? default(uint); }
      set { _LegionIndex = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool LegionIndexSpecified
    {
      get { return _LegionIndex != null; }
      set { if (value == (_LegionIndex == null)) _LegionIndex = value ? LegionIndex : (uint?)null; }
    }
    private bool ShouldSerializeLegionIndex() { return LegionIndexSpecified; }
    private void ResetLegionIndex() { LegionIndexSpecified = false; }
    /// <summary>
    /// Explicit interface implementation, so it is reached only through IExtensible. The ref lets
    /// the library create and store the extension object in place when createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
