/*
 * Holds one player's win-rate entry as a protobuf-net message: a required player ID plus optional
 * name, win percentage, rank and color. Each optional value lives in a nullable field, and its
 * getter returns the type's default when the field is unset. The Specified flags, backed by the
 * private ShouldSerialize and Reset methods, let a serializer write only the fields actually set.
 * Any unknown fields are preserved in the extension object.
 */
using System;
using ProtoBuf;


namespace cs
{
	[Serializable]
	[ProtoContract(Name="PvPWinPercentInfo")]
	public class PvPWinPercentInfo : IExtensible
	{
		/// <summary>
		/// Required field 1 is not nullable, so it is always sent, as 0 if never set.
		/// </summary>
		private int _PlayerID;

		private string _Name;

		private float? _WinPercent;

		private int? _Rank;

		private int? _Color;

		private IExtension extensionObject;

		[ProtoMember(1, IsRequired=true, Name="PlayerID", DataFormat=DataFormat.TwosComplement)]
		public int PlayerID
		{
			get
			{
				return _PlayerID;
			}
			set
			{
				_PlayerID = value;
			}
		}

		[ProtoMember(2, IsRequired=false, Name="Name", DataFormat=DataFormat.Default)]
		public string Name
		{
			get
			{
				return _Name ?? string.Empty;
			}
			set
			{
				_Name = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		[System.ComponentModel.Browsable(false)]
		public bool NameSpecified
		{
			get
			{
				return _Name != null;
			}
			set
			{
				// Changes state only on a real toggle. True on a null name stores an empty string,
				// and false clears it.
				if (value == (_Name == null))
				{
					_Name = (value ? Name : null);
				}
			}
		}

		private bool ShouldSerializeName()
		{
			return NameSpecified;
		}

		private void ResetName()
		{
			NameSpecified = false;
		}

		/// <summary>
		/// FixedSize encodes the float as a 4-byte fixed32 value rather than a varint.
		/// </summary>
		[ProtoMember(3, IsRequired=false, Name="WinPercent", DataFormat=DataFormat.FixedSize)]
		public float WinPercent
		{
			get
			{
				// Unset reads as 0.0f, which is indistinguishable from a real 0% without
				// WinPercentSpecified.
				float? winPercent = _WinPercent;
				return winPercent.GetValueOrDefault();
			}
			set
			{
				_WinPercent = value;
			}
		}

		[System.ComponentModel.Browsable(false)]
		[System.Xml.Serialization.XmlIgnore]
		public bool WinPercentSpecified
		{
			get
			{
				return _WinPercent.HasValue;
			}
			set
			{
				// Example: with WinPercent never set, WinPercentSpecified = true stores 0.0f so a
				// zero rate is written. False sets it back to null, and the field is skipped.
				if (value == !_WinPercent.HasValue)
				{
					_WinPercent = (value ? WinPercent : ((float?)null));
				}
			}
		}

		private bool ShouldSerializeWinPercent()
		{
			return WinPercentSpecified;
		}

		private void ResetWinPercent()
		{
			WinPercentSpecified = false;
		}

		[ProtoMember(4, IsRequired=false, Name="Rank", DataFormat=DataFormat.TwosComplement)]
		public int Rank
		{
			get
			{
				int? rank = _Rank;
				return rank.GetValueOrDefault();
			}
			set
			{
				_Rank = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		[System.ComponentModel.Browsable(false)]
		public bool RankSpecified
		{
			get
			{
				return _Rank.HasValue;
			}
			set
			{
				if (value == !_Rank.HasValue)
				{
					_Rank = (value ? Rank : ((int?)null));
				}
			}
		}

		private bool ShouldSerializeRank()
		{
			return RankSpecified;
		}

		private void ResetRank()
		{
			RankSpecified = false;
		}

		[ProtoMember(5, IsRequired=false, Name="Color", DataFormat=DataFormat.TwosComplement)]
		public int Color
		{
			get
			{
				int? color = _Color;
				return color.GetValueOrDefault();
			}
			set
			{
				_Color = value;
			}
		}

		[System.ComponentModel.Browsable(false)]
		[System.Xml.Serialization.XmlIgnore]
		public bool ColorSpecified
		{
			get
			{
				return _Color.HasValue;
			}
			set
			{
				if (value == !_Color.HasValue)
				{
					_Color = (value ? Color : ((int?)null));
				}
			}
		}

		private bool ShouldSerializeColor()
		{
			return ColorSpecified;
		}

		private void ResetColor()
		{
			ColorSpecified = false;
		}

		/// <summary>
		/// Gives protobuf-net storage for fields outside this contract, created only when
		/// createIfMissing is true.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
