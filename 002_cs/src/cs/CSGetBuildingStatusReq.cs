/*
 * Protobuf-net message contract with two optional int fields, PlayerId (1) and BuildingId (2).
 * Each sits in a nullable backing field, so leaving it unassigned keeps it out of the output.
 * Getters still return 0, and the Specified members report or toggle presence.
 */
namespace cs
{
	[ProtoBuf.ProtoContract(Name="CSGetBuildingStatusReq")]
	[global::System.Serializable]
	public class CSGetBuildingStatusReq : global::ProtoBuf.IExtensible
  {
    public CSGetBuildingStatusReq() {}
    
    /// <summary>
    /// Under TwosComplement an id of -1 is written as a ten-byte varint, while non-negative ids
    /// take one byte per seven bits.
    /// </summary>
    private int? _PlayerId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="PlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PlayerId
    {
      get { return _PlayerId ?? default(int); }
      set { _PlayerId = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool PlayerIdSpecified
    {
      get { return _PlayerId != null; }
      set { if (value == (_PlayerId == null)) _PlayerId = value ? this.PlayerId : (int?)null; }
    }
    private bool ShouldSerializePlayerId() { return PlayerIdSpecified; }
    /// <summary>
    /// Found by name. It clears the field through the Specified setter, so the field is no longer
    /// serialized.
    /// </summary>
    private void ResetPlayerId() { PlayerIdSpecified = false; }
  
    private int? _BuildingId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="BuildingId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int BuildingId
    {
      get { return _BuildingId ?? default(int); }
      set { _BuildingId = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool BuildingIdSpecified
    {
      get { return _BuildingId != null; }
      // Enabling on an unset id stores 0, and disabling clears it. Repeating the current state
      // does nothing.
      set { if (value == (_BuildingId == null)) _BuildingId = value ? this.BuildingId : (int?)null; }
    }
    private bool ShouldSerializeBuildingId() { return BuildingIdSpecified; }
    private void ResetBuildingId() { BuildingIdSpecified = false; }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
