/*
 * A protobuf-net message with two optional integers: an alliance ID (field 1) and a kicked player
 * ID (field 2). Each is stored as a nullable int, so an unset field reads as 0 while its Specified
 * flag says whether it was set. protobuf-net's ShouldSerialize and Reset methods use those flags
 * to skip or clear fields.
 */
namespace cs{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CSAllianceKickRes")]
  public class CSAllianceKickRes : global::ProtoBuf.IExtensible
  {
    private int? _AllianceID;
    private int? _KickPlayerID;
    
    /// <summary>
    /// Holds protobuf extension data; GetExtensionObject creates it only when createIfMissing is
    /// true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="AllianceID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int AllianceID
    {
      // A missing value and an explicit 0 both read as 0 here; AllianceIDSpecified tells them
      // apart.
      get { return _AllianceID ?? default(int); }
      set { _AllianceID = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool AllianceIDSpecified
    {
      get { return _AllianceID != null; }
      // A change happens only when value differs from the current state. For example, true on a
      // null field passes the test (true == true) and stores 0; false clears the field.
      set { if (value == (_AllianceID == null)) _AllianceID = value ? this.AllianceID : (int?)null; }
    }
    private bool ShouldSerializeAllianceID() { return AllianceIDSpecified; }
    private void ResetAllianceID() { AllianceIDSpecified = false; }
    
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="KickPlayerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int KickPlayerID
    {
      get { return _KickPlayerID ?? default(int); }
      set { _KickPlayerID = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool KickPlayerIDSpecified
    {
      get { return _KickPlayerID != null; }
      // Works like AllianceIDSpecified: setting true on an unset field stores 0, and setting false
      // clears it.
      set { if (value == (_KickPlayerID == null)) _KickPlayerID = value ? this.KickPlayerID : (int?)null; }
    }
    private bool ShouldSerializeKickPlayerID() { return KickPlayerIDSpecified; }
    private void ResetKickPlayerID() { KickPlayerIDSpecified = false; }
  }
}
