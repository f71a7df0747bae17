/*
 * Reads and writes a protocol buffer message whose only field is a required nested position
 * vector. Three stream readers share the same field handling but differ in where they stop. The
 * plain reader stops at the end of the stream. The length-delimited reader stops at a
 * varint-prefixed length, and the third stops at a length the caller supplies. The byte-array
 * overloads wrap a MemoryStream around the plain reader. On the writing side, Serialize emits the
 * vector with its length prefix, and the length-delimited writer wraps the whole message in one
 * more prefix.
 */
using System;
using SilentOrbit.ProtocolBuffers;

namespace cs
{
	public class LSCommandClickSoldierBubble
	{
		public LSCommandClickSoldierBubble()
		{
			// Allocating the vector here lets Clear reset it and lets a new instance pass the
			// required-field check in Serialize.
			this.WorldPosition = new LSVector3();
			Clear();
		}
		
		/// <summary>
		/// The field initializer runs only on the thread that first loads the class, so other
		/// threads see null until Serialize assigns a new stack.
		/// </summary>
		[ThreadStatic]
		private static MemoryStreamStack stack = new ThreadUnsafeStack();
		
		public static LSCommandClickSoldierBubble Deserialize(System.IO.Stream stream)
		{
			var instance = new LSCommandClickSoldierBubble();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static LSCommandClickSoldierBubble DeserializeLengthDelimited(System.IO.Stream stream)
		{
			LSCommandClickSoldierBubble instance = new LSCommandClickSoldierBubble();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static LSCommandClickSoldierBubble DeserializeLength(System.IO.Stream stream, int length)
		{
			LSCommandClickSoldierBubble instance = new LSCommandClickSoldierBubble();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static LSCommandClickSoldierBubble Deserialize(byte[] buffer)
		{
			var instance = new LSCommandClickSoldierBubble();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static LSCommandClickSoldierBubble Deserialize(byte[] buffer, LSCommandClickSoldierBubble instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// The whole remaining stream is treated as one message, with no length bound. Fields
		/// missing from the input keep whatever values the instance already had.
		/// </summary>
		public static LSCommandClickSoldierBubble Deserialize(System.IO.Stream stream, LSCommandClickSoldierBubble instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					// Byte 10 encodes field number 1 with the length-delimited wire type, since 1
					// × 8 + 2 = 10.
					case 10:
						// If the property is null a new vector is allocated. Otherwise the nested
						// reader merges the data into the existing object.
						if (instance.WorldPosition == null)
						{
							instance.WorldPosition = LSVector3.DeserializeLengthDelimited(stream);
							continue;
						}

						LSVector3.DeserializeLengthDelimited(stream, instance.WorldPosition);
						continue;
				}
				
				// Keys that do not match the switch are parsed fully, which may span several
				// bytes, and skipped by their wire type. A field number of 0 means the stream is
				// corrupt.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;
		}


		public static LSCommandClickSoldierBubble DeserializeLengthDelimited(System.IO.Stream stream, LSCommandClickSoldierBubble instance)
		{
			// The limit is measured from the position just after the varint prefix. For example, a
			// prefix of 12 read at Position 40 gives a limit of 52.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// The loop exits cleanly only when reading lands exactly on the limit. If a nested
				// field overran it, an exception is thrown.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					
					throw new ProtocolBufferException("Read past max limit");
				}

				// An early end of stream inside the bounded body means the input is truncated.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();

				switch (keyByte)
				{
					case 10:
						if (instance.WorldPosition == null)
						{
							instance.WorldPosition = LSVector3.DeserializeLengthDelimited(stream);
							continue;
						}

						LSVector3.DeserializeLengthDelimited(stream, instance.WorldPosition);
						continue;
				}

				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}

			return instance;
		}
		public static LSCommandClickSoldierBubble DeserializeLength(System.IO.Stream stream, int length, LSCommandClickSoldierBubble instance)
		{
			// The caller provides the body length directly, so no prefix is read, and Position
			// must be available.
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
						if (instance.WorldPosition == null)
						{
							instance.WorldPosition = LSVector3.DeserializeLengthDelimited(stream);
							continue;
						}

						LSVector3.DeserializeLengthDelimited(stream, instance.WorldPosition);
						continue;
				}


				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;
		}


		public static void Serialize(System.IO.Stream stream, LSCommandClickSoldierBubble instance)
		{
			if (stack == null)
				stack = new ThreadUnsafeStack();
			// The stream taken from the per-thread pool is used only to measure and hold the
			// nested vector's bytes before they are copied out.
			var ms = stack.Pop();
			if (instance.WorldPosition == null)
				throw new ProtocolBufferException("WorldPosition is required by the proto specification.");
			
			stream.WriteByte(10);
			// Old contents from earlier use are removed so the measured length covers only this
			// vector.
			ms.SetLength(0);
			LSVector3.Serialize(ms, instance.WorldPosition);
			uint preSize = (uint) ms.Length;
			ProtocolParser.WriteUInt32(stream, preSize);
			ms.WriteTo(stream);

			stack.Push(ms);
		}

		public static byte[] SerializeToBytes(LSCommandClickSoldierBubble instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(System.IO.Stream stream, LSCommandClickSoldierBubble instance)
		{
			// SerializeToBytes writes into a separate stream, so the total length is known before
			// the prefix is emitted.
			byte[] buffer = SerializeToBytes(instance);
			 ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
			 stream.Write(buffer, 0, buffer.Length);
		}

		public LSVector3 WorldPosition { get; set; }

		public void Clear()
		{
			if (WorldPosition != null)
			{
				// The vector is reset in place instead of being set to null, which keeps it valid
				// for the next Serialize call.
				WorldPosition.Clear();
			}
		}
	}
}
