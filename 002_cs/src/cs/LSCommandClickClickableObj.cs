/*
 * Converts a message holding one required nested vector to and from protocol buffer bytes. The
 * Deserialize overloads stop at one of three points: the end of the stream, a varint length
 * prefix, or a length the caller passes in. Each of them sends field 1 to the vector's own
 * length-delimited reader and skips any other field. Serialize writes the vector as field 1 with a
 * length prefix, measuring it first in a pooled memory stream. SerializeLengthDelimited builds the
 * whole message as a byte array so that its size can be written ahead of it.
 */
using System;
using SilentOrbit.ProtocolBuffers;

namespace cs
{
	public class LSCommandClickClickableObj
	{
		public LSCommandClickClickableObj()
		{
			// The vector is created before Clear runs so that Clear resets an object instead of
			// finding null. It also means a new instance passes the non-null check in Serialize.
			this.WorldPosition = new LSVector3();
			Clear();
		}
		
		/// <summary>
		/// A [ThreadStatic] initializer runs only on the first thread that touches the class. On
		/// any other thread this field starts as null, which is why Serialize re-creates it.
		/// </summary>
		[ThreadStatic]
		private static MemoryStreamStack stack = new ThreadUnsafeStack();
		
		public static LSCommandClickClickableObj Deserialize(System.IO.Stream stream)
		{
			var instance = new LSCommandClickClickableObj();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static LSCommandClickClickableObj DeserializeLengthDelimited(System.IO.Stream stream)
		{
			LSCommandClickClickableObj instance = new LSCommandClickClickableObj();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static LSCommandClickClickableObj DeserializeLength(System.IO.Stream stream, int length)
		{
			LSCommandClickClickableObj instance = new LSCommandClickClickableObj();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static LSCommandClickClickableObj Deserialize(byte[] buffer)
		{
			var instance = new LSCommandClickClickableObj();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static LSCommandClickClickableObj Deserialize(byte[] buffer, LSCommandClickClickableObj instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Reading stops only when ReadByte returns -1, so the stream must hold this message and
		/// nothing after it. Clear is not called, so a reused instance keeps any value that the
		/// stream does not overwrite.
		/// </summary>
		public static LSCommandClickClickableObj Deserialize(System.IO.Stream stream, LSCommandClickClickableObj instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					// Key 10 is field 1 with wire type 2, because (1 << 3) | 2 = 10. Wire type 2
					// marks the length-delimited vector.
					case 10:
						// A new vector is read only when the caller has set the property to null.
						// Otherwise the existing object is filled in place, so references to it
						// see the new values.
						if (instance.WorldPosition == null)
						{
							instance.WorldPosition = LSVector3.DeserializeLengthDelimited(stream);
							continue;
						}

						LSVector3.DeserializeLengthDelimited(stream, instance.WorldPosition);
						continue;
				}
				
				// Any other key is decoded, which may take more than one byte, and its value is
				// skipped, so unknown fields are tolerated. Field number 0 is never valid in
				// protocol buffers.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;
		}


		public static LSCommandClickClickableObj DeserializeLengthDelimited(System.IO.Stream stream, LSCommandClickClickableObj instance)
		{
			// The varint prefix holds the body length, and the position after the prefix is added
			// to it. For example, a prefix of 5 read with Position ending at 100 gives a limit of
			// 105. The stream must support Position.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// Landing exactly on the limit is the normal way out. If a nested read ran past
				// the limit, an exception is thrown instead.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					
					throw new ProtocolBufferException("Read past max limit");
				}

				// Running out of bytes before the limit means the prefix claimed more bytes than
				// the stream holds.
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
		public static LSCommandClickClickableObj DeserializeLength(System.IO.Stream stream, int length, LSCommandClickClickableObj instance)
		{
			// This works like the length-delimited reader, except the caller supplies the body
			// length instead of a varint prefix.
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


		public static void Serialize(System.IO.Stream stream, LSCommandClickClickableObj instance)
		{
			if (stack == null)
				stack = new ThreadUnsafeStack();
			// The pooled stream buffers the nested vector so that its byte length is known before
			// the length prefix is written.
			var ms = stack.Pop();
			if (instance.WorldPosition == null)
				throw new ProtocolBufferException("WorldPosition is required by the proto specification.");
			
			stream.WriteByte(10);
			// A pooled stream may still hold bytes from an earlier call, so it is emptied first.
			ms.SetLength(0);
			LSVector3.Serialize(ms, instance.WorldPosition);
			uint preSize = (uint) ms.Length;
			ProtocolParser.WriteUInt32(stream, preSize);
			ms.WriteTo(stream);

			stack.Push(ms);
		}

		public static byte[] SerializeToBytes(LSCommandClickClickableObj instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		public static void SerializeLengthDelimited(System.IO.Stream stream, LSCommandClickClickableObj instance)
		{
			// The message is serialized to a full array first because its length has to come
			// before it on the wire.
			byte[] buffer = SerializeToBytes(instance);
			 ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
			 stream.Write(buffer, 0, buffer.Length);
		}

		public LSVector3 WorldPosition { get; set; }

		public void Clear()
		{
			if (WorldPosition != null)
			{
				// The existing vector is reset rather than replaced, so other holders of the
				// reference see the reset.
				WorldPosition.Clear();
			}
		}
	}
}
