/*
 * Response holding two repeated lists: TerritoryArea entries at tag 1 and LevelDefenseLayout
 * entries at tag 2.
 */
namespace cs
{
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetCreationAreaInfoRes")]
	public class CSGetCreationAreaInfoRes : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The list is created once and has no setter, and protobuf-net adds decoded items into the
		/// existing instance. So the property is never null, and an empty list simply writes
		/// nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<cs.TerritoryArea> _CurAreaList = new global::System.Collections.Generic.List<cs.TerritoryArea>();
		[global::ProtoBuf.ProtoMember(1, Name=@"CurAreaList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<cs.TerritoryArea> CurAreaList
		{
			get { return _CurAreaList; }
		}
		private readonly global::System.Collections.Generic.List<cs.LevelDefenseLayout> _DefenceList = new global::System.Collections.Generic.List<cs.LevelDefenseLayout>();
		[global::ProtoBuf.ProtoMember(2, Name=@"DefenceList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<cs.LevelDefenseLayout> DefenceList
		{
			get { return _DefenceList; }
		}
		/// <summary>
		/// Holds fields whose tags this class does not declare, so they survive a decode and
		/// re-encode.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
