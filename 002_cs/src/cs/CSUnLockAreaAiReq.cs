/*
 * Request with three optional ints: AreaID at tag 1, Ai at tag 3 and CostFlag at tag 4. Each is
 * held in an int? so an unset field is omitted rather than sent as 0, and tag 2 is not used by
 * this class.
 */
namespace cs
{
	//解锁ai请求
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSUnLockAreaAiReq")]
	public class CSUnLockAreaAiReq : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Reads as 0 when unset, so check AreaIDSpecified to know whether a value was actually
		/// given.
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
		
		private int? _Ai;
		/// <summary>
		/// Tags must match the other side's schema; renumbering Ai or CostFlag would make peers
		/// read each other's values under the wrong field.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Ai", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Ai
		{
			get { return _Ai ?? default(int); }
			set { _Ai = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool AiSpecified
		{
		  get { return _Ai != null; }
		  // No-op when the flag already matches. For example, Ai = 5 followed by AiSpecified =
		  // true keeps 5, while AiSpecified = false resets it to null.
		  set { if (value == (_Ai == null)) _Ai = value ? this.Ai : (int?)null; }
		}
		private bool ShouldSerializeAi() { return AiSpecified; }
		private void ResetAi() { AiSpecified = false; }
		
		private int? _CostFlag;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"CostFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
		  // With TwosComplement, a negative value is written as a ten-byte varint, while small
		  // positive values stay short.
		  set { if (value == (_CostFlag == null)) _CostFlag = value ? this.CostFlag : (int?)null; }
		}
		private bool ShouldSerializeCostFlag() { return CostFlagSpecified; }
		private void ResetCostFlag() { CostFlagSpecified = false; }
		private global::ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
