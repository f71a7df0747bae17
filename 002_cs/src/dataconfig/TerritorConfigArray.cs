/*
 * Holds a set of TerritorConfig records as one protobuf-net message, so the whole set is read or
 * written in a single call.
 */
#pragma warning disable CS1591, CS0612, CS3021
namespace dataconfig
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TerritorConfigArray")]
  public partial class TerritorConfigArray : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Readonly and getter-only: deserializing appends each field 1 entry to this list, which is
    /// therefore never null; an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TerritorConfig> _items = new global::System.Collections.Generic.List<TerritorConfig>();
    [global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TerritorConfig> items
    {
      get { return _items; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#pragma warning restore CS1591, CS0612, CS3021
