/*
 * Holds a set of TvTEnvironment records as one protobuf-net message, so every record is read or
 * written in a single call.
 */
#pragma warning disable CS1591, CS0612, CS3021
namespace dataconfig
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TvTEnvironmentArray")]
  public partial class TvTEnvironmentArray : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Never null, since it is built here and has no setter; on read, protobuf-net adds each field
    /// 1 entry to it in order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TvTEnvironment> _items = new global::System.Collections.Generic.List<TvTEnvironment>();
    [global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TvTEnvironment> items
    {
      get { return _items; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#pragma warning restore CS1591, CS0612, CS3021
