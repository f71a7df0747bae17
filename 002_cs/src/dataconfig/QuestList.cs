/*
 * Describes one quest record for protobuf-net. It has required strings quest_id, quest_type and
 * quest_description, several required integers, and four integer lists: quest_pararange,
 * reward_type, reward_key and reward_count. Each required scalar is written on every serialize,
 * even when it holds zero. The lists are repeated fields that may be empty. They have no setters,
 * so callers fill them with Add or Clear. QuestListArray carries many of these records.
 */
namespace dataconfig
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;

    [Serializable, ProtoContract(Name="QuestList")]
    public class QuestList : IExtensible
    {
        /// <summary>
        /// Lazily created store for fields with unknown tags. It lets a record written by a newer
        /// schema round-trip without losing those fields.
        /// </summary>
        private IExtension extensionObject;
        private string _quest_id;
        private string _quest_type;
        private int _quest_level;
        private string _quest_description;
        private int _quest_msg;
        /// <summary>
        /// Repeated field 6 without IsPacked, so every element is written with its own tag. A list
        /// holding 3 values produces 3 tag-value pairs.
        /// </summary>
        private readonly List<int> _quest_pararange = new List<int>();
        private int _quantity;
        private int _vsme_variable;
        private int _random_variable;
        /// <summary>
        /// reward_type, reward_key and reward_count are three separate repeated fields. Nothing in
        /// this class checks that their lengths match, so code that reads them together must handle
        /// lists of different sizes.
        /// </summary>
        private readonly List<int> _reward_type = new List<int>();
        private readonly List<int> _reward_key = new List<int>();
        private readonly List<int> _reward_count = new List<int>();
        private int _quest_priority;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// IsRequired=true makes protobuf-net write this field on every serialize, even when it
        /// holds its default.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="quest_id", DataFormat=DataFormat.Default)]
        public string quest_id
        {
            get
            {
                return this._quest_id;
            }
            set
            {
                this._quest_id = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="quest_type", DataFormat=DataFormat.Default)]
        public string quest_type
        {
            get
            {
                return this._quest_type;
            }
            set
            {
                this._quest_type = value;
            }
        }

        /// <summary>
        /// TwosComplement stores the int as a plain varint. For example, 5 takes one byte and 300
        /// takes two, but any negative value such as -1 takes ten.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="quest_level", DataFormat=DataFormat.TwosComplement)]
        public int quest_level
        {
            get
            {
                return this._quest_level;
            }
            set
            {
                this._quest_level = value;
            }
        }

        [ProtoMember(4, IsRequired=true, Name="quest_description", DataFormat=DataFormat.Default)]
        public string quest_description
        {
            get
            {
                return this._quest_description;
            }
            set
            {
                this._quest_description = value;
            }
        }

        [ProtoMember(5, IsRequired=true, Name="quest_msg", DataFormat=DataFormat.TwosComplement)]
        public int quest_msg
        {
            get
            {
                return this._quest_msg;
            }
            set
            {
                this._quest_msg = value;
            }
        }

        /// <summary>
        /// No setter, so the list instance is fixed for the object's life. Modify it in place
        /// instead of assigning a new list.
        /// </summary>
        [ProtoMember(6, Name="quest_pararange", DataFormat=DataFormat.TwosComplement)]
        public List<int> quest_pararange
        {
            get
            {
                return this._quest_pararange;
            }
        }

        [ProtoMember(7, IsRequired=true, Name="quantity", DataFormat=DataFormat.TwosComplement)]
        public int quantity
        {
            get
            {
                return this._quantity;
            }
            set
            {
                this._quantity = value;
            }
        }

        [ProtoMember(8, IsRequired=true, Name="vsme_variable", DataFormat=DataFormat.TwosComplement)]
        public int vsme_variable
        {
            get
            {
                return this._vsme_variable;
            }
            set
            {
                this._vsme_variable = value;
            }
        }

        [ProtoMember(9, IsRequired=true, Name="random_variable", DataFormat=DataFormat.TwosComplement)]
        public int random_variable
        {
            get
            {
                return this._random_variable;
            }
            set
            {
                this._random_variable = value;
            }
        }

        [ProtoMember(10, Name="reward_type", DataFormat=DataFormat.TwosComplement)]
        public List<int> reward_type
        {
            get
            {
                return this._reward_type;
            }
        }

        [ProtoMember(11, Name="reward_key", DataFormat=DataFormat.TwosComplement)]
        public List<int> reward_key
        {
            get
            {
                return this._reward_key;
            }
        }

        [ProtoMember(12, Name="reward_count", DataFormat=DataFormat.TwosComplement)]
        public List<int> reward_count
        {
            get
            {
                return this._reward_count;
            }
        }

        /// <summary>
        /// Tags 1 to 13 are all in use. A new field needs an unused number, because reusing one
        /// would misread existing data.
        /// </summary>
        [ProtoMember(13, IsRequired=true, Name="quest_priority", DataFormat=DataFormat.TwosComplement)]
        public int quest_priority
        {
            get
            {
                return this._quest_priority;
            }
            set
            {
                this._quest_priority = value;
            }
        }
    }
}
