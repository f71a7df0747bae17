/*
 * Defines protobuf-net message contracts for a battle award exchange. The request carries building
 * data, a battle id, report source data and optional battle figures. The response carries a win
 * flag, a rank, resource rewards and an optional nested SubRank, and two further records describe
 * a player and a battle report entry. Wire tags and names live in the ProtoContract and
 * ProtoMember attributes, so the serializer drives reading and writing. Optional fields share one
 * pattern: a nullable backing field, a getter that falls back to zero or an empty string, a
 * ...Specified presence flag, and ShouldSerialize/Reset hooks that the serializer finds by name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace cs {
	/// <summary>
	/// One reward entry pairing a currency type with an optional amount and rate;
	/// CSBattleAwardRes.ResourceAward holds a list of these.
	/// </summary>
	[Serializable, ProtoContract(Name="Resource")]
	public class Resource : IExtensible {
		
		/// <summary>
		/// Required tag 1; because the backing field is a non-nullable enum, it reads as the enum's
		/// zero value until set and is always written.
		/// </summary>
		private EnmCurrencyType _ResType;
		[ProtoMember(1, IsRequired = true, Name="ResType", DataFormat = DataFormat.TwosComplement)]
		public EnmCurrencyType ResType {
			get { return this._ResType; }
			set { this._ResType = value; }
		}
		
		/// <summary>
		/// Null means absent on the wire; the Num getter hides that by returning 0, so use
		/// NumSpecified to tell an explicit 0 from a missing value.
		/// </summary>
		private int? _Num;
		[ProtoMember(2, IsRequired = false, Name="Num", DataFormat = DataFormat.TwosComplement)]
		public int Num {
			get { return this._Num ?? default(int); }
			set { this._Num = value; }
		}
		[Browsable(false)]
		[XmlIgnore()]
		public bool NumSpecified {
			get { return this._Num != null; }
			// Only acts when the flag would change. True on a null field stores the getter's
			// current value, 0, making it present; false on a present field resets it to null.
			// Example: with _Num null, NumSpecified = true leaves Num at 0 but now written as tag
			// 2, and NumSpecified = false drops it again. Assigning Num directly also marks it
			// present.
			set {
				if (value == (this._Num == null))
					this._Num = value ? this.Num : default(int?);
			}
		}
		/// <summary>
		/// Found by name by the serializer and the component model: ShouldSerialize decides whether
		/// tag 2 is written, and Reset clears the field by routing through NumSpecified.
		/// </summary>
		private bool ShouldSerializeNum() { return this.NumSpecified; }
		private void ResetNum() { this.NumSpecified = false; }
		
		/// <summary>
		/// Same presence pattern as Num, on tag 3.
		/// </summary>
		private int? _Rate;
		[ProtoMember(3, IsRequired = false, Name="Rate", DataFormat = DataFormat.TwosComplement)]
		public int Rate {
			get { return this._Rate ?? default(int); }
			set { this._Rate = value; }
		}
		[Browsable(false)]
		[XmlIgnoreAttribute()]
		public bool RateSpecified {
			get { return this._Rate != null; }
			set {
				if (value == (this._Rate == null))
					this._Rate = value ? this.Rate : default(int?);
			}
		}
		private bool ShouldSerializeRate() { return this.RateSpecified; }
		private void ResetRate() { this.RateSpecified = false; }
		
		/// <summary>
		/// Holds fields read from the wire whose tags this class does not declare, so they can be
		/// written back out; Extensible.GetExtensionObject creates it on demand only when
		/// createIfMissing is true.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}
	
  /// <summary>
  /// Five optional rank strings and no required field, so an empty message is valid and every
  /// getter then returns an empty string.
  /// </summary>
  [Serializable, ProtoContract(Name="SubRank")]
  public class SubRank : IExtensible {
    
    private string _TimeRank;
    [ProtoMember(1, IsRequired = false, Name="TimeRank", DataFormat = DataFormat.Default)]
    public string TimeRank {
      // Returns "" rather than null when absent, so callers never see null here, but they cannot
      // tell absent from an explicit empty string without TimeRankSpecified.
      get { return this._TimeRank ?? string.Empty; }
      set { this._TimeRank = value; }
    }
    [Browsable(false)]
    [XmlIgnore()]
    public bool TimeRankSpecified {
      get { return this._TimeRank != null; }
      set {
        // For strings, turning the flag on stores "" (the getter's fallback), so the field is then
        // written as an empty string; turning it off sets null.
        if (value == (this._TimeRank == null))
          this._TimeRank = value ? this.TimeRank : null;
      }
    }
    private bool ShouldSerializeTimeRank() { return this.TimeRankSpecified; }
    private void ResetTimeRank() { this.TimeRankSpecified = false; }
    
    private string _CaptureRank;
    [ProtoMember(2, IsRequired = false, Name="CaptureRank", DataFormat = DataFormat.Default)]
    public string CaptureRank {
      get { return this._CaptureRank ?? string.Empty; }
      set { this._CaptureRank = value; }
    }
    [Browsable(false)]
    [XmlIgnore()]
    public bool CaptureRankSpecified {
      get { return this._CaptureRank != null; }
      set {
        if (value == (this._CaptureRank == null))
          this._CaptureRank = value ? this.CaptureRank : null;
      }
    }
    private bool ShouldSerializeCaptureRank() { return this.CaptureRankSpecified; }
    private void ResetCaptureRank() { this.CaptureRankSpecified = false; }
    
    private string _MaxHitRank;
    [ProtoMember(3, IsRequired = false, Name="MaxHitRank", DataFormat = DataFormat.Default)]
    public string MaxHitRank {
      get { return this._MaxHitRank ?? string.Empty; }
      set { this._MaxHitRank = value; }
    }
    [Browsable(false)]
    [XmlIgnore()]
    public bool MaxHitRankSpecified {
      get { return this._MaxHitRank != null; }
      set {
        if (value == (this._MaxHitRank == null))
          this._MaxHitRank = value ? this.MaxHitRank : null;
      }
    }
    private bool ShouldSerializeMaxHitRank() { return this.MaxHitRankSpecified; }
    private void ResetMaxHitRank() { this.MaxHitRankSpecified = false; }
    
    private string _SummonRank;
    [ProtoMember(4, IsRequired = false, Name="SummonRank", DataFormat = DataFormat.Default)]
    public string SummonRank {
      get { return this._SummonRank ?? string.Empty; }
      set { this._SummonRank = value; }
    }
    [Browsable(false)]
    [XmlIgnore()]
    public bool SummonRankSpecified {
      get { return this._SummonRank != null; }
      set {
        if (value == (this._SummonRank == null))
          this._SummonRank = value ? this.SummonRank : null;
      }
    }
    private bool ShouldSerializeSummonRank() { return this.SummonRankSpecified; }
    private void ResetSummonRank() { this.SummonRankSpecified = false; }
    
    private string _DeadRank;
    [ProtoMember(5, IsRequired = false, Name="DeadRank", DataFormat = DataFormat.Default)]
    public string DeadRank {
      get { return this._DeadRank ?? string.Empty; }
      set { this._DeadRank = value; }
    }
    [Browsable(false)]
    [XmlIgnore()]
    public bool DeadRankSpecified {
      get { return this._DeadRank != null; }
      set {
        if (value == (this._DeadRank == null))
          this._DeadRank = value ? this.DeadRank : null;
      }
    }
    private bool ShouldSerializeDeadRank() { return this.DeadRankSpecified; }
    private void ResetDeadRank() { this.DeadRankSpecified = false; }
    
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
  }
  
	/// <summary>
	/// Request message: a repeated building list, a required battle id and report source data, and
	/// optional revenge id and battle figures.
	/// </summary>
	[Serializable, ProtoContract(Name="CSBattleAwardReq")]
	public class CSBattleAwardReq : IExtensible {
		
		/// <summary>
		/// Readonly and created with the object, so it is never null and has no setter; callers add
		/// items, and the serializer appends decoded entries to this same list.
		/// </summary>
		private readonly List<CSBuildingInfo> _BuildingInfo = new List<CSBuildingInfo>();
		[ProtoMember(1, Name="BuildingInfo", DataFormat = DataFormat.Default)]
		public List<CSBuildingInfo> BuildingInfo {
			get { return this._BuildingInfo; }
		}
		
		/// <summary>
		/// Required but with no fallback: if never set, the getter returns null, unlike the
		/// optional strings in this class, which return "".
		/// </summary>
		private string _BattleId;
		[ProtoMember(2, IsRequired = true, Name="BattleId", DataFormat = DataFormat.Default)]
		public string BattleId {
			get { return this._BattleId; }
			set { this._BattleId = value; }
		}
		
		/// <summary>
		/// Required nested message; it stays null until assigned.
		/// </summary>
		private CSBattleReportSourceData _BRSD;
		[ProtoMember(3, IsRequired = true, Name="BRSD", DataFormat = DataFormat.Default)]
		public CSBattleReportSourceData BRSD {
			get { return this._BRSD; }
			set { this._BRSD = value; }
		}
		
		private string _RevengeBattleId;
		/// <summary>
		/// The empty-string fallback applies, so test RevengeBattleIdSpecified rather than
		/// comparing with "" to learn whether an id was sent.
		/// </summary>
		[ProtoMember(4, IsRequired = false, Name="RevengeBattleId", DataFormat = DataFormat.Default)]
		public string RevengeBattleId {
			get { return this._RevengeBattleId ?? string.Empty; }
			set { this._RevengeBattleId = value; }
		}
		[Browsable(false)]
		[XmlIgnore()]
		public bool RevengeBattleIdSpecified {
			get { return this._RevengeBattleId != null; }
			set {
				if (value == (this._RevengeBattleId == null))
					this._RevengeBattleId = value ? this.RevengeBattleId : null;
			}
		}
		private bool ShouldSerializeRevengeBattleId() { return this.RevengeBattleIdSpecified; }
		private void ResetRevengeBattleId() { this.RevengeBattleIdSpecified = false; }
		
		private int? _MaxHit;
		/// <summary>
		/// TwosComplement writes the int as a plain varint, so a negative MaxHit, or a negative
		/// value in the energy fields below, takes ten bytes on the wire.
		/// </summary>
		[ProtoMember(5, IsRequired = false, Name="MaxHit", DataFormat = DataFormat.TwosComplement)]
		public int MaxHit {
			get { return this._MaxHit ?? default(int); }
			set { this._MaxHit = value; }
		}
		[Browsable(false)]
		[XmlIgnore()]
		public bool MaxHitSpecified {
			get { return this._MaxHit != null; }
			set {
				if (value == (this._MaxHit == null))
					this._MaxHit = value ? this.MaxHit : default(int?);
			}
		}
		private bool ShouldSerializeMaxHit() { return this.MaxHitSpecified; }
		private void ResetMaxHit() { this.MaxHitSpecified = false; }
		
		private int? _ObtainedEnergy;
		[ProtoMember(6, IsRequired = false, Name="ObtainedEnergy", DataFormat = DataFormat.TwosComplement)]
		public int ObtainedEnergy {
			get { return this._ObtainedEnergy ?? default(int); }
			set { this._ObtainedEnergy = value; }
		}
		[Browsable(false)]
		[XmlIgnore()]
		public bool ObtainedEnergySpecified {
			get { return this._ObtainedEnergy != null; }
			set {
				if (value == (this._ObtainedEnergy == null))
					this._ObtainedEnergy = value ? this.ObtainedEnergy : default(int?);
			}
		}
		private bool ShouldSerializeObtainedEnergy() { return this.ObtainedEnergySpecified; }
		private void ResetObtainedEnergy() { this.ObtainedEnergySpecified = false; }
		
		private int? _LossEnergy;
		[ProtoMember(7, IsRequired = false, Name="LossEnergy", DataFormat = DataFormat.TwosComplement)]
		public int LossEnergy {
			get { return this._LossEnergy ?? default(int); }
			set { this._LossEnergy = value; }
		}
		[Browsable(false)]
		[XmlIgnore()]
		public bool LossEnergySpecified {
			get { return this._LossEnergy != null; }
			set {
				if (value == (this._LossEnergy == null))
					this._LossEnergy = value ? this.LossEnergy : default(int?);
			}
		}
		private bool ShouldSerializeLossEnergy() { return this.LossEnergySpecified; }
		private void ResetLossEnergy() { this.LossEnergySpecified = false; }
		
		/// <summary>
		/// Optional like the three fields above it and read as 0 when absent.
		/// </summary>
		private int? _UserGuideLeftTime;
		[ProtoMember(8, IsRequired = false, Name="UserGuideLeftTime", DataFormat = DataFormat.TwosComplement)]
		public int UserGuideLeftTime {
			get { return this._UserGuideLeftTime ?? default(int); }
			set { this._UserGuideLeftTime = value; }
		}
		[Browsable(false)]
		[XmlIgnore()]
		public bool UserGuideLeftTimeSpecified {
			get { return this._UserGuideLeftTime != null; }
			set {
				if (value == (this._UserGuideLeftTime == null))
					this._UserGuideLeftTime = value ? this.UserGuideLeftTime : default(int?);
			}
		}
		private bool ShouldSerializeUserGuideLeftTime() { return this.UserGuideLeftTimeSpecified; }
		private void ResetUserGuideLeftTime() { this.UserGuideLeftTimeSpecified = false; }
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Response message: a win flag, a rank string, a reward list, ELO and experience awards, a
	/// time value and an optional SubRank.
	/// </summary>
	[Serializable, ProtoContract(Name="CSBattleAwardRes")]
	public class CSBattleAwardRes : IExtensible {
		
		private bool _IsWin;
		[ProtoMember(1, IsRequired = true, Name="IsWin", DataFormat = DataFormat.Default)]
		public bool IsWin {
			get { return this._IsWin; }
			set { this._IsWin = value; }
		}
		
		/// <summary>
		/// Required string with no fallback; null until set.
		/// </summary>
		private string _BattleRank;
		[ProtoMember(2, IsRequired = true, Name="BattleRank", DataFormat = DataFormat.Default)]
		public string BattleRank {
			get { return this._BattleRank; }
			set { this._BattleRank = value; }
		}
		
		/// <summary>
		/// Same readonly-list rule as BuildingInfo: never null, and filled by Add or by the
		/// serializer.
		/// </summary>
		private readonly List<Resource> _ResourceAward = new List<Resource>();
		[ProtoMember(3, Name="ResourceAward", DataFormat = DataFormat.Default)]
		public List<Resource> ResourceAward {
			get { return this._ResourceAward; }
		}
		
		/// <summary>
		/// Required ints such as this one, AwardExp and LeftTime have no presence flag, so 0 is a
		/// real value and is always written.
		/// </summary>
		private int _AwardElo;
		[ProtoMember(4, IsRequired = true, Name="AwardElo", DataFormat = DataFormat.TwosComplement)]
		public int AwardElo {
			get { return this._AwardElo; }
			set { this._AwardElo = value; }
		}
		
		private int _AwardExp;
		[ProtoMember(5, IsRequired = true, Name="AwardExp", DataFormat = DataFormat.TwosComplement)]
		public int AwardExp {
			get { return this._AwardExp; }
			set { this._AwardExp = value; }
		}
		
		private int _LeftTime;
		[ProtoMember(6, IsRequired = true, Name="LeftTime", DataFormat = DataFormat.TwosComplement)]
		public int LeftTime {
			get { return this._LeftTime; }
			set { this._LeftTime = value; }
		}
		
		private cs.SubRank _SubRankInfo;
		/// <summary>
		/// Optional message with no Specified flag: null means absent. DefaultValue(null) marks
		/// null as the default for the component model.
		/// </summary>
		[DefaultValue(null)]
		[ProtoMember(7, IsRequired = false, Name="SubRankInfo", DataFormat = DataFormat.Default)]
		public cs.SubRank SubRankInfo {
			get { return this._SubRankInfo; }
			set { this._SubRankInfo = value; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}
		
	/// <summary>
	/// Player entry in a battle report: four required fields (rank, star, name, color) followed by
	/// an optional id and signet.
	/// </summary>
	[Serializable, ProtoContract(Name="CSBRPlayerInfo")]
	public class CSBRPlayerInfo : IExtensible {
		
		private int _PlayerRank;
		[ProtoMember(1, IsRequired = true, Name="PlayerRank", DataFormat = DataFormat.TwosComplement)]
		public int PlayerRank {
			get { return this._PlayerRank; }
			set { this._PlayerRank = value; }
		}
		
		private int _PlayerStar;
		[ProtoMember(2, IsRequired = true, Name="PlayerStar", DataFormat = DataFormat.TwosComplement)]
		public int PlayerStar {
			get { return this._PlayerStar; }
			set { this._PlayerStar = value; }
		}
		
		private string _PlayerName;
		[ProtoMember(3, IsRequired = true, Name="PlayerName", DataFormat = DataFormat.Default)]
		public string PlayerName {
			get { return this._PlayerName; }
			set { this._PlayerName = value; }
		}
		
		private int _PlayerColor;
		[ProtoMember(4, IsRequired = true, Name="PlayerColor", DataFormat = DataFormat.TwosComplement)]
		public int PlayerColor {
			get { return this._PlayerColor; }
			set { this._PlayerColor = value; }
		}
		
		/// <summary>
		/// Optional and read as 0 when absent, so check PlayerIDSpecified before treating 0 as a
		/// real id.
		/// </summary>
		private int? _PlayerID;
		[ProtoMember(5, IsRequired = false, Name="PlayerID", DataFormat = DataFormat.TwosComplement)]
		public int PlayerID {
			get { return this._PlayerID ?? default(int); }
			set { this._PlayerID = value; }
		}
		[Browsable(false)]
		[XmlIgnore()]
		public bool PlayerIDSpecified {
			get { return this._PlayerID != null; }
			set {
				if (value == (this._PlayerID == null))
					this._PlayerID = value ? this.PlayerID : default(int?);
			}
		}
		private bool ShouldSerializePlayerID() { return this.PlayerIDSpecified; }
		private void ResetPlayerID() { this.PlayerIDSpecified = false; }
		
		/// <summary>
		/// Same presence pattern as PlayerID, on tag 6.
		/// </summary>
		private int? _PlayerSignet;
		[ProtoMember(6, IsRequired = false, Name="PlayerSignet", DataFormat = DataFormat.TwosComplement)]
		public int PlayerSignet {
			get { return this._PlayerSignet ?? default(int); }
			set { this._PlayerSignet = value; }
		}
		[Browsable(false)]
		[XmlIgnore()]
		public bool PlayerSignetSpecified {
			get { return this._PlayerSignet != null; }
			set {
				if (value == (this._PlayerSignet == null))
					this._PlayerSignet = value ? this.PlayerSignet : default(int?);
			}
		}
		private bool ShouldSerializePlayerSignet() { return this.PlayerSignetSpecified; }
		private void ResetPlayerSignet() { this.PlayerSignetSpecified = false; }
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Battle report entry that interleaves optional progress, rank string and revenge status with
	/// required time, result and battle id; only the optional ones carry Specified flags.
	/// </summary>
	[Serializable, ProtoContract(Name="CSBRRelevantInfo")]
	public class CSBRRelevantInfo : IExtensible {
		
		private int? _BRProgress;
		[ProtoMember(1, IsRequired = false, Name="BRProgress", DataFormat = DataFormat.TwosComplement)]
		public int BRProgress {
			get { return this._BRProgress ?? default(int); }
			set { this._BRProgress = value; }
		}
		[Browsable(false)]
		[XmlIgnore()]
		public bool BRProgressSpecified {
			get { return this._BRProgress != null; }
			set {
				if (value == (this._BRProgress == null))
					this._BRProgress = value ? this.BRProgress : default(int?);
			}
		}
		private bool ShouldSerializeBRProgress() { return this.BRProgressSpecified; }
		private void ResetBRProgress() { this.BRProgressSpecified = false; }
		
		/// <summary>
		/// Required; unlike BRProgress above, it has no Specified flag, so 0 is stored and written
		/// as a real value.
		/// </summary>
		private int _BRTime;
		[ProtoMember(2, IsRequired = true, Name="BRTime", DataFormat = DataFormat.TwosComplement)]
		public int BRTime {
			get { return this._BRTime; }
			set { this._BRTime = value; }
		}
		
		private int _BRResult;
		[ProtoMember(3, IsRequired = true, Name="BRResult", DataFormat = DataFormat.TwosComplement)]
		public int BRResult {
			get { return this._BRResult; }
			set { this._BRResult = value; }
		}
		
		private string _BRRank;
		/// <summary>
		/// Optional string on tag 4; it falls back to "" when absent, and BRRankSpecified reports
		/// whether it was sent.
		/// </summary>
		[ProtoMember(4, IsRequired = false, Name="BRRank", DataFormat = DataFormat.Default)]
		public string BRRank {
			get { return this._BRRank ?? string.Empty; }
			set { this._BRRank = value; }
		}
		[Browsable(false)]
		[XmlIgnore()]
		public bool BRRankSpecified {
			get { return this._BRRank != null; }
			set {
				if (value == (this._BRRank == null))
					this._BRRank = value ? this.BRRank : null;
			}
		}
		private bool ShouldSerializeBRRank() { return this.BRRankSpecified; }
		private void ResetBRRank() { this.BRRankSpecified = false; }
		
		private int? _RevengeStatus;
		[ProtoMember(5, IsRequired = false, Name="RevengeStatus", DataFormat = DataFormat.TwosComplement)]
		public int RevengeStatus {
			get { return this._RevengeStatus ?? default(int); }
			set { this._RevengeStatus = value; }
		}
		[Browsable(false)]
		[XmlIgnore()]
		public bool RevengeStatusSpecified {
			get { return this._RevengeStatus != null; }
			set {
				if (value == (this._RevengeStatus == null))
					this._RevengeStatus = value ? this.RevengeStatus : default(int?);
			}
		}
		private bool ShouldSerializeRevengeStatus() { return this.RevengeStatusSpecified; }
		private void ResetRevengeStatus() { this.RevengeStatusSpecified = false; }
		
		/// <summary>
		/// Required string on tag 6; null until set, unlike the optional BRRank, which falls back
		/// to "".
		/// </summary>
		private string _BattleId;
		[ProtoMember(6, IsRequired = true, Name="BattleId", DataFormat = DataFormat.Default)]
		public string BattleId {
			get { return this._BattleId; }
			set { this._BattleId = value; }
		}
		
		/// <summary>
		/// Same extension holder as in the other classes, keeping unrecognised tags for
		/// round-tripping.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}
}
