/*
 * Carries a corps type, a count and a corps level as a protocol buffer message of three varint
 * fields. The Deserialize overloads create an instance or take one, then run one of three read
 * loops. One loop ends at end of stream, one at a varint-prefixed length, and one at a length the
 * caller gives. Each loop overwrites a property whenever its field appears. Serialize writes all
 * three fields unconditionally, and SerializeToBytes and SerializeLengthDelimited build byte-array
 * and prefixed output from it.
 */
using System;
using System.IO;

namespace cs
{
    public class LSCommandSummonUnits
    {
        /// <summary>
        /// Clear supplies the defaults, so a new instance starts at EnmCorpsType.NONE with Num and
        /// CorpsLevel at zero.
        /// </summary>
        public LSCommandSummonUnits()
        {
            Clear();
        }

        /// <summary>
        /// Per-thread pool of memory streams. The ThreadStatic initializer runs for one thread
        /// only, so Serialize recreates the pool when it finds null.
        /// </summary>
        [System.ThreadStaticAttribute]
        static private SilentOrbit.ProtocolBuffers.MemoryStreamStack stack = new SilentOrbit.ProtocolBuffers.ThreadUnsafeStack();  //Reused memory streams



        /// <summary>
        /// Reads until the stream ends, so the stream should hold exactly one message.
        /// </summary>
        static public LSCommandSummonUnits Deserialize(System.IO.Stream stream)
        {
            LSCommandSummonUnits instance = new LSCommandSummonUnits();
            Deserialize(stream, instance);
            return instance;
        }

        static public LSCommandSummonUnits DeserializeLengthDelimited(System.IO.Stream stream)
        {
            LSCommandSummonUnits instance = new LSCommandSummonUnits();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        static public LSCommandSummonUnits DeserializeLength(System.IO.Stream stream, int length)
        {
            LSCommandSummonUnits instance = new LSCommandSummonUnits();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        static public LSCommandSummonUnits Deserialize(byte[] buffer)
        {
            LSCommandSummonUnits instance = new LSCommandSummonUnits();
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Fills an existing instance, and properties absent from the buffer keep their prior
        /// values.
        /// </summary>
        static public LSCommandSummonUnits Deserialize(byte[] buffer, LSCommandSummonUnits instance)
        {
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Without a Clear beforehand, fields missing from the stream keep whatever the instance
        /// held. A field that appears twice ends with the last value read.
        /// </summary>
        static public LSCommandSummonUnits Deserialize(System.IO.Stream stream, LSCommandSummonUnits instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;

                switch (keyByte)
                {
                    case 8:
                        // Key 8 is field 1 as a varint. The value is narrowed to int and then cast
                        // to EnmCorpsType; a number with no named member is stored as it is,
                        // because enum casts do no range check.
                        instance.CorpsType = (EnmCorpsType)(int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.Num = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    // 24 is field 3 as a varint (3 << 3 | 0).
                    case 24:
                        instance.CorpsLevel = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    // Other keys are decoded from the byte already read, checked, and then their
                    // values are skipped.
                    default:
                        {
                            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            // Field 0 cannot occur in valid data, so a zero here means the stream
                            // is out of step.
                            if (key.Field == 0)
                                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                }
            }

            return instance;
        }

        static public LSCommandSummonUnits DeserializeLengthDelimited(System.IO.Stream stream, LSCommandSummonUnits instance)
        {
            // The limit is the varint body length plus the position after the prefix. Example:
            // prefix 06 read at position 0 gives limit 7, and three two-byte fields end exactly
            // there.
            long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Landing exactly on limit ends the message, and going past it throws.
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }

                int keyByte = stream.ReadByte();
                // The data ran out before limit was reached.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    case 8:
                        instance.CorpsType = (EnmCorpsType)(int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.Num = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.CorpsLevel = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        {
                            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            if (key.Field == 0)
                                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                }
            }

            return instance;
        }

        static public LSCommandSummonUnits DeserializeLength(System.IO.Stream stream, int length, LSCommandSummonUnits instance)
        {
            // The caller gives the body length directly, and the stream must support Position.
            long limit = stream.Position + length;
            while (true)
            {
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }

                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    case 8:
                        instance.CorpsType = (EnmCorpsType)(int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.Num = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 24:
                        instance.CorpsLevel = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    default:
                        {
                            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            if (key.Field == 0)
                                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                }
            }

            return instance;
        }

        static public void Serialize(System.IO.Stream stream, LSCommandSummonUnits instance)
        {
            if (stack == null)
                stack = new SilentOrbit.ProtocolBuffers.ThreadUnsafeStack();
            var msField = stack.Pop();

            stream.WriteByte((byte)8);
            // All three fields are written, including zeros, and the enum converts to ulong
            // through its underlying value. Example: a CorpsType whose value is 2, with Num 5 and
            // CorpsLevel 1, gives 08 02 10 05 18 01.
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.CorpsType);
            stream.WriteByte((byte)16);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.Num);
            stream.WriteByte((byte)24);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.CorpsLevel);

            stack.Push(msField);
        }

        static public byte[] SerializeToBytes(LSCommandSummonUnits instance)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Serializes to an array first to learn its size, then writes that size as a varint
        /// prefix. The six-byte example above is preceded by 06.
        /// </summary>
        static public void SerializeLengthDelimited(System.IO.Stream stream, LSCommandSummonUnits instance)
        {
            var data = SerializeToBytes(instance);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }

        public EnmCorpsType CorpsType { get; set; }

        public int Num { get; set; }

        public int CorpsLevel { get; set; }

        /// <summary>
        /// The constructor uses this to set defaults. Calling it before reusing an instance with
        /// Deserialize stops values from a previous message from surviving into the next one.
        /// </summary>
        public void Clear()
        {
            CorpsType = EnmCorpsType.NONE;
            Num = 0;
            CorpsLevel = 0;
        }

    }
}
