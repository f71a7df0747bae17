/*
 * Reads and writes three int coordinates as protocol buffers varint fields 1, 2 and 3. Deserialize
 * fills an instance until end of stream, while DeserializeLengthDelimited and DeserializeLength
 * stop at a byte limit; LSCommandMoveLastFormation and LSCommandMoveSquadByPosition read their
 * nested position through DeserializeLengthDelimited. Serialize writes all three fields in order
 * straight to the output stream, and SerializeLengthDelimited adds a byte-count prefix.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
namespace cs
{
	public class LSVector3
	{

		public LSVector3()
		{
			Clear();
		}
		
		/// <summary>
		/// ThreadStatic runs this initializer only on the first thread to touch the type, so on any
		/// other thread Serialize creates the stack when it finds it null.
		/// </summary>
		[ThreadStatic]
		private static MemoryStreamStack stack = new ThreadUnsafeStack();
		
		public static LSVector3 Deserialize(Stream stream)
		{
			var instance = new LSVector3();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static LSVector3 DeserializeLengthDelimited(Stream stream)
		{
			var instance = new LSVector3();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static LSVector3 DeserializeLength(Stream stream, int length)
		{
			var instance = new LSVector3();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
	public static LSVector3 Deserialize(byte[] buffer)
	{
		var instance = new LSVector3();
		using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
		return instance;
	}
	
		public static LSVector3 Deserialize(byte[] buffer, LSVector3 instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Reads to end of stream without clearing first, so a coordinate absent from the input
		/// keeps its old value.
		/// </summary>
		public static LSVector3 Deserialize(Stream stream, LSVector3 instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					
				
				// 8, 16 and 24 are fields 1, 2 and 3 shifted left by 3, with wire type 0 for a
				// varint.
				case 8:
					
					// A negative coordinate goes out as a ten-byte sign-extended varint; the int
					// cast keeps the low 32 bits, so -5 reads back as -5.
					instance.x = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				
				case 16:
					
					instance.y = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				
				case 24:
					
					instance.z = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				}
				
				
				// Other keys are parsed and skipped; field number 0 throws.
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
		
		public static LSVector3 DeserializeLengthDelimited(Stream stream, LSVector3 instance)
		{
			// Example: the bytes 06 08 01 10 02 18 03 give a prefix of 6 and leave Position at 1,
			// so the limit is 7 and x, y, z read as 1, 2, 3.
			long pos = ProtocolParser.ReadUInt32(stream);
			pos += stream.Position;
			while (true)
			{
				// Ending exactly at the limit finishes; overshooting it throws rather than
				// returning.
				if (stream.Position >= pos)
				{
					if (stream.Position == pos)
						break;
					throw new ProtocolBufferException("Read past max limit");
				}
				
				int keyByte = stream.ReadByte();
				// Data ending before the limit is an error, unlike in the unbounded Deserialize.
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				switch (keyByte)
				{
					
				
				case 8:
					
					instance.x = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				
				case 16:
					
					instance.y = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				
				case 24:
					
					instance.z = (int)ProtocolParser.ReadUInt64(stream);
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
		
		public static LSVector3 DeserializeLength(Stream stream, int length, LSVector3 instance)
		{
			// The caller gives the byte count directly; 0 reads nothing.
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
					
				
				case 8:
					
					instance.x = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				
				case 16:
					
					instance.y = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				
				case 24:
					
					instance.z = (int)ProtocolParser.ReadUInt64(stream);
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

		public static void Serialize(Stream stream, LSVector3 instance)
		{
			if (stack == null)
				stack = new ThreadUnsafeStack();
			var ms = stack.Pop();
			
			
			
			
			
			// Each coordinate is written even when it is 0, so a zero vector still takes six
			// bytes: 08 00 10 00 18 00.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.x);
			
			
			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.y);
			
			
			stream.WriteByte(24);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.z);
			
			stack.Push(ms);
		}
		
	public static byte[] SerializeToBytes(LSVector3 instance)
	{
		using (var ms = new MemoryStream())
		{
			Serialize(ms, instance);
			return ms.ToArray();
		}
	}
	
	public static void SerializeLengthDelimited(Stream stream, LSVector3 instance)
	{
		// Writes the byte count ahead of the bytes, in the form DeserializeLengthDelimited
		// expects.
		var data = LSVector3.SerializeToBytes(instance);
		ProtocolParser.WriteUInt32(stream, (uint)data.Length);
		stream.Write(data, 0, data.Length);
	}
		
	
	
		public int x
		{get;set;}
		
		public int y
		{get;set;}
		
		public int z
		{get;set;}





		/// <summary>
		/// Called by the constructor and by Clear in both records that hold a position.
		/// </summary>
		public void Clear()
		{
			
			this.x = 0;
			
			this.y = 0;
			
			this.z = 0;
		}
}
}
