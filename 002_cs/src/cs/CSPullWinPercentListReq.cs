/*
 * An empty protobuf-net message with no declared fields; any fields read from the wire go into its
 * extension object.
 */
using ProtoBuf;
using System;

namespace cs
{
	[Serializable, ProtoContract(Name="CSPullWinPercentListReq")]
	public class CSPullWinPercentListReq : IExtensible
	{
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
