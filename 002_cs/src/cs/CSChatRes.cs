/*
 * Protobuf-net message contract with one optional string field, Msg, whose getter returns an empty
 * string when unset so callers never see null.
 */
namespace cs
{
	[ProtoBuf.ProtoContract(Name="CSChatRes")]
	[global::System.Serializable]
	public class CSChatRes : global::ProtoBuf.IExtensible
  {
    public CSChatRes() {}
    
    private string _Msg;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="Msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Msg
    {
      // Reads cannot tell unset from empty. A fresh instance gives "" with MsgSpecified false,
      // while assigning "" sets MsgSpecified true and writes an empty field.
      get { return _Msg ?? ""; }
      set { _Msg = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool MsgSpecified
    {
      get { return _Msg != null; }
      // Setting true on an unset Msg stores "", and setting false removes it.
      set { if (value == (_Msg == null)) _Msg = value ? this.Msg : (string)null; }
    }
    private bool ShouldSerializeMsg() { return MsgSpecified; }
    private void ResetMsg() { MsgSpecified = false; }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
