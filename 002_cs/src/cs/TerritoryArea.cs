/*
 * Describes one territory area by an optional id and the TerrainDifficult entries under it.
 * CreationAreaList holds lists of these areas.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using ProtoBuf;
using System.Collections.Generic;

namespace cs
{
    [global::System.Serializable, ProtoContract(Name="TerritoryArea")]
    public class TerritoryArea : IExtensible
    {
        private int? _AreaId;
        [ProtoMember(1, IsRequired = false, Name="AreaId", DataFormat = DataFormat.TwosComplement)]
        public int AreaId
        {
            // An absent id reads as 0, which cannot be told apart from a real area 0 without
            // AreaIdSpecified.
            get { return _AreaId ?? default(int); }
            set { _AreaId = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool AreaIdSpecified
        {
            get { return _AreaId != null; }
            set { if (value == (_AreaId == null)) _AreaId = value ? AreaId : (int?)null; }
        }
        private bool ShouldSerializeAreaId() { return AreaIdSpecified; }
        private void ResetAreaId() { AreaIdSpecified = false; }
        
        /// <summary>
        /// Each TerrainDifficult is written as a separate length-delimited field 2. Deserialization
        /// adds to this list, so reading into an already-filled instance appends to its existing
        /// entries.
        /// </summary>
        private readonly List<TerrainDifficult> _UnlockDifficult = new List<TerrainDifficult>();
        [ProtoMember(2, Name="UnlockDifficult", DataFormat = DataFormat.Default)]
        public List<TerrainDifficult> UnlockDifficult
        {
            get { return _UnlockDifficult; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
