// Stand-in for the SilentOrbit ProtocolBuffers runtime: protobuf wire format (varints, keys, length-delimited bytes).
using System;
using System.IO;

namespace SilentOrbit.ProtocolBuffers
{
	public enum Wire
	{
		Varint = 0,
		Fixed64 = 1,
		LengthDelimited = 2,
		Start = 3,
		End = 4,
		Fixed32 = 5,
	}

	/// <summary>A field key: field number and wire type.</summary>
	public class Key
	{
		public uint Field { get; set; }
		public Wire WireType { get; set; }
		public Key(uint field, Wire wireType) { Field = field; WireType = wireType; }
		public override string ToString() { return "[Key: " + Field + ", " + WireType + "]"; }
	}

	public class ProtocolBufferException : Exception
	{
		public ProtocolBufferException(string message) : base(message) { }
	}

	/// <summary>A pool of scratch streams.</summary>
	public interface MemoryStreamStack
	{
		MemoryStream Pop();
		void Push(MemoryStream stream);
	}

	public static class ProtocolParser
	{
		public static Key ReadKey(Stream stream)
		{
			int b = stream.ReadByte();
			if (b < 0) throw new EndOfStreamException();
			return ReadKey((byte)b, stream);
		}

		/// <summary>The key whose first varint byte was already read.</summary>
		public static Key ReadKey(byte firstByte, Stream stream)
		{
			if (firstByte < 0x80) return new Key((uint)firstByte >> 3, (Wire)(firstByte & 7));
			uint rest = ReadUInt32(stream);
			uint v = (firstByte & 0x7Fu) | (rest << 7);
			return new Key(v >> 3, (Wire)(v & 7));
		}

		/// <summary>Skips the value that follows the key.</summary>
		public static void SkipKey(Stream stream, Key key)
		{
			switch (key.WireType)
			{
				case Wire.Varint: ReadUInt64(stream); return;
				case Wire.Fixed64: Skip(stream, 8); return;
				case Wire.Fixed32: Skip(stream, 4); return;
				case Wire.LengthDelimited: Skip(stream, ReadUInt32(stream)); return;
				case Wire.Start:
					while (true)
					{
						Key k = ReadKey(stream);
						if (k.WireType == Wire.End)
						{
							if (k.Field != key.Field) throw new ProtocolBufferException("Group end does not match field " + key.Field);
							return;
						}
						SkipKey(stream, k);
					}
				default: throw new ProtocolBufferException("Unknown wire type: " + key.WireType);
			}
		}

		static void Skip(Stream stream, long count)
		{
			if (stream.CanSeek)
			{
				if (stream.Position + count > stream.Length) throw new EndOfStreamException();
				stream.Seek(count, SeekOrigin.Current);
				return;
			}
			for (long i = 0; i < count; i++)
				if (stream.ReadByte() < 0) throw new EndOfStreamException();
		}

		public static ulong ReadUInt64(Stream stream)
		{
			ulong v = 0;
			for (int shift = 0; shift < 70; shift += 7)
			{
				int b = stream.ReadByte();
				if (b < 0) throw new EndOfStreamException();
				v |= (ulong)(b & 0x7F) << shift;
				if ((b & 0x80) == 0) return v;
			}
			throw new ProtocolBufferException("Varint longer than 10 bytes");
		}

		/// <summary>
		/// This stub reads a full 64-bit varint and keeps only its low 32 bits, so a wider value
		/// wraps instead of failing. SilentOrbit's own ReadUInt32 throws a ProtocolBufferException
		/// for a varint longer than 32 bits.
		/// </summary>
		public static uint ReadUInt32(Stream stream) { return (uint)ReadUInt64(stream); }

		public static void WriteUInt64(Stream stream, ulong val)
		{
			while (val >= 0x80)
			{
				stream.WriteByte((byte)(val | 0x80));
				val >>= 7;
			}
			stream.WriteByte((byte)val);
		}

		public static void WriteUInt32(Stream stream, uint val) { WriteUInt64(stream, val); }

		public static bool ReadBool(Stream stream) { return ReadUInt64(stream) != 0; }

		public static void WriteBool(Stream stream, bool val) { stream.WriteByte(val ? (byte)1 : (byte)0); }

		/// <summary>A length-prefixed block of bytes.</summary>
		public static byte[] ReadBytes(Stream stream)
		{
			int length = (int)ReadUInt32(stream);
			byte[] buffer = new byte[length];
			int read = 0;
			while (read < length)
			{
				int r = stream.Read(buffer, read, length - read);
				if (r <= 0) throw new EndOfStreamException();
				read += r;
			}
			return buffer;
		}

		public static void WriteBytes(Stream stream, byte[] val)
		{
			WriteUInt32(stream, (uint)val.Length);
			stream.Write(val, 0, val.Length);
		}
	}
}
