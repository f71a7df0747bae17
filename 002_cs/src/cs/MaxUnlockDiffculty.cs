/*
 * Pairs an optional AreaID at tag 1 with an optional MaxDiffculty int at tag 2;
 * CSGetDefenceInfoRes carries a list of these.
 */
namespace cs
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MaxUnlockDiffculty")]
	public class MaxUnlockDiffculty : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Each int? stays null until set, so an entry may omit either number, and the getter then
		/// reports 0.
		/// </summary>
		private int? _AreaID;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"AreaID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int AreaID
		{
			get { return _AreaID ?? default(int); }
			set { _AreaID = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool AreaIDSpecified
		{
		  get { return _AreaID != null; }
		  set { if (value == (_AreaID == null)) _AreaID = value ? this.AreaID : (int?)null; }
		}
		private bool ShouldSerializeAreaID() { return AreaIDSpecified; }
		private void ResetAreaID() { AreaIDSpecified = false; }
		
		/// <summary>
		/// Both fields use TwosComplement, the plain varint form, so a negative value costs ten
		/// bytes on the wire.
		/// </summary>
		private int? _MaxDiffculty;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"MaxDiffculty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int MaxDiffculty
		{
			get { return _MaxDiffculty ?? default(int); }
			set { _MaxDiffculty = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool MaxDiffcultySpecified
		{
		  get { return _MaxDiffculty != null; }
		  // Example: MaxDiffculty = 3 followed by MaxDiffcultySpecified = false leaves null, and
		  // the getter returns 0; setting the flag to true again stores 0, not 3.
		  set { if (value == (_MaxDiffculty == null)) _MaxDiffculty = value ? this.MaxDiffculty : (int?)null; }
		}
		private bool ShouldSerializeMaxDiffculty() { return MaxDiffcultySpecified; }
		private void ResetMaxDiffculty() { MaxDiffcultySpecified = false; }
		/// <summary>
		/// Keeps unknown fields from a newer schema so they survive a decode and re-encode.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
