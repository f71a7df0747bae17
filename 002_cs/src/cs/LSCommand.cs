/*
 * Reads and writes a four-field command record in the protocol buffers wire format: a player id, a
 * command type, an opaque byte payload and a sequence id, under field numbers 1 to 4. Each
 * Deserialize overload that takes no instance creates a fresh one and passes it to the matching
 * overload that fills a given instance. The three filling loops differ only in where they stop: at
 * end of stream, after a varint length prefix is used up, or after a length the caller gives.
 * Serialize writes the fields in field order, and SerializeLengthDelimited puts their byte count
 * in front so DeserializeLengthDelimited can read the record back.
 */
using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;
namespace cs
{
	public class LSCommand
	{

		public LSCommand()
		{
			Clear();
		}
		
		/// <summary>
		/// Each thread keeps its own stack of reusable memory streams; Serialize pops one and
		/// pushes it back before returning.
		/// </summary>
		[ThreadStatic]
		private static MemoryStreamStack stack = new ThreadUnsafeStack();
		
		public static LSCommand Deserialize(Stream stream)
		{
			var instance = new LSCommand();
			Deserialize(stream, instance);
			return instance;
		}
		
		public static LSCommand DeserializeLengthDelimited(Stream stream)
		{
			var instance = new LSCommand();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		public static LSCommand DeserializeLength(Stream stream, int length)
		{
			var instance = new LSCommand();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
	public static LSCommand Deserialize(byte[] buffer)
	{
		var instance = new LSCommand();
		using (var ms = new MemoryStream(buffer))
			Deserialize(ms, instance);
		return instance;
	}
	
		public static LSCommand Deserialize(byte[] buffer, LSCommand instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Reads keys until ReadByte reports end of stream, so everything left in the stream is
		/// taken as part of this one record. Nothing here calls Clear, so fields missing from the
		/// input keep whatever the instance already held.
		/// </summary>
		public static LSCommand Deserialize(Stream stream, LSCommand instance)
		{
			while (true)
			{
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				
				switch (keyByte)
				{
					
				
				// A key is (field << 3) | wire type, so one-byte keys can be matched directly: 8
				// is field 1 as a varint, 16 field 2 as a varint, 26 field 3 length-delimited and
				// 32 field 4 as a varint.
				case 8:
					
					// Serialize writes a negative id as a sign-extended 64-bit varint; casting
					// back to int keeps the low 32 bits, so -1 comes back as -1.
					instance.PlayerId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				
				case 16:
					
					// The enum cast does not check the value, so a command number that
					// EnmLSCommandType does not name is still stored.
					instance.CmdType = (EnmLSCommandType)((int)ProtocolParser.ReadUInt64(stream));
					continue;
				
				case 26:
					
					
					instance.CmdData = ProtocolParser.ReadBytes(stream);
					
					continue;
				
				case 32:
					
					instance.SequenceId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				}
				
				
				// Any other key is parsed in full and its value skipped: an unknown field, a
				// multi-byte key, or a known field with another wire type. Field number 0 is never
				// valid and stops the read.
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
		
		public static LSCommand DeserializeLengthDelimited(Stream stream, LSCommand instance)
		{
			// The prefix is read first, so the limit counts from just after it. Example: a stream
			// at position 10 with a one-byte prefix of 12 moves to 11, and the loop runs until
			// Position reaches 23.
			long pos = ProtocolParser.ReadUInt32(stream);
			pos += stream.Position;
			while (true)
			{
				// Landing exactly on the limit ends the record; a value that runs past it means
				// the prefix and the content disagree, so the method throws instead of returning a
				// partial record.
				if (stream.Position >= pos)
				{
					if (stream.Position == pos)
						break;
					throw new ProtocolBufferException("Read past max limit");
				}
				
				int keyByte = stream.ReadByte();
				// Unlike the unbounded Deserialize, running out of data before the declared end is
				// an error here.
				if (keyByte == -1)
					throw new EndOfStreamException();
				
				switch (keyByte)
				{
					
				
				case 8:
					
					instance.PlayerId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				
				case 16:
					
					instance.CmdType = (EnmLSCommandType)((int)ProtocolParser.ReadUInt64(stream));
					continue;
				
				case 26:
					
					
					instance.CmdData = ProtocolParser.ReadBytes(stream);
					
					continue;
				
				case 32:
					
					instance.SequenceId = (int)ProtocolParser.ReadUInt64(stream);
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
		
		public static LSCommand DeserializeLength(Stream stream, int length, LSCommand instance)
		{
			// Same bounded loop as DeserializeLengthDelimited, but the caller supplies the length;
			// a length of 0 returns the instance untouched.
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
					
					instance.PlayerId = (int)ProtocolParser.ReadUInt64(stream);
					continue;
				
				case 16:
					
					instance.CmdType = (EnmLSCommandType)((int)ProtocolParser.ReadUInt64(stream));
					continue;
				
				case 26:
					
					
					instance.CmdData = ProtocolParser.ReadBytes(stream);
					
					continue;
				
				case 32:
					
					instance.SequenceId = (int)ProtocolParser.ReadUInt64(stream);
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

		public static void Serialize(Stream stream, LSCommand instance)
		{
			if (stack == null)
				stack = new ThreadUnsafeStack();
			var ms = stack.Pop();
			
			
			
			
			
			// Every field is written even when it is 0, so a record never shrinks by dropping
			// default values.
			stream.WriteByte(8);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.PlayerId);
			
			
			stream.WriteByte(16);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.CmdType);
			
			// A new instance has CmdData null, so it must be set before serializing. When this
			// throws, the first two fields are already on the output stream.
			if(instance.CmdData == null)
				throw new ProtocolBufferException("CmdData is required by the proto specification.");
			stream.WriteByte(26);
			ProtocolParser.WriteBytes(stream, instance.CmdData);
			
			stream.WriteByte(32);
			ProtocolParser.WriteUInt64(stream, (ulong)instance.SequenceId);
			
			stack.Push(ms);
		}
		
	public static byte[] SerializeToBytes(LSCommand instance)
	{
		using (var ms = new MemoryStream())
		{
			Serialize(ms, instance);
			return ms.ToArray();
		}
	}
	
	public static void SerializeLengthDelimited(Stream stream, LSCommand instance)
	{
		// The record goes to a byte array first because its length has to be written in front of
		// it.
		var data = LSCommand.SerializeToBytes(instance);
		ProtocolParser.WriteUInt32(stream, (uint)data.Length);
		stream.Write(data, 0, data.Length);
	}
		
	
	
		public int PlayerId
		{get;set;}
		
		public EnmLSCommandType CmdType
		{get;set;}
		
		/// <summary>
		/// Left null by the constructor and not reset by Clear, so a reused instance keeps its old
		/// payload unless new input carries field 3.
		/// </summary>
		public byte[] CmdData
		{get;set;}
		
		public int SequenceId
		{get;set;}





		public void Clear()
		{
			
			this.PlayerId = 0;
			
			this.CmdType = EnmLSCommandType.NONE_CMD;

			
			this.SequenceId = 0;
		}
}
}
