/*
 * Response listing TerritoryArea entries after a difficulty unlock, at repeated tag 1; its layout
 * matches the AI unlock response.
 */
namespace cs
{
	//解锁难度返回
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSUnLockAreaDiffcultyRes")]
	public class CSUnLockAreaDiffcultyRes : global::ProtoBuf.IExtensible
	{
		//解锁后的区域信息
		private readonly global::System.Collections.Generic.List<cs.TerritoryArea> _UnlockArea = new global::System.Collections.Generic.List<cs.TerritoryArea>();
		/// <summary>
		/// A read-only reference that is filled in place during decode, so it is never null; add to
		/// it rather than replacing it.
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
