/*
 * Wraps a list of PVPTrainingAI records as one protobuf message. Its only field, tag 1, is
 * repeated once per record, in list order.
 */
namespace dataconfig
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;

    [Serializable, ProtoContract(Name="PVPTrainingAIArray")]
    public class PVPTrainingAIArray : IExtensible
    {
        /// <summary>
        /// Readonly and exposed through a get-only property. protobuf-net adds decoded records to
        /// this same list, which starts empty and is never null.
        /// </summary>
        private readonly List<PVPTrainingAI> _items = new List<PVPTrainingAI>();
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, Name="items", DataFormat=DataFormat.Default)]
        public List<PVPTrainingAI> items
        {
            get
            {
                return this._items;
            }
        }
    }
}
