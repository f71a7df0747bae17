/*
 * Protobuf-net message contract with two optional int fields, BuildingId (1) and CostFlag (2).
 * Each is stored as a nullable, so presence is tracked separately from value. Getters fall back to
 * 0, the Specified pair reports and toggles presence, and ShouldSerialize decides what is written,
 * so unset fields are left out.
 */
namespace cs
{
	[ProtoBuf.ProtoContract(Name="CSBuildingUpgradeReq")]
	[global::System.Serializable]
	public class CSBuildingUpgradeReq : global::ProtoBuf.IExtensible
  {
    public CSBuildingUpgradeReq() {}
    
    private int? _BuildingId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="BuildingId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int BuildingId
    {
      get { return _BuildingId ?? default(int); }
      set { _BuildingId = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool BuildingIdSpecified
    {
      get { return _BuildingId != null; }
      set { if (value == (_BuildingId == null)) _BuildingId = value ? this.BuildingId : (int?)null; }
    }
    private bool ShouldSerializeBuildingId() { return BuildingIdSpecified; }
    private void ResetBuildingId() { BuildingIdSpecified = false; }
  
    /// <summary>
    /// TwosComplement writes a negative value as a ten-byte varint, so -1 takes ten bytes while 1
    /// takes one.
    /// </summary>
    private int? _CostFlag;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="CostFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
      // Turning the flag on for an unset field stores 0, and turning it off drops the value. A
      // call that matches the current state does nothing.
      set { if (value == (_CostFlag == null)) _CostFlag = value ? this.CostFlag : (int?)null; }
    }
    private bool ShouldSerializeCostFlag() { return CostFlagSpecified; }
    private void ResetCostFlag() { CostFlagSpecified = false; }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
