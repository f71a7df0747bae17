/*
 * Defines a protobuf-net message type with no declared fields. An instance serializes to zero
 * bytes unless its extension slot holds unknown fields captured from an earlier read.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace cs
{
    #region Messages
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSGetGameSvrMinLoadReq")]
    public class CSGetGameSvrMinLoadReq : global::ProtoBuf.IExtensible
    {
        public CSGetGameSvrMinLoadReq()
        {
        }

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    #endregion

}
