/*
 * Request carrying only an optional CostFlag int at tag 1, with no area named.
 */
namespace cs
{
	//一键解锁所有
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSUnlockAllDiffcultyReq")]
	public class CSUnlockAllDiffcultyReq : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// Null means not sent; the getter then gives 0, and ShouldSerializeCostFlag keeps the
		/// field off the wire.
		/// </summary>
		private int? _CostFlag;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"CostFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
		  // Setting true on an unset field stores 0 and setting false clears it; repeating the
		  // current state changes nothing.
		  set { if (value == (_CostFlag == null)) _CostFlag = value ? this.CostFlag : (int?)null; }
		}
		private bool ShouldSerializeCostFlag() { return CostFlagSpecified; }
		private void ResetCostFlag() { CostFlagSpecified = false; }
		private global::ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
