/*
 * Protobuf-net message contract carrying a single optional int, BuildingId, as field 1. It is
 * tracked with a nullable, so an explicit 0 is sent while an unassigned id is left out.
 */
namespace cs
{
	[ProtoBuf.ProtoContract(Name="CSCollectReq")]
	[global::System.Serializable]
	public class CSCollectReq : global::ProtoBuf.IExtensible
  {
    public CSCollectReq() {}
    
    private int? _BuildingId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="BuildingId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
      // Changes presence only when the new value differs from the current state. Enabling it on an
      // unset id stores 0.
      set { if (value == (_BuildingId == null)) _BuildingId = value ? this.BuildingId : (int?)null; }
    }
    /// <summary>
    /// Protobuf-net finds this by name and writes field 1 only when it returns true.
    /// </summary>
    private bool ShouldSerializeBuildingId() { return BuildingIdSpecified; }
    private void ResetBuildingId() { BuildingIdSpecified = false; }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
