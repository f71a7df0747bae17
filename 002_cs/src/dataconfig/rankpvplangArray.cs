/*
 * Wraps a list of rankpvplang records as one protobuf message. Its only field, tag 1, is repeated
 * once per key pair.
 */
namespace dataconfig
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;

    [Serializable, ProtoContract(Name="rankpvplangArray")]
    public class rankpvplangArray : IExtensible
    {
        /// <summary>
        /// Starts empty and is filled in place. The get-only property means callers cannot swap in
        /// another list.
        /// </summary>
        private readonly List<rankpvplang> _items = new List<rankpvplang>();
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name="items", DataFormat=DataFormat.Default)]
        public List<rankpvplang> items
        {
            get
            {
                return this._items;
            }
        }
    }
}
