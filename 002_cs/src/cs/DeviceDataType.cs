/*
 * Holds the protobuf-net message that describes a client device, which CSLoginReq carries as its
 * field 5. It has six strings (Device, SessionDevice, IMEI, OS, DISP, MAC), two enum members NTYPE
 * and NetSP, and an int MemSize. Every member is optional and stored in a nullable field, where
 * null means absent. The getters substitute "", 0, NetWorkType.WIFI or NetWorkSP.TELECOM for null.
 * Each member's Specified property, ShouldSerialize method and Reset method act on that one field,
 * so clearing presence through any of them returns the getter to its default.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace cs
{
    /// <summary>
    /// Field numbers 1 to 9 fix the wire layout, so changing a number breaks exchange with peers
    /// still using the old one.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "DeviceDataType")]
    [global::System.Serializable]
    public class DeviceDataType : global::ProtoBuf.IExtensible
    {

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "Device", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Device
        {
            get
            {
                // Absent reads as "", never null; DeviceSpecified tells an unset value apart from
                // an explicit empty string.
                return this._Device ?? "";
            }
            set
            {
                this._Device = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool DeviceSpecified
        {
            get
            {
                return this._Device != null;
            }
            set
            {
                bool flag = value == (this._Device == null);
                if (flag)
                {
                    // Turning presence on for an unset string stores "". Turning it off nulls
                    // whatever text was held.
                    this._Device = (value ? this.Device : null);
                }
            }
        }

        private bool ShouldSerializeDevice()
        {
            return this.DeviceSpecified;
        }

        private void ResetDevice()
        {
            this.DeviceSpecified = false;
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "SessionDevice", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string SessionDevice
        {
            get
            {
                return this._SessionDevice ?? "";
            }
            set
            {
                this._SessionDevice = value;
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.Xml.Serialization.XmlIgnore]
        public bool SessionDeviceSpecified
        {
            get
            {
                return this._SessionDevice != null;
            }
            set
            {
                bool flag = value == (this._SessionDevice == null);
                if (flag)
                {
                    this._SessionDevice = (value ? this.SessionDevice : null);
                }
            }
        }

        private bool ShouldSerializeSessionDevice()
        {
            return this.SessionDeviceSpecified;
        }

        private void ResetSessionDevice()
        {
            this.SessionDeviceSpecified = false;
        }

        /// <summary>
        /// Like the other strings, field 3 is length-prefixed text, and its content is not checked
        /// for format or length here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "IMEI", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string IMEI
        {
            get
            {
                return this._IMEI ?? "";
            }
            set
            {
                this._IMEI = value;
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.Xml.Serialization.XmlIgnore]
        public bool IMEISpecified
        {
            get
            {
                return this._IMEI != null;
            }
            set
            {
                bool flag = value == (this._IMEI == null);
                if (flag)
                {
                    this._IMEI = (value ? this.IMEI : null);
                }
            }
        }

        private bool ShouldSerializeIMEI()
        {
            return this.IMEISpecified;
        }

        private void ResetIMEI()
        {
            this.IMEISpecified = false;
        }

        /// <summary>
        /// The enum is sent as a varint of its underlying number.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "NTYPE", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public NetWorkType NTYPE
        {
            get
            {
                // Unset reads as NetWorkType.WIFI, so an absent network type and an explicit WIFI
                // look the same unless NTYPESpecified is checked.
                return (this._NTYPE != null) ? this._NTYPE.Value : NetWorkType.WIFI;
            }
            set
            {
                this._NTYPE = new global::System.Nullable<NetWorkType>(value);
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.Xml.Serialization.XmlIgnore]
        public bool NTYPESpecified
        {
            get
            {
                return this._NTYPE != null;
            }
            set
            {
                bool flag = value == (this._NTYPE == null);
                if (flag)
                {
                    // On a fresh object, NTYPESpecified = true stores WIFI, so WIFI is then
                    // written. Setting it false later nulls the field, and the getter falls back
                    // to WIFI.
                    this._NTYPE = (value ? new global::System.Nullable<NetWorkType>(this.NTYPE) : default(global::System.Nullable<NetWorkType>));
                }
            }
        }

        private bool ShouldSerializeNTYPE()
        {
            return this.NTYPESpecified;
        }

        private void ResetNTYPE()
        {
            this.NTYPESpecified = false;
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "OS", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string OS
        {
            get
            {
                return this._OS ?? "";
            }
            set
            {
                this._OS = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool OSSpecified
        {
            get
            {
                return this._OS != null;
            }
            set
            {
                bool flag = value == (this._OS == null);
                if (flag)
                {
                    this._OS = (value ? this.OS : null);
                }
            }
        }

        private bool ShouldSerializeOS()
        {
            return this.OSSpecified;
        }

        private void ResetOS()
        {
            this.OSSpecified = false;
        }

        /// <summary>
        /// For an int, TwosComplement is a plain varint: small positive values take one or two
        /// bytes, but any negative MemSize is written in ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = "MemSize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int MemSize
        {
            get
            {
                // Unset reads as 0. There is no range check, so negative values are accepted and
                // round-trip.
                return (this._MemSize != null) ? this._MemSize.Value : 0;
            }
            set
            {
                this._MemSize = new global::System.Nullable<int>(value);
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.Xml.Serialization.XmlIgnore]
        public bool MemSizeSpecified
        {
            get
            {
                return this._MemSize != null;
            }
            set
            {
                bool flag = value == (this._MemSize == null);
                if (flag)
                {
                    this._MemSize = (value ? new global::System.Nullable<int>(this.MemSize) : default(global::System.Nullable<int>));
                }
            }
        }

        private bool ShouldSerializeMemSize()
        {
            return this.MemSizeSpecified;
        }

        private void ResetMemSize()
        {
            this.MemSizeSpecified = false;
        }

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = "DISP", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string DISP
        {
            get
            {
                return this._DISP ?? "";
            }
            set
            {
                this._DISP = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool DISPSpecified
        {
            get
            {
                return this._DISP != null;
            }
            set
            {
                bool flag = value == (this._DISP == null);
                if (flag)
                {
                    this._DISP = (value ? this.DISP : null);
                }
            }
        }

        private bool ShouldSerializeDISP()
        {
            return this.DISPSpecified;
        }

        private void ResetDISP()
        {
            this.DISPSpecified = false;
        }

        /// <summary>
        /// Field 8 is carried as text with no format check.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = "MAC", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string MAC
        {
            get
            {
                return this._MAC ?? "";
            }
            set
            {
                this._MAC = value;
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.Xml.Serialization.XmlIgnore]
        public bool MACSpecified
        {
            get
            {
                return this._MAC != null;
            }
            set
            {
                bool flag = value == (this._MAC == null);
                if (flag)
                {
                    this._MAC = (value ? this.MAC : null);
                }
            }
        }

        private bool ShouldSerializeMAC()
        {
            return this.MACSpecified;
        }

        private void ResetMAC()
        {
            this.MACSpecified = false;
        }

        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = "NetSP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public NetWorkSP NetSP
        {
            get
            {
                // Unset reads as NetWorkSP.TELECOM; NetSPSpecified tells that default apart from
                // an explicit TELECOM.
                return (this._NetSP != null) ? this._NetSP.Value : NetWorkSP.TELECOM;
            }
            set
            {
                this._NetSP = new global::System.Nullable<NetWorkSP>(value);
            }
        }

        [global::System.ComponentModel.Browsable(false)]
        [global::System.Xml.Serialization.XmlIgnore]
        public bool NetSPSpecified
        {
            get
            {
                return this._NetSP != null;
            }
            set
            {
                bool flag = value == (this._NetSP == null);
                if (flag)
                {
                    this._NetSP = (value ? new global::System.Nullable<NetWorkSP>(this.NetSP) : default(global::System.Nullable<NetWorkSP>));
                }
            }
        }

        private bool ShouldSerializeNetSP()
        {
            return this.NetSPSpecified;
        }

        private void ResetNetSP()
        {
            this.NetSPSpecified = false;
        }

        /// <summary>
        /// This explicit IExtensible implementation lets protobuf-net keep unrecognised fields in
        /// extensionObject, which is created only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// In these backing fields, null means absent and the member is omitted from output; the
        /// public getters never expose that null.
        /// </summary>
        private string _Device;

        private string _SessionDevice;

        private string _IMEI;

        private global::System.Nullable<NetWorkType> _NTYPE;

        private string _OS;

        private global::System.Nullable<int> _MemSize;

        private string _DISP;

        private string _MAC;

        private global::System.Nullable<NetWorkSP> _NetSP;

        /// <summary>
        /// Created on demand by GetExtensionObject, and null until then.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
    }
}
