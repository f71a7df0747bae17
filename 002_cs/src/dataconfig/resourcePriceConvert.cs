/*
 * Holds per-hqLevel pairs of integer values for gold, alloy and dye as a protobuf-net message.
 * hqLevel, goldA, goldB, alloyA and dyeA are required and always written. alloyB and dyeB are
 * optional with a default of 0. The class only stores these numbers; how an A and B pair is
 * combined is decided by the code that reads them. resourcePriceConvertArray carries many rows.
 */
namespace dataconfig
{
    using ProtoBuf;
    using System;
    using System.ComponentModel;

    [Serializable, ProtoContract(Name="resourcePriceConvert")]
    public class resourcePriceConvert : IExtensible
    {
        /// <summary>
        /// The class does not order or deduplicate rows by hqLevel. The array keeps records in the
        /// order they were read.
        /// </summary>
        private int _hqLevel;
        private int _goldA;
        private int _goldB;
        private int _alloyA;
        private int _alloyB;
        private int _dyeA;
        private int _dyeB;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=true, Name="hqLevel", DataFormat=DataFormat.TwosComplement)]
        public int hqLevel
        {
            get
            {
                return this._hqLevel;
            }
            set
            {
                this._hqLevel = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="goldA", DataFormat=DataFormat.TwosComplement)]
        public int goldA
        {
            get
            {
                return this._goldA;
            }
            set
            {
                this._goldA = value;
            }
        }

        [ProtoMember(3, IsRequired=true, Name="goldB", DataFormat=DataFormat.TwosComplement)]
        public int goldB
        {
            get
            {
                return this._goldB;
            }
            set
            {
                this._goldB = value;
            }
        }

        [ProtoMember(4, IsRequired=true, Name="alloyA", DataFormat=DataFormat.TwosComplement)]
        public int alloyA
        {
            get
            {
                return this._alloyA;
            }
            set
            {
                this._alloyA = value;
            }
        }

        /// <summary>
        /// Unlike goldB, this field is optional. A 0 is left off the wire, and a missing field
        /// reads back as 0, so data that omits alloyB behaves exactly like alloyB = 0.
        /// </summary>
        [ProtoMember(5, IsRequired=false, Name="alloyB", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int alloyB
        {
            get
            {
                return this._alloyB;
            }
            set
            {
                this._alloyB = value;
            }
        }

        [ProtoMember(6, IsRequired=true, Name="dyeA", DataFormat=DataFormat.TwosComplement)]
        public int dyeA
        {
            get
            {
                return this._dyeA;
            }
            set
            {
                this._dyeA = value;
            }
        }

        /// <summary>
        /// Same optional rule as alloyB: writing 0 emits nothing for tag 7, and a reader still sees
        /// 0.
        /// </summary>
        [ProtoMember(7, IsRequired=false, Name="dyeB", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int dyeB
        {
            get
            {
                return this._dyeB;
            }
            set
            {
                this._dyeB = value;
            }
        }
    }
}
