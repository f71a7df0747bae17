/*
 * Defines the protobuf-net contract for alliance settings rows and the wrapper that holds the
 * table. Each row has a required integer id and three optional integers. The optional integers
 * default to 0 and are omitted from the data when 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace dataconfig
{
	/// <summary>
	/// Alliance settings. LegionSystemMgr reads the first row.
	/// </summary>
	[Serializable, ProtoContract(Name="AllianceConfig")]
	public class AllianceConfig : IExtensible
	{
		/// <summary>
		/// Required, so an id of 0 is still written.
		/// </summary>
		private int _id;
		[ProtoMember(1, IsRequired=true, Name="id", DataFormat = DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}

		private int _creat_money;
		/// <summary>
		/// A missing value reads back as 0, the same as an explicit 0.
		/// </summary>
		[DefaultValue(default(int))]
		[ProtoMember(2, IsRequired=false, Name="creat_money", DataFormat = DataFormat.TwosComplement)]
		public int creat_money
		{
			get { return _creat_money; }
			set { _creat_money = value; }
		}

		private int _people_limit;
		[DefaultValue(default(int))]
		[ProtoMember(3, IsRequired=false, Name="people_limit", DataFormat = DataFormat.TwosComplement)]
		public int people_limit
		{
			get { return _people_limit; }
			set { _people_limit = value; }
		}

		private int _intro_limit;
		[DefaultValue(default(int))]
		[ProtoMember(4, IsRequired=false, Name="intro_limit", DataFormat = DataFormat.TwosComplement)]
		public int intro_limit
		{
			get { return _intro_limit; }
			set { _intro_limit = value; }
		}

		/// <summary>
		/// Keeps unknown fields so a read-and-write round trip does not drop them.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Wrapper for the AllianceConfig table: each record is one repeated entry in field 1.
	/// </summary>
	[Serializable, ProtoContract(Name="AllianceConfigArray")]
	public class AllianceConfigArray : IExtensible
	{
		/// <summary>
		/// Never null, but empty when the data holds no rows.
		/// </summary>
		private readonly List<AllianceConfig> _items = new List<AllianceConfig>();
		[ProtoMember(1, Name="items", DataFormat = DataFormat.Default)]
		public List<AllianceConfig> items
		{
			get { return _items; }
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
