/*
 * Defines protobuf-net contracts for a table of records that each pair an integer corps type with
 * fourteen boolean flags, plus a wrapper message that carries the whole table as one repeated
 * field. A reader deserializes DefenceMutexConfigArray, whose items list fills in stream order,
 * and then reads each record's flags through plain properties. Both classes hold an extension
 * object, so fields with tags they do not declare survive a read and write round trip.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace dataconfig
{
    /// <summary>
    /// One record is one protobuf message. The tag numbers in the ProtoMember attributes, not the
    /// property or field names, identify each value on the wire. Renaming a member keeps existing
    /// data readable, but renumbering a tag breaks it.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"DefenceMutexConfig")]
    public class DefenceMutexConfig : IExtensible
    {
        /// <summary>
        /// Backing field for tag 1. With TwosComplement it is written as a plain varint, so a value
        /// such as 300 takes two bytes (0xAC 0x02) and any negative value takes ten.
        /// </summary>
        private int _corpsType;
        /// <summary>
        /// The flags start false. Every flag is marked required, so each one is written even when
        /// false, and a serialized record carries all fourteen flags.
        /// </summary>
        private bool _tank;
        private bool _bunker;
        private bool _turret;
        private bool _canon;
        private bool _bomb;
        private bool _geyser;
        private bool _sniper;
        private bool _ruche;
        private bool _dalleTrap;
        private bool _turtle;
        private bool _rotoTank;
        private bool _tesla;
        private bool _van;
        private bool _guard;
        /// <summary>
        /// Holds unknown fields captured during deserialization. It stays null until protobuf-net
        /// asks for it with createIfMissing set to true.
        /// </summary>
        private IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"corpsType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int corpsType
        {
            get { return _corpsType; }
            set { _corpsType = value; }
        }

        /// <summary>
        /// A true value on tag 2 is written as the key byte 0x10 (tag 2 shifted left three bits,
        /// wire type 0) followed by 0x01. A false value is written as 0x10 0x00 because the member
        /// is required.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"tank", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool tank
        {
            get { return _tank; }
            set { _tank = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"bunker", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool bunker
        {
            get { return _bunker; }
            set { _bunker = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"turret", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool turret
        {
            get { return _turret; }
            set { _turret = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"canon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool canon
        {
            get { return _canon; }
            set { _canon = value; }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"bomb", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool bomb
        {
            get { return _bomb; }
            set { _bomb = value; }
        }

        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"geyser", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool geyser
        {
            get { return _geyser; }
            set { _geyser = value; }
        }

        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"sniper", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool sniper
        {
            get { return _sniper; }
            set { _sniper = value; }
        }

        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"ruche", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool ruche
        {
            get { return _ruche; }
            set { _ruche = value; }
        }

        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"dalleTrap", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool dalleTrap
        {
            get { return _dalleTrap; }
            set { _dalleTrap = value; }
        }

        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"turtle", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool turtle
        {
            get { return _turtle; }
            set { _turtle = value; }
        }

        [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"rotoTank", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool rotoTank
        {
            get { return _rotoTank; }
            set { _rotoTank = value; }
        }

        [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name = @"tesla", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool tesla
        {
            get { return _tesla; }
            set { _tesla = value; }
        }

        [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name = @"van", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool van
        {
            get { return _van; }
            set { _van = value; }
        }

        [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name = @"guard", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool guard
        {
            get { return _guard; }
            set { _guard = value; }
        }

        /// <summary>
        /// Explicit interface member that protobuf-net calls. Extensible.GetExtensionObject returns
        /// the existing store, or creates one when createIfMissing is true and writes it back
        /// through the ref parameter, so this field is updated in place.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        
    }

    /// <summary>
    /// Top-level table message. Tag 1 repeats once per record, and each record is written as a
    /// length-delimited submessage. An empty list writes no bytes.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"DefenceMutexConfigArray")]
    public class DefenceMutexConfigArray : IExtensible
    {
        /// <summary>
        /// Readonly and exposed only through a getter, so deserialization appends to this existing
        /// list instead of replacing it. Reading into an instance that already holds items adds the
        /// new records after them.
        /// </summary>
        private readonly List<DefenceMutexConfig> _items = new List<DefenceMutexConfig>();
        [global::ProtoBuf.ProtoMember(1, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<DefenceMutexConfig> items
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
