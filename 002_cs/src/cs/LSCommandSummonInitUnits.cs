/*
 * Encodes and decodes a protocol buffer message made of a required position vector and three
 * scalar fields, numbered 2 to 4. The three readers differ only in where they stop: at the end of
 * the stream, at a varint length prefix, or at a length the caller gives. Each reader switches on
 * single key bytes and skips keys it does not recognize. Serialize writes all four fields in
 * field-number order, and the scalars are written even when they hold 0 or false. The vector is
 * measured in a pooled per-thread memory stream so that its length prefix can be written first.
 */
using System;
using SilentOrbit.ProtocolBuffers;

namespace cs
{
	public class LSCommandSummonInitUnits
	{
		public LSCommandSummonInitUnits()
		{
			// The vector must exist before Clear, which resets the vector and zeroes the three
			// scalars.
			this.Position = new LSVector3();

			Clear();
		}
		
		/// <summary>
		/// Threads other than the one that ran the initializer see null here, and Serialize covers
		/// that case.
		/// </summary>
		[ThreadStatic]
		private static MemoryStreamStack stack = new ThreadUnsafeStack();
		
		public static LSCommandSummonInitUnits Deserialize(System.IO.Stream stream)
		{
			var instance = new LSCommandSummonInitUnits();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static LSCommandSummonInitUnits DeserializeLengthDelimited(System.IO.Stream stream)
		{
			LSCommandSummonInitUnits instance = new LSCommandSummonInitUnits();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static LSCommandSummonInitUnits DeserializeLength(System.IO.Stream stream, int length)
		{
			LSCommandSummonInitUnits instance = new LSCommandSummonInitUnits();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static LSCommandSummonInitUnits Deserialize(byte[] buffer)
		{
			var instance = new LSCommandSummonInitUnits();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static LSCommandSummonInitUnits Deserialize(byte[] buffer, LSCommandSummonInitUnits instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reading stops at the end of the stream. Clear is not called, so scalars that are missing
		/// from the input keep their earlier values on a reused instance.
		/// </summary>
		public static LSCommandSummonInitUnits Deserialize(System.IO.Stream stream, LSCommandSummonInitUnits instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					// Key 10 is field 1 with the length-delimited wire type, which holds the
					// nested vector.
					case 10:
						if (instance.Position == null)
						{
							instance.Position = LSVector3.DeserializeLengthDelimited(stream);
							continue;
						}

						LSVector3.DeserializeLengthDelimited(stream, instance.Position);
						continue;
					
					// Keys 16, 24 and 32 are fields 2, 3 and 4 with the varint wire type, since
					// the field number times 8 plus 0 gives each key.
					case 16:
						// The value is read as a 64-bit varint and truncated to int. This restores
						// negative numbers that Serialize sign-extended, for example ten bytes
						// that decode to 0xFFFFFFFFFFFFFFFF become -1.
						instance.CorpsId = (int) ProtocolParser.ReadUInt64(stream);
						continue;
					
					case 24:
						instance.SoldiersNum = (int) ProtocolParser.ReadUInt64(stream);
						continue;
					
					case 32:
						instance.IsNeedMoveSpeedAura = ProtocolParser.ReadBool(stream);
						continue;
				}
				
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;
		}


		public static LSCommandSummonInitUnits DeserializeLengthDelimited(System.IO.Stream stream, LSCommandSummonInitUnits instance)
		{
			// The limit is the prefixed body length added to the position after the prefix. For
			// example, a prefix of 9 ending at Position 20 gives a limit of 29.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Ending exactly on the limit finishes the message. Passing beyond it, which can
				// only happen inside a field read, throws.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					
					throw new ProtocolBufferException("Read past max limit");
				}

				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();

				switch (keyByte)
				{
					case 10:
						if (instance.Position == null)
						{
							instance.Position = LSVector3.DeserializeLengthDelimited(stream);
							continue;
						}

						LSVector3.DeserializeLengthDelimited(stream, instance.Position);
						continue;
					
					case 16:
						instance.CorpsId = (int) ProtocolParser.ReadUInt64(stream);
						continue;
					
					case 24:
						instance.SoldiersNum = (int) ProtocolParser.ReadUInt64(stream);
						continue;
					
					case 32:
						instance.IsNeedMoveSpeedAura = ProtocolParser.ReadBool(stream);
						continue;
				}

				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}

			return instance;
		}
		public static LSCommandSummonInitUnits DeserializeLength(System.IO.Stream stream, int length, LSCommandSummonInitUnits instance)
		{
			// This is the same bounded loop, but with a body length chosen by the caller instead
			// of one read from the stream.
			long limit = stream.Position + length;
			while (true)
			{
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					
					throw new ProtocolBufferException("Read past max limit");
				}

				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();

				switch (keyByte)
				{
					case 10:
						if (instance.Position == null)
						{
							instance.Position = LSVector3.DeserializeLengthDelimited(stream);
							continue;
						}

						LSVector3.DeserializeLengthDelimited(stream, instance.Position);
						continue;
					
					case 16:
						instance.CorpsId = (int) ProtocolParser.ReadUInt64(stream);
						continue;
					
					case 24:
						instance.SoldiersNum = (int) ProtocolParser.ReadUInt64(stream);
						continue;
					
					case 32:
						instance.IsNeedMoveSpeedAura = ProtocolParser.ReadBool(stream);
						continue;
				}


				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;
		}


		public static void Serialize(System.IO.Stream stream, LSCommandSummonInitUnits instance)
		{
			if (stack == null)
				stack = new ThreadUnsafeStack();
			// The pooled stream holds the serialized vector so its size is known before the length
			// prefix goes out.
			var ms = stack.Pop();
			if (instance.Position == null)
				throw new ProtocolBufferException("Position is required by the proto specification.");
			
			stream.WriteByte(10);
			// The stream is truncated because a pooled buffer may still carry bytes from an
			// earlier message.
			ms.SetLength(0);
			LSVector3.Serialize(ms, instance.Position);
			uint preSize = (uint) ms.Length;
			ProtocolParser.WriteUInt32(stream, preSize);
			ms.WriteTo(stream);

			stream.WriteByte(16);
			// Casting a negative int to ulong sign-extends it, so -1 is written as a ten-byte
			// varint. Non-negative values stay short, for example 300 takes two bytes.
			ProtocolParser.WriteUInt64(stream, (ulong) instance.CorpsId);

			stream.WriteByte(24);
			ProtocolParser.WriteUInt64(stream, (ulong) instance.SoldiersNum);

			// Booleans are written as one varint byte, whether the value is true or false.
			stream.WriteByte(32);
			ProtocolParser.WriteBool(stream, instance.IsNeedMoveSpeedAura);

			stack.Push(ms);
		}

		public static byte[] SerializeToBytes(LSCommandSummonInitUnits instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(System.IO.Stream stream, LSCommandSummonInitUnits instance)
		{
			// The message is built as a complete array first because its length must be written
			// before it.
			byte[] buffer = SerializeToBytes(instance);
			 ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
			 stream.Write(buffer, 0, buffer.Length);
		}

		public LSVector3 Position { get; set; }

		public int CorpsId { get; set; }

		public int SoldiersNum { get; set; }
		    
		public bool IsNeedMoveSpeedAura { get; set; }

		public void Clear()
		{
			if (Position != null)
			{
				Position.Clear();
			}
			
			// Resetting the scalars puts them back to the values a new instance starts with.
			// Writing those values still emits their keys.
			CorpsId = 0;
			SoldiersNum = 0;
			IsNeedMoveSpeedAura = false;
		}
	}
}
