/*
 * Defines a field-less protobuf-net message. Besides its constructor it has only the extension
 * slot, which keeps any unknown fields that were read so they are written back when the message is
 * serialized again.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace cs {
    #region Messages
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSNotifyClientReply")]
    public class CSNotifyClientReply : global::ProtoBuf.IExtensible {
        public CSNotifyClientReply() {
        }

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    #endregion

}
