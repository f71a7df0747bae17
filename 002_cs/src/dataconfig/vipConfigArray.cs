/*
 * Holds a set of VIPConfig records, each with its nested resource and gift lists, as one
 * protobuf-net message for a single read or write.
 */
#pragma warning disable CS1591, CS0612, CS3021
namespace dataconfig
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"VIPConfigArray")]
  public partial class VIPConfigArray : global::ProtoBuf.IExtensible
  {
    private readonly global::System.Collections.Generic.List<VIPConfig> _items = new global::System.Collections.Generic.List<VIPConfig>();
    [global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<VIPConfig> items
    {
      get { return _items; }
    }

    /// <summary>
    /// Keeps fields whose numbers this class does not declare, so reading and then writing the set
    /// does not drop them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#pragma warning restore CS1591, CS0612, CS3021
