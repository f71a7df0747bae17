/*
 * A protobuf-net entry with a required PlayerID and four optional fields, Name, WinStreak, Rank
 * and Color, whose presence is tracked by null backing fields. Getters return a fallback, an empty
 * string or 0, when a field is unset. Each XxxSpecified flag reports whether the field is present,
 * and the ShouldSerializeXxx and ResetXxx methods, which protobuf-net detects by name, delegate to
 * those flags so unset fields are left out. Assigning any value marks a field present, even one
 * that equals the fallback.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace cs
{
	[Serializable, ProtoContract(Name="PvPWinStreakInfo")]
	public class PvPWinStreakInfo : IExtensible
	{
		private int _PlayerID;
		private string _Name;
		/// <summary>
		/// Nullable so that never set can be told apart from an explicit 0. Only non-null values
		/// count as present.
		/// </summary>
		private int? _WinStreak;
		private int? _Rank;
		private int? _Color;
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

		[ProtoMember(2, IsRequired=false, Name="Name", DataFormat=DataFormat.Default)]
		public string Name
		{
			get
			{
				// Callers get an empty string instead of null, while _Name itself stays null, so
				// the field is still reported as absent.
				return this._Name ?? string.Empty;
			}
			set
			{
				this._Name = value;
			}
		}

		/// <summary>
		/// XmlIgnore and Browsable(false) keep this presence flag out of XML serialization and
		/// property grids. It only mirrors whether _Name is null.
		/// </summary>
		[XmlIgnore, Browsable(false)]
		public bool NameSpecified
		{
			get
			{
				return this._Name != null;
			}
			set
			{
				// Acts only when the requested state differs from the current one. Setting true
				// while unset stores this.Name, which is an empty string, so an empty Name becomes
				// present. Setting false while set clears it to null.
				if (value == (this._Name == null))
				{
					this._Name = value ? this.Name : null;
				}
			}
		}

		/// <summary>
		/// Private, and reached only by name-based lookup in the serializer. It returns the same
		/// answer as NameSpecified.
		/// </summary>
		private bool ShouldSerializeName()
		{
			return this.NameSpecified;
		}

		private void ResetName()
		{
			this.NameSpecified = false;
		}

		[ProtoMember(3, IsRequired=false, Name="WinStreak", DataFormat=DataFormat.TwosComplement)]
		public int WinStreak
		{
			get
			{
				return this._WinStreak ?? 0;
			}
			set
			{
				// Any assignment, 0 included, makes WinStreak present, so writing 0 is not the
				// same as leaving it unset.
				this._WinStreak = new int?(value);
			}
		}

		[XmlIgnore, Browsable(false)]
		public bool WinStreakSpecified
		{
			get
			{
				return this._WinStreak != null;
			}
			set
			{
				if (value == (this._WinStreak == null))
				{
					// Turning presence on keeps the current getter value. On a fresh object that
					// is 0, so WinStreakSpecified = true serializes WinStreak as 0.
					this._WinStreak = value ? new int?(this.WinStreak) : null;
				}
			}
		}

		private bool ShouldSerializeWinStreak()
		{
			return this.WinStreakSpecified;
		}

		private void ResetWinStreak()
		{
			this.WinStreakSpecified = false;
		}

		[ProtoMember(4, IsRequired=false, Name="Rank", DataFormat=DataFormat.TwosComplement)]
		public int Rank
		{
			get
			{
				return this._Rank ?? 0;
			}
			set
			{
				this._Rank = new int?(value);
			}
		}

		[XmlIgnore, Browsable(false)]
		public bool RankSpecified
		{
			get
			{
				return this._Rank != null;
			}
			set
			{
				if (value == (this._Rank == null))
				{
					// Same toggle as the other optional fields. Turning presence on stores the
					// current Rank (0 if unset), and turning it off discards the stored value.
					this._Rank = value ? new int?(this.Rank) : null;
				}
			}
		}

		private bool ShouldSerializeRank()
		{
			return this.RankSpecified;
		}

		private void ResetRank()
		{
			this.RankSpecified = false;
		}

		[ProtoMember(5, IsRequired=false, Name="Color", DataFormat=DataFormat.TwosComplement)]
		public int Color
		{
			get
			{
				return this._Color ?? 0;
			}
			set
			{
				this._Color = new int?(value);
			}
		}

		[XmlIgnore, Browsable(false)]
		public bool ColorSpecified
		{
			get
			{
				return this._Color != null;
			}
			set
			{
				if (value == (this._Color == null))
				{
					// Turning presence on stores the current Color (0 if unset), and turning it
					// off sets _Color to null so it is not serialized.
					this._Color = value ? new int?(this.Color) : null;
				}
			}
		}

		private bool ShouldSerializeColor()
		{
			return this.ColorSpecified;
		}

		private void ResetColor()
		{
			this.ColorSpecified = false;
		}
	}
}
