/*
 * A protobuf-net message whose only field is a repeated list of PvPWinPercentInfo entries at tag
 * 1. protobuf-net fills that list in place when it deserializes.
 */
using cs;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace cs
{
	[Serializable, ProtoContract(Name="CSPullWinPercentListRes")]
	public class CSPullWinPercentListRes : IExtensible
	{
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}

		/// <summary>
		/// Readonly and created at construction, so callers add entries to this list instead of
		/// replacing it, and an empty list writes nothing.
		/// </summary>
		private readonly List<PvPWinPercentInfo> _PvPWinPercentInfo = new List<PvPWinPercentInfo>();
		[ProtoMember(1, Name="PvPWinPercentInfo", DataFormat=DataFormat.Default)]
		public List<PvPWinPercentInfo> PvPWinPercentInfo
		{
			get
			{
				return this._PvPWinPercentInfo;
			}
		}
	}
}
