/// <summary>
/// BattleUnit id of the headquarters model of each level (corps 401, level 1 to 10).
/// </summary>
public enum ModelKey
{
    HeadQuarter01 = 40101,
    HeadQuarter02 = 40102,
    HeadQuarter03 = 40103,
    HeadQuarter04 = 40104,
    HeadQuarter05 = 40105,
    HeadQuarter06 = 40106,
    HeadQuarter07 = 40107,
    HeadQuarter08 = 40108,
    HeadQuarter09 = 40109,
    HeadQuarter10 = 40110,
}

/// <summary>
/// Keys of BattleDataCenter's building animation states that are not building ids.
/// </summary>
public enum AnimationKey
{
    HeadQuarterDeath = 401,
}
