/*
 * Message pairing an optional TerritoryId at tag 1 with a repeated list of DefensePoint entries at
 * tag 2. It is reused inside the defense and area responses and in the set-defense request.
 */
namespace cs
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LevelDefenseLayout")]
	public class LevelDefenseLayout : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// An unset TerritoryId reads as 0 but is not serialized; TerritoryIdSpecified shows
		/// whether it was given.
		/// </summary>
		private int? _TerritoryId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"TerritoryId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int TerritoryId
		{
			get { return _TerritoryId ?? default(int); }
			set { _TerritoryId = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool TerritoryIdSpecified
		{
		  get { return _TerritoryId != null; }
		  set { if (value == (_TerritoryId == null)) _TerritoryId = value ? this.TerritoryId : (int?)null; }
		}
		private bool ShouldSerializeTerritoryId() { return TerritoryIdSpecified; }
		private void ResetTerritoryId() { TerritoryIdSpecified = false; }
		/// <summary>
		/// The list keeps its instance for the object's whole life, and protobuf-net appends to it.
		/// So merging data into an object that already holds points adds to them rather than
		/// replacing them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<cs.DefensePoint> _DefensePoint = new global::System.Collections.Generic.List<cs.DefensePoint>();
		[global::ProtoBuf.ProtoMember(2, Name=@"DefensePoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<cs.DefensePoint> DefensePoint
		{
			get { return _DefensePoint; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
