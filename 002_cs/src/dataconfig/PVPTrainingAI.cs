/*
 * Holds one PVP training AI record as a protobuf-net message with three required fields: an
 * integer id, an integer aiType and a string descript. PVPTrainingAIArray carries many of these
 * records in one message.
 */
namespace dataconfig
{
    using ProtoBuf;
    using System;

    [Serializable, ProtoContract(Name="PVPTrainingAI")]
    public class PVPTrainingAI : IExtensible
    {
        private int _id;
        private int _aiType;
        private string _descript;
        /// <summary>
        /// Created lazily by GetExtensionObject. protobuf-net keeps fields with unrecognised tag
        /// numbers here, so they survive being read and written back.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Fields are matched on the wire by tag number, not by property name, so changing 1, 2 or
        /// 3 breaks data already written.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public int id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="aiType", DataFormat=DataFormat.TwosComplement)]
        public int aiType
        {
            get
            {
                return this._aiType;
            }
            set
            {
                this._aiType = value;
            }
        }

        [ProtoMember(3, IsRequired=true, Name="descript", DataFormat=DataFormat.Default)]
        public string descript
        {
            get
            {
                return this._descript;
            }
            set
            {
                this._descript = value;
            }
        }
    }
}
