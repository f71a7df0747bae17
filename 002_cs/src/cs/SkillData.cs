/*
 * Defines three small protobuf-net messages used by CSBattleDataReportReq. SkillData and
 * SummonData are list entries, each carrying two optional integers, and IZhandouId carries two
 * optional power integers. All six values use the same pattern: a nullable backing field, a getter
 * that returns 0 when unset, a Specified flag, and ShouldSerialize and Reset methods. protobuf-net
 * finds those methods by name, writes only assigned values and uses Reset to clear them. Each
 * class also keeps an extension object so unknown fields are preserved.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace cs {
	#region Messages

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SkillData")]
	public class SkillData : global::ProtoBuf.IExtensible {
		public SkillData() {
		}

		/// <summary>
		/// Stays null until DTeventTime is assigned. Any assignment, 0 included, makes field 1
		/// present on the wire.
		/// </summary>
		private int? _DTeventTime;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"DTeventTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int DTeventTime {
			get { return _DTeventTime ?? default(int); }
			set { _DTeventTime = value; }
		}
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool DTeventTimeSpecified {
            get { return _DTeventTime != null; }
            // Example: an unset time with DTeventTimeSpecified = true becomes a stored 0 and is
            // then written. A time of 120 with DTeventTimeSpecified = false goes back to null,
            // reads as 0 and is left out of the output.
            set { if (value == (_DTeventTime == null)) _DTeventTime = value ? this.DTeventTime : (int?)null; }
        }
        /// <summary>
        /// After the ShouldSerialize or Reset prefix, these method names must repeat the property
        /// name exactly, or protobuf-net will no longer find them.
        /// </summary>
        private bool ShouldSerializeDTeventTime() { return DTeventTimeSpecified; }
        private void ResetDTeventTime() { DTeventTimeSpecified = false; }			
		
		private int? _DTSkillId;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"DTSkillId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int DTSkillId {
			get { return _DTSkillId ?? default(int); }
			set { _DTSkillId = value; }
		}
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool DTSkillIdSpecified {
            get { return _DTSkillId != null; }
            set { if (value == (_DTSkillId == null)) _DTSkillId = value ? this.DTSkillId : (int?)null; }
        }
        private bool ShouldSerializeDTSkillId() { return DTSkillIdSpecified; }
        private void ResetDTSkillId() { DTSkillIdSpecified = false; }
        private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

    /// <summary>
    /// Each SummonData is one entry of the request's UserZdxwData list, and both of its fields are
    /// optional.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SummonData")]
    public class SummonData : global::ProtoBuf.IExtensible {
        public SummonData() {
        }

        private int? _SoldierTypeId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"SoldierTypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int SoldierTypeId {
			get { return _SoldierTypeId ?? default(int); }
			set { _SoldierTypeId = value; }
		}
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool SoldierTypeIdSpecified {
            get { return _SoldierTypeId != null; }
            set { if (value == (_SoldierTypeId == null)) _SoldierTypeId = value ? this.SoldierTypeId : (int?)null; }
        }
        private bool ShouldSerializeSoldierTypeId() { return SoldierTypeIdSpecified; }
        private void ResetSoldierTypeId() { SoldierTypeIdSpecified = false; }			

		/// <summary>
		/// SkillNum reads 0 both when it was sent as 0 and when it is absent; SkillNumSpecified
		/// tells the two apart after a read.
		/// </summary>
		private int? _SkillNum;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"SkillNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int SkillNum {
			get { return _SkillNum ?? default(int); }
			set { _SkillNum = value; }
		}
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool SkillNumSpecified {
            get { return _SkillNum != null; }
            set { if (value == (_SkillNum == null)) _SkillNum = value ? this.SkillNum : (int?)null; }
        }
        private bool ShouldSerializeSkillNum() { return SkillNumSpecified; }
        private void ResetSkillNum() { SkillNumSpecified = false; }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

	/// <summary>
	/// In the request, IZhandouId appears as a single optional nested message, not as a list.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"IZhandouId")]
	public class IZhandouId : global::ProtoBuf.IExtensible {
		public IZhandouId() {
		}

		private int? _IAddPower;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"IAddPower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int IAddPower {
			get { return _IAddPower ?? default(int); }
			set { _IAddPower = value; }
		}
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool IAddPowerSpecified {
            get { return _IAddPower != null; }
            set { if (value == (_IAddPower == null)) _IAddPower = value ? this.IAddPower : (int?)null; }
        }
        private bool ShouldSerializeIAddPower() { return IAddPowerSpecified; }
        private void ResetIAddPower() { IAddPowerSpecified = false; }

		
		
		/// <summary>
		/// IPower follows the same presence rules as IAddPower but uses field number 2. The two
		/// values are independent, so either may be present without the other.
		/// </summary>
		private int? _IPower;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"IPower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int IPower {
			get { return _IPower ?? default(int); }
			set { _IPower = value; }
		}
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool IPowerSpecified {
            get { return _IPower != null; }
            set { if (value == (_IPower == null)) _IPower = value ? this.IPower : (int?)null; }
        }
        private bool ShouldSerializeIPower() { return IPowerSpecified; }
        private void ResetIPower() { IPowerSpecified = false; }
        /// <summary>
        /// Holds unknown fields read into this instance. The library creates it only when called
        /// with createIfMissing set to true, so an instance that never receives extra fields keeps
        /// it null.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
    }
    #endregion
}
