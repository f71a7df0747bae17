/*
 * Defines the request and response pair of protobuf-net messages for reporting a battle's data.
 * The request carries a battle id, two repeated lists of SummonData and SkillData entries, and an
 * optional nested IZhandouId message; those three types are declared in SkillData.cs. The response
 * carries only an optional integer status, whose presence is tracked apart from its value. Callers
 * fill the request's lists by adding to them, since those properties have no setters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace cs {
	#region Messages

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSBattleDataReportReq")]
    public class CSBattleDataReportReq : global::ProtoBuf.IExtensible
    {
        public CSBattleDataReportReq() {
        }
        
        private string _BattleId;
        private IZhandouId _IZhandouIdData;
        
  

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"BattleId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string BattleId
        {
            get { return _BattleId; }
            set { _BattleId = value; }
        }

            
        /// <summary>
        /// The list is readonly and getter-only. protobuf-net adds each decoded entry to this
        /// existing list, so deserializing into an instance that already holds entries appends to
        /// them rather than replacing them. An empty list puts nothing on the wire.
        /// </summary>
        private readonly global::System.Collections.Generic.List<SummonData> _UserZdxwData = new global::System.Collections.Generic.List<SummonData>();
        [global::ProtoBuf.ProtoMember(2, Name = @"UserZdxwData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<SummonData> UserZdxwData
        {
            get { return _UserZdxwData; }
        }
            
        private readonly global::System.Collections.Generic.List<SkillData> _SkillData = new global::System.Collections.Generic.List<SkillData>();
        [global::ProtoBuf.ProtoMember(3, Name = @"SkillData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<SkillData> SkillData
        {
            get { return _SkillData; }
        }

        /// <summary>
        /// Written only when not null, as a length-prefixed nested message. When field 4 is absent
        /// on read, a fresh instance keeps this as null, so readers must check it before use.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"IZhandouIdData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public IZhandouId IZhandouIdData
        {
            get { return _IZhandouIdData; }
            set { _IZhandouIdData = value; }
        }

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSBattleDataReportRes")]
    public class CSBattleDataReportRes : global::ProtoBuf.IExtensible
    {
        public CSBattleDataReportRes() {
        }
        
        /// <summary>
        /// Null means field 1 was never set. The status getter then reports 0, so only
        /// statusSpecified can tell a received 0 from a missing status.
        /// </summary>
        private int? _status;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int status
        {
            get { return _status ?? default(int); }
            set { _status = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool statusSpecified
        {
            get { return _status != null; }
            set { if (value == (_status == null)) _status = value ? this.status : (int?)null; }
        }
        private bool ShouldSerializestatus() { return statusSpecified; }
        private void Resetstatus() { statusSpecified = false; }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
	#endregion
}
