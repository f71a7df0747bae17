/*
 * Defines a player's alliance-application record and a push message announcing one applicant. The
 * record has an optional timestamp and a repeated list of alliance ids. The push has a required
 * timestamp and required player info.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using ProtoBuf;
using System.Collections.Generic;

namespace cs
{
    [global::System.Serializable, ProtoContract(Name="PlayerAllianceApply")]
    public class PlayerAllianceApply : IExtensible
    {
        /// <summary>
        /// StartTS reads 0 when absent, so check StartTSSpecified before treating it as a real
        /// time.
        /// </summary>
        private uint? _StartTS;
        [ProtoMember(1, IsRequired = false, Name="StartTS", DataFormat = DataFormat.TwosComplement)]
        public uint StartTS
        {
            get { return _StartTS ?? default(uint); }
            set { _StartTS = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool StartTSSpecified
        {
            get { return _StartTS != null; }
            set { if (value == (_StartTS == null)) _StartTS = value ? StartTS : (uint?)null; }
        }
        private bool ShouldSerializeStartTS() { return StartTSSpecified; }
        private void ResetStartTS() { StartTSSpecified = false; }
        
        /// <summary>
        /// The list is repeated but not packed: each id is written as its own tagged varint, and
        /// duplicates are kept in order. With no setter, incoming ids are added to the existing
        /// list.
        /// </summary>
        private readonly List<int> _AllianceID = new List<int>();
        [ProtoMember(2, Name="AllianceID", DataFormat = DataFormat.TwosComplement)]
        public List<int> AllianceID
        {
            get { return _AllianceID; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

	[global::System.Serializable, ProtoContract(Name="CSPlayerAllianceApplyPush")]
	public class CSPlayerAllianceApplyPush : IExtensible
	{
		private uint _ApplyTS;
		[ProtoMember(1, IsRequired = true, Name="ApplyTS", DataFormat = DataFormat.TwosComplement)]
		public uint ApplyTS
		{
			get { return _ApplyTS; }
			set { _ApplyTS = value; }
		}
		/// <summary>
		/// A required nested message written length-delimited. Unlike the optional fields
		/// elsewhere, it has no Specified flag.
		/// </summary>
		private PlayerBaseInfoType _PlayerBaseInfo;
		[ProtoMember(2, IsRequired = true, Name="PlayerBaseInfo", DataFormat = DataFormat.Default)]
		public PlayerBaseInfoType PlayerBaseInfo
		{
			get { return _PlayerBaseInfo; }
			set { _PlayerBaseInfo = value; }
		}
		private IExtension extensionObject;  
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
