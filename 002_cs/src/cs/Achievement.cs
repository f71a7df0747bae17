/*
 * Declares two protobuf-net enumerations whose numeric values are what a serialized message
 * carries. One lists the kinds of task or achievement events, and the other lists status notices.
 * Each member pairs a ProtoEnum attribute with its C# constant, and the attribute's Name and Value
 * match the identifier and number, so keep all three in step when adding or renumbering a member.
 * Neither enum has a member at 0, so an unassigned field of either type holds 0, which C# allows
 * but which matches no name here.
 */
namespace cs
{

    /// <summary>
    /// Members are declared in ascending numeric order from 101 to 725, in bands of hundreds with
    /// gaps between them. A new member needs a number no other member uses, because C# would
    /// otherwise make the two names aliases of one wire value.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"EnmTaskMsgType")]
    public enum EnmTaskMsgType
    {

        /// <summary>
        /// As protobuf varints, 101 and 102 each encode in one byte because they are below 128.
        /// Every member from 201 up needs two bytes, since even 725 is below 16384.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"Task_OccupyStore", Value=101)]
        Task_OccupyStore = 101,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_OccupyBaseCenter", Value=102)]
        Task_OccupyBaseCenter = 102,

        /// <summary>
        /// Numbering jumps from 201 to 207 and from 209 to 214, so a value such as 203 or 210 casts
        /// to this type without error but has no name; Enum.IsDefined returns false for it.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"Task_DestroyBattleUnit", Value=201)]
        Task_DestroyBattleUnit = 201,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_DestroySoldier", Value=207)]
        Task_DestroySoldier = 207,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_DestroySoldierNormol", Value=208)]
        Task_DestroySoldierNormol = 208,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_DestroySoldierCaptial", Value=209)]
        Task_DestroySoldierCaptial = 209,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_TriggerMine", Value=214)]
        Task_TriggerMine = 214,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_TriggerGeyser", Value=215)]
        Task_TriggerGeyser = 215,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_TriggerDalleTrap", Value=216)]
        Task_TriggerDalleTrap = 216,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_CallMercenary", Value=301)]
        Task_CallMercenary = 301,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_AttackEnemy", Value=401)]
        Task_AttackEnemy = 401,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_GameWin", Value=402)]
        Task_GameWin = 402,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_PillageGold", Value=403)]
        Task_PillageGold = 403,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_CollectGole", Value=404)]
        Task_CollectGole = 404,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_GainGrade", Value=405)]
        Task_GainGrade = 405,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_StudyTechEnd", Value=406)]
        Task_StudyTechEnd = 406,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_UpgradeBuildingEnd", Value=407)]
        Task_UpgradeBuildingEnd = 407,

        /// <summary>
        /// The gold and diamond costs sit at 501 and 502, while the steel and stone costs come much
        /// later at 716 and 717, so members with similar names are not grouped by number.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"Task_CostGold", Value=501)]
        Task_CostGold = 501,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_CostDiamond", Value=502)]
        Task_CostDiamond = 502,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_FactoryRapid", Value=601)]
        Task_FactoryRapid = 601,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_barracksRapid", Value=602)]
        Task_barracksRapid = 602,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_PillageSteel", Value=701)]
        Task_PillageSteel = 701,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_PillageStone", Value=702)]
        Task_PillageStone = 702,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_collectionGold", Value=703)]
        Task_collectionGold = 703,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_collectionSteel", Value=704)]
        Task_collectionSteel = 704,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_collectionStone", Value=705)]
        Task_collectionStone = 705,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_collectionGoldCount", Value=706)]
        Task_collectionGoldCount = 706,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_collectionSteelCount", Value=707)]
        Task_collectionSteelCount = 707,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_collectionStoneCount", Value=708)]
        Task_collectionStoneCount = 708,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_GainDeadGrade", Value=709)]
        Task_GainDeadGrade = 709,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_GainTimeGrade", Value=710)]
        Task_GainTimeGrade = 710,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_GainCaptureGrade", Value=711)]
        Task_GainCaptureGrade = 711,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_GainCommboGrade", Value=712)]
        Task_GainCommboGrade = 712,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_ViewReplay", Value=713)]
        Task_ViewReplay = 713,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_ViewCreationMap", Value=714)]
        Task_ViewCreationMap = 714,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_RevengeAttack", Value=715)]
        Task_RevengeAttack = 715,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_CostSteel", Value=716)]
        Task_CostSteel = 716,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_CostStone", Value=717)]
        Task_CostStone = 717,

        /// <summary>
        /// No member holds 718 or 719; numbering resumes here and runs without gaps to 725.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"Task_1V1Attack", Value=720)]
        Task_1V1Attack = 720,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_1V1Win", Value=721)]
        Task_1V1Win = 721,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_1V1WinContinuous", Value=722)]
        Task_1V1WinContinuous = 722,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_RevengeWin", Value=723)]
        Task_RevengeWin = 723,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_1V1BreakCanno", Value=724)]
        Task_1V1BreakCanno = 724,

        [global::ProtoBuf.ProtoEnum(Name=@"Task_PutDefence", Value=725)]
        Task_PutDefence = 725
    }

    /// <summary>
    /// Three status kinds numbered 1 to 3 with no gap; any value read as 0 or above 3 has no name
    /// in this type.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"EnmStatusType")]
	public enum EnmStatusType
    {

        [global::ProtoBuf.ProtoEnum(Name=@"NewBuildingUnlocked", Value=1)]
        NewBuildingUnlocked = 1,

        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompletet", Value=2)]
        QuestCompletet = 2,

        [global::ProtoBuf.ProtoEnum(Name=@"AchievementCompletet", Value=3)]
        AchievementCompletet = 3
    }
}
