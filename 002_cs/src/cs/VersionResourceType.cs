/*
 * Describes a protobuf-net message of four strings. Three are required and always written, and the
 * fourth, at tag 4, is optional and tracked for presence. The optional member uses a nullable
 * backing field with a Specified flag and a ShouldSerialize/Reset pair, so it is sent only after
 * being assigned. Undeclared incoming fields are preserved in the extension object.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;
namespace cs
{
  [Serializable, global::ProtoBuf.ProtoContract(Name = @"VersionResourceType")]
  public class VersionResourceType : global::ProtoBuf.IExtensible
  {
    public VersionResourceType() {}
    
    private string _GameVersion;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"GameVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string GameVersion
    {
      // Required strings return null when never assigned, unlike ResourceVersion, which reads as
      // an empty string.
      get { return _GameVersion; }
      set { _GameVersion = value; }
    }
    
    private string _OsType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"OsType", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string OsType
    {
      get { return _OsType; }
      set { _OsType = value; }
    }
    
    private string _ChanMerchant;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"ChanMerchant", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string ChanMerchant
    {
      get { return _ChanMerchant; }
      set { _ChanMerchant = value; }
    }
    
    private string _ResourceVersion;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ResourceVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string ResourceVersion
    {
      get { return _ResourceVersion ?? (string)""; }
      set { _ResourceVersion = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool ResourceVersionSpecified
    {
      get { return _ResourceVersion != null; }
      set 
      { 
        // Acts only on a change of state: true on an unset value stores "", and false on a set
        // value stores null.
        if(value == (_ResourceVersion == null))
          _ResourceVersion = value ? this.ResourceVersion : (string)null;
      }
    }
    private bool ShouldSerializeResourceVersion() { return ResourceVersionSpecified; }
    private void ResetResourceVersion() { ResourceVersionSpecified = false; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
