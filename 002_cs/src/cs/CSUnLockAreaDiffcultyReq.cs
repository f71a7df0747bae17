/*
 * Request with two optional ints, AreaID at tag 1 and CostFlag at tag 3, both stored as int? so
 * that unset ones are left out of the message.
 */
namespace cs
{
	//解锁难度请求
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSUnLockAreaDiffcultyReq")]
	public class CSUnLockAreaDiffcultyReq : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Null until assigned, and the getter falls back to 0, so read AreaIDSpecified whenever 0
		/// could be a real id.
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
		/// CostFlag sits at tag 3 here but at tag 4 in the AI unlock request, so the two messages
		/// are not interchangeable on the wire.
		/// </summary>
		private int? _CostFlag;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"CostFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int CostFlag
		{
			get { return _CostFlag ?? default(int); }
			set { _CostFlag = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool CostFlagSpecified
		{
		  get { return _CostFlag != null; }
		  // Turning the flag on for an unset CostFlag stores 0; turning it off discards the stored
		  // value.
		  set { if (value == (_CostFlag == null)) _CostFlag = value ? this.CostFlag : (int?)null; }
		}
		private bool ShouldSerializeCostFlag() { return CostFlagSpecified; }
		private void ResetCostFlag() { CostFlagSpecified = false; }
		private global::ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
