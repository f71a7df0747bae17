/*
 * Holds quest parameters for one player level as a protobuf-net message: a required integer
 * player_level plus five required float fields for exp, gold, diamond, dye and alloy. All six
 * fields are written on every serialize. The floats use fixed 32-bit encoding.
 * QuestPlayerListArray carries many of these records.
 */
namespace dataconfig
{
    using ProtoBuf;
    using System;

    [Serializable, ProtoContract(Name="QuestPlayerList")]
    public class QuestPlayerList : IExtensible
    {
        /// <summary>
        /// Nothing here enforces that player_level values are unique or sorted across the records
        /// in QuestPlayerListArray. Code that looks up a level must decide how to treat gaps or
        /// repeats.
        /// </summary>
        private int _player_level;
        private float _player_exp_para;
        private float _player_gold_para;
        private float _player_diamond_para;
        private float _player_dye_para;
        private float _player_alloy_para;
        /// <summary>
        /// Lazily created holder for unknown-tag fields, so they are kept across a read and write.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=true, Name="player_level", DataFormat=DataFormat.TwosComplement)]
        public int player_level
        {
            get
            {
                return this._player_level;
            }
            set
            {
                this._player_level = value;
            }
        }

        /// <summary>
        /// FixedSize writes the float as 4 raw bytes (32-bit wire type). Each of these five fields
        /// therefore costs its tag plus exactly 4 bytes, whether the value is 0 or 1.5.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="player_exp_para", DataFormat=DataFormat.FixedSize)]
        public float player_exp_para
        {
            get
            {
                return this._player_exp_para;
            }
            set
            {
                this._player_exp_para = value;
            }
        }

        [ProtoMember(3, IsRequired=true, Name="player_gold_para", DataFormat=DataFormat.FixedSize)]
        public float player_gold_para
        {
            get
            {
                return this._player_gold_para;
            }
            set
            {
                this._player_gold_para = value;
            }
        }

        [ProtoMember(4, IsRequired=true, Name="player_diamond_para", DataFormat=DataFormat.FixedSize)]
        public float player_diamond_para
        {
            get
            {
                return this._player_diamond_para;
            }
            set
            {
                this._player_diamond_para = value;
            }
        }

        [ProtoMember(5, IsRequired=true, Name="player_dye_para", DataFormat=DataFormat.FixedSize)]
        public float player_dye_para
        {
            get
            {
                return this._player_dye_para;
            }
            set
            {
                this._player_dye_para = value;
            }
        }

        [ProtoMember(6, IsRequired=true, Name="player_alloy_para", DataFormat=DataFormat.FixedSize)]
        public float player_alloy_para
        {
            get
            {
                return this._player_alloy_para;
            }
            set
            {
                this._player_alloy_para = value;
            }
        }
    }
}
