// Numbers of the skill table columns read by SkillDataLogic and SkillLogic.

/// <summary>releaseType: NORMAL picks one random caster, CONTROANTLINE makes the whole troop cast.</summary>
public enum ReleaseSkillType
{
    NORMAL = 1,
    CONTROANTLINE = 2,
}

/// <summary>timeType: WITHCOUNT runs the cooldown only while charges are left to refill.</summary>
public enum SkillTimeType
{
    WITHCOUNT = 1,
}

/// <summary>countType.</summary>
public enum SkillCountType
{
    LIMITLESS = 1,
    REDUCEDONCLICK = 2,
}

/// <summary>timeAddType: on a new charge the cooldown restarts (REFRESH) or is extended (ADD).</summary>
public enum SkillTimeRefreshType
{
    REFRESH = 1,
    ADD = 2,
}

/// <summary>clickType.</summary>
public enum SkillCDTimeClickType
{
    CDTIME = 1,
}
