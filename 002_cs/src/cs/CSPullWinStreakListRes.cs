/*
 * A protobuf-net message whose only field is a repeated list of PvPWinStreakInfo entries at tag 1.
 * protobuf-net fills that list in place when it deserializes.
 */
using cs;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace cs
{
	[Serializable, ProtoContract(Name="CSPullWinStreakListRes")]
	public class CSPullWinStreakListRes : IExtensible
	{
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}

		/// <summary>
		/// Readonly and created at construction, so the getter never yields null, and an empty list
		/// writes no tag-1 entries.
		/// </summary>
		private readonly List<PvPWinStreakInfo> _PvPWinStreakInfo = new List<PvPWinStreakInfo>();
		[ProtoMember(1, Name="PvPWinStreakInfo", DataFormat=DataFormat.Default)]
		public List<PvPWinStreakInfo> PvPWinStreakInfo
		{
			get
			{
				return this._PvPWinStreakInfo;
			}
		}
	}
}
