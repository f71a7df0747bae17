/*
 * Defines one level-to-AI mapping: two required integers and a required name, all of them written
 * even at their zero or default values.
 */
using System;
using ProtoBuf;

namespace dataconfig
{
	[Serializable, ProtoContract(Name="LevelAIConfig")]
	public class LevelAIConfig : IExtensible
	{
		private int _levelId;
		/// <summary>
		/// Tags 1 and 2 are plain varints. Negative values are sign-extended to ten bytes.
		/// </summary>
		[ProtoMember(1, IsRequired=true, Name="levelId", DataFormat = DataFormat.TwosComplement)]
		public int levelId
		{
			get { return _levelId; }
			set { _levelId = value; }
		}

		private int _startLv;
		[ProtoMember(2, IsRequired=true, Name="startLv", DataFormat = DataFormat.TwosComplement)]
		public int startLv
		{
			get { return _startLv; }
			set { _startLv = value; }
		}

		/// <summary>
		/// Required tag 3 starts null on a new instance because it has no initializer.
		/// </summary>
		private string _AIName;
		[ProtoMember(3, IsRequired=true, Name="AIName", DataFormat = DataFormat.Default)]
		public string AIName
		{
			get { return _AIName; }
			set { _AIName = value; }
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
