/*
 * Protobuf-net message contract whose only content is repeated field 1, a list of BuildingInfo
 * entries that exists from construction, plus a lazily created store for unknown fields.
 */
namespace cs
{
	[ProtoBuf.ProtoContract(Name="CSBuildingBoostRes")]
	[global::System.Serializable]
	public class CSBuildingBoostRes : global::ProtoBuf.IExtensible
  {
    public CSBuildingBoostRes() {}
    
    /// <summary>
    /// Readonly and never null. With no setter, deserialization appends into this list, and callers
    /// add or clear items in place.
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
