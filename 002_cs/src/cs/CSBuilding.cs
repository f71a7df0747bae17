/*
 * Defines protobuf-net message classes for building data. SummonInfo pairs a required int with a
 * repeated list of ints. BuildingInfo carries twelve optional fields, eight ints and four floats,
 * and CSGetBuildingsInfoReq carries one optional PlayerId. Every optional scalar sits in a
 * nullable backing field exposed through a value property, a Specified flag and name-matched
 * ShouldSerialize/Reset methods that protobuf-net uses to skip unset values. Each class also keeps
 * an extension object that preserves unknown wire fields across a deserialize-and-reserialize
 * cycle.
 */
using System;
using System.Collections.Generic;

namespace cs {
    /// <summary>
    /// Unlike BuildingInfo, this message has no optional scalars: tag 1 is required and always
    /// written, tag 2 is repeated.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SummonInfo")]
    public class SummonInfo : global::ProtoBuf.IExtensible {
      public SummonInfo() {}
  		
      private int _SodilerId;
      /// <summary>
      /// Required plain int; a default-constructed SummonInfo sends 0 here.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SodilerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int SodilerId {
        get { return _SodilerId; }
        set { _SodilerId = value; }
      }
      
      /// <summary>
      /// Created once and never replaced, so Time is never null; callers fill it with Add, and on
      /// deserialization protobuf-net appends decoded values to it.
      /// </summary>
      private readonly global::System.Collections.Generic.List<int> _Time = new global::System.Collections.Generic.List<int>();
      /// <summary>
      /// Not marked packed, so each element goes out as its own key plus varint: a list of three
      /// values writes tag 2 three times, and an empty list writes nothing.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, Name=@"Time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public global::System.Collections.Generic.List<int> Time {
        get { return _Time; }
      }
  
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Every field is optional, so a message can carry any subset of them. Only values whose
    /// Specified flag is true reach the wire, and a receiver can tell an absent field (Specified
    /// false) from one sent as 0.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuildingInfo")]
    public class BuildingInfo : global::ProtoBuf.IExtensible {
      public BuildingInfo() {}
  		
      private int? _BuildingId;
      /// <summary>
      /// Tags 1 to 12 follow declaration order here; the eight int fields use varint encoding and
      /// the four float fields use fixed 32-bit encoding.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"BuildingId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int BuildingId {
        // Unset reads as 0, the same as a real 0; check BuildingIdSpecified when that difference
        // matters.
        get { return _BuildingId ?? default(int); }
        set { _BuildingId = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool BuildingIdSpecified {
        get { return _BuildingId != null; }
        // Toggles presence without disturbing an existing value. On a null field, true stores 0,
        // because BuildingId reads 0 when unset. On a field holding 12, false resets it to null
        // and true leaves 12 in place.
        set { if (value == (_BuildingId == null)) _BuildingId = value ? BuildingId : (int?)null; }
      }
      /// <summary>
      /// Called by protobuf-net through its naming convention; returning false leaves tag 1 out of
      /// the message entirely.
      /// </summary>
      private bool ShouldSerializeBuildingId() { return BuildingIdSpecified; }
      /// <summary>
      /// The name-matched reset hook; it goes through the Specified setter, so the field ends up
      /// null rather than 0.
      /// </summary>
      private void ResetBuildingId() { BuildingIdSpecified = false; }
  
      private int? _Level;
      /// <summary>
      /// Level, Status, UpgradeRemainTime, ProductRemainTime, BoostType, BoostRemainTime and Pert
      /// repeat this int pattern with tags 2 to 7 and 11; only the tag and the backing field
      /// differ.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int Level {
        get { return _Level ?? default(int); }
        set { _Level = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool LevelSpecified {
        get { return _Level != null; }
        set { if (value == (_Level == null)) _Level = value ? Level : (int?)null; }
      }
      private bool ShouldSerializeLevel() { return LevelSpecified; }
      private void ResetLevel() { LevelSpecified = false; }
  
      private int? _Status;
      [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int Status {
        get { return _Status ?? default(int); }
        set { _Status = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool StatusSpecified {
        get { return _Status != null; }
        set { if (value == (_Status == null)) _Status = value ? Status : (int?)null; }
      }
      private bool ShouldSerializeStatus() { return StatusSpecified; }
      private void ResetStatus() { StatusSpecified = false; }
  
      private int? _UpgradeRemainTime;
      [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"UpgradeRemainTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int UpgradeRemainTime {
        get { return _UpgradeRemainTime ?? default(int); }
        set { _UpgradeRemainTime = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool UpgradeRemainTimeSpecified {
        get { return _UpgradeRemainTime != null; }
        set { if (value == (_UpgradeRemainTime == null)) _UpgradeRemainTime = value ? UpgradeRemainTime : (int?)null; }
      }
      private bool ShouldSerializeUpgradeRemainTime() { return UpgradeRemainTimeSpecified; }
      private void ResetUpgradeRemainTime() { UpgradeRemainTimeSpecified = false; }
  
      private int? _ProductRemainTime;
      [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"ProductRemainTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int ProductRemainTime {
        get { return _ProductRemainTime ?? default(int); }
        set { _ProductRemainTime = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool ProductRemainTimeSpecified {
        get { return _ProductRemainTime != null; }
        set { if (value == (_ProductRemainTime == null)) _ProductRemainTime = value ? ProductRemainTime : (int?)null; }
      }
      private bool ShouldSerializeProductRemainTime() { return ProductRemainTimeSpecified; }
      private void ResetProductRemainTime() { ProductRemainTimeSpecified = false; }
  
      private int? _BoostType;
      [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"BoostType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int BoostType {
        get { return _BoostType ?? default(int); }
        set { _BoostType = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool BoostTypeSpecified {
        get { return _BoostType != null; }
        set { if (value == (_BoostType == null)) _BoostType = value ? BoostType : (int?)null; }
      }
      private bool ShouldSerializeBoostType() { return BoostTypeSpecified; }
      private void ResetBoostType() { BoostTypeSpecified = false; }
  
      private int? _BoostRemainTime;
      [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"BoostRemainTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int BoostRemainTime {
        get { return _BoostRemainTime ?? default(int); }
        set { _BoostRemainTime = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool BoostRemainTimeSpecified {
        get { return _BoostRemainTime != null; }
        set { if (value == (_BoostRemainTime == null)) _BoostRemainTime = value ? BoostRemainTime : (int?)null; }
      }
      private bool ShouldSerializeBoostRemainTime() { return BoostRemainTimeSpecified; }
      private void ResetBoostRemainTime() { BoostRemainTimeSpecified = false; }
  
      private float? _MoneyStore;
      /// <summary>
      /// FixedSize sends the float as four bytes under the 32-bit wire type whatever its value,
      /// unlike the varint ints above.
      /// </summary>
      [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"MoneyStore", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
      public float MoneyStore {
        // default(float) is 0.0f, so an unset store reads as 0 and can only be told apart through
        // MoneyStoreSpecified.
        get { return _MoneyStore ?? default(float); }
        set { _MoneyStore = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool MoneyStoreSpecified {
        get { return _MoneyStore != null; }
        // The cast gives both branches of the conditional the same float? type; true on an unset
        // field stores 0.0f, false clears it to null.
        set { if (value == (_MoneyStore == null)) _MoneyStore = value ? MoneyStore : (float?)null; }
      }
      private bool ShouldSerializeMoneyStore() { return MoneyStoreSpecified; }
      private void ResetMoneyStore() { MoneyStoreSpecified = false; }
  
      private float? _StoneStore;
      /// <summary>
      /// StoneStore, SteelStore and Peru follow the same float pattern with tags 9, 10 and 12.
      /// </summary>
      [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"StoneStore", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
      public float StoneStore {
        get { return _StoneStore ?? default(float); }
        set { _StoneStore = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool StoneStoreSpecified {
        get { return _StoneStore != null; }
        set { if (value == (_StoneStore == null)) _StoneStore = value ? StoneStore : (float?)null; }
      }
      private bool ShouldSerializeStoneStore() { return StoneStoreSpecified; }
      private void ResetStoneStore() { StoneStoreSpecified = false; }
  
      private float? _SteelStore;
      [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"SteelStore", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
      public float SteelStore {
        get { return _SteelStore ?? default(float); }
        set { _SteelStore = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool SteelStoreSpecified {
        get { return _SteelStore != null; }
        set { if (value == (_SteelStore == null)) _SteelStore = value ? SteelStore : (float?)null; }
      }
      private bool ShouldSerializeSteelStore() { return SteelStoreSpecified; }
      private void ResetSteelStore() { SteelStoreSpecified = false; }
  
      private int? _Pert;
      /// <summary>
      /// An int at tag 11 sitting between float tags; changing its type would change its wire
      /// encoding and break readers that decode tag 11 as a varint.
      /// </summary>
      [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"Pert", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int Pert {
        get { return _Pert ?? default(int); }
        set { _Pert = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool PertSpecified {
        get { return _Pert != null; }
        set { if (value == (_Pert == null)) _Pert = value ? Pert : (int?)null; }
      }
      private bool ShouldSerializePert() { return PertSpecified; }
      private void ResetPert() { PertSpecified = false; }
  
      private float? _Peru;
      [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"Peru", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
      public float Peru {
        get { return _Peru ?? default(float); }
        set { _Peru = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool PeruSpecified {
        get { return _Peru != null; }
        set { if (value == (_Peru == null)) _Peru = value ? Peru : (float?)null; }
      }
      private bool ShouldSerializePeru() { return PeruSpecified; }
      private void ResetPeru() { PeruSpecified = false; }
  
      /// <summary>
      /// Holds fields read from the wire whose tags are not declared here, so they are written back
      /// out on re-serialization.
      /// </summary>
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Request message with one optional field; if PlayerId was never set and no extension data is
    /// held, serializing produces zero bytes because ShouldSerializePlayerId returns false.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetBuildingsInfoReq")]
      public class CSGetBuildingsInfoReq : global::ProtoBuf.IExtensible {
        public CSGetBuildingsInfoReq() {}
  		
        private int? _PlayerId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"PlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int PlayerId {
          get { return _PlayerId ?? default(int); }
          set { _PlayerId = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool PlayerIdSpecified {
          get { return _PlayerId != null; }
          // Setting PlayerIdSpecified true on a fresh request stores 0 and makes the serializer
          // emit tag 1 with value 0; setting it false drops the field again.
          set { if (value == (_PlayerId == null)) _PlayerId = value ? PlayerId : (int?)null; }
        }
        private bool ShouldSerializePlayerId() { return PlayerIdSpecified; }
        private void ResetPlayerId() { PlayerIdSpecified = false; }
  
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Same lazy extension lookup as the other classes, reachable only through the IExtensible
        /// interface.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      }
}
