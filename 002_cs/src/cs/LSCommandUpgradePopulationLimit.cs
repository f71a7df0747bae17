/*
 * Handles a protocol buffer message that has no fields. Every reader only walks past keys. The
 * plain reader runs to the end of the stream, the length-delimited reader reads a varint prefix
 * first, and the third stops at a caller-given length. Each decodes every key and skips its value.
 * Serialize writes no bytes, so SerializeToBytes yields an empty array.
 */
using System;
using SilentOrbit.ProtocolBuffers;

namespace cs
{
	public class LSCommandUpgradePopulationLimit
	{

		/// <summary>
		/// Clear has nothing to reset, so the constructor leaves the object with no state.
		/// </summary>
		public LSCommandUpgradePopulationLimit()
		{
			Clear();
		}
		
		/// <summary>
		/// Only the thread that ran the initializer has a stack at first, and Serialize creates one
		/// on other threads.
		/// </summary>
		[ThreadStatic]
		private static MemoryStreamStack stack = new ThreadUnsafeStack();
		
		public static LSCommandUpgradePopulationLimit Deserialize(System.IO.Stream stream)
		{
			var instance = new LSCommandUpgradePopulationLimit();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static LSCommandUpgradePopulationLimit DeserializeLengthDelimited(System.IO.Stream stream)
		{
			LSCommandUpgradePopulationLimit instance = new LSCommandUpgradePopulationLimit();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static LSCommandUpgradePopulationLimit DeserializeLength(System.IO.Stream stream, int length)
		{
			LSCommandUpgradePopulationLimit instance = new LSCommandUpgradePopulationLimit();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		public static LSCommandUpgradePopulationLimit Deserialize(byte[] buffer)
		{
			var instance = new LSCommandUpgradePopulationLimit();
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		public static LSCommandUpgradePopulationLimit Deserialize(byte[] buffer, LSCommandUpgradePopulationLimit instance)
		{
			using (var ms = new System.IO.MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// The instance is returned unchanged, because every key falls through to the skip path.
		/// Field number 0 still throws, which rejects corrupt input.
		/// </summary>
		public static LSCommandUpgradePopulationLimit Deserialize(System.IO.Stream stream, LSCommandUpgradePopulationLimit instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				
				// A key can take several bytes, so it is decoded in full before its value is
				// skipped by wire type.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;
		}


		public static LSCommandUpgradePopulationLimit DeserializeLengthDelimited(System.IO.Stream stream, LSCommandUpgradePopulationLimit instance)
		{
			// The limit is the prefix value plus the current position. A prefix of 0 ends the loop
			// at once without reading a key.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (true)
			{
				// An exact match ends the message. Overshooting can only come from skipping a
				// value that crossed the limit.
				if (stream.Position >= limit)
				{
					if (stream.Position == limit)
						break;
					
					throw new ProtocolBufferException("Read past max limit");
				}

				// An end of stream before the limit means the prefix promised more bytes than are
				// present.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();

				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}

			return instance;
		}
		public static LSCommandUpgradePopulationLimit DeserializeLength(System.IO.Stream stream, int length, LSCommandUpgradePopulationLimit instance)
		{
			// The caller passes the body length, so no prefix is read and the stream must report
			// Position.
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


				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				if (key.Field == 0)
					throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				ProtocolParser.SkipKey(stream, key);
			}
			
			return instance;
		}


		public static void Serialize(System.IO.Stream stream, LSCommandUpgradePopulationLimit instance)
		{
			if (stack == null)
				stack = new ThreadUnsafeStack();
			var ms = stack.Pop();
			
			stack.Push(ms);
		}

		/// <summary>
		/// Because Serialize writes nothing, the returned array is empty for every instance.
		/// </summary>
		public static byte[] SerializeToBytes(LSCommandUpgradePopulationLimit instance)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				Serialize(ms, instance);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// With an empty body, the output is the single byte 0, which is the varint length prefix
		/// of zero.
		/// </summary>
		public static void SerializeLengthDelimited(System.IO.Stream stream, LSCommandUpgradePopulationLimit instance)
		{
			byte[] buffer = SerializeToBytes(instance);
			 ProtocolParser.WriteUInt32(stream, (uint) buffer.Length);
			 stream.Write(buffer, 0, buffer.Length);
		}

		/// <summary>
		/// The message holds no values, so there is nothing to reset.
		/// </summary>
		public void Clear()
		{
		}
	}
}
