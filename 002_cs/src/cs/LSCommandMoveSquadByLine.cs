/*
 * Holds two integer lists, x and z, as a protocol buffer message and converts it to and from
 * bytes. Every Deserialize overload creates an instance or takes one, then runs one of three read
 * loops. One loop stops at end of stream, one at a length read from a varint prefix, and one at a
 * length the caller gives. The loops append each field 1 value to x and each field 2 value to z,
 * so each list keeps its wire order. Serialize writes every element of x and then every element of
 * z, each with its own key and varint, and the byte-array and length-delimited writers build on
 * it.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace cs
{
    public class LSCommandMoveSquadByLine
    {
        /// <summary>
        /// The lists are created before Clear runs, so a new instance starts with two empty,
        /// non-null lists; Clear only empties lists that exist.
        /// </summary>
        public LSCommandMoveSquadByLine()
        {
            x = new List<int>();
            z = new List<int>();
            Clear();
        }

        /// <summary>
        /// ThreadStatic gives each thread its own pool. The initializer runs only on the thread
        /// that first initializes the class, so other threads see null, and Serialize recreates the
        /// pool in that case.
        /// </summary>
        [System.ThreadStaticAttribute]
        static private SilentOrbit.ProtocolBuffers.MemoryStreamStack stack = new SilentOrbit.ProtocolBuffers.ThreadUnsafeStack();  //Reused memory streams



        /// <summary>
        /// Reads until the stream ends, so the stream must hold just this one message with no
        /// length prefix.
        /// </summary>
        static public LSCommandMoveSquadByLine Deserialize(System.IO.Stream stream)
        {
            LSCommandMoveSquadByLine instance = new LSCommandMoveSquadByLine();
            Deserialize(stream, instance);
            return instance;
        }

        static public LSCommandMoveSquadByLine DeserializeLengthDelimited(System.IO.Stream stream)
        {
            LSCommandMoveSquadByLine instance = new LSCommandMoveSquadByLine();
            DeserializeLengthDelimited(stream, instance);
            return instance;
        }

        static public LSCommandMoveSquadByLine DeserializeLength(System.IO.Stream stream, int length)
        {
            LSCommandMoveSquadByLine instance = new LSCommandMoveSquadByLine();
            DeserializeLength(stream, length, instance);
            return instance;
        }

        static public LSCommandMoveSquadByLine Deserialize(byte[] buffer)
        {
            LSCommandMoveSquadByLine instance = new LSCommandMoveSquadByLine();
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Fills the given instance, and decoded values are appended to its existing lists rather
        /// than replacing them.
        /// </summary>
        static public LSCommandMoveSquadByLine Deserialize(byte[] buffer, LSCommandMoveSquadByLine instance)
        {
            using (var ms = new System.IO.MemoryStream(buffer))
                Deserialize(ms, instance);
            return instance;
        }

        /// <summary>
        /// Nothing is cleared first: if x is already [1] and one x value 2 is read, the result is
        /// [1, 2]. The lists are recreated only when a caller has set them to null through the
        /// public setters.
        /// </summary>
        static public LSCommandMoveSquadByLine Deserialize(System.IO.Stream stream, LSCommandMoveSquadByLine instance)
        {
            if (instance.x == null)
                instance.x = new List<int>();
            if (instance.z == null)
                instance.z = new List<int>();
            while (true)
            {
                // A return of -1 at end of stream is the only normal exit, because this loop has
                // no length limit.
                int keyByte = stream.ReadByte();
                if (keyByte == -1)
                    break;

                switch (keyByte)
                {
                    // Key byte 8 is field 1 with varint wire type (1 << 3 | 0), and 16 below is
                    // field 2 in the same way. Each element arrives as its own key and value. The
                    // varint is read as 64 bits and cast to int, which keeps the low 32 bits and
                    // restores a negative value written by Serialize.
                    case 8:
                        instance.x.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                    case 16:
                        instance.z.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                    // Any other key byte lands here, including field 1 or 2 with a different wire
                    // type. The key is decoded starting from the byte already read, and its value
                    // is skipped so that reading goes on.
                    default:
                        {
                            SilentOrbit.ProtocolBuffers.Key key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
                            // Field number 0 is invalid in the wire format, so the stream is
                            // corrupt or out of step.
                            if (key.Field == 0)
                                throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
                            SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
                            continue;
                        }
                }
            }

            return instance;
        }

        static public LSCommandMoveSquadByLine DeserializeLengthDelimited(System.IO.Stream stream, LSCommandMoveSquadByLine instance)
        {
            if (instance.x == null)
                instance.x = new List<int>();
            if (instance.z == null)
                instance.z = new List<int>();
            // The prefix gives a byte count, and adding the position reached after the prefix
            // gives the message end. Example: prefix 06 read from position 0 leaves position 1, so
            // limit is 7. The stream must support Position.
            long limit = (long)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
            limit += stream.Position;
            while (true)
            {
                // Landing exactly on limit ends the message. Going past it means a field ran
                // beyond the declared length, and that throws.
                if (stream.Position >= limit)
                {
                    if (stream.Position == limit)
                        break;
                    else
                        throw new SilentOrbit.ProtocolBuffers.ProtocolBufferException("Read past max limit");
                }

                int keyByte = stream.ReadByte();
                // The data ran out before reaching limit, so the stream is shorter than its prefix
                // claimed.
                if (keyByte == -1)
                    throw new System.IO.EndOfStreamException();

                switch (keyByte)
                {
                    case 8:
                        instance.x.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                    case 16:
                        instance.z.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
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

        static public LSCommandMoveSquadByLine DeserializeLength(System.IO.Stream stream, int length, LSCommandMoveSquadByLine instance)
        {
            if (instance.x == null)
                instance.x = new List<int>();
            if (instance.z == null)
                instance.z = new List<int>();
            // Works like the length-delimited loop, but the caller supplies the byte count, so no
            // prefix is read.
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
                        instance.x.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
                        continue;
                    case 16:
                        instance.z.Add((int)SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt64(stream));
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

        static public void Serialize(System.IO.Stream stream, LSCommandMoveSquadByLine instance)
        {
            // Restores the per-thread pool on threads where the ThreadStatic initializer did not
            // run.
            if (stack == null)
                stack = new SilentOrbit.ProtocolBuffers.ThreadUnsafeStack();
            var msField = stack.Pop();

            // A null list and an empty list both write nothing, and both read back as empty lists.
            // Example: x = [3, 5] with z = [7] writes 08 03 08 05 10 07.
            if (instance.x != null)
            {
                foreach (int i_015 in instance.x)
                {
                    stream.WriteByte((byte)8);
                    // A negative int is sign-extended to ulong, so it takes a ten-byte varint; the
                    // int cast on read undoes this.
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)i_015);
                }
            }
            if (instance.z != null)
            {
                foreach (int i_016 in instance.z)
                {
                    stream.WriteByte((byte)16);
                    SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt64(stream, (ulong)i_016);
                }
            }

            stack.Push(msField);
        }

        /// <summary>
        /// Serializes into a fresh MemoryStream and returns a copy of its contents.
        /// </summary>
        static public byte[] SerializeToBytes(LSCommandMoveSquadByLine instance)
        {
            using (var ms = new System.IO.MemoryStream())
            {
                Serialize(ms, instance);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// The whole message is serialized first so that its byte count can be written as a varint
        /// prefix, which is the form DeserializeLengthDelimited expects. The six-byte example above
        /// gets prefix 06.
        /// </summary>
        static public void SerializeLengthDelimited(System.IO.Stream stream, LSCommandMoveSquadByLine instance)
        {
            var data = SerializeToBytes(instance);
            SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
            stream.Write(data, 0, data.Length);
        }

        public List<int> x { get; set; }

        public List<int> z { get; set; }

        /// <summary>
        /// Empties the lists in place instead of replacing them, so any other holder of the same
        /// list references sees them emptied too.
        /// </summary>
        public void Clear()
        {
            if (x != null)
                x.Clear();
            if (z != null)
                z.Clear();
        }

    }
}
