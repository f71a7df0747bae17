/*
 * A protobuf-net message with a single required int, PlayerID, at tag 1.
 */
using ProtoBuf;
using System;

namespace cs
{
	[Serializable, ProtoContract(Name="GetRobotInfoReq")]
	public class GetRobotInfoReq : IExtensible
	{
		private int _PlayerID;
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}

		/// <summary>
		/// TwosComplement is a plain varint, so a negative ID takes ten bytes. IsRequired means the
		/// field is written even when it is 0.
		/// </summary>
		[ProtoMember(1, IsRequired=true, Name="PlayerID", DataFormat=DataFormat.TwosComplement)]
		public int PlayerID
		{
			get
			{
				return this._PlayerID;
			}
			set
			{
				this._PlayerID = value;
			}
		}
	}
}
