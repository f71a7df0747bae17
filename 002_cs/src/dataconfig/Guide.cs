/*
 * Defines one guide record as a protobuf-net message: two required integer keys, a required
 * behavior string and a required condition string, each followed by five optional string
 * parameters. The tag numbers in the ProtoMember attributes define the wire layout, not the
 * property order, so they must stay stable for data that is already stored. GuideArray carries a
 * list of these records.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace dataconfig
{
	[Serializable, ProtoContract(Name="Guide")]
	public class Guide : IExtensible
	{
		/// <summary>
		/// Tag 1. TwosComplement writes it as a plain varint, so a negative step would take ten
		/// bytes, because protobuf sign-extends int32 to 64 bits.
		/// </summary>
		private int _guide_step;
		[ProtoMember(1, IsRequired=true, Name="guide_step", DataFormat = DataFormat.TwosComplement)]
		public int guide_step
		{
			get { return _guide_step; }
			set { _guide_step = value; }
		}

		/// <summary>
		/// Tag 2. Because it is required, it is written even when it is 0.
		/// </summary>
		private int _guide_substep;
		[ProtoMember(2, IsRequired=true, Name="guide_substep", DataFormat = DataFormat.TwosComplement)]
		public int guide_substep
		{
			get { return _guide_substep; }
			set { _guide_substep = value; }
		}

		/// <summary>
		/// Required tag 3 has no initializer, so it is null on a new instance, unlike the parameter
		/// strings that start empty.
		/// </summary>
		private string _behavior;
		[ProtoMember(3, IsRequired=true, Name="behavior", DataFormat = DataFormat.Default)]
		public string behavior
		{
			get { return _behavior; }
			set { _behavior = value; }
		}

		/// <summary>
		/// Tags 4 to 8 start as string.Empty and carry DefaultValue(""). protobuf-net skips an
		/// empty parameter when writing, and a reader that finds the tag absent keeps the empty
		/// initializer, so empty and absent read back the same.
		/// </summary>
		private string _behavior_param_1 = string.Empty;
		[DefaultValue("")]
		[ProtoMember(4, IsRequired=false, Name="behavior_param_1", DataFormat = DataFormat.Default)]
		public string behavior_param_1
		{
			get { return _behavior_param_1; }
			set { _behavior_param_1 = value; }
		}

		private string _behavior_param_2 = string.Empty;
		[DefaultValue("")]
		[ProtoMember(5, IsRequired=false, Name="behavior_param_2", DataFormat = DataFormat.Default)]
		public string behavior_param_2
		{
			get { return _behavior_param_2; }
			set { _behavior_param_2 = value; }
		}

		private string _behavior_param_3 = string.Empty;
		[DefaultValue("")]
		[ProtoMember(6, IsRequired=false, Name="behavior_param_3", DataFormat = DataFormat.Default)]
		public string behavior_param_3
		{
			get { return _behavior_param_3; }
			set { _behavior_param_3 = value; }
		}

		private string _behavior_param_4 = string.Empty;
		[DefaultValue("")]
		[ProtoMember(7, IsRequired=false, Name="behavior_param_4", DataFormat = DataFormat.Default)]
		public string behavior_param_4
		{
			get { return _behavior_param_4; }
			set { _behavior_param_4 = value; }
		}

		private string _behavior_param_5 = string.Empty;
		[DefaultValue("")]
		[ProtoMember(8, IsRequired=false, Name="behavior_param_5", DataFormat = DataFormat.Default)]
		public string behavior_param_5
		{
			get { return _behavior_param_5; }
			set { _behavior_param_5 = value; }
		}

		/// <summary>
		/// Required tag 9 is null until set, like behavior. Its parameters use tags 10 to 14 under
		/// the same empty-default rule.
		/// </summary>
		private string _condition;
		[ProtoMember(9, IsRequired=true, Name="condition", DataFormat = DataFormat.Default)]
		public string condition
		{
			get { return _condition; }
			set { _condition = value; }
		}

		private string _condition_param_1 = string.Empty;
		[DefaultValue("")]
		[ProtoMember(10, IsRequired=false, Name="condition_param_1", DataFormat = DataFormat.Default)]
		public string condition_param_1
		{
			get { return _condition_param_1; }
			set { _condition_param_1 = value; }
		}

		private string _condition_param_2 = string.Empty;
		[DefaultValue("")]
		[ProtoMember(11, IsRequired=false, Name="condition_param_2", DataFormat = DataFormat.Default)]
		public string condition_param_2
		{
			get { return _condition_param_2; }
			set { _condition_param_2 = value; }
		}

		private string _condition_param_3 = string.Empty;
		[DefaultValue("")]
		[ProtoMember(12, IsRequired=false, Name="condition_param_3", DataFormat = DataFormat.Default)]
		public string condition_param_3
		{
			get { return _condition_param_3; }
			set { _condition_param_3 = value; }
		}

		private string _condition_param_4 = string.Empty;
		[DefaultValue("")]
		[ProtoMember(13, IsRequired=false, Name="condition_param_4", DataFormat = DataFormat.Default)]
		public string condition_param_4
		{
			get { return _condition_param_4; }
			set { _condition_param_4 = value; }
		}

		private string _condition_param_5 = string.Empty;
		[DefaultValue("")]
		[ProtoMember(14, IsRequired=false, Name="condition_param_5", DataFormat = DataFormat.Default)]
		public string condition_param_5
		{
			get { return _condition_param_5; }
			set { _condition_param_5 = value; }
		}

		private IExtension extensionObject;

		/// <summary>
		/// protobuf-net calls this to keep fields with undeclared tags, so they survive a read and
		/// rewrite. The store is created lazily only when createIfMissing is true.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
