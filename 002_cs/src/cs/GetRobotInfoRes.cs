/*
 * A protobuf-net message with fourteen required fields at tags 1 to 14: two strings, Name and
 * Sversion, and twelve ints. Each property is a bare get/set over its backing field, with no
 * defaults or validation, so an int that was never assigned serializes as 0. Every field is marked
 * IsRequired, so each int field is written on every serialization, even at its default. Unknown
 * tags from the wire are kept in the extension object.
 */
using ProtoBuf;
using System;

namespace cs
{
	[Serializable, ProtoContract(Name="GetRobotInfoRes")]
	public class GetRobotInfoRes : IExtensible
	{
		/// <summary>
		/// Name and Sversion start out null. Unlike the optional Name in PvPWinStreakInfo, nothing
		/// here turns null into an empty string.
		/// </summary>
		private string _Name;
		private int _FromPlayer;
		private string _Sversion;
		private int _RobotType;
		private int _PlayerXp;
		private int _PlayerColor;
		private int _PlayerElo;
		private int _PlayerMoney;
		private int _Store1;
		private int _Store2;
		private int _Store3;
		private int _Store4;
		private int _Store5;
		private int _Store6;
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}

		/// <summary>
		/// Tags 1 to 8 here do not line up with SetRobotInfoReq, where tag 1 is PlayerID and tag 2
		/// is PlayerName, so one message cannot be parsed as the other.
		/// </summary>
		[ProtoMember(1, IsRequired=true, Name="Name", DataFormat=DataFormat.Default)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				this._Name = value;
			}
		}

		/// <summary>
		/// FromPlayer takes tag 2, which holds PlayerName in SetRobotInfoReq. That clash is one
		/// reason the two layouts cannot be swapped.
		/// </summary>
		[ProtoMember(2, IsRequired=true, Name="FromPlayer", DataFormat=DataFormat.TwosComplement)]
		public int FromPlayer
		{
			get
			{
				return this._FromPlayer;
			}
			set
			{
				this._FromPlayer = value;
			}
		}

		[ProtoMember(3, IsRequired=true, Name="Sversion", DataFormat=DataFormat.Default)]
		public string Sversion
		{
			get
			{
				return this._Sversion;
			}
			set
			{
				this._Sversion = value;
			}
		}

		/// <summary>
		/// RobotType is tag 4 here but tag 3 in SetRobotInfoReq. PlayerXp, PlayerColor, PlayerElo
		/// and PlayerMoney are likewise one tag higher here than there.
		/// </summary>
		[ProtoMember(4, IsRequired=true, Name="RobotType", DataFormat=DataFormat.TwosComplement)]
		public int RobotType
		{
			get
			{
				return this._RobotType;
			}
			set
			{
				this._RobotType = value;
			}
		}

		[ProtoMember(5, IsRequired=true, Name="PlayerXp", DataFormat=DataFormat.TwosComplement)]
		public int PlayerXp
		{
			get
			{
				return this._PlayerXp;
			}
			set
			{
				this._PlayerXp = value;
			}
		}

		[ProtoMember(6, IsRequired=true, Name="PlayerColor", DataFormat=DataFormat.TwosComplement)]
		public int PlayerColor
		{
			get
			{
				return this._PlayerColor;
			}
			set
			{
				this._PlayerColor = value;
			}
		}

		[ProtoMember(7, IsRequired=true, Name="PlayerElo", DataFormat=DataFormat.TwosComplement)]
		public int PlayerElo
		{
			get
			{
				return this._PlayerElo;
			}
			set
			{
				this._PlayerElo = value;
			}
		}

		[ProtoMember(8, IsRequired=true, Name="PlayerMoney", DataFormat=DataFormat.TwosComplement)]
		public int PlayerMoney
		{
			get
			{
				return this._PlayerMoney;
			}
			set
			{
				this._PlayerMoney = value;
			}
		}

		/// <summary>
		/// Store1 to Store6 take tags 9 to 14, the same tags as in SetRobotInfoReq, so these six
		/// fields line up between the two messages. Changing any tag number breaks decoding with
		/// peers that use the current numbers.
		/// </summary>
		[ProtoMember(9, IsRequired=true, Name="Store1", DataFormat=DataFormat.TwosComplement)]
		public int Store1
		{
			get
			{
				return this._Store1;
			}
			set
			{
				this._Store1 = value;
			}
		}

		[ProtoMember(10, IsRequired=true, Name="Store2", DataFormat=DataFormat.TwosComplement)]
		public int Store2
		{
			get
			{
				return this._Store2;
			}
			set
			{
				this._Store2 = value;
			}
		}

		[ProtoMember(11, IsRequired=true, Name="Store3", DataFormat=DataFormat.TwosComplement)]
		public int Store3
		{
			get
			{
				return this._Store3;
			}
			set
			{
				this._Store3 = value;
			}
		}

		[ProtoMember(12, IsRequired=true, Name="Store4", DataFormat=DataFormat.TwosComplement)]
		public int Store4
		{
			get
			{
				return this._Store4;
			}
			set
			{
				this._Store4 = value;
			}
		}

		[ProtoMember(13, IsRequired=true, Name="Store5", DataFormat=DataFormat.TwosComplement)]
		public int Store5
		{
			get
			{
				return this._Store5;
			}
			set
			{
				this._Store5 = value;
			}
		}

		[ProtoMember(14, IsRequired=true, Name="Store6", DataFormat=DataFormat.TwosComplement)]
		public int Store6
		{
			get
			{
				return this._Store6;
			}
			set
			{
				this._Store6 = value;
			}
		}
	}
}
