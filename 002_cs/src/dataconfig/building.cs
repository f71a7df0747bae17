/*
 * Defines protobuf-net contracts for building records and for a wrapper message that carries them
 * as a repeated field. Each record holds an id, a name, two integer type codes, a list of integer
 * area ids and a list of strings. A reader deserializes BuildingArray and walks items in stream
 * order. Both classes keep an extension object so unknown tags round-trip.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace dataconfig
{
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"Building")]
    public class Building : IExtensible
    {
        /// <summary>
        /// Tags 1 to 4 are required and always written, even when they hold zero. The name field
        /// has no initializer and stays null until it is set or read.
        /// </summary>
        private int _id;
        private string _name;
        private int _baseType;
        private int _type;
        /// <summary>
        /// Both lists are unpacked repeated fields that are filled by appending. Each string in
        /// arrUnlockRequired stays a separate entry in its original order, and no parsing is done
        /// on it here.
        /// </summary>
        private readonly List<int> _areaIds = new List<int>();
        private readonly List<string> _arrUnlockRequired = new List<string>();
        private IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"baseType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int baseType
        {
            get { return _baseType; }
            set { _baseType = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        [global::ProtoBuf.ProtoMember(5, Name = @"areaIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> areaIds
        {
            get { return _areaIds; }
        }

        [global::ProtoBuf.ProtoMember(6, Name = @"arrUnlockRequired", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<string> arrUnlockRequired
        {
            get { return _arrUnlockRequired; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        
    }

    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"BuildingArray")]
    public class BuildingArray : IExtensible
    {
        /// <summary>
        /// Each Building is written under tag 1 as a length-delimited submessage. A table with no
        /// buildings serializes to an empty message.
        /// </summary>
        private readonly List<Building> _items = new List<Building>();
        [global::ProtoBuf.ProtoMember(1, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Building> items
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
