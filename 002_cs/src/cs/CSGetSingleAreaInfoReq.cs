/*
 * Request naming one area through an optional int AreaID at tag 1.
 */
namespace cs
{
	//获取单一区域信息请求
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetSingleAreaInfoReq")]
	public class CSGetSingleAreaInfoReq : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// An unset AreaID reads as 0 but is not sent, so a receiver can still tell "no id" apart
		/// from id 0 by its own presence check.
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
		  // Setting AreaIDSpecified to true on an unset field stores 0; setting it to false drops
		  // any stored id.
		  set { if (value == (_AreaID == null)) _AreaID = value ? this.AreaID : (int?)null; }
		}
		private bool ShouldSerializeAreaID() { return AreaIDSpecified; }
		private void ResetAreaID() { AreaIDSpecified = false; }
		private global::ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
