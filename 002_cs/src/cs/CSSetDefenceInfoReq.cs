/*
 * Request carrying one LevelDefenseLayout at tag 1 as the defense setup to apply.
 */
namespace cs
{
	//修改编辑防守信息
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSSetDefenceInfoReq")]
	public class CSSetDefenceInfoReq : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Null by default and then not written, so sending a fresh instance without assigning
		/// DefenceSet produces an empty message body.
		/// </summary>
		private cs.LevelDefenseLayout _DefenceSet = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"DefenceSet", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public cs.LevelDefenseLayout DefenceSet
		{
			get { return _DefenceSet; }
			set { _DefenceSet = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
