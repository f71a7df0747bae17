/*
 * Defines a protobuf-net message of three required single-precision coordinates, fields 1 to 3.
 * They have no presence tracking, so all three are always written, with 0 for any value not set.
 * Unknown fields are kept in the extension object.
 */
using ProtoBuf;
namespace cs
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSVector3")]
  public class CSVector3 : global::ProtoBuf.IExtensible
  {
    private float _x;
    private float _y;
    private float _z;
    private global::ProtoBuf.IExtension extensionObject;
    
    /// <summary>
    /// FixedSize writes each float as a fixed 4-byte value, and IsRequired makes the field written
    /// even when its value is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float x
    {
      get { return _x; }
      set { _x = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float y
    {
      get { return _y; }
      set { _y = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"z", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float z
    {
      get { return _z; }
      set { _z = value; }
    }
    /// <summary>
    /// Reached only through IExtensible, and it creates the extension store on demand when
    /// createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
