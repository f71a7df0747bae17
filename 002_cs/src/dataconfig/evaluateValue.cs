/*
 * Defines one evaluateValue record: two required integers followed by four required floats.
 */
using System;
using ProtoBuf;

namespace dataconfig
{
	[Serializable, ProtoContract(Name="evaluateValue")]
	public class evaluateValue : IExtensible
	{
		private int _id;
		/// <summary>
		/// Tags 1 and 2 are plain varints. A negative value takes ten bytes.
		/// </summary>
		[ProtoMember(1, IsRequired=true, Name="id", DataFormat = DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}

		private int _numofwarehouse;
		[ProtoMember(2, IsRequired=true, Name="numofwarehouse", DataFormat = DataFormat.TwosComplement)]
		public int numofwarehouse
		{
			get { return _numofwarehouse; }
			set { _numofwarehouse = value; }
		}

		private float _valueofcommandpost;
		/// <summary>
		/// Tags 3 to 6 are floats written with FixedSize, so each takes four bytes after its tag
		/// whatever its value. Because they are required, 0.0 is still written.
		/// </summary>
		[ProtoMember(3, IsRequired=true, Name="valueofcommandpost", DataFormat = DataFormat.FixedSize)]
		public float valueofcommandpost
		{
			get { return _valueofcommandpost; }
			set { _valueofcommandpost = value; }
		}

		private float _valueofwarehouse;
		[ProtoMember(4, IsRequired=true, Name="valueofwarehouse", DataFormat = DataFormat.FixedSize)]
		public float valueofwarehouse
		{
			get { return _valueofwarehouse; }
			set { _valueofwarehouse = value; }
		}

		private float _timescore;
		[ProtoMember(5, IsRequired=true, Name="timescore", DataFormat = DataFormat.FixedSize)]
		public float timescore
		{
			get { return _timescore; }
			set { _timescore = value; }
		}

		private float _winscore;
		[ProtoMember(6, IsRequired=true, Name="winscore", DataFormat = DataFormat.FixedSize)]
		public float winscore
		{
			get { return _winscore; }
			set { _winscore = value; }
		}

		/// <summary>
		/// Holds unrecognized tags for round-tripping. It is created only on demand.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
