/*
 * Defines achievement request and response messages as protobuf-net contracts: a completion
 * request and response, a push request carrying progress entries and its response, and an empty
 * list request. Optional scalar fields keep a nullable backing field, so a value is written only
 * after it has been set, while the getters still return an empty string or 0 when unset. Repeated
 * fields are read-only lists created with the object, which the serializer fills in place. Each
 * message keeps an extension object so that unknown fields read from the wire are not lost.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace cs
{
    [global::ProtoBuf.ProtoContract(Name = @"CSCompletetAchievementReq")]
    [Serializable]
    public partial class CSCompletetAchievementReq : IExtensible
    {
        /// <summary>
        /// Null means unset, and the field is then left out of the output; the getter hides this by
        /// returning an empty string.
        /// </summary>
        private string _Id = default(string);
        /// <summary>
        /// The number 1 is the field's identity on the wire, so the peer must use the same number
        /// and type.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Id
        {
            get { return _Id ?? string.Empty; }
            set { _Id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool IdSpecified
        {
            get { return _Id != null; }
            set
            {
                // Changes state only when the requested value differs from the current one.
                // Setting true on an unset field stores the getter's empty string, so the field is
                // then written as an empty value; setting false clears it to null.
                if (value == (_Id == null))
                    _Id = value ? this.Id : (string)null;
            }
        }
        /// <summary>
        /// protobuf-net finds ShouldSerializeId and ResetId by name, so renaming the property means
        /// renaming these as well.
        /// </summary>
        private bool ShouldSerializeId() { return IdSpecified; }
        private void ResetId() { IdSpecified = false; }

        private int? _Index = default(int?);
        /// <summary>
        /// TwosComplement writes the int as a plain varint, so a negative Index takes ten bytes on
        /// the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Index
        {
            get { return _Index ?? default(int); }
            set { _Index = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool IndexSpecified
        {
            get { return _Index != null; }
            set
            {
                // Setting true on an unset Index stores 0, which is then written explicitly.
                if (value == (_Index == null))
                    _Index = value ? this.Index : (int?)null;
            }
        }
        private bool ShouldSerializeIndex() { return IndexSpecified; }
        private void ResetIndex() { IndexSpecified = false; }
  
        /// <summary>
        /// Created only when the serializer asks with createIfMissing set to true; until then it
        /// stays null.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [global::ProtoBuf.ProtoContract(Name = @"CSCompletetAchievementRes")]
    [Serializable]
    public partial class CSCompletetAchievementRes : IExtensible
    {
        /// <summary>
        /// There is no Specified pair here: a null reference alone keeps the field out of the
        /// output.
        /// </summary>
        private AchievementData _achievement = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"achievement", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValue((string)null)]
        public AchievementData achievement
        {
            get { return _achievement; }
            set { _achievement = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [global::ProtoBuf.ProtoContract(Name = @"CSPushAchievementReq")]
    [Serializable]
    public partial class CSPushAchievementReq : IExtensible
    {
        /// <summary>
        /// The list is read-only and created up front, so the property is never null and
        /// deserialization appends to this list. An empty list writes nothing.
        /// </summary>
        private readonly List<AchievementInfo> _pushInfos = new List<AchievementInfo>();
        [global::ProtoBuf.ProtoMember(1, Name = @"pushInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<AchievementInfo> pushInfos
        {
            get { return _pushInfos; }
        }
  
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [global::ProtoBuf.ProtoContract(Name = @"CSPushAchievementRes")]
    [Serializable]
    public partial class CSPushAchievementRes : IExtensible
    {
        /// <summary>
        /// Follows the same read-only list rule as pushInfos.
        /// </summary>
        private readonly List<AchievementData> _achievement = new List<AchievementData>();
        [global::ProtoBuf.ProtoMember(1, Name = @"achievement", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<AchievementData> achievement
        {
            get { return _achievement; }
        }
  
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [global::ProtoBuf.ProtoContract(Name = @"AchievementInfo")]
    [Serializable]
    public partial class AchievementInfo : IExtensible
    {
        private string _Id = default(string);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Id
        {
            get { return _Id ?? string.Empty; }
            set { _Id = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool IdSpecified
        {
            get { return _Id != null; }
            set
            {
                if (value == (_Id == null))
                    _Id = value ? this.Id : (string)null;
            }
        }
        private bool ShouldSerializeId() { return IdSpecified; }
        private void ResetId() { IdSpecified = false; }

        /// <summary>
        /// Store follows the same nullable pattern as Index and reads as 0 when unset.
        /// </summary>
        private int? _Store = default(int?);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Store", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Store
        {
            get { return _Store ?? default(int); }
            set { _Store = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool StoreSpecified
        {
            get { return _Store != null; }
            set
            {
                if (value == (_Store == null))
                    _Store = value ? this.Store : (int?)null;
            }
        }
        private bool ShouldSerializeStore() { return StoreSpecified; }
        private void ResetStore() { StoreSpecified = false; }
  
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [global::ProtoBuf.ProtoContract(Name = @"CSGetAchievementListReq")]
    [Serializable]
    public partial class CSGetAchievementListReq : IExtensible
    {
        /// <summary>
        /// Declares no fields, so unless extension data was captured it serializes to an empty
        /// payload.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
