/*
 * Holds the protobuf-net login request. Its required members are an account string, a token string
 * and a VersionResourceType; its optional members are a platform string, a nested DeviceDataType
 * and a password string. Required members have no presence tracking and return their raw field,
 * which is null until assigned. The optional strings use the nullable presence pattern, with
 * Specified, ShouldSerialize and Reset members acting on the same field.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
using System.Xml.Serialization;

namespace cs
{
    [global::ProtoBuf.ProtoContract(Name = "CSLoginReq")]
    [global::System.Serializable]
    public class CSLoginReq : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// IsRequired = true means no Specified or ShouldSerialize companion, and the getter
        /// applies no default, so an unassigned account reads as null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "PlayerAccount", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string PlayerAccount
        {
            get
            {
                return this._PlayerAccount;
            }
            set
            {
                this._PlayerAccount = value;
            }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "Token", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Token
        {
            get
            {
                return this._Token;
            }
            set
            {
                this._Token = value;
            }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "VersionResource", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public VersionResourceType VersionResource
        {
            get
            {
                return this._VersionResource;
            }
            set
            {
                this._VersionResource = value;
            }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "PlatType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string PlatType
        {
            get
            {
                // Unset reads as ""; PlatTypeSpecified tells that apart from an explicit empty
                // string.
                return this._PlatType ?? "";
            }
            set
            {
                this._PlatType = value;
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.Xml.Serialization.XmlIgnore]
        public bool PlatTypeSpecified
        {
            get
            {
                return this._PlatType != null;
            }
            set
            {
                bool flag = value == (this._PlatType == null);
                if (flag)
                {
                    // True on an unset field stores "", so an empty string is written. False drops
                    // the stored value.
                    this._PlatType = (value ? this.PlatType : null);
                }
            }
        }

        private bool ShouldSerializePlatType()
        {
            return this.PlatTypeSpecified;
        }

        private void ResetPlatType()
        {
            this.PlatTypeSpecified = false;
        }

        /// <summary>
        /// DeviceData is a reference, so its presence is just whether it is null. A null DeviceData
        /// leaves field 5 out, and no Specified member is needed.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "DeviceData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public DeviceDataType DeviceData
        {
            get
            {
                return this._DeviceData;
            }
            set
            {
                this._DeviceData = value;
            }
        }

        /// <summary>
        /// Follows the same optional-string rules as PlatType. The getter never returns null, even
        /// though the backing field may be null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = "PlayerPassWd", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string PlayerPassWd
        {
            get
            {
                return this._PlayerPassWd ?? "";
            }
            set
            {
                this._PlayerPassWd = value;
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.Xml.Serialization.XmlIgnore]
        public bool PlayerPassWdSpecified
        {
            get
            {
                return this._PlayerPassWd != null;
            }
            set
            {
                bool flag = value == (this._PlayerPassWd == null);
                if (flag)
                {
                    this._PlayerPassWd = (value ? this.PlayerPassWd : null);
                }
            }
        }

        private bool ShouldSerializePlayerPassWd()
        {
            return this.PlayerPassWdSpecified;
        }

        private void ResetPlayerPassWd()
        {
            this.PlayerPassWdSpecified = false;
        }

        /// <summary>
        /// This explicit IExtensible implementation lets Extensible.GetExtensionObject create the
        /// extension store in extensionObject, but only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        private string _PlayerAccount;

        private string _Token;

        private VersionResourceType _VersionResource;

        private string _PlatType;

        private DeviceDataType _DeviceData;

        private string _PlayerPassWd;

        private global::ProtoBuf.IExtension extensionObject;
    }
}
