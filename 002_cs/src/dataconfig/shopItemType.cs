/*
 * Holds one shop item type record for protobuf-net with six required fields: the integers
 * itemTypeId, centerLevel, itemId and depend, and the strings identify and itemName. Every field
 * is written on each serialize, zeros included. shopItemTypeArray carries many of these records.
 */
namespace dataconfig
{
    using ProtoBuf;
    using System;

    [Serializable, ProtoContract(Name="shopItemType")]
    public class shopItemType : IExtensible
    {
        private int _itemTypeId;
        private string _identify;
        private int _centerLevel;
        private int _itemId;
        private int _depend;
        private string _itemName;
        /// <summary>
        /// Lazily created holder for fields with unknown tags, so they are kept when this record is
        /// written back.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Varint encoded. An id of 100 takes one byte and 1000 takes two, while a negative id
        /// takes ten.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="itemTypeId", DataFormat=DataFormat.TwosComplement)]
        public int itemTypeId
        {
            get
            {
                return this._itemTypeId;
            }
            set
            {
                this._itemTypeId = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="identify", DataFormat=DataFormat.Default)]
        public string identify
        {
            get
            {
                return this._identify;
            }
            set
            {
                this._identify = value;
            }
        }

        [ProtoMember(3, IsRequired=true, Name="centerLevel", DataFormat=DataFormat.TwosComplement)]
        public int centerLevel
        {
            get
            {
                return this._centerLevel;
            }
            set
            {
                this._centerLevel = value;
            }
        }

        [ProtoMember(4, IsRequired=true, Name="itemId", DataFormat=DataFormat.TwosComplement)]
        public int itemId
        {
            get
            {
                return this._itemId;
            }
            set
            {
                this._itemId = value;
            }
        }

        /// <summary>
        /// Stored as a plain integer. The class does not resolve or check what it points to, so any
        /// link to another record depends on the reading code.
        /// </summary>
        [ProtoMember(5, IsRequired=true, Name="depend", DataFormat=DataFormat.TwosComplement)]
        public int depend
        {
            get
            {
                return this._depend;
            }
            set
            {
                this._depend = value;
            }
        }

        [ProtoMember(6, IsRequired=true, Name="itemName", DataFormat=DataFormat.Default)]
        public string itemName
        {
            get
            {
                return this._itemName;
            }
            set
            {
                this._itemName = value;
            }
        }
    }
}
