/*
 * Defines protobuf-net contracts for a table of unit entries. Each entry carries an item id and
 * level, name and type strings, an optional description, and four repeated fields: two integer
 * lists and two lists of nested attribute messages. The nested message types are declared inside
 * DefenseAttackUnit and serialized as length-delimited submessages under tags 7 and 9.
 * DefenseAttackUnitArray wraps the entries as one repeated field, and deserializing it fills items
 * in stream order. Every class keeps an extension object, so tags it does not declare survive a
 * round trip.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace dataconfig
{
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"DefenseAttackUnit")]
    public class DefenseAttackUnit : IExtensible
    {
        /// <summary>
        /// Tags 1 and 2 are required, so item_id and item_lv are always written, even when zero.
        /// Both use varints, so a level of 5 costs two bytes: the key 0x10 and the value 0x05.
        /// </summary>
        private int _item_id;
        private int _item_lv;
        /// <summary>
        /// Unlike descriptKing, these two required strings have no initializer. They stay null
        /// until they are assigned or read from data.
        /// </summary>
        private string _item_Name;
        private string _type;
        /// <summary>
        /// Initialized to string.Empty to match DefaultValue(""). An empty description is left out
        /// when writing, and a missing tag 5 reads back as empty rather than null.
        /// </summary>
        private string _descriptKing = string.Empty;
        /// <summary>
        /// The integer lists are unpacked repeated fields, so each element carries its own tag key.
        /// An entry with three attrs writes the key 0x30 three times, each followed by its varint.
        /// </summary>
        private readonly List<int> _attrs = new List<int>();
        /// <summary>
        /// All four lists are readonly and exposed through getters only. protobuf-net adds decoded
        /// elements to them, and callers must change their contents in place because there is no
        /// setter.
        /// </summary>
        private readonly List<InternalType_BaseAttrs> _BaseAttrs = new List<InternalType_BaseAttrs>();
        private readonly List<int> _Specialattrs = new List<int>();
        private readonly List<InternalType_SpecialAttr> _SpecialAttr = new List<InternalType_SpecialAttr>();
        private IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"item_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int item_lv
        {
            get { return _item_lv; }
            set { _item_lv = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"item_Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string item_Name
        {
            get { return _item_Name; }
            set { _item_Name = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string type
        {
            get { return _type; }
            set { _type = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"descriptKing", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string descriptKing
        {
            get { return _descriptKing; }
            set { _descriptKing = value; }
        }

        [global::ProtoBuf.ProtoMember(6, Name = @"attrs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> attrs
        {
            get { return _attrs; }
        }

        /// <summary>
        /// Each element becomes a separate length-delimited submessage under tag 7, with key byte
        /// 0x3A, followed by a length and that element's own tags 1 to 5. List order is kept on the
        /// wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, Name = @"BaseAttrs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<InternalType_BaseAttrs> BaseAttrs
        {
            get { return _BaseAttrs; }
        }

        [global::ProtoBuf.ProtoMember(8, Name = @"Specialattrs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> Specialattrs
        {
            get { return _Specialattrs; }
        }

        [global::ProtoBuf.ProtoMember(9, Name = @"SpecialAttr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<InternalType_SpecialAttr> SpecialAttr
        {
            get { return _SpecialAttr; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        
    
        /// <summary>
        /// Nested attribute message whose members are all optional with defaults. An element whose
        /// values all equal those defaults has an empty body, but it still writes a key and a zero
        /// length, so it comes back as one list entry.
        /// </summary>
        [global::System.Serializable]
        [global::ProtoBuf.ProtoContract(Name = @"InternalType_BaseAttrs")]
        public class InternalType_BaseAttrs : IExtensible
        {
            /// <summary>
            /// AttrsId defaults to 0 on both sides. An id of 0 is never written and cannot be told
            /// apart from an absent id.
            /// </summary>
            private int _AttrsId;
            /// <summary>
            /// Every string field starts empty, matching DefaultValue(""). A missing tag therefore
            /// leaves an empty string instead of null, and an empty value is omitted on write.
            /// </summary>
            private string _AttrsName = string.Empty;
            private string _AttrsValue = string.Empty;
            private string _AttrsPictru = string.Empty;
            private string _AttrsUpgrateValue = string.Empty;
            private IExtension extensionObject;

            [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"AttrsId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int AttrsId
            {
                get { return _AttrsId; }
                set { _AttrsId = value; }
            }

            [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"AttrsName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue("")]
            public string AttrsName
            {
                get { return _AttrsName; }
                set { _AttrsName = value; }
            }

            [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"AttrsValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue("")]
            public string AttrsValue
            {
                get { return _AttrsValue; }
                set { _AttrsValue = value; }
            }

            [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"AttrsPictru", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue("")]
            public string AttrsPictru
            {
                get { return _AttrsPictru; }
                set { _AttrsPictru = value; }
            }

            [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"AttrsUpgrateValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue("")]
            public string AttrsUpgrateValue
            {
                get { return _AttrsUpgrateValue; }
                set { _AttrsUpgrateValue = value; }
            }

            /// <summary>
            /// Lets protobuf-net keep unknown tags read inside each nested element, so they are
            /// written back with that element.
            /// </summary>
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }
            
        }
    
        /// <summary>
        /// Same shape as InternalType_BaseAttrs, except that tag 3 carries a description string and
        /// there is no tag 5. On the wire the two types are told apart only by the parent's tags, 7
        /// and 9.
        /// </summary>
        [global::System.Serializable]
        [global::ProtoBuf.ProtoContract(Name = @"InternalType_SpecialAttr")]
        public class InternalType_SpecialAttr : IExtensible
        {
            /// <summary>
            /// Defaults mirror the initializers: 0 for the id and empty for the strings. Values
            /// equal to them are skipped when writing.
            /// </summary>
            private int _AttrsId;
            private string _AttrsName = string.Empty;
            private string _AttrsDescription = string.Empty;
            private string _AttrsPictru = string.Empty;
            private IExtension extensionObject;

            [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"AttrsId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int AttrsId
            {
                get { return _AttrsId; }
                set { _AttrsId = value; }
            }

            [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"AttrsName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue("")]
            public string AttrsName
            {
                get { return _AttrsName; }
                set { _AttrsName = value; }
            }

            [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"AttrsDescription", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue("")]
            public string AttrsDescription
            {
                get { return _AttrsDescription; }
                set { _AttrsDescription = value; }
            }

            [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"AttrsPictru", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue("")]
            public string AttrsPictru
            {
                get { return _AttrsPictru; }
                set { _AttrsPictru = value; }
            }

            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }
            
        }
    
    }

    /// <summary>
    /// Top-level table message whose tag 1 repeats once per unit entry, each written as a nested
    /// message.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"DefenseAttackUnitArray")]
    public class DefenseAttackUnitArray : IExtensible
    {
        /// <summary>
        /// Filled by appending during deserialization, so reusing an instance accumulates entries
        /// from every read.
        /// </summary>
        private readonly List<DefenseAttackUnit> _items = new List<DefenseAttackUnit>();
        [global::ProtoBuf.ProtoMember(1, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<DefenseAttackUnit> items
        {
            get { return _items; }
        }

        private IExtension extensionObject;
        /// <summary>
        /// Keeps unknown top-level tags so a read then write cycle reproduces them.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
