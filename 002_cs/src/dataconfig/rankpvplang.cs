/*
 * Pairs a string key with a string langKey as a protobuf-net message. Both fields are required and
 * written on every serialize. rankpvplangArray carries many of these pairs.
 */
namespace dataconfig
{
    using ProtoBuf;
    using System;

    [Serializable, ProtoContract(Name="rankpvplang")]
    public class rankpvplang : IExtensible
    {
        /// <summary>
        /// Nothing here enforces unique keys across the records in rankpvplangArray. A lookup built
        /// from the list must decide what to do with duplicates.
        /// </summary>
        private string _key;
        private string _langKey;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Tag 1 identifies this field on the wire. Renaming the property does not change stored
        /// data, but changing the tag does.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="key", DataFormat=DataFormat.Default)]
        public string key
        {
            get
            {
                return this._key;
            }
            set
            {
                this._key = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="langKey", DataFormat=DataFormat.Default)]
        public string langKey
        {
            get
            {
                return this._langKey;
            }
            set
            {
                this._langKey = value;
            }
        }
    }
}
