/*
 * A protobuf-net message with fourteen required fields at tags 1 to 14: PlayerName as a string and
 * thirteen ints, among them IsSave and Store1 to Store6. Each property is a bare get/set over its
 * backing field, with no validation and no defaults beyond 0 and null. Every field is marked
 * IsRequired, so each int field is written on every serialization, even at 0. Its field set
 * resembles GetRobotInfoRes, but tags 1 to 8 are numbered differently, so the two are not
 * wire-compatible.
 */
using cs;
using ProtoBuf;
using System;

namespace cs
{
	[Serializable, ProtoContract(Name="SetRobotInfoReq")]
	public class SetRobotInfoReq : IExtensible
	{
		/// <summary>
		/// Every int starts at 0 and _PlayerName starts at null. Nothing in this class checks that
		/// they are set before sending.
		/// </summary>
		private int _PlayerID;
		private string _PlayerName;
		private int _RobotType;
		private int _PlayerXp;
		private int _PlayerColor;
		private int _PlayerElo;
		private int _PlayerMoney;
		private int _IsSave;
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

		/// <summary>
		/// PlayerName is tag 2 here. In GetRobotInfoRes tag 2 is the int FromPlayer and the name
		/// sits at tag 1, so the layouts diverge from the first tags.
		/// </summary>
		[ProtoMember(2, IsRequired=true, Name="PlayerName", DataFormat=DataFormat.Default)]
		public string PlayerName
		{
			get
			{
				return this._PlayerName;
			}
			set
			{
				this._PlayerName = value;
			}
		}

		/// <summary>
		/// RobotType is tag 3 here and tag 4 in GetRobotInfoRes. Likewise PlayerXp, PlayerColor,
		/// PlayerElo and PlayerMoney are each one tag lower here than there.
		/// </summary>
		[ProtoMember(3, IsRequired=true, Name="RobotType", DataFormat=DataFormat.TwosComplement)]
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

		[ProtoMember(4, IsRequired=true, Name="PlayerXp", DataFormat=DataFormat.TwosComplement)]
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

		[ProtoMember(5, IsRequired=true, Name="PlayerColor", DataFormat=DataFormat.TwosComplement)]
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

		[ProtoMember(6, IsRequired=true, Name="PlayerElo", DataFormat=DataFormat.TwosComplement)]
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

		[ProtoMember(7, IsRequired=true, Name="PlayerMoney", DataFormat=DataFormat.TwosComplement)]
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
		/// IsSave is an int rather than a bool, so any int value, not only 0 or 1, is carried
		/// unchanged. It takes tag 8, which holds PlayerMoney in GetRobotInfoRes.
		/// </summary>
		[ProtoMember(8, IsRequired=true, Name="IsSave", DataFormat=DataFormat.TwosComplement)]
		public int IsSave
		{
			get
			{
				return this._IsSave;
			}
			set
			{
				this._IsSave = value;
			}
		}

		/// <summary>
		/// Store1 to Store6 use tags 9 to 14, the same tags as in GetRobotInfoRes, so only these
		/// six fields share tags across the two messages. Renumbering any of them would break that
		/// match.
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
