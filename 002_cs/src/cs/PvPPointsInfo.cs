/*
 * Holds one player's points-table entry as a protobuf-net message: a required player ID plus
 * optional name, points, rank and color. Each optional value is stored as nullable, so "never set"
 * stays distinct from a set zero or empty string. Getters hide that by returning the default,
 * while the Specified flags and the private ShouldSerialize and Reset methods expose it so that
 * only set fields are written.
 */
using System;
using ProtoBuf;


namespace cs
{
	[Serializable]
	[ProtoContract(Name="PvPPointsInfo")]
	public class PvPPointsInfo : IExtensible
	{
		/// <summary>
		/// Required field 1 is a plain int, so it is always written, as 0 if never assigned.
		/// </summary>
		private int _PlayerID;

		private string _Name;

		private int? _Points;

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
				// Acts only when the flag would change. Setting true on a null name stores the
				// getter's empty string, and setting false drops the name; any other call does
				// nothing.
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

		[ProtoMember(3, IsRequired=false, Name="Points", DataFormat=DataFormat.TwosComplement)]
		public int Points
		{
			get
			{
				// An unset value reads as 0, so only PointsSpecified tells it apart from an
				// explicit 0.
				int? points = _Points;
				return points.GetValueOrDefault();
			}
			set
			{
				_Points = value;
			}
		}

		[System.ComponentModel.Browsable(false)]
		[System.Xml.Serialization.XmlIgnore]
		public bool PointsSpecified
		{
			get
			{
				return _Points.HasValue;
			}
			set
			{
				// Example: with Points never set, PointsSpecified = true stores 0 so a zero score
				// is written. Setting it false later sets the field back to null, and the field is
				// omitted from output.
				if (value == !_Points.HasValue)
				{
					_Points = (value ? Points : ((int?)null));
				}
			}
		}

		private bool ShouldSerializePoints()
		{
			return PointsSpecified;
		}

		private void ResetPoints()
		{
			PointsSpecified = false;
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

		[System.Xml.Serialization.XmlIgnore]
		[System.ComponentModel.Browsable(false)]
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
		/// Lets protobuf-net keep fields this contract does not declare, so they survive a read
		/// followed by a write; storage is allocated only when createIfMissing is true.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
