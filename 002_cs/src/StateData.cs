public enum CorePlayBattleUnitState
{
    /// <summary>
    /// Not set yet: a unit starts here until its first state change.
    /// </summary>
    None = -1,
    Default = 0,
    State_1 = 1,
    /// <summary>
    /// Real states must stay below 99 so they never equal this catch-all.
    /// </summary>
    All = 99, // 表示所有状态
}

public enum CorePlayCalcType
{
    /// <summary>
    /// None is 0 and the default. The other members run 1 to 4 in declared order.
    /// </summary>
    None,
    //基础加成-相关	
    //基础计算
    Percentage_BaseCalc, // 百分比
    FixedNumber_BaseCalc, // 固定值

    //最终计算
    Percentage_FinalCalc, // 百分比
    FixedNumber_FinalCalc, // 固定值
}

public enum CorePlayPlayerTag
{
    Player,
    Opponent,
}
