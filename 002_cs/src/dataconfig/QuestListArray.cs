/*
 * Wraps a list of QuestList records as one protobuf message. Its single repeated field, tag 1,
 * holds one entry per quest, in list order.
 */
namespace dataconfig
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;

    [Serializable, ProtoContract(Name="QuestListArray")]
    public class QuestListArray : IExtensible
    {
        /// <summary>
        /// Starts empty and is never replaced. Deserialization appends each decoded QuestList to
        /// this instance.
        /// </summary>
        private readonly List<QuestList> _items = new List<QuestList>();
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name="items", DataFormat=DataFormat.Default)]
        public List<QuestList> items
        {
            get
            {
                return this._items;
            }
        }
    }
}
