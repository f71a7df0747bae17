/*
 * Turns a CmdPack into wire bytes and a received buffer back into a CSPKG. When packing, the
 * header is filled with the command and sequence IDs, a body over 256 bytes is zlib-compressed,
 * any non-empty body is XXTEA-encrypted, and the package is protobuf-serialized into a ByteBuffer.
 * Unpacking undoes these steps in reverse order: deserialize, decrypt if the header says XXTEA,
 * then decompress if it says zlib. A single header and package instance are reused by every
 * PackData call.
 */
using System.IO;
using System.Text;
using ProtoBuf;
using Ionic.Zlib;
using UnityEngine;

namespace Network
{
    public class PackCodec
    {
        /// <summary>
        /// The check is strictly greater than, so a 256-byte body is sent uncompressed and a
        /// 257-byte one is compressed.
        /// </summary>
        private const int COMPRESS_SIZE = 256;

        /// <summary>
        /// Shared across calls; PackHeader resets the encrypt and compress flags to NONE each time,
        /// so flags from one packet never carry over to the next.
        /// </summary>
        private cs.CSPkgHead m_csPkgHead = new cs.CSPkgHead();
        private cs.CSPKG m_pkg = new cs.CSPKG();
        private Encryption m_encryption = new Encryption();
        /// <summary>
        /// Log filter for every message this codec writes; it can be replaced through LogTag.
        /// </summary>
        private string LOG_TAG = Predefine.LOG_FILETER_TCP;

        public PackCodec()
        {
        }

        public string LogTag
        {
            set { LOG_TAG = value; }
        }

        /// <summary>
        /// Passes the key on; the same Encryption object is used for both Encrypt and Decrypt.
        /// </summary>
        public void SetSecretKey(byte[] key)
        {
            m_encryption.SetSecretKey(key);
        }
        /// <summary>
        /// Compression runs before encryption, and each step sets its header flag so the receiver
        /// knows what to undo. The head and package objects are overwritten on each call.
        /// </summary>
        public ByteBuffer PackData(CmdPack cmdPack, string logInfo)
        {
            cs.CSPKG pkg = GetPKG();

            pkg.Head = PackHeader(cmdPack.cmdId, cmdPack.seqNO);
            pkg.Body = cmdPack.buf;

            StringBuilder sb = Utility.GetLogBuilder();
            sb.AppendFormat("send,[seq:{0}][{1}][{2}]", pkg.Head.MsgSeqID, (cs.EnmCmdID)pkg.Head.CmdID, logInfo);

            // The saving is integer percent, for example 1000B to 400B gives 600*100/1000 = 60%.
            // oldSize is above 256 here, so the division is never by zero.
            if (pkg.Body.Length > COMPRESS_SIZE)
            {
                int oldSize = pkg.Body.Length;
                pkg.Head.CompressType = (uint)cs.EnmCompressType.ENM_COMPRESS_TYPE_ZLIB;
                pkg.Body = ZlibStream.CompressBuffer(pkg.Body);
                int newSize = pkg.Body.Length;
                sb.AppendFormat(",compressed:[{0}B->{1}B]({2}%)", oldSize, newSize, (oldSize - newSize) * 100 / oldSize);
            }

            // An empty body is left unencrypted, and its EncryptType stays NONE.
            if (pkg.Body.Length > 0)
            {
                pkg.Head.EncryptType = (uint)cs.EnmEncryptType.ENM_ENCRYPT_TYPE_XXTEA;
                pkg.Body = m_encryption.Encrypt(pkg.Body);
                sb.AppendFormat(",encryption:[{0}B]", pkg.Body.Length);
            }

            // Serialized last because the header, with its flags, travels inside the package.
            byte[] buffer = Serialize<cs.CSPKG>(pkg);
            ByteBuffer buf = new ByteBuffer();
            buf.WriteNetBytes(buffer);
            sb.AppendFormat("[{0}B]", buffer.Length);
            Logger.Log(sb, LogLevel.INFO, LOG_TAG);

            return buf;
        }

