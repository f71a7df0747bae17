/*
 * Declares a protobuf-net enumeration of technology entries, each identified on the wire by an
 * eight-digit number rather than by its position. Members can therefore sit in any order, and this
 * list is not sorted: the run starting at 12120101 comes first, followed by runs from 12110101,
 * 11110101 and 13110102. No two members share a value and none is 0, so a default-initialized
 * field of this type matches no named entry.
 */
namespace cs
{

    /// <summary>
    /// Every value lies between 11110101 and 13130305, which fits in an int. As a protobuf varint
    /// each one takes four bytes, because each is at least 2^21 (2097152) and below 2^28
    /// (268435456).
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"TechContentList")]
	public enum TechContentList
    {
        /// <summary>
        /// In this run the last two digits go 01, 02, 03, 05 and skip 04. A value such as 12120104
        /// still casts to this type, but ToString returns its digits instead of a name.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"NewMagazine", Value=12120101)]
        NewMagazine = 12120101,

        [global::ProtoBuf.ProtoEnum(Name=@"BulletDiameter", Value=12120102)]
        BulletDiameter = 12120102,

        [global::ProtoBuf.ProtoEnum(Name=@"FlashLineUp", Value=12120103)]
        FlashLineUp = 12120103,

        [global::ProtoBuf.ProtoEnum(Name=@"GatlinRefit", Value=12120105)]
        GatlinRefit = 12120105,

        /// <summary>
        /// The 121205xx run is declared before the 121203xx, 121202xx and 121204xx runs, so
        /// declaration order cannot stand in for numeric order.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"PlateArmourBane", Value=12120501)]
        PlateArmourBane = 12120501,

        [global::ProtoBuf.ProtoEnum(Name=@"LoadedGun", Value=12120502)]
        LoadedGun = 12120502,

        [global::ProtoBuf.ProtoEnum(Name=@"Endurance", Value=12120503)]
        Endurance = 12120503,

        [global::ProtoBuf.ProtoEnum(Name=@"MissileContinuousEmission", Value=12120505)]
        MissileContinuousEmission = 12120505,

        [global::ProtoBuf.ProtoEnum(Name=@"ShieldIntensify", Value=12120301)]
        ShieldIntensify = 12120301,

        [global::ProtoBuf.ProtoEnum(Name=@"ShieldImprove", Value=12120302)]
        ShieldImprove = 12120302,

        [global::ProtoBuf.ProtoEnum(Name=@"ShieldExplode", Value=12120303)]
        ShieldExplode = 12120303,

        [global::ProtoBuf.ProtoEnum(Name=@"PylonBane", Value=12120305)]
        PylonBane = 12120305,

        [global::ProtoBuf.ProtoEnum(Name=@"MovementNimble", Value=12120201)]
        MovementNimble = 12120201,

        [global::ProtoBuf.ProtoEnum(Name=@"Cardiotonic", Value=12120202)]
        Cardiotonic = 12120202,

        [global::ProtoBuf.ProtoEnum(Name=@"Gallop", Value=12120204)]
        Gallop = 12120204,

        [global::ProtoBuf.ProtoEnum(Name=@"DeathResurgence", Value=12120205)]
        DeathResurgence = 12120205,

        [global::ProtoBuf.ProtoEnum(Name=@"MasterMine", Value=12120401)]
        MasterMine = 12120401,

        /// <summary>
        /// C# needs distinct identifiers, so this member carries a 2 suffix. It is told apart from
        /// LoadedGun (12120502) on the wire by its own number, 12120402.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"LoadedGun2", Value=12120402)]
        LoadedGun2 = 12120402,

        [global::ProtoBuf.ProtoEnum(Name=@"MasterSavagely", Value=12120403)]
        MasterSavagely = 12120403,

        [global::ProtoBuf.ProtoEnum(Name=@"HugeMine", Value=12120405)]
        HugeMine = 12120405,

        [global::ProtoBuf.ProtoEnum(Name=@"BasicEnergy", Value=12110101)]
        BasicEnergy = 12110101,

        [global::ProtoBuf.ProtoEnum(Name=@"EnergyStorage", Value=12110102)]
        EnergyStorage = 12110102,

        [global::ProtoBuf.ProtoEnum(Name=@"ObtainEnergy", Value=12110103)]
        ObtainEnergy = 12110103,

        [global::ProtoBuf.ProtoEnum(Name=@"SummoningSpells", Value=12110104)]
        SummoningSpells = 12110104,

        /// <summary>
        /// These three runs hold three, two and two members (ending 0101–0103, 0201–0202 and
        /// 0301–0302), unlike the four-member runs around them.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"MiningTechniques", Value=11110101)]
        MiningTechniques = 11110101,

        [global::ProtoBuf.ProtoEnum(Name=@"ResourceSafe", Value=11110102)]
        ResourceSafe = 11110102,

        [global::ProtoBuf.ProtoEnum(Name=@"AutoTransport", Value=11110103)]
        AutoTransport = 11110103,

        [global::ProtoBuf.ProtoEnum(Name=@"ConstructionTrick", Value=11110201)]
        ConstructionTrick = 11110201,

        [global::ProtoBuf.ProtoEnum(Name=@"ConstructionCosts", Value=11110202)]
        ConstructionCosts = 11110202,

        [global::ProtoBuf.ProtoEnum(Name=@"ResearchTrick", Value=11110301)]
        ResearchTrick = 11110301,

        [global::ProtoBuf.ProtoEnum(Name=@"ResearchCosts", Value=11110302)]
        ResearchCosts = 11110302,

        [global::ProtoBuf.ProtoEnum(Name=@"HighExplosive", Value=13110102)]
        HighExplosive = 13110102,

        [global::ProtoBuf.ProtoEnum(Name=@"Sensitive", Value=13110103)]
        Sensitive = 13110103,

        /// <summary>
        /// DiggingStrike (13110105) is declared before InternalLead (13110104). The same swap
        /// appears below with OpticalCamouflage and ExcellentQuality and with AmmunitionTaste and
        /// AccurateGuide, so the numbers, not the positions, are what must stay fixed.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"DiggingStrike", Value=13110105)]
        DiggingStrike = 13110105,

        [global::ProtoBuf.ProtoEnum(Name=@"InternalLead", Value=13110104)]
        InternalLead = 13110104,

        [global::ProtoBuf.ProtoEnum(Name=@"PerformanceOptimization", Value=13110302)]
        PerformanceOptimization = 13110302,

        [global::ProtoBuf.ProtoEnum(Name=@"ReactQuickly", Value=13110303)]
        ReactQuickly = 13110303,

        [global::ProtoBuf.ProtoEnum(Name=@"OpticalCamouflage", Value=13110305)]
        OpticalCamouflage = 13110305,

        [global::ProtoBuf.ProtoEnum(Name=@"ExcellentQuality", Value=13110304)]
        ExcellentQuality = 13110304,

        [global::ProtoBuf.ProtoEnum(Name=@"SuperResistance", Value=13110402)]
        SuperResistance = 13110402,

        [global::ProtoBuf.ProtoEnum(Name=@"SuperElectricity", Value=13110403)]
        SuperElectricity = 13110403,

        [global::ProtoBuf.ProtoEnum(Name=@"PowerLasting", Value=13110404)]
        PowerLasting = 13110404,

        [global::ProtoBuf.ProtoEnum(Name=@"SignalExpand", Value=13110405)]
        SignalExpand = 13110405,

        [global::ProtoBuf.ProtoEnum(Name=@"CannonIntensify", Value=13120101)]
        CannonIntensify = 13120101,

        [global::ProtoBuf.ProtoEnum(Name=@"RapidSpin", Value=13120103)]
        RapidSpin = 13120103,

        [global::ProtoBuf.ProtoEnum(Name=@"AmmunitionTaste", Value=13120106)]
        AmmunitionTaste = 13120106,

        [global::ProtoBuf.ProtoEnum(Name=@"AccurateGuide", Value=13120105)]
        AccurateGuide = 13120105,

        [global::ProtoBuf.ProtoEnum(Name=@"FirepowerBoost", Value=13120301)]
        FirepowerBoost = 13120301,

        [global::ProtoBuf.ProtoEnum(Name=@"HighPower", Value=13120304)]
        HighPower = 13120304,

        [global::ProtoBuf.ProtoEnum(Name=@"CapableDetect", Value=13120303)]
        CapableDetect = 13120303,

        /// <summary>
        /// This is a separate member from AccurateGuide at 13120105; the two values differ only in
        /// their sixth digit.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"AccurateGuide2", Value=13120305)]
        AccurateGuide2 = 13120305,

        [global::ProtoBuf.ProtoEnum(Name=@"TechnicalReform", Value=13120201)]
        TechnicalReform = 13120201,

        [global::ProtoBuf.ProtoEnum(Name=@"DepletedUraniumArmour", Value=13120203)]
        DepletedUraniumArmour = 13120203,

        [global::ProtoBuf.ProtoEnum(Name=@"SmoothBarrel", Value=13120204)]
        SmoothBarrel = 13120204,

        [global::ProtoBuf.ProtoEnum(Name=@"PowerLift", Value=13120205)]
        PowerLift = 13120205,

        [global::ProtoBuf.ProtoEnum(Name=@"TechnicalReform2", Value=13120501)]
        TechnicalReform2 = 13120501,

        [global::ProtoBuf.ProtoEnum(Name=@"PlentifulAmmunition", Value=13120503)]
        PlentifulAmmunition = 13120503,

        [global::ProtoBuf.ProtoEnum(Name=@"HangingArmor", Value=13120504)]
        HangingArmor = 13120504,

        [global::ProtoBuf.ProtoEnum(Name=@"Bracing", Value=13120505)]
        Bracing = 13120505,

        [global::ProtoBuf.ProtoEnum(Name=@"SpaceImprove", Value=13130201)]
        SpaceImprove = 13130201,

        [global::ProtoBuf.ProtoEnum(Name=@"DiameterExtension", Value=13130203)]
        DiameterExtension = 13130203,

        [global::ProtoBuf.ProtoEnum(Name=@"KentuckyReinforcement", Value=13130204)]
        KentuckyReinforcement = 13130204,

        [global::ProtoBuf.ProtoEnum(Name=@"RapidFire", Value=13130205)]
        RapidFire = 13130205,

        [global::ProtoBuf.ProtoEnum(Name=@"SpaceImprove2", Value=13130301)]
        SpaceImprove2 = 13130301,

        [global::ProtoBuf.ProtoEnum(Name=@"AlarmDefense", Value=13130303)]
        AlarmDefense = 13130303,

        [global::ProtoBuf.ProtoEnum(Name=@"AssaultTraining", Value=13130304)]
        AssaultTraining = 13130304,

        /// <summary>
        /// EliteTraining at 13130305 is the largest value in the enumeration and has no trailing
        /// comma, so a member appended after it needs one added first.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"EliteTraining", Value=13130305)]
        EliteTraining = 13130305
    }
}
