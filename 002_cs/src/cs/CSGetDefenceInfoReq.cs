/*
 * Fieldless request: sending it is the whole signal, and only the lazily created extension object
 * can carry any data.
 */
namespace cs
{
	//获取防守信息请求
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetDefenceInfoReq")]
	public class CSGetDefenceInfoReq : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
