/*
 * Request message serialized with protobuf-net that carries two optional ints: CurArea at tag 1
 * and CurAI at tag 3. Each value is kept in an int? field that stays null until assigned, so an
 * unset field can be told apart from an explicit 0.
 */
namespace cs
{
	//使用开图请求
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSChangeAreaReq")]
	public class CSChangeAreaReq : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Null means absent. The getter then reports 0, and ShouldSerializeCurArea keeps the field
		/// off the wire.
		/// </summary>
		private int? _CurArea;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"CurArea", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int CurArea
		{
			get { return _CurArea ?? default(int); }
			set { _CurArea = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool CurAreaSpecified
		{
		  get { return _CurArea != null; }
		  // This only acts when the requested state differs from the current one: true on an unset
		  // field stores 0, and false on a set field clears it back to null.
		  set { if (value == (_CurArea == null)) _CurArea = value ? this.CurArea : (int?)null; }
		}
		private bool ShouldSerializeCurArea() { return CurAreaSpecified; }
		private void ResetCurArea() { CurAreaSpecified = false; }
		
		private int? _CurAI;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"CurAI", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int CurAI
		{
			get { return _CurAI ?? default(int); }
			set { _CurAI = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool CurAISpecified
		{
		  get { return _CurAI != null; }
		  set { if (value == (_CurAI == null)) _CurAI = value ? this.CurAI : (int?)null; }
		}
		private bool ShouldSerializeCurAI() { return CurAISpecified; }
		private void ResetCurAI() { CurAISpecified = false; }
		private global::ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
