/*
 * Response pairing a repeated list of MaxUnlockDiffculty entries at tag 1 with a repeated list of
 * LevelDefenseLayout entries at tag 2.
 */
namespace cs
{
	//获取防守信息
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetDefenceInfoRes")]
	public class CSGetDefenceInfoRes : global::ProtoBuf.IExtensible
	{
		//已开启项数据
		private readonly global::System.Collections.Generic.List<cs.MaxUnlockDiffculty> _MaxDiffcultyInfo = new global::System.Collections.Generic.List<cs.MaxUnlockDiffculty>();
		/// <summary>
		/// This getter-only list is filled in place during deserialization, so callers add to it
		/// rather than replace it; the order on the wire is the list order.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name=@"MaxDiffcultyInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<cs.MaxUnlockDiffculty> MaxDiffcultyInfo
		{
			get { return _MaxDiffcultyInfo; }
		}
		private readonly global::System.Collections.Generic.List<cs.LevelDefenseLayout> _DefenceList = new global::System.Collections.Generic.List<cs.LevelDefenseLayout>();
		[global::ProtoBuf.ProtoMember(2, Name=@"DefenceList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<cs.LevelDefenseLayout> DefenceList
		{
			get { return _DefenceList; }
		}
		/// <summary>
		/// Created only when protobuf-net asks with createIfMissing true, so it stays null for
		/// messages that carry no unknown fields.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
