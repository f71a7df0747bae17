/*
 * Protobuf-net message contract holding only repeated field 1, a BuildingInfo list, plus an
 * extension store that is created on demand for unknown fields.
 */
namespace cs
{
	[ProtoBuf.ProtoContract(Name="CSGetBuildingsInfoRes")]
	[global::System.Serializable]
	public class CSGetBuildingsInfoRes : global::ProtoBuf.IExtensible
  {
    public CSGetBuildingsInfoRes() {}
    
    /// <summary>
    /// Exists from construction and cannot be replaced. Decoded entries are appended, and an empty
    /// list produces no bytes for field 1.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BuildingInfo> _Buildings = new global::System.Collections.Generic.List<BuildingInfo>();
    [global::ProtoBuf.ProtoMember(1, Name="Buildings", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BuildingInfo> Buildings
    {
      get { return _Buildings; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
