/*
 * Declares two protobuf-net enumerations describing a client's network: the connection kind and
 * the service provider. Both number their named cases from 1 and put the catch-all case at 20,
 * leaving the values in between unnamed, and every value fits in a one-byte varint.
 */
namespace cs
{

    [global::ProtoBuf.ProtoContract(Name=@"NetWorkType")]
    public enum NetWorkType
    {

        [global::ProtoBuf.ProtoEnum(Name=@"WIFI", Value=1)]
        WIFI = 1,

        [global::ProtoBuf.ProtoEnum(Name=@"N4G", Value=2)]
        N4G = 2,

        [global::ProtoBuf.ProtoEnum(Name=@"N3G", Value=3)]
        N3G = 3,

        [global::ProtoBuf.ProtoEnum(Name=@"N2G", Value=4)]
        N2G = 4,

        [global::ProtoBuf.ProtoEnum(Name=@"OTHERNET", Value=20)]
        OTHERNET = 20
    }
    [global::ProtoBuf.ProtoContract(Name=@"NetWorkSP")]
    public enum NetWorkSP
    {

        [global::ProtoBuf.ProtoEnum(Name=@"TELECOM", Value=1)]
        TELECOM = 1,

        [global::ProtoBuf.ProtoEnum(Name=@"MOBILE", Value=2)]
        MOBILE = 2,

        [global::ProtoBuf.ProtoEnum(Name=@"UNICOM", Value=3)]
        UNICOM = 3,

        [global::ProtoBuf.ProtoEnum(Name=@"OTHERSP", Value=20)]
        OTHERSP = 20
    }
}
