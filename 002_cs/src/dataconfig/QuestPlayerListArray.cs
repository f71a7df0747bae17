/*
 * Wraps a list of QuestPlayerList records as one protobuf message. Its only field, tag 1, is
 * repeated once per level record, in list order.
 */
namespace dataconfig
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;

    [Serializable, ProtoContract(Name="QuestPlayerListArray")]
    public class QuestPlayerListArray : IExtensible
    {
        /// <summary>
        /// Readonly and get-only. protobuf-net fills this existing list during deserialization, and
        /// it starts empty rather than null.
        /// </summary>
        private readonly List<QuestPlayerList> _items = new List<QuestPlayerList>();
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name="items", DataFormat=DataFormat.Default)]
        public List<QuestPlayerList> items
        {
            get
            {
                return this._items;
            }
        }
    }
}
