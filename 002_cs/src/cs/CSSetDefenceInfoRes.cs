/*
 * Response carrying one LevelDefenseLayout at tag 1 after a defense edit.
 */
namespace cs
{
	//修改编辑防守信息返回
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSSetDefenceInfoRes")]
	public class CSSetDefenceInfoRes : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Left null and unsent when the sender does not fill it. The property here is named
		/// DefenceInfo while the request uses DefenceSet; both sit at tag 1.
		/// </summary>
		private cs.LevelDefenseLayout _DefenceInfo = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"DefenceInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public cs.LevelDefenseLayout DefenceInfo
		{
			get { return _DefenceInfo; }
			set { _DefenceInfo = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
