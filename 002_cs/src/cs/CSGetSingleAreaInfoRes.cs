/*
 * Response wrapping a single TerritoryArea at tag 1.
 */
namespace cs
{
	//获取单一区域信息返回
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetSingleAreaInfoRes")]
	public class CSGetSingleAreaInfoRes : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Stays null when the sender leaves it out, so readers must check for null before use;
		/// DefaultValue(null) marks null as the omitted state.
		/// </summary>
		private cs.TerritoryArea _SingleAreaInfo = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"SingleAreaInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public cs.TerritoryArea SingleAreaInfo
		{
			get { return _SingleAreaInfo; }
			set { _SingleAreaInfo = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
