/*
 * Describes a player-summary message for protobuf-net with twenty optional fields: eighteen int,
 * one float and one string, each bound to a fixed wire tag from 1 to 20. Every field keeps a
 * nullable backing value so that "not set" stays distinct from zero or empty. The public property
 * hides this by returning the type's default, while the matching Specified property,
 * ShouldSerialize method and Reset method expose and control the set state. The serializer checks
 * ShouldSerialize before writing, so only assigned fields reach the wire. Incoming fields with
 * tags not declared here are kept through the extension object.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;
namespace cs
{
  /// <summary>
  /// The contract name and the member tag numbers define the wire format shared with the other
  /// side, so renumbering a tag breaks compatibility while renaming a C# property does not.
  /// </summary>
  [Serializable, global::ProtoBuf.ProtoContract(Name = @"BaseInfoType")]
  public class BaseInfoType : global::ProtoBuf.IExtensible
  {
    public BaseInfoType() {}
    
    /// <summary>
    /// Null means never assigned or cleared; any non-null value, including 0, counts as set and
    /// will be serialized.
    /// </summary>
    private int? _PlayerID;
    /// <summary>
    /// TwosComplement writes the int as a plain varint under tag 1, so a negative value takes ten
    /// bytes. IsRequired = false lets a message without this tag still decode.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"PlayerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PlayerID
    {
      // An unset field reads as 0, which callers cannot tell apart from an explicit 0; check
      // PlayerIDSpecified when the difference matters.
      get { return _PlayerID ?? default(int); }
      // Any assignment, even of 0, marks the field as set.
      set { _PlayerID = value; }
    }
    /// <summary>
    /// Kept out of XML output and out of designer property grids, so only the value property shows
    /// there.
    /// </summary>
    [XmlIgnore]
    [Browsable(false)]
    public bool PlayerIDSpecified
    {
      get { return _PlayerID != null; }
      set 
      { 
        // Acts only when the request changes the state. Setting true on an unset field stores
        // this.PlayerID, which is 0 at that moment, so the field becomes set to 0. Setting false
        // on a set field stores null. Setting true when already set leaves the value untouched, so
        // an existing 42 survives PlayerIDSpecified = true.
        if(value == (_PlayerID == null))
          _PlayerID = value ? this.PlayerID : (int?)null;
      }
    }
    /// <summary>
    /// protobuf-net finds this by its name and consults it before writing, so an unset field
    /// produces no bytes at all.
    /// </summary>
    private bool ShouldSerializePlayerID() { return PlayerIDSpecified; }
    /// <summary>
    /// Clearing through the Specified setter makes the field unset again rather than setting it to
    /// 0.
    /// </summary>
    private void ResetPlayerID() { PlayerIDSpecified = false; }
    
    /// <summary>
    /// Uses the same presence scheme as the int fields: null is unset, while an assigned empty
    /// string counts as set and is written as a zero-length value.
    /// </summary>
    private string _Name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Name
    {
      // An unset name reads as an empty string, never null, so callers need no null check but must
      // use NameSpecified to learn whether a name was sent.
      get { return _Name ?? (string)""; }
      // Assigning null here clears the field, the same as NameSpecified = false.
      set { _Name = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool NameSpecified
    {
      get { return _Name != null; }
      set 
      { 
        // Setting true on an unset name stores "" through the getter, which gives an empty but
        // present name.
        if(value == (_Name == null))
          _Name = value ? this.Name : (string)null;
      }
    }
    private bool ShouldSerializeName() { return NameSpecified; }
    private void ResetName() { NameSpecified = false; }
    
    /// <summary>
    /// The int members at tags 3 to 16 and 18 to 20 repeat the PlayerID pattern exactly; only the
    /// tag number and name differ.
    /// </summary>
    private int? _PlayerElo;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"PlayerElo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PlayerElo
    {
      get { return _PlayerElo ?? default(int); }
      set { _PlayerElo = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool PlayerEloSpecified
    {
      get { return _PlayerElo != null; }
      set 
      { 
        if(value == (_PlayerElo == null))
          _PlayerElo = value ? this.PlayerElo : (int?)null;
      }
    }
    private bool ShouldSerializePlayerElo() { return PlayerEloSpecified; }
    private void ResetPlayerElo() { PlayerEloSpecified = false; }
    
    private int? _PlayerColor;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"PlayerColor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PlayerColor
    {
      get { return _PlayerColor ?? default(int); }
      set { _PlayerColor = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool PlayerColorSpecified
    {
      get { return _PlayerColor != null; }
      set 
      { 
        if(value == (_PlayerColor == null))
          _PlayerColor = value ? this.PlayerColor : (int?)null;
      }
    }
    private bool ShouldSerializePlayerColor() { return PlayerColorSpecified; }
    private void ResetPlayerColor() { PlayerColorSpecified = false; }
    
    private int? _PlayerMoney;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"PlayerMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PlayerMoney
    {
      get { return _PlayerMoney ?? default(int); }
      set { _PlayerMoney = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool PlayerMoneySpecified
    {
      get { return _PlayerMoney != null; }
      set 
      { 
        if(value == (_PlayerMoney == null))
          _PlayerMoney = value ? this.PlayerMoney : (int?)null;
      }
    }
    private bool ShouldSerializePlayerMoney() { return PlayerMoneySpecified; }
    private void ResetPlayerMoney() { PlayerMoneySpecified = false; }
    
    private int? _PlayerStone;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"PlayerStone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PlayerStone
    {
      get { return _PlayerStone ?? default(int); }
      set { _PlayerStone = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool PlayerStoneSpecified
    {
      get { return _PlayerStone != null; }
      set 
      { 
        if(value == (_PlayerStone == null))
          _PlayerStone = value ? this.PlayerStone : (int?)null;
      }
    }
    private bool ShouldSerializePlayerStone() { return PlayerStoneSpecified; }
    private void ResetPlayerStone() { PlayerStoneSpecified = false; }
    
    private int? _PlayerSteel;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"PlayerSteel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PlayerSteel
    {
      get { return _PlayerSteel ?? default(int); }
      set { _PlayerSteel = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool PlayerSteelSpecified
    {
      get { return _PlayerSteel != null; }
      set 
      { 
        if(value == (_PlayerSteel == null))
          _PlayerSteel = value ? this.PlayerSteel : (int?)null;
      }
    }
    private bool ShouldSerializePlayerSteel() { return PlayerSteelSpecified; }
    private void ResetPlayerSteel() { PlayerSteelSpecified = false; }
    
    private int? _PlayerHardCurrency;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"PlayerHardCurrency", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PlayerHardCurrency
    {
      get { return _PlayerHardCurrency ?? default(int); }
      set { _PlayerHardCurrency = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool PlayerHardCurrencySpecified
    {
      get { return _PlayerHardCurrency != null; }
      set 
      { 
        if(value == (_PlayerHardCurrency == null))
          _PlayerHardCurrency = value ? this.PlayerHardCurrency : (int?)null;
      }
    }
    private bool ShouldSerializePlayerHardCurrency() { return PlayerHardCurrencySpecified; }
    private void ResetPlayerHardCurrency() { PlayerHardCurrencySpecified = false; }
    
    private int? _PlayerXp;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"PlayerXp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PlayerXp
    {
      get { return _PlayerXp ?? default(int); }
      set { _PlayerXp = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool PlayerXpSpecified
    {
      get { return _PlayerXp != null; }
      set 
      { 
        if(value == (_PlayerXp == null))
          _PlayerXp = value ? this.PlayerXp : (int?)null;
      }
    }
    private bool ShouldSerializePlayerXp() { return PlayerXpSpecified; }
    private void ResetPlayerXp() { PlayerXpSpecified = false; }
    
    private int? _PlayerLevel;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"PlayerLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PlayerLevel
    {
      get { return _PlayerLevel ?? default(int); }
      set { _PlayerLevel = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool PlayerLevelSpecified
    {
      get { return _PlayerLevel != null; }
      set 
      { 
        if(value == (_PlayerLevel == null))
          _PlayerLevel = value ? this.PlayerLevel : (int?)null;
      }
    }
    private bool ShouldSerializePlayerLevel() { return PlayerLevelSpecified; }
    private void ResetPlayerLevel() { PlayerLevelSpecified = false; }
    
    private int? _UnlockedTerritoryMaxID;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"UnlockedTerritoryMaxID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int UnlockedTerritoryMaxID
    {
      get { return _UnlockedTerritoryMaxID ?? default(int); }
      set { _UnlockedTerritoryMaxID = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool UnlockedTerritoryMaxIDSpecified
    {
      get { return _UnlockedTerritoryMaxID != null; }
      set 
      { 
        if(value == (_UnlockedTerritoryMaxID == null))
          _UnlockedTerritoryMaxID = value ? this.UnlockedTerritoryMaxID : (int?)null;
      }
    }
    private bool ShouldSerializeUnlockedTerritoryMaxID() { return UnlockedTerritoryMaxIDSpecified; }
    private void ResetUnlockedTerritoryMaxID() { UnlockedTerritoryMaxIDSpecified = false; }
    
    private int? _RankSection;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"RankSection", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int RankSection
    {
      get { return _RankSection ?? default(int); }
      set { _RankSection = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool RankSectionSpecified
    {
      get { return _RankSection != null; }
      set 
      { 
        if(value == (_RankSection == null))
          _RankSection = value ? this.RankSection : (int?)null;
      }
    }
    private bool ShouldSerializeRankSection() { return RankSectionSpecified; }
    private void ResetRankSection() { RankSectionSpecified = false; }
    
    private int? _RankSubsection;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"RankSubsection", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int RankSubsection
    {
      get { return _RankSubsection ?? default(int); }
      set { _RankSubsection = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool RankSubsectionSpecified
    {
      get { return _RankSubsection != null; }
      set 
      { 
        if(value == (_RankSubsection == null))
          _RankSubsection = value ? this.RankSubsection : (int?)null;
      }
    }
    private bool ShouldSerializeRankSubsection() { return RankSubsectionSpecified; }
    private void ResetRankSubsection() { RankSubsectionSpecified = false; }
    
    private int? _AllianceId;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"AllianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int AllianceId
    {
      get { return _AllianceId ?? default(int); }
      set { _AllianceId = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool AllianceIdSpecified
    {
      get { return _AllianceId != null; }
      set 
      { 
        if(value == (_AllianceId == null))
          _AllianceId = value ? this.AllianceId : (int?)null;
      }
    }
    private bool ShouldSerializeAllianceId() { return AllianceIdSpecified; }
    private void ResetAllianceId() { AllianceIdSpecified = false; }
    
    private int? _AllianceSignet;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"AllianceSignet", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int AllianceSignet
    {
      get { return _AllianceSignet ?? default(int); }
      set { _AllianceSignet = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool AllianceSignetSpecified
    {
      get { return _AllianceSignet != null; }
      set 
      { 
        if(value == (_AllianceSignet == null))
          _AllianceSignet = value ? this.AllianceSignet : (int?)null;
      }
    }
    private bool ShouldSerializeAllianceSignet() { return AllianceSignetSpecified; }
    private void ResetAllianceSignet() { AllianceSignetSpecified = false; }
    
    private int? _AllianceMemType;
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"AllianceMemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int AllianceMemType
    {
      get { return _AllianceMemType ?? default(int); }
      set { _AllianceMemType = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool AllianceMemTypeSpecified
    {
      get { return _AllianceMemType != null; }
      set 
      { 
        if(value == (_AllianceMemType == null))
          _AllianceMemType = value ? this.AllianceMemType : (int?)null;
      }
    }
    private bool ShouldSerializeAllianceMemType() { return AllianceMemTypeSpecified; }
    private void ResetAllianceMemType() { AllianceMemTypeSpecified = false; }
    
    /// <summary>
    /// The only float member; its nullable backing follows the same presence rules as the ints.
    /// </summary>
    private float? _PlayerPower;
    /// <summary>
    /// FixedSize writes the float as four raw bytes under tag 17 instead of a varint, and an unset
    /// value reads back as 0.0f.
    /// </summary>
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"PlayerPower", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float PlayerPower
    {
      get { return _PlayerPower ?? default(float); }
      set { _PlayerPower = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool PlayerPowerSpecified
    {
      get { return _PlayerPower != null; }
      set 
      { 
        // Setting true on an unset value stores 0.0f. The cast to float? gives both branches of
        // the conditional one nullable type.
        if(value == (_PlayerPower == null))
          _PlayerPower = value ? this.PlayerPower : (float?)null;
      }
    }
    private bool ShouldSerializePlayerPower() { return PlayerPowerSpecified; }
    private void ResetPlayerPower() { PlayerPowerSpecified = false; }
    
    private int? _VipID;
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"VipID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int VipID
    {
      get { return _VipID ?? default(int); }
      set { _VipID = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool VipIDSpecified
    {
      get { return _VipID != null; }
      set 
      { 
        if(value == (_VipID == null))
          _VipID = value ? this.VipID : (int?)null;
      }
    }
    private bool ShouldSerializeVipID() { return VipIDSpecified; }
    private void ResetVipID() { VipIDSpecified = false; }
    
    private int? _VipTime;
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"VipTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int VipTime
    {
      get { return _VipTime ?? default(int); }
      set { _VipTime = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool VipTimeSpecified
    {
      get { return _VipTime != null; }
      set 
      { 
        if(value == (_VipTime == null))
          _VipTime = value ? this.VipTime : (int?)null;
      }
    }
    private bool ShouldSerializeVipTime() { return VipTimeSpecified; }
    private void ResetVipTime() { VipTimeSpecified = false; }
    
    private int? _PlayerHo;
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"PlayerHo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PlayerHo
    {
      get { return _PlayerHo ?? default(int); }
      set { _PlayerHo = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool PlayerHoSpecified
    {
      get { return _PlayerHo != null; }
      set 
      { 
        if(value == (_PlayerHo == null))
          _PlayerHo = value ? this.PlayerHo : (int?)null;
      }
    }
    private bool ShouldSerializePlayerHo() { return PlayerHoSpecified; }
    private void ResetPlayerHo() { PlayerHoSpecified = false; }
    /// <summary>
    /// Holds incoming fields whose tags this class does not declare, so they can be written back
    /// out unchanged. It stays null until first needed.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit interface implementation, so it is reachable only through an IExtensible reference.
    /// The library helper creates the store on demand when createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
