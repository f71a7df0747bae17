/*
 * An empty protobuf-net message: it declares no fields, so any fields read from the wire are kept
 * only in its extension object.
 */
using ProtoBuf;
using System;

namespace cs
{
	[Serializable, ProtoContract(Name="CSPullPvPPointsListReq")]
	public class CSPullPvPPointsListReq : IExtensible
	{
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
