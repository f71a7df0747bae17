/*
 * Carries a skill id, a skill level and a nested LSVector3 direction as a protocol buffer message.
 * The Deserialize overloads lead to three read loops that differ only in where they stop. Each
 * loop overwrites SkillId and SkillLevel when those fields appear, and it reads the direction
 * through LSVector3's length-delimited reader. Serialize always writes all three fields, and it
 * buffers the direction in a pooled memory stream so that its length can be written before it.
 * SerializeToBytes and SerializeLengthDelimited wrap Serialize for byte-array and prefixed output.
 */
using System;
using System.IO;

namespace cs
{
    public class LSCommandReleaseSkill
    {
        /// <summary>
        /// Direction is created up front, so a fresh instance passes the required-field check in
        /// Serialize and deserializing can fill it in place. Clear then resets all the values.
        /// </summary>
        public LSCommandReleaseSkill()
        {
            Direction = new LSVector3();
            Clear();
        }

        /// <summary>
        /// Per-thread pool of memory streams, from which Serialize borrows one to measure the
        /// nested direction. Threads other than the one that ran the initializer see null, which is
        /// why Serialize checks for it.
        /// </summary>
        [System.ThreadStaticAttribute]
        static private SilentOrbit.ProtocolBuffers.MemoryStreamStack stack = new SilentOrbit.ProtocolBuffers.ThreadUnsafeStack();  //Reused memory streams



        /// <summary>
        /// Reads to end of stream, so the stream must contain only this message.
        /// </summary>
        static public LSCommandReleaseSkill Deserialize(System.IO.Stream stream)
        {
            LSCommandReleaseSkill instance = new LSCommandReleaseSkill();
            Deserialize(stream, instance);
            return instance;
        }

        static public LSCommandReleaseSkill DeserializeLengthDelimited(System.IO.Stream stream)
        {
            LSCommandReleaseSkill instance = new LSCommandReleaseSkill();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        static public LSCommandReleaseSkill DeserializeLength(System.IO.Stream stream, int length)
        {
            LSCommandReleaseSkill instance = new LSCommandReleaseSkill();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        static public LSCommandReleaseSkill Deserialize(byte[] buffer)
        {
            LSCommandReleaseSkill instance = new LSCommandReleaseSkill();
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Reuses the given instance, so fields missing from the buffer keep their current values.
        /// </summary>
        static public LSCommandReleaseSkill Deserialize(byte[] buffer, LSCommandReleaseSkill instance)
        {
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// No reset happens first. A field absent from the stream leaves the earlier value, and a
        /// field seen twice keeps the last one read.
        /// </summary>
        static public LSCommandReleaseSkill Deserialize(System.IO.Stream stream, LSCommandReleaseSkill instance)
        {
            while (true)
            {
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;

                switch (keyByte)
                {
                    // A key byte is the field number shifted left three bits plus the wire type,
                    // so 8 is field 1 as a varint and 16 is field 2. The 64-bit varint is cast to
                    // int, which keeps the low 32 bits.
                    case 8:
                        instance.SkillId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.SkillLevel = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    // 26 is field 3 with wire type 2, a length-prefixed nested message (3 << 3 |
                    // 2). An existing Direction is filled in place, so any object sharing that
                    // reference sees the new values. A null Direction is replaced by a newly read
                    // LSVector3.
                    case 26:
                        if (instance.Direction == null)
                            instance.Direction = LSVector3.DeserializeLengthDelimited(stream);
                        else
                            LSVector3.DeserializeLengthDelimited(stream, instance.Direction);
                        continue;
                    // Unknown keys are decoded from the byte already read, and their values are
                    // skipped.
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

        static public LSCommandReleaseSkill DeserializeLengthDelimited(System.IO.Stream stream, LSCommandReleaseSkill instance)
        {
            // The varint prefix gives the body length, and adding the position after the prefix
            // gives the end. Example: prefix 12 read at position 40 leaves position 41, so limit
            // is 53.
            long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Ending exactly on limit is success. Overshooting means a field's bytes crossed
                // the end of the message.
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }

                int keyByte = stream.ReadByte();
                // The stream ended before the declared length was used up.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    case 8:
                        instance.SkillId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.SkillLevel = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 26:
                        if (instance.Direction == null)
                            instance.Direction = LSVector3.DeserializeLengthDelimited(stream);
                        else
                            LSVector3.DeserializeLengthDelimited(stream, instance.Direction);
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

        static public LSCommandReleaseSkill DeserializeLength(System.IO.Stream stream, int length, LSCommandReleaseSkill instance)
        {
            // Uses a length from the caller instead of a prefix, and the stream must report
            // Position.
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
                        instance.SkillId = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 16:
                        instance.SkillLevel = (int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream);
                        continue;
                    case 26:
                        if (instance.Direction == null)
                            instance.Direction = LSVector3.DeserializeLengthDelimited(stream);
                        else
                            LSVector3.DeserializeLengthDelimited(stream, instance.Direction);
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

        static public void Serialize(System.IO.Stream stream, LSCommandReleaseSkill instance)
        {
            if (stack == null)
                stack = new SilentOrbit.ProtocolBuffers.ThreadUnsafeStack();
            var msField = stack.Pop();

            stream.WriteByte((byte)8);
            // SkillId and SkillLevel are written even when they are 0, so the output always
            // contains fields 1 and 2. Negative values become sign-extended ten-byte varints.
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.SkillId);
            stream.WriteByte((byte)16);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)instance.SkillLevel);
            // Direction is mandatory. When it is null, this exception is thrown after fields 1 and
            // 2 have already been written to stream.
            if (instance.Direction == null)
                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Direction is required by the proto specification.");
            stream.WriteByte((byte)26);
            // The pooled stream may still hold bytes from an earlier use, so it is truncated first
            // and its length then counts only this direction.
            msField.SetLength(0);
            // The direction goes to the side buffer first because its length has to come before it
            // on the wire.
            LSVector3.Serialize(msField, instance.Direction);
            uint Direction_lengthfield = (uint)msField.Length;
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, Direction_lengthfield);
            // Copies the buffered direction after its length prefix, which completes the key,
            // length and body layout that case 26 reads back.
            msField.WriteTo(stream);

            stack.Push(msField);
        }

        static public byte[] SerializeToBytes(LSCommandReleaseSkill instance)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Writes a varint byte count and then the message bytes, the format
        /// DeserializeLengthDelimited reads. Serializing to an array first is what provides that
        /// count.
        /// </summary>
        static public void SerializeLengthDelimited(System.IO.Stream stream, LSCommandReleaseSkill instance)
        {
            var data = SerializeToBytes(instance);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }

        public int SkillId { get; set; }

        public int SkillLevel { get; set; }

        public LSVector3 Direction { get; set; }

        /// <summary>
        /// Keeps the Direction object and clears it in place, so after Clear the instance still
        /// serializes without hitting the required-field exception.
        /// </summary>
        public void Clear()
        {
            SkillId = 0;
            SkillLevel = 0;
            if (Direction != null)
                Direction.Clear();
        }

    }
}
