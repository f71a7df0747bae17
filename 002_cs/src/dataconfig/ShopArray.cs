/*
 * Wraps a list of Shop records as one protobuf message. Its single repeated field, tag 1, holds
 * one entry per shop record.
 */
namespace dataconfig
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;

    [Serializable, ProtoContract(Name="ShopArray")]
    public class ShopArray : IExtensible
    {
        /// <summary>
        /// Never replaced and never null. protobuf-net appends each decoded Shop to this list.
        /// </summary>
        private readonly List<Shop> _items = new List<Shop>();
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name="items", DataFormat=DataFormat.Default)]
        public List<Shop> items
        {
            get
            {
                return this._items;
            }
        }
    }
}
