/*
 * Defines one enegryParm record: a required string id, an optional describe text, two required
 * string factor fields each paired with a required integer, and three required medal integers.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace dataconfig
{
	[Serializable, ProtoContract(Name="enegryParm")]
	public class enegryParm : IExtensible
	{
		private string _id;
		/// <summary>
		/// This required string key starts null because it has no initializer.
		/// </summary>
		[ProtoMember(1, IsRequired=true, Name="id", DataFormat = DataFormat.Default)]
		public string id
		{
			get { return _id; }
			set { _id = value; }
		}

		private string _describe = string.Empty;
		/// <summary>
		/// Empty describe text is skipped on write because of DefaultValue(""). A missing tag keeps
		/// string.Empty.
		/// </summary>
		[DefaultValue("")]
		[ProtoMember(2, IsRequired=false, Name="describe", DataFormat = DataFormat.Default)]
		public string describe
		{
			get { return _describe; }
			set { _describe = value; }
		}

		/// <summary>
		/// Tags 3 and 5 are required strings with no initializer, so they are null until set.
		/// </summary>
		private string _getParmFactor;
		[ProtoMember(3, IsRequired=true, Name="getParmFactor", DataFormat = DataFormat.Default)]
		public string getParmFactor
		{
			get { return _getParmFactor; }
			set { _getParmFactor = value; }
		}

		private int _getParm;
		/// <summary>
		/// Tags 4 and 6 are plain varints and are always written, so a 0 still appears on the wire.
		/// </summary>
		[ProtoMember(4, IsRequired=true, Name="getParm", DataFormat = DataFormat.TwosComplement)]
		public int getParm
		{
			get { return _getParm; }
			set { _getParm = value; }
		}

		private string _costParmFactor;
		[ProtoMember(5, IsRequired=true, Name="costParmFactor", DataFormat = DataFormat.Default)]
		public string costParmFactor
		{
			get { return _costParmFactor; }
			set { _costParmFactor = value; }
		}

		private int _costParm;
		[ProtoMember(6, IsRequired=true, Name="costParm", DataFormat = DataFormat.TwosComplement)]
		public int costParm
		{
			get { return _costParm; }
			set { _costParm = value; }
		}

		private int _medalMaxNum;
		/// <summary>
		/// Tags 7 to 9 are required varints. A negative value would take ten bytes because of sign
		/// extension.
		/// </summary>
		[ProtoMember(7, IsRequired=true, Name="medalMaxNum", DataFormat = DataFormat.TwosComplement)]
		public int medalMaxNum
		{
			get { return _medalMaxNum; }
			set { _medalMaxNum = value; }
		}

		private int _medalComboInitial;
		[ProtoMember(8, IsRequired=true, Name="medalComboInitial", DataFormat = DataFormat.TwosComplement)]
		public int medalComboInitial
		{
			get { return _medalComboInitial; }
			set { _medalComboInitial = value; }
		}

		private int _medalComboStep;
		[ProtoMember(9, IsRequired=true, Name="medalComboStep", DataFormat = DataFormat.TwosComplement)]
		public int medalComboStep
		{
			get { return _medalComboStep; }
			set { _medalComboStep = value; }
		}

		/// <summary>
		/// Keeps unrecognized tags so they round-trip. Its store is created only when
		/// GetExtensionObject is called with createIfMissing true.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
