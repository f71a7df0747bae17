/*
 * Request message with no fields of its own, so an empty body is its whole content; the extension
 * object still keeps any unknown fields it receives.
 */
namespace cs
{
	//获取开图信息协议  （请求空包）
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetCreationAreaInfoReq")]
	public class CSGetCreationAreaInfoReq : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
