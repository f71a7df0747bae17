/*
 * Defines three small protobuf-net messages: a string key/value pair, an item given by type,
 * subtype and count, and a list that carries any number of items. Every scalar member is marked
 * required, so each has a plain backing field with no presence tracking and is always written. The
 * list nests Item messages as a repeated field under tag 1. Each type keeps undeclared incoming
 * fields in its own extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace cs
{
  [Serializable, global::ProtoBuf.ProtoContract(Name = @"KeyValue")]
  public class KeyValue : global::ProtoBuf.IExtensible
  {
    public KeyValue() {}
    
    private string _key;
    /// <summary>
    /// Required strings have no empty-string fallback, so an instance that was never assigned
    /// returns null from this getter.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string key
    {
      get { return _key; }
      set { _key = value; }
    }
    
    private string _value;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string value
    {
      get { return _value; }
      set { _value = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [Serializable, global::ProtoBuf.ProtoContract(Name = @"Item")]
  public class Item : global::ProtoBuf.IExtensible
  {
    public Item() {}
    
    /// <summary>
    /// A required int with no nullable backing, so a fresh Item reads 0 for Type, SubType and num
    /// until they are assigned.
    /// </summary>
    private int _Type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Type
    {
      get { return _Type; }
      set { _Type = value; }
    }
    
    private int _SubType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"SubType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SubType
    {
      get { return _SubType; }
      set { _SubType = value; }
    }
    
    private int _num;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int num
    {
      get { return _num; }
      set { _num = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [Serializable, global::ProtoBuf.ProtoContract(Name = @"ItemList")]
  public class ItemList : global::ProtoBuf.IExtensible
  {
    public ItemList() {}
    
    /// <summary>
    /// Readonly and exposed without a setter: the serializer appends decoded Item entries to this
    /// existing list, and callers add or clear items in place rather than replacing it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Item> _item = new global::System.Collections.Generic.List<Item>();
    [global::ProtoBuf.ProtoMember(1, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Item> item
    {
      get { return _item; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
