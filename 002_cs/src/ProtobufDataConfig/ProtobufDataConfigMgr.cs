using System.IO;

namespace ProtobufDataConfig
{
	/// <summary>
	/// Decodes one config table file: a single protobuf message (an XArray holding its rows in
	/// items). A 0-byte file gives an empty table; null data throws, as for a file that is missing.
	/// </summary>
	public static class ProtobufDataConfigMgr
	{
		public static T ReadOneDataConfig<T>(byte[] data)
		{
			using (MemoryStream stream = new MemoryStream(data))
			{
				return ProtoBuf.Serializer.Deserialize<T>(stream);
			}
		}
	}
}
