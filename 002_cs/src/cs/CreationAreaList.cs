/*
 * Holds two lists of territory areas, and each area in turn lists its difficulties, so one message
 * carries the whole nested tree. Both lists are created with the object and have no setter.
 * Deserialization therefore adds items to these same instances, and an empty list writes nothing.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using ProtoBuf;
using System.Collections.Generic;

namespace cs
{
    [global::System.Serializable, ProtoContract(Name="CreationAreaList")]
    public class CreationAreaList : IExtensible
    {
        private readonly List<TerritoryArea> _UnlockArea = new List<TerritoryArea>();
        [ProtoMember(1, Name="UnlockArea", DataFormat = DataFormat.Default)]
        public List<TerritoryArea> UnlockArea
        {
            get { return _UnlockArea; }
        }

        private readonly List<TerritoryArea> _EnableArea = new List<TerritoryArea>();
        [ProtoMember(2, Name="EnableArea", DataFormat = DataFormat.Default)]
        public List<TerritoryArea> EnableArea
        {
            get { return _EnableArea; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
