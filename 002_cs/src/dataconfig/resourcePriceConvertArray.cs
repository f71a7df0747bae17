/*
 * Wraps a list of resourcePriceConvert rows as one protobuf message. Its only field, tag 1, is
 * repeated once per row, in list order.
 */
namespace dataconfig
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;

    [Serializable, ProtoContract(Name="resourcePriceConvertArray")]
    public class resourcePriceConvertArray : IExtensible
    {
        /// <summary>
        /// Readonly and exposed get-only. Deserialization appends rows to this list, which starts
        /// empty rather than null.
        /// </summary>
        private readonly List<resourcePriceConvert> _items = new List<resourcePriceConvert>();
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name="items", DataFormat=DataFormat.Default)]
        public List<resourcePriceConvert> items
        {
            get
            {
                return this._items;
            }
        }
    }
}
