/*
 * Defines a protobuf-net message with two optional integer fields, Point (tag 1) and UnitId (tag
 * 2). Each value sits in a nullable field, so "never set" can be told apart from zero. The
 * Specified flags report and change that state, and protobuf-net's ShouldSerialize/Reset hooks
 * read them.
 */
#pragma warning disable CS1591, CS0612
namespace cs {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="DefensePoint")]
    public class DefensePoint : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Null means unset; the getter then reads 0, so a 0 alone doesn't prove the field was set.
        /// </summary>
        private int? _Point;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="Point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Point
        {
            get { return _Point ?? default(int); }
            set { _Point = value; }
        }
        [global::System.ComponentModel.Browsable(false)]
        [global::System.Xml.Serialization.XmlIgnore]
        public bool PointSpecified
        {
            get { return _Point != null; }
            // Acts only when the state changes: true on an unset field stores 0, and false clears
            // it.
            set { if (value == (_Point == null)) _Point = value ? this.Point : (int?)null; }
        }
        /// <summary>
        /// Lets protobuf-net skip writing Point while it is unset.
        /// </summary>
        private bool ShouldSerializePoint() { return PointSpecified; }
        private void ResetPoint() { PointSpecified = false; }

        private int? _UnitId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="UnitId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int UnitId
        {
            get { return _UnitId ?? default(int); }
            set { _UnitId = value; }
        }
        [global::System.ComponentModel.Browsable(false)]
        [global::System.Xml.Serialization.XmlIgnore]
        public bool UnitIdSpecified
        {
            get { return _UnitId != null; }
            // Follows the same rule as PointSpecified.
            set { if (value == (_UnitId == null)) _UnitId = value ? this.UnitId : (int?)null; }
        }
        private bool ShouldSerializeUnitId() { return UnitIdSpecified; }
        private void ResetUnitId() { UnitIdSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Holds extension data for the message and creates it only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612
