/*
 * Reads and writes a record in the protocol buffers wire format whose single field, number 1, is a
 * nested LSVector3 position. Deserialize reads to end of stream, while DeserializeLengthDelimited
 * and DeserializeLength stop at a byte limit; all three pass the nested bytes to
 * LSVector3.DeserializeLengthDelimited. Serialize writes the position into a pooled memory stream
 * first, because its length must appear before its bytes. The constructor installs a zeroed
 * position, so a new instance serializes without setup.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
namespace cs
{
	public class LSCommandMoveSquadByPosition
	{

		public LSCommandMoveSquadByPosition()
		{
			
				// Without this the position would start null, and Clear leaves a null position
				// null, so Serialize would throw on a new instance.
				this.Position = new LSVector3();
			
			Clear();
		}
		
		/// <summary>
		/// Each thread has its own stack of streams; it is not shared with LSVector3, whose
		/// Serialize runs while this one holds a popped stream.
		/// </summary>
		[ThreadStatic]
		private static MemoryStreamStack stack = new ThreadUnsafeStack();
		
		public static LSCommandMoveSquadByPosition Deserialize(Stream stream)
		{
			var instance = new LSCommandMoveSquadByPosition();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static LSCommandMoveSquadByPosition DeserializeLengthDelimited(Stream stream)
		{
			var instance = new LSCommandMoveSquadByPosition();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static LSCommandMoveSquadByPosition DeserializeLength(Stream stream, int length)
		{
			var instance = new LSCommandMoveSquadByPosition();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
	public static LSCommandMoveSquadByPosition Deserialize(byte[] buffer)
	{
		var instance = new LSCommandMoveSquadByPosition();
		using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
		return instance;
	}
	
		public static LSCommandMoveSquadByPosition Deserialize(byte[] buffer, LSCommandMoveSquadByPosition instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Reads until end of stream and never clears first, so a field missing from the input
		/// leaves the old position in place.
		/// </summary>
		public static LSCommandMoveSquadByPosition Deserialize(Stream stream, LSCommandMoveSquadByPosition instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					
				
				// 10 is (1 << 3) | 2, field 1 as length-delimited bytes. If a position already
				// exists it is updated in place, so callers holding that object see the new
				// values.
				case 10:
					if(instance.Position == null)
						instance.Position = LSVector3.DeserializeLengthDelimited(stream);
					else
						LSVector3.DeserializeLengthDelimited(stream, instance.Position);
					continue;
				}
				
				
				// Any other key is read and its value skipped; field number 0 is rejected.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				switch (key.Field)
				{
					case 0:
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		
		public static LSCommandMoveSquadByPosition DeserializeLengthDelimited(Stream stream, LSCommandMoveSquadByPosition instance)
		{
			// Example: with Position at 20 and a one-byte prefix of 8, reading moves to 21 and the
			// limit becomes 29.
			long pos = ProtocolParser.ReadUInt32(stream);
			pos += stream.Position;
			while (true)
			{
				// Stopping exactly on the limit is normal; passing it means the nested data
				// spanned the boundary, which throws.
				if (stream.Position >= pos)
				{
					if (stream.Position == pos)
						break;
					throw new ProtocolBufferException("Read past max limit");
				}
				
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				switch (keyByte)
				{
					
				
				case 10:
					if(instance.Position == null)
						instance.Position = LSVector3.DeserializeLengthDelimited(stream);
					else
						LSVector3.DeserializeLengthDelimited(stream, instance.Position);
					continue;
				}
				
				
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				switch (key.Field)
				{
					case 0:
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		
		public static LSCommandMoveSquadByPosition DeserializeLength(Stream stream, int length, LSCommandMoveSquadByPosition instance)
		{
			// Works like DeserializeLengthDelimited but takes the length from the caller; 0
			// returns at once.
			long pos = stream.Position + length;
			while (true)
			{
				if (stream.Position >= pos)
				{
					if (stream.Position == pos)
						break;
					throw new ProtocolBufferException("Read past max limit");
				}
				
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				switch (keyByte)
				{
					
				
				case 10:
					if(instance.Position == null)
						instance.Position = LSVector3.DeserializeLengthDelimited(stream);
					else
						LSVector3.DeserializeLengthDelimited(stream, instance.Position);
					continue;
				}
				
				
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				switch (key.Field)
				{
					case 0:
						throw new ProtocolBufferException("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}

		public static void Serialize(Stream stream, LSCommandMoveSquadByPosition instance)
		{
			if (stack == null)
				stack = new ThreadUnsafeStack();
			var ms = stack.Pop();
			
			
			// Checked before writing anything, so on failure the output stream gets no bytes.
			if(instance.Position == null)
				throw new ProtocolBufferException("Position is required by the proto specification.");
			stream.WriteByte(10);
			// Clears leftovers from the pooled stream's last use so ms.Length is exactly this
			// position's size.
			ms.SetLength(0);
			LSVector3.Serialize(ms, instance.Position);
			// Example: position (0, 0, 0) serializes to 08 00 10 00 18 00, six bytes, so 0A 06 and
			// then those bytes are written.
			uint PositionLength = (uint)ms.Length;
			ProtocolParser.WriteUInt32(stream, PositionLength);
			ms.WriteTo(stream);
			
			
			stack.Push(ms);
		}
		
	public static byte[] SerializeToBytes(LSCommandMoveSquadByPosition instance)
	{
		using (var ms = new MemoryStream())
		{
			Serialize(ms, instance);
			return ms.ToArray();
		}
	}
	
	public static void SerializeLengthDelimited(Stream stream, LSCommandMoveSquadByPosition instance)
	{
		// The array's length becomes the varint prefix that DeserializeLengthDelimited reads.
		var data = LSCommandMoveSquadByPosition.SerializeToBytes(instance);
		ProtocolParser.WriteUInt32(stream, (uint)data.Length);
		stream.Write(data, 0, data.Length);
	}
		
	
	
		public LSVector3 Position
		{get;set;}





		/// <summary>
		/// Zeroes the existing position's coordinates instead of replacing the object.
		/// </summary>
		public void Clear()
		{
			
			if(this.Position != null)
				this.Position.Clear();
		}
}
}
