/*
 * Response listing the TerritoryArea entries returned after the unlock, at repeated tag 1.
 */
namespace cs
{
	//解锁ai返回
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSUnLockAreaAiRes")]
	public class CSUnLockAreaAiRes : global::ProtoBuf.IExtensible
	{
		//解锁之后的信息
		private readonly global::System.Collections.Generic.List<cs.TerritoryArea> _UnlockArea = new global::System.Collections.Generic.List<cs.TerritoryArea>();
		/// <summary>
		/// Getter-only and never null; protobuf-net fills it by appending decoded items. An empty
		/// list writes no bytes, so receivers cannot distinguish an empty list from an absent one.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name=@"UnlockArea", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<cs.TerritoryArea> UnlockArea
		{
			get { return _UnlockArea; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
