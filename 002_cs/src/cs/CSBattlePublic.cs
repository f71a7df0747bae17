/*
 * Holds protobuf-net contracts for a territory area list returned when difficulties are unlocked
 * and for an asset bundle manifest made of a version string and resource entries, each naming a
 * resource and the names it refers to. Collections are get-only lists that deserialization appends
 * to, and each class keeps an extension store for fields it does not declare.
 */
using System.Collections.Generic;
using Serializer = ProtoBuf.Serializer;
using System;
using ProtoBuf;

namespace cs
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSUnlockAllDiffcultyRes")]
	public class CSUnlockAllDiffcultyRes : global::ProtoBuf.IExtensible
	{
		public CSUnlockAllDiffcultyRes() {}
		
		/// <summary>
		/// The only member is a repeated list, so a reply with no areas is an empty message, and
		/// the list stays empty, never null.
		/// </summary>
		private readonly global::System.Collections.Generic.List<TerritoryArea> _CurAreaList = new global::System.Collections.Generic.List<TerritoryArea>();
		[global::ProtoBuf.ProtoMember(1, Name=@"CurAreaList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<TerritoryArea> CurAreaList
		{
			get { return _CurAreaList; }
		}
	
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResAssetBundle")]
	public class ResAssetBundle : global::ProtoBuf.IExtensible
	{
		public ResAssetBundle() {}
		
		/// <summary>
		/// Required: written on every serialize.
		/// </summary>
		private string _version;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"version", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string version
		{
			get { return _version; }
			set { _version = value; }
		}
		/// <summary>
		/// Each entry is a nested ResourseInfo message; entries keep the order in which they were
		/// read.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ResourseInfo> _res = new global::System.Collections.Generic.List<ResourseInfo>();
		[global::ProtoBuf.ProtoMember(2, Name=@"res", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ResourseInfo> res
		{
			get { return _res; }
		}
	
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResourseInfo")]
	public class ResourseInfo : global::ProtoBuf.IExtensible
	{
		public ResourseInfo() {}
		
		private string _name;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		/// <summary>
		/// Repeated strings, one tagged entry per name; duplicates are kept as sent.
		/// </summary>
		private readonly global::System.Collections.Generic.List<string> _refs = new global::System.Collections.Generic.List<string>();
		[global::ProtoBuf.ProtoMember(2, Name=@"refs", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<string> refs
		{
			get { return _refs; }
		}
	
		/// <summary>
		/// Keeps fields this contract does not declare, so they survive a read and write.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
