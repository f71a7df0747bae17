/*
 * Wraps a list of shopItemType records as one protobuf message. Its single repeated field, tag 1,
 * holds one entry per item type.
 */
namespace dataconfig
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;

    [Serializable, ProtoContract(Name="shopItemTypeArray")]
    public class shopItemTypeArray : IExtensible
    {
        /// <summary>
        /// Never null and never replaced. protobuf-net adds each decoded shopItemType to this
        /// instance.
        /// </summary>
        private readonly List<shopItemType> _items = new List<shopItemType>();
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name="items", DataFormat=DataFormat.Default)]
        public List<shopItemType> items
        {
            get
            {
                return this._items;
            }
        }
    }
}
