/*
 * Response to the area change request, carrying up to two nested messages: a TerritoryArea at tag
 * 1 and a LevelDefenseLayout at tag 2.
 */
namespace cs
{
	//使用开图返回
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSChangeAreaRes")]
	public class CSChangeAreaRes : global::ProtoBuf.IExtensible
	{
		//返回解锁ai之后信息
		private cs.TerritoryArea _EnableArea = null;
		/// <summary>
		/// A null reference is the default and is left out when serializing, so a receiver reads
		/// null for any field the sender did not set.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"EnableArea", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public cs.TerritoryArea EnableArea
		{
			get { return _EnableArea; }
			set { _EnableArea = value; }
		}
		
		private cs.LevelDefenseLayout _defenceInfo = null;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"defenceInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public cs.LevelDefenseLayout defenceInfo
		{
			get { return _defenceInfo; }
			set { _defenceInfo = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
