/*
 * Reads and writes a record whose only field, number 1, is a nested LSVector3 position, in the
 * protocol buffers wire format. The Deserialize overloads fill an instance until end of stream,
 * until a varint length prefix is used up, or until a length the caller gives; each hands the
 * nested bytes to LSVector3.DeserializeLengthDelimited. Serialize buffers the position in a pooled
 * memory stream so it can write the position's byte length ahead of its bytes. A new instance
 * already holds a zeroed position, so it can be serialized without any setup.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
namespace cs
{
	public class LSCommandMoveLastFormation
	{

		public LSCommandMoveLastFormation()
		{
			
				// Supplying a position here lets Serialize's required-field check pass on a new
				// instance; the Clear call that follows only zeroes it.
				this.Position = new LSVector3();
			
			Clear();
		}
		
		/// <summary>
		/// A per-thread pool of memory streams, separate from LSVector3's own pool, so the nested
		/// LSVector3.Serialize call never takes the stream held by this Serialize.
		/// </summary>
		[ThreadStatic]
		private static MemoryStreamStack stack = new ThreadUnsafeStack();
		
		public static LSCommandMoveLastFormation Deserialize(Stream stream)
		{
			var instance = new LSCommandMoveLastFormation();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static LSCommandMoveLastFormation DeserializeLengthDelimited(Stream stream)
		{
			var instance = new LSCommandMoveLastFormation();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static LSCommandMoveLastFormation DeserializeLength(Stream stream, int length)
		{
			var instance = new LSCommandMoveLastFormation();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
	public static LSCommandMoveLastFormation Deserialize(byte[] buffer)
	{
		var instance = new LSCommandMoveLastFormation();
		using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
		return instance;
	}
	
		public static LSCommandMoveLastFormation Deserialize(byte[] buffer, LSCommandMoveLastFormation instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Stops only at end of stream. A repeated field 1 merges into the same position, with
		/// later coordinates overwriting earlier ones.
		/// </summary>
		public static LSCommandMoveLastFormation Deserialize(Stream stream, LSCommandMoveLastFormation instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					
				
				// Key 10 is (1 << 3) | 2: field 1 with the length-delimited wire type. An existing
				// position is filled in place rather than replaced.
				case 10:
					if(instance.Position == null)
						instance.Position = LSVector3.DeserializeLengthDelimited(stream);
					else
						LSVector3.DeserializeLengthDelimited(stream, instance.Position);
					continue;
				}
				
				
				// Other keys are read whole and skipped; field number 0 throws.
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
		
		public static LSCommandMoveLastFormation DeserializeLengthDelimited(Stream stream, LSCommandMoveLastFormation instance)
		{
			// Example: the bytes 08 0A 06 08 01 10 02 18 03 give a prefix of 8 and leave Position
			// at 1, so the loop ends at 9, right after the nested position.
			long pos = ProtocolParser.ReadUInt32(stream);
			pos += stream.Position;
			while (true)
			{
				// Overrunning the limit throws instead of returning a partly read record.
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
		
		public static LSCommandMoveLastFormation DeserializeLength(Stream stream, int length, LSCommandMoveLastFormation instance)
		{
			// The caller supplies the byte count instead of a prefix; a length of 0 reads nothing.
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

		public static void Serialize(Stream stream, LSCommandMoveLastFormation instance)
		{
			if (stack == null)
				stack = new ThreadUnsafeStack();
			var ms = stack.Pop();
			
			
			// The check comes before any byte is written, so a missing position leaves the output
			// stream untouched.
			if(instance.Position == null)
				throw new ProtocolBufferException("Position is required by the proto specification.");
			stream.WriteByte(10);
			// The pooled stream may still hold bytes from an earlier call; truncating it keeps
			// them out of both the length and the copy.
			ms.SetLength(0);
			LSVector3.Serialize(ms, instance.Position);
			// Example: position (1, 2, 3) serializes to 08 01 10 02 18 03, a length of 6, so the
			// output is 0A 06 followed by those six bytes.
			uint PositionLength = (uint)ms.Length;
			ProtocolParser.WriteUInt32(stream, PositionLength);
			ms.WriteTo(stream);
			
			
			stack.Push(ms);
		}
		
	public static byte[] SerializeToBytes(LSCommandMoveLastFormation instance)
	{
		using (var ms = new MemoryStream())
		{
			Serialize(ms, instance);
			return ms.ToArray();
		}
	}
	
	public static void SerializeLengthDelimited(Stream stream, LSCommandMoveLastFormation instance)
	{
		// Serializing to an array first gives the byte count needed for the prefix.
		var data = LSCommandMoveLastFormation.SerializeToBytes(instance);
		ProtocolParser.WriteUInt32(stream, (uint)data.Length);
		stream.Write(data, 0, data.Length);
	}
		
	
	
		public LSVector3 Position
		{get;set;}





		/// <summary>
		/// Keeps the same position object and zeroes its coordinates; a position set to null stays
		/// null.
		/// </summary>
		public void Clear()
		{
			
			if(this.Position != null)
				this.Position.Clear();
		}
}
}