        /// <summary>
        /// Returns null if deserialization or decryption fails; otherwise returns the package with
        /// its body decrypted and decompressed.
        /// </summary>
        public cs.CSPKG UnPackData(byte[] pData)
        {
            StringBuilder sb = Utility.GetLogBuilder();

            cs.CSPKG pkg = Deserialize<cs.CSPKG>(pData);
            sb.AppendFormat("receive,[{0}B]", pData.Length);

            // Deserialize returns default(T), which is null here, when pData is null.
            if (pkg == null)
            {
                sb.Append("!!!!!!!Deserialize fail");
                Logger.LogError(sb, LogLevel.ERROR, LOG_TAG);
                return null;
            }
            sb.AppendFormat("[seq,{0}][{1}][RET:{2}]", pkg.Head.MsgSeqID, (cs.EnmCmdID)pkg.Head.CmdID, pkg.Head.RetCode);

            // Decrypts before decompressing, the reverse of PackData.
            if (pkg.Head.EncryptType == (uint)cs.EnmEncryptType.ENM_ENCRYPT_TYPE_XXTEA)
            {
                pkg.Body = m_encryption.Decrypt(pkg.Body);
                if (pkg.Body == null)
                {
                    Logger.LogError("!!!!!!!decrypt fail", LogLevel.ERROR, LOG_TAG);
                    return null;
                }
                sb.AppendFormat(",decryption:[{0}B]", pkg.Body.Length);
            }

            if (pkg.Head.CompressType == (uint)cs.EnmCompressType.ENM_COMPRESS_TYPE_ZLIB)
            {
                int oldSize = pkg.Body.Length;
                pkg.Body = ZlibStream.UncompressBuffer(pkg.Body);
                int newSize = pkg.Body.Length;
                // The percent uses the decompressed size as the base, for example 400B to 1000B
                // gives 600*100/1000 = 60.
                sb.AppendFormat(",uncompress:[{0}B->{1}B]({2}%)", oldSize, newSize, (newSize - oldSize) * 100 / newSize);
            }
            Logger.Log(sb, LogLevel.INFO, LOG_TAG);
            return pkg;
        }

        /// <summary>
        /// Returns null when msg is null; otherwise writes msg to a memory stream with protobuf-net
        /// and returns the stream's bytes.
        /// </summary>
        public static byte[] Serialize<T>(T msg)
        {
            byte[] buff = null;

            if (msg != null) {
                using(MemoryStream stream = new MemoryStream()) {
                    Serializer.Serialize<T>(stream, msg);
                    buff = stream.ToArray();
                }
            }
            return buff;
        }

        /// <summary>
        /// Reads the bytes into instance through Serializer.Merge; a null message returns
        /// default(T), not instance.
        /// </summary>
        public static T Merge<T>(byte[] message, T instance)
        {
            if (message != null)
            {
                using (MemoryStream stream = new MemoryStream(message))
                {
                    return Serializer.Merge<T>(stream, instance);
                }
            }
            return default(T);
        }

        /// <summary>
        /// Builds a new T from the bytes; a null message returns default(T).
        /// </summary>
        public static T Deserialize<T>(byte[] message)
        {
            if (message != null)
            {
                using (MemoryStream stream = new MemoryStream(message))
                {
                    return Serializer.Deserialize<T>(stream);
                }
            }
            return default(T);
        }

        /// <summary>
        /// Fills and returns the shared header object, so the returned header is the same instance
        /// on every call.
        /// </summary>
        private cs.CSPkgHead PackHeader(uint cmdID, uint nSeqId)
        {
            m_csPkgHead.CmdID = cmdID;
            m_csPkgHead.MsgSeqID = nSeqId;
            m_csPkgHead.EncryptType = (uint)cs.EnmEncryptType.ENM_ENCRYPT_TYPE_NONE;
            m_csPkgHead.CompressType = (uint)cs.EnmCompressType.ENM_COMPRESS_TYPE_NONE;

            return m_csPkgHead;
        }

        /// <summary>
        /// Always returns the same shared package instance.
        /// </summary>
        private cs.CSPKG GetPKG()
        {
            return m_pkg;
        }

    }
}
