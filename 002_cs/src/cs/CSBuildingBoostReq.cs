/*
 * Protobuf-net message contract holding two optional 32-bit integers: BuildingId as field 1 and
 * BoostType as field 2. Each is kept in a nullable backing field, so an unset field is distinct
 * from an explicit 0. Reading an unset field gives 0, and the Specified property reports whether a
 * value is present. The serializer calls ShouldSerialize before writing, so only assigned fields
 * go on the wire.
 */
namespace cs
{
	[ProtoBuf.ProtoContract(Name="CSBuildingBoostReq")]
	[global::System.Serializable]
	public class CSBuildingBoostReq : global::ProtoBuf.IExtensible
  {
    public CSBuildingBoostReq() {}
    
    /// <summary>
    /// Null means absent. Assigning any value, including 0, marks the field present, and it is then
    /// written.
    /// </summary>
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
      // Acts only when the flag would change. Setting true on an unset field stores 0, and setting
      // false on a set field clears it; any other call leaves the value alone.
      set { if (value == (_BuildingId == null)) _BuildingId = value ? this.BuildingId : (int?)null; }
    }
    private bool ShouldSerializeBuildingId() { return BuildingIdSpecified; }
    private void ResetBuildingId() { BuildingIdSpecified = false; }
  
    private int? _BoostType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="BoostType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int BoostType
    {
      get { return _BoostType ?? default(int); }
      set { _BoostType = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool BoostTypeSpecified
    {
      get { return _BoostType != null; }
      set { if (value == (_BoostType == null)) _BoostType = value ? this.BoostType : (int?)null; }
    }
    private bool ShouldSerializeBoostType() { return BoostTypeSpecified; }
    private void ResetBoostType() { BoostTypeSpecified = false; }
  
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Creates the store for unknown fields on demand when createIfMissing is true, so fields this
    /// contract lacks survive a read and rewrite.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
