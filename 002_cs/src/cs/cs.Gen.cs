/*
 * Defines protobuf-net message contracts that are serialized to and from the wire by field number:
 * login and relogin responses, a relogin request, a finalize-account request and response, and an
 * empty boot request. Each optional member keeps a nullable or reference backing field whose null
 * state means the field is absent. The ShouldSerialize methods, Reset methods and Specified
 * properties all read or change that null state. Required members use plain fields with no
 * presence tracking. Every class keeps an extension store so unrecognized fields survive a decode
 * and re-encode.
 */
using pb = global::ProtoBuf;
#pragma warning disable 1591, 0612, 3021
namespace cs {
  
  #region Messages
  /// <summary>
  /// Message whose ten optional members share the same field numbers and types as CSReloginRes,
  /// plus field 11 (Env). Every member can be absent, so callers should check the matching
  /// Specified property before trusting a zero, false or empty value.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"CSLoginRes")]
  [global::System.Serializable]
  public class CSLoginRes : pb::IExtensible {
    /// <summary>
    /// Null means field 1 was not present on decode or has not been set. Any assignment through
    /// ServerTime makes it non-null, including an assignment of 0.
    /// </summary>
    private int? _ServerTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ServerTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ServerTime {
      // Absent reads as 0, so a caller cannot tell "unset" from "set to 0" without
      // ServerTimeSpecified.
      get { return _ServerTime ?? default(int); }
      set { _ServerTime = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool ServerTimeSpecified {
      // True exactly when the backing field holds a value, whatever that value is.
      get { return _ServerTime != null; }
      set {
        // The branch runs only when the requested state differs from the current one. For example,
        // if the field is null and true is assigned, ServerTime reads 0 and the field becomes 0.
        // If the field holds 42 and true is assigned, nothing changes and 42 is kept. Assigning
        // false to a set field nulls it, and assigning false to a null field does nothing.
        if (value == (_ServerTime == null))
          _ServerTime = value ? ServerTime : (int?)null;
      }
    }
    /// <summary>
    /// Serializers that follow the ShouldSerialize naming pattern call this by name and omit field
    /// 1 when it returns false. It is private because it is found through reflection, not called
    /// directly.
    /// </summary>
    private bool ShouldSerializeServerTime() { return ServerTimeSpecified; }
    /// <summary>
    /// Called by name through the Reset naming pattern. It routes through the Specified setter, so
    /// a set field becomes null and an absent field is left alone.
    /// </summary>
    private void ResetServerTime() { ServerTimeSpecified = false; }

    /// <summary>
    /// Field 2 is a bool, so an absent value and an explicit false both read as false through
    /// ForceUpdate. Only ForceUpdateSpecified tells them apart.
    /// </summary>
    private bool? _ForceUpdate;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ForceUpdate", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool ForceUpdate {
      get { return _ForceUpdate ?? default(bool); }
      set { _ForceUpdate = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool ForceUpdateSpecified {
      get { return _ForceUpdate != null; }
      set {
        if (value == (_ForceUpdate == null))
          _ForceUpdate = value ? ForceUpdate : (bool?)null;
      }
    }
    private bool ShouldSerializeForceUpdate() { return ForceUpdateSpecified; }
    private void ResetForceUpdate() { ForceUpdateSpecified = false; }

    private string _DownLoadUrl;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"DownLoadUrl", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string DownLoadUrl {
      // Strings fall back to the empty string rather than null when absent. Assigning "" therefore
      // makes DownLoadUrlSpecified true and the field is written as an empty string. Assigning
      // null clears it.
      get { return _DownLoadUrl ?? ""; }
      set { _DownLoadUrl = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool DownLoadUrlSpecified {
      get { return _DownLoadUrl != null; }
      set {
        // Turning the flag on for an absent string stores the "" fallback from the getter, so the
        // field is then sent as a zero-length string.
        if (value == (_DownLoadUrl == null))
          _DownLoadUrl = value ? DownLoadUrl : (string)null;
      }
    }
    private bool ShouldSerializeDownLoadUrl() { return DownLoadUrlSpecified; }
    private void ResetDownLoadUrl() { DownLoadUrlSpecified = false; }

    /// <summary>
    /// Encoded as a plain varint because of TwosComplement. With this encoding a negative int takes
    /// ten bytes on the wire, and small non-negative values take one or two.
    /// </summary>
    private int? _PlayerId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"PlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PlayerId {
      get { return _PlayerId ?? default(int); }
      set { _PlayerId = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool PlayerIdSpecified {
      get { return _PlayerId != null; }
      set {
        if (value == (_PlayerId == null))
          _PlayerId = value ? PlayerId : (int?)null;
      }
    }
    private bool ShouldSerializePlayerId() { return PlayerIdSpecified; }
    private void ResetPlayerId() { PlayerIdSpecified = false; }

    private string _Name;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Name {
      get { return _Name ?? ""; }
      set { _Name = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool NameSpecified {
      get { return _Name != null; }
      set {
        if (value == (_Name == null))
          _Name = value ? Name : (string)null;
      }
    }
    private bool ShouldSerializeName() { return NameSpecified; }
    private void ResetName() { NameSpecified = false; }

    /// <summary>
    /// Same nullable pattern as PlayerId, field 6. The numeric meaning of its values is not defined
    /// here.
    /// </summary>
    private int? _RoleState;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"RoleState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int RoleState {
      get { return _RoleState ?? default(int); }
      set { _RoleState = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool RoleStateSpecified {
      get { return _RoleState != null; }
      set {
        if (value == (_RoleState == null))
          _RoleState = value ? RoleState : (int?)null;
      }
    }
    private bool ShouldSerializeRoleState() { return RoleStateSpecified; }
    private void ResetRoleState() { RoleStateSpecified = false; }

    /// <summary>
    /// Optional string at field 7, with the same empty-string fallback and presence rules as
    /// DownLoadUrl.
    /// </summary>
    private string _Hash;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"Hash", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Hash {
      get { return _Hash ?? ""; }
      set { _Hash = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool HashSpecified {
      get { return _Hash != null; }
      set {
        if (value == (_Hash == null))
          _Hash = value ? Hash : (string)null;
      }
    }
    private bool ShouldSerializeHash() { return HashSpecified; }
    private void ResetHash() { HashSpecified = false; }

    /// <summary>
    /// Byte arrays already use null for absence, so the backing field needs no nullable wrapper.
    /// </summary>
    private byte[] _SecretKey;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"SecretKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] SecretKey {
      // Unlike the string members, there is no empty fallback: reading an absent field returns
      // null, so callers must null-check before using the array. The array reference is stored and
      // returned as given.
      get { return _SecretKey; }
      set { _SecretKey = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool SecretKeySpecified {
      get { return _SecretKey != null; }
      set {
        // The flag is derived from whether the array reference is null. A zero-length array
        // therefore counts as specified and is written as an empty field.
        if (value == (_SecretKey == null))
          _SecretKey = value ? SecretKey : (byte[])null;
      }
    }
    private bool ShouldSerializeSecretKey() { return SecretKeySpecified; }
    private void ResetSecretKey() { SecretKeySpecified = false; }

    /// <summary>
    /// Optional bool at field 9, following the same rules as ForceUpdate.
    /// </summary>
    private bool? _IsBeAttacking;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"IsBeAttacking", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool IsBeAttacking {
      get { return _IsBeAttacking ?? default(bool); }
      set { _IsBeAttacking = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool IsBeAttackingSpecified {
      get { return _IsBeAttacking != null; }
      set {
        if (value == (_IsBeAttacking == null))
          _IsBeAttacking = value ? IsBeAttacking : (bool?)null;
      }
    }
    private bool ShouldSerializeIsBeAttacking() { return IsBeAttackingSpecified; }
    private void ResetIsBeAttacking() { IsBeAttackingSpecified = false; }

    /// <summary>
    /// Unsigned 32-bit value at field 10. TwosComplement with an unsigned type is a plain varint,
    /// so 0 through 127 fit in one byte and the maximum takes five.
    /// </summary>
    private uint? _BeAttackingLeftTime;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"BeAttackingLeftTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint BeAttackingLeftTime {
      get { return _BeAttackingLeftTime ?? default(uint); }
      set { _BeAttackingLeftTime = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool BeAttackingLeftTimeSpecified {
      get { return _BeAttackingLeftTime != null; }
      set {
        if (value == (_BeAttackingLeftTime == null))
          _BeAttackingLeftTime = value ? BeAttackingLeftTime : (uint?)null;
      }
    }
    private bool ShouldSerializeBeAttackingLeftTime() { return BeAttackingLeftTimeSpecified; }
    private void ResetBeAttackingLeftTime() { BeAttackingLeftTimeSpecified = false; }

    /// <summary>
    /// Field 11 exists only in this message and not in CSReloginRes. A CSReloginRes decoding the
    /// same bytes would not map it to a property, and the value would land in its extension store
    /// instead.
    /// </summary>
    private ulong? _Env;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"Env", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong Env {
      // Absent reads as 0UL. Large ulong values take up to ten varint bytes.
      get { return _Env ?? default(ulong); }
      set { _Env = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool EnvSpecified {
      get { return _Env != null; }
      set {
        if (value == (_Env == null))
          _Env = value ? Env : (ulong?)null;
      }
    }
    private bool ShouldSerializeEnv() { return EnvSpecified; }
    private void ResetEnv() { EnvSpecified = false; }

    /// <summary>
    /// Lazily created store for fields the contract does not declare. It stays null until
    /// protobuf-net or a caller asks for it with createIfMissing set.
    /// </summary>
    private pb::IExtension extensionObject;
    /// <summary>
    /// Explicit IExtensible implementation, reachable only through the interface. Passing the field
    /// by ref lets the helper allocate the store on first demand and keep it on this instance for
    /// later calls.
    /// </summary>
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Request message whose first three members are required, so they carry no Specified or
  /// ShouldSerialize companions and are always part of the encoded message.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"CSReloginReq")]
  [global::System.Serializable]
  public class CSReloginReq : pb::IExtensible {
    private string _PlayerAccount;
    /// <summary>
    /// IsRequired marks field 1 as mandatory. The property has no fallback, so an unassigned value
    /// reads as null rather than "".
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"PlayerAccount", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string PlayerAccount {
      get { return _PlayerAccount; }
      set { _PlayerAccount = value; }
    }

    /// <summary>
    /// Required string at field 2, with the same rules as PlayerAccount.
    /// </summary>
    private string _Token;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Token", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Token {
      get { return _Token; }
      set { _Token = value; }
    }

    /// <summary>
    /// Required field 3. Its type is declared elsewhere, and the plain backing field holds whatever
    /// was assigned, or the type's default if nothing was.
    /// </summary>
    private VersionResourceType _VersionResource;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"VersionResource", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public VersionResourceType VersionResource {
      get { return _VersionResource; }
      set { _VersionResource = value; }
    }

    /// <summary>
    /// Only optional scalar member of this request. It uses the same nullable-string presence
    /// pattern as the response messages.
    /// </summary>
    private string _PlatType;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"PlatType", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string PlatType {
      get { return _PlatType ?? ""; }
      set { _PlatType = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool PlatTypeSpecified {
      get { return _PlatType != null; }
      set {
        if (value == (_PlatType == null))
          _PlatType = value ? PlatType : (string)null;
      }
    }
    private bool ShouldSerializePlatType() { return PlatTypeSpecified; }
    private void ResetPlatType() { PlatTypeSpecified = false; }

    /// <summary>
    /// Optional nested member. Presence is signalled by a non-null reference alone, and
    /// DefaultValue(null) marks null as the value to omit rather than write.
    /// </summary>
    private DeviceDataType _DeviceData = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"DeviceData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public DeviceDataType DeviceData {
      get { return _DeviceData; }
      set { _DeviceData = value; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Response with optional fields 1 to 10 laid out exactly as in CSLoginRes. Its presence
  /// properties behave the same way, and it has no Env field.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"CSReloginRes")]
  [global::System.Serializable]
  public class CSReloginRes : pb::IExtensible {
    private int? _ServerTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ServerTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ServerTime {
      get { return _ServerTime ?? default(int); }
      set { _ServerTime = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool ServerTimeSpecified {
      get { return _ServerTime != null; }
      set {
        // Same toggle as the other Specified setters. Setting true on an absent field stores 0
        // here.
        if (value == (_ServerTime == null))
          _ServerTime = value ? ServerTime : (int?)null;
      }
    }
    private bool ShouldSerializeServerTime() { return ServerTimeSpecified; }
    private void ResetServerTime() { ServerTimeSpecified = false; }

    private bool? _ForceUpdate;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ForceUpdate", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool ForceUpdate {
      get { return _ForceUpdate ?? default(bool); }
      set { _ForceUpdate = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool ForceUpdateSpecified {
      get { return _ForceUpdate != null; }
      set {
        if (value == (_ForceUpdate == null))
          _ForceUpdate = value ? ForceUpdate : (bool?)null;
      }
    }
    private bool ShouldSerializeForceUpdate() { return ForceUpdateSpecified; }
    private void ResetForceUpdate() { ForceUpdateSpecified = false; }

    private string _DownLoadUrl;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"DownLoadUrl", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string DownLoadUrl {
      get { return _DownLoadUrl ?? ""; }
      set { _DownLoadUrl = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool DownLoadUrlSpecified {
      get { return _DownLoadUrl != null; }
      set {
        if (value == (_DownLoadUrl == null))
          _DownLoadUrl = value ? DownLoadUrl : (string)null;
      }
    }
    private bool ShouldSerializeDownLoadUrl() { return DownLoadUrlSpecified; }
    private void ResetDownLoadUrl() { DownLoadUrlSpecified = false; }

    private int? _PlayerId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"PlayerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PlayerId {
      get { return _PlayerId ?? default(int); }
      set { _PlayerId = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool PlayerIdSpecified {
      get { return _PlayerId != null; }
      set {
        if (value == (_PlayerId == null))
          _PlayerId = value ? PlayerId : (int?)null;
      }
    }
    private bool ShouldSerializePlayerId() { return PlayerIdSpecified; }
    private void ResetPlayerId() { PlayerIdSpecified = false; }

    private string _Name;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Name {
      get { return _Name ?? ""; }
      set { _Name = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool NameSpecified {
      get { return _Name != null; }
      set {
        if (value == (_Name == null))
          _Name = value ? Name : (string)null;
      }
    }
    private bool ShouldSerializeName() { return NameSpecified; }
    private void ResetName() { NameSpecified = false; }

    private int? _RoleState;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"RoleState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int RoleState {
      get { return _RoleState ?? default(int); }
      set { _RoleState = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool RoleStateSpecified {
      get { return _RoleState != null; }
      set {
        if (value == (_RoleState == null))
          _RoleState = value ? RoleState : (int?)null;
      }
    }
    private bool ShouldSerializeRoleState() { return RoleStateSpecified; }
    private void ResetRoleState() { RoleStateSpecified = false; }

    private string _Hash;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"Hash", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Hash {
      get { return _Hash ?? ""; }
      set { _Hash = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool HashSpecified {
      get { return _Hash != null; }
      set {
        if (value == (_Hash == null))
          _Hash = value ? Hash : (string)null;
      }
    }
    private bool ShouldSerializeHash() { return HashSpecified; }
    private void ResetHash() { HashSpecified = false; }

    private byte[] _SecretKey;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"SecretKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] SecretKey {
      get { return _SecretKey; }
      set { _SecretKey = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool SecretKeySpecified {
      // An absent array stays null here too. Code that copies this message's values must handle a
      // null SecretKey.
      get { return _SecretKey != null; }
      set {
        if (value == (_SecretKey == null))
          _SecretKey = value ? SecretKey : (byte[])null;
      }
    }
    private bool ShouldSerializeSecretKey() { return SecretKeySpecified; }
    private void ResetSecretKey() { SecretKeySpecified = false; }

    private bool? _IsBeAttacking;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"IsBeAttacking", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool IsBeAttacking {
      get { return _IsBeAttacking ?? default(bool); }
      set { _IsBeAttacking = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool IsBeAttackingSpecified {
      get { return _IsBeAttacking != null; }
      set {
        if (value == (_IsBeAttacking == null))
          _IsBeAttacking = value ? IsBeAttacking : (bool?)null;
      }
    }
    private bool ShouldSerializeIsBeAttacking() { return IsBeAttackingSpecified; }
    private void ResetIsBeAttacking() { IsBeAttackingSpecified = false; }

    private uint? _BeAttackingLeftTime;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"BeAttackingLeftTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint BeAttackingLeftTime {
      get { return _BeAttackingLeftTime ?? default(uint); }
      set { _BeAttackingLeftTime = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool BeAttackingLeftTimeSpecified {
      get { return _BeAttackingLeftTime != null; }
      set {
        if (value == (_BeAttackingLeftTime == null))
          _BeAttackingLeftTime = value ? BeAttackingLeftTime : (uint?)null;
      }
    }
    private bool ShouldSerializeBeAttackingLeftTime() { return BeAttackingLeftTimeSpecified; }
    private void ResetBeAttackingLeftTime() { BeAttackingLeftTimeSpecified = false; }

    /// <summary>
    /// Extension store for this message. It keeps unknown fields, such as a field 11 sent by a
    /// peer, so they can be written back out on re-serialization.
    /// </summary>
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Request carrying two required fields and no optional ones, so every instance encodes both
  /// fields.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"CSFinalizeaccountReq")]
  [global::System.Serializable]
  public class CSFinalizeaccountReq : pb::IExtensible {
    /// <summary>
    /// Plain int with no presence tracking. If never assigned it is sent as 0, which is
    /// indistinguishable from an explicit 0.
    /// </summary>
    private int _FinalColor;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"FinalColor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int FinalColor {
      get { return _FinalColor; }
      set { _FinalColor = value; }
    }

    /// <summary>
    /// Required string with no empty fallback. It reads as null until assigned.
    /// </summary>
    private string _FinalName;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"FinalName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string FinalName {
      get { return _FinalName; }
      set { _FinalName = value; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Response made entirely of optional fields. Any of Name, Status and Reason may be missing after
  /// decode.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"CSFinalizeaccountRes")]
  [global::System.Serializable]
  public class CSFinalizeaccountRes : pb::IExtensible {
    private string _Name;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Name {
      get { return _Name ?? ""; }
      set { _Name = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool NameSpecified {
      get { return _Name != null; }
      set {
        if (value == (_Name == null))
          _Name = value ? Name : (string)null;
      }
    }
    private bool ShouldSerializeName() { return NameSpecified; }
    private void ResetName() { NameSpecified = false; }

    /// <summary>
    /// Optional int at field 2 using the nullable pattern. Absent reads as 0, so check
    /// StatusSpecified before treating 0 as a returned status.
    /// </summary>
    private int? _Status;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Status {
      get { return _Status ?? default(int); }
      set { _Status = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool StatusSpecified {
      get { return _Status != null; }
      set {
        if (value == (_Status == null))
          _Status = value ? Status : (int?)null;
      }
    }
    private bool ShouldSerializeStatus() { return StatusSpecified; }
    private void ResetStatus() { StatusSpecified = false; }

    /// <summary>
    /// Optional string at field 3. An absent reason reads as "" and ReasonSpecified is false.
    /// </summary>
    private string _Reason;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Reason", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Reason {
      get { return _Reason ?? ""; }
      set { _Reason = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool ReasonSpecified {
      get { return _Reason != null; }
      set {
        if (value == (_Reason == null))
          _Reason = value ? Reason : (string)null;
      }
    }
    private bool ShouldSerializeReason() { return ReasonSpecified; }
    private void ResetReason() { ReasonSpecified = false; }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Message with no declared fields. Encoding a fresh instance produces zero bytes, and anything
  /// decoded into it ends up in the extension store.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"CSBootReq")]
  [global::System.Serializable]
  public class CSBootReq : pb::IExtensible {
    /// <summary>
    /// Only state in this class. It stays null unless extension data is requested or unknown fields
    /// arrive during decode.
    /// </summary>
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  #endregion
  
}

#pragma warning restore 1591, 0612
