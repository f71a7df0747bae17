/*
 * Describes one difficulty level as an optional id plus a repeated list of int values. It is the
 * innermost message under TerritoryArea and CreationAreaList.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using ProtoBuf;
using System.Collections.Generic;

namespace cs
{
    [global::System.Serializable, ProtoContract(Name="TerrainDifficult")]
    public class TerrainDifficult : IExtensible
    {
        private int? _DifficultId;
        [ProtoMember(1, IsRequired = false, Name="DifficultId", DataFormat = DataFormat.TwosComplement)]
        public int DifficultId
        {
            get { return _DifficultId ?? default(int); }
            set { _DifficultId = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool DifficultIdSpecified
        {
            get { return _DifficultId != null; }
            // Setting true on an unset id stores 0, so an explicit zero is written. Setting false
            // drops field 1 from the output.
            set { if (value == (_DifficultId == null)) _DifficultId = value ? DifficultId : (int?)null; }
        }
        private bool ShouldSerializeDifficultId() { return DifficultIdSpecified; }
        private void ResetDifficultId() { DifficultIdSpecified = false; }
        
        /// <summary>
        /// Each int is written as its own tag-and-varint pair, and a negative entry takes ten bytes
        /// under TwosComplement.
        /// </summary>
        private readonly List<int> _UnlockAI = new List<int>();
        [ProtoMember(2, Name="UnlockAI", DataFormat = DataFormat.TwosComplement)]
        public List<int> UnlockAI
        {
            get { return _UnlockAI; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
