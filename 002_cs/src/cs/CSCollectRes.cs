/*
 * Protobuf-net message contract whose single field is repeated field 1, a BuildingInfo list, plus
 * a lazily created extension store for unknown fields.
 */
namespace cs
{
	[ProtoBuf.ProtoContract(Name="CSCollectRes")]
	[global::System.Serializable]
	public class CSCollectRes : global::ProtoBuf.IExtensible
  {
    public CSCollectRes() {}
    
    /// <summary>
    /// Never null and has no setter. Decoding fills it by appending, and an empty list writes
    /// nothing.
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
