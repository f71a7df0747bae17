/*
 * Defines protobuf-net message contracts for defence item records. DefenceItems holds one record:
 * type id, capacity cost, two texture names, map and selection scales, and two float offset lists.
 * DefenceItemsArray repeats DefenceItems under field 1, so a whole table can be read or written as
 * one message. Both classes implement IExtensible, so fields this contract does not declare are
 * kept in a per-instance extension object instead of being dropped.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace dataconfig
{
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"DefenceItems")]
    public class DefenceItems : IExtensible
    {
        private int _itemTypeId;
        /// <summary>
        /// Starts as empty to match its DefaultValue(""), so an object that never had field 4 set
        /// reports the same value as the declared default.
        /// </summary>
        private string _TextureName1 = string.Empty;
        /// <summary>
        /// These lists are read-only fields with getter-only properties, so protobuf-net fills them
        /// by adding elements to the existing list; callers change the contents rather than
        /// replacing the list.
        /// </summary>
        private readonly List<float> _MapPositionOffset = new List<float>();
        private readonly List<float> _ItemSelectonOffset = new List<float>();

        private int _CapacityConsume;
        /// <summary>
        /// Unlike TextureName1, this starts as null until it is assigned or deserialized.
        /// </summary>
        private string _TextureName;
        private float _MapScale;
        private float _SelectionScale;
        private IExtension extensionObject;

        /// <summary>
        /// TwosComplement writes a plain varint, so a negative id takes ten bytes on the wire.
        /// IsRequired makes protobuf-net write the field even when it is zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"itemTypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int itemTypeId
        {
            get { return _itemTypeId; }
            set { _itemTypeId = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"CapacityConsume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int CapacityConsume
        {
            get { return _CapacityConsume; }
            set { _CapacityConsume = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"TextureName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string TextureName
        {
            get { return _TextureName; }
            set { _TextureName = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"TextureName1", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string TextureName1
        {
            get { return _TextureName1; }
            set { _TextureName1 = value; }
        }

        /// <summary>
        /// With IsRequired false and a default of 0, a scale of 0 is not written, and an absent
        /// field reads back as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"MapScale", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float MapScale
        {
            get { return _MapScale; }
            set { _MapScale = value; }
        }

        [global::ProtoBuf.ProtoMember(6, Name = @"MapPositionOffset", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public List<float> MapPositionOffset
        {
            get { return _MapPositionOffset; }
        }

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"SelectionScale", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float SelectionScale
        {
            get { return _SelectionScale; }
            set { _SelectionScale = value; }
        }

        [global::ProtoBuf.ProtoMember(8, Name = @"ItemSelectonOffset", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public List<float> ItemSelectonOffset
        {
            get { return _ItemSelectonOffset; }
        }

        /// <summary>
        /// The extension field is passed by ref so the helper can create and store it on first
        /// request when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"DefenceItemsArray")]
    public class DefenceItemsArray : IExtensible
    {
        private readonly List<DefenceItems> _items = new List<DefenceItems>();
        /// <summary>
        /// Each element is written as its own length-delimited nested message tagged with field
        /// number 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<DefenceItems> items
        {
            get { return _items; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
