/*
 * Defines the nested protobuf-net message types that CSBootRes carries: one holding a DownloadUrl
 * string, key/value feature switches, per-file resource entries, and color/value reward pairs.
 * Every member is optional and follows one pattern: a nullable backing field, a getter that
 * substitutes an empty string or 0 for absence, a Specified property that exposes and toggles
 * presence, and private ShouldSerialize/Reset methods that protobuf-net finds by name so that
 * absent fields are skipped. Each type also keeps an extension object for fields outside its
 * contract.
 */
namespace cs
{
    using global::System;
    using global::System.IO;
    using global::System.Text;
    using global::System.Collections.Generic;
    using global::ProtoBuf;

    /// <summary>
    /// Field 1 of CSBootRes points to one of these; the message itself has a single optional
    /// string.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"VersionCheckType")]
    public class VersionCheckType : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Null means absent. Assigning an empty string instead makes the field present and writes
        /// a zero-length value.
        /// </summary>
        private string _DownloadUrl;
        private global::ProtoBuf.IExtension extensionObject;
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"DownloadUrl", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string DownloadUrl
        {
            get { return _DownloadUrl ?? ""; }
            set { _DownloadUrl = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool DownloadUrlSpecified
        {
            get { return _DownloadUrl != null; }
            // Setting true on a null field stores the empty string returned by the getter; setting
            // false clears it. Setting a value it already has changes nothing.
            set { if (value == (_DownloadUrl == null)) _DownloadUrl = value ? DownloadUrl : (string)null; }
        }
        private bool ShouldSerializeDownloadUrl() { return DownloadUrlSpecified; }
        private void ResetDownloadUrl() { DownloadUrlSpecified = false; }
        
        /// <summary>
        /// Creates the extension holder only when createIfMissing is true, so a message without
        /// unknown fields keeps extensionObject null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Each entry pairs two optional strings; a list of them forms repeated field 2 of CSBootRes,
    /// and nothing here prevents two entries from sharing a key.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FeatureSwitchType")]
    public class FeatureSwitchType : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The lowercase member names also serve as the wire Name values and as the suffixes
        /// protobuf-net uses to find ShouldSerializemoduleKey and ResetmoduleKey, so they must
        /// change together.
        /// </summary>
        private string _moduleKey;
        private string _moduleVal;
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"moduleKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string moduleKey
        {
            get { return _moduleKey ?? ""; }
            set { _moduleKey = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool moduleKeySpecified
        {
            get { return _moduleKey != null; }
            // Has an effect only when presence actually flips: true on an absent key stores an
            // empty string, and false discards any stored text.
            set { if (value == (_moduleKey == null)) _moduleKey = value ? moduleKey : (string)null; }
        }
        private bool ShouldSerializemoduleKey() { return moduleKeySpecified; }
        private void ResetmoduleKey() { moduleKeySpecified = false; }
        
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"moduleVal", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string moduleVal
        {
            // Returns an empty string both for an absent value and for one explicitly set to
            // empty; moduleValSpecified tells them apart.
            get { return _moduleVal ?? ""; }
            set { _moduleVal = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool moduleValSpecified
        {
            get { return _moduleVal != null; }
            set { if (value == (_moduleVal == null)) _moduleVal = value ? moduleVal : (string)null; }
        }
        private bool ShouldSerializemoduleVal() { return moduleValSpecified; }
        private void ResetmoduleVal() { moduleValSpecified = false; }
        
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Three optional strings per entry; CSBootRes holds these as repeated field 3.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResourceHotdateType")]
    public class ResourceHotdateType : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Each string field is null until assigned or received, and its getter then reports an
        /// empty string.
        /// </summary>
        private string _FileName;
        private string _MD5;
        private string _DownloadUrl;
        private global::ProtoBuf.IExtension extensionObject;
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"FileName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string FileName
        {
            get { return _FileName ?? ""; }
            set { _FileName = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool FileNameSpecified
        {
            get { return _FileName != null; }
            set { if (value == (_FileName == null)) _FileName = value ? FileName : (string)null; }
        }
        private bool ShouldSerializeFileName() { return FileNameSpecified; }
        private void ResetFileName() { FileNameSpecified = false; }
        
        /// <summary>
        /// The MD5 text is stored and sent as given; nothing here checks its length or format.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"MD5", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string MD5
        {
            get { return _MD5 ?? ""; }
            set { _MD5 = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool MD5Specified
        {
            get { return _MD5 != null; }
            // Example: with MD5 unset, setting this true stores an empty string, so an empty MD5
            // field is written.
            set { if (value == (_MD5 == null)) _MD5 = value ? MD5 : (string)null; }
        }
        private bool ShouldSerializeMD5() { return MD5Specified; }
        private void ResetMD5() { MD5Specified = false; }
        
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"DownloadUrl", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string DownloadUrl
        {
            get { return _DownloadUrl ?? ""; }
            set { _DownloadUrl = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool DownloadUrlSpecified
        {
            get { return _DownloadUrl != null; }
            // Same presence toggle as the two string fields above, applied to field 3.
            set { if (value == (_DownloadUrl == null)) _DownloadUrl = value ? DownloadUrl : (string)null; }
        }
        private bool ShouldSerializeDownloadUrl() { return DownloadUrlSpecified; }
        private void ResetDownloadUrl() { DownloadUrlSpecified = false; }
        
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Two optional ints per entry; CSBootRes holds these as repeated field 6.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ColorRewardType")]
    public class ColorRewardType : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Null means absent, and the getters then report 0, which an explicitly stored 0 also
        /// returns.
        /// </summary>
        private int? _Color;
        private int? _Value;
        private global::ProtoBuf.IExtension extensionObject;
        
        /// <summary>
        /// Encoded as a plain varint, so a negative Color takes ten bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Color", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Color
        {
            get { return _Color ?? default(int); }
            set { _Color = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool ColorSpecified
        {
            get { return _Color != null; }
            // Setting true while absent stores 0 and marks it present, so an explicit zero is
            // written.
            set { if (value == (_Color == null)) _Color = value ? Color : (int?)null; }
        }
        private bool ShouldSerializeColor() { return ColorSpecified; }
        private void ResetColor() { ColorSpecified = false; }
        
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Value
        {
            get { return _Value ?? default(int); }
            // Any assignment, 0 included, marks the field present.
            set { _Value = value; }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool ValueSpecified
        {
            get { return _Value != null; }
            // Example: after Value = 10, setting this false stores null, so Value reads 0 and
            // field 2 is skipped.
            set { if (value == (_Value == null)) _Value = value ? Value : (int?)null; }
        }
        private bool ShouldSerializeValue() { return ValueSpecified; }
        private void ResetValue() { ValueSpecified = false; }
        
        /// <summary>
        /// Keeps fields of a reward entry that this contract does not declare, so they are written
        /// back out with it.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
