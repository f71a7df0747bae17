/*
 * A protobuf-net message whose only field is a repeated list of PvPPointsInfo entries at tag 1.
 * protobuf-net fills that list in place when it deserializes.
 */
using cs;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace cs
{
	[Serializable, ProtoContract(Name="CSPullPvPPointsListRes")]
	public class CSPullPvPPointsListRes : IExtensible
	{
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}

		/// <summary>
		/// Created up front and readonly, so the getter never returns null, and an empty list
		/// writes no tag-1 entries at all.
		/// </summary>
		private readonly List<PvPPointsInfo> _PvPPointsInfo = new List<PvPPointsInfo>();
		[ProtoMember(1, Name="PvPPointsInfo", DataFormat=DataFormat.Default)]
		public List<PvPPointsInfo> PvPPointsInfo
		{
			get
			{
				return this._PvPPointsInfo;
			}
		}
	}
}
