// Comparators and options of EntityChild's helpers.

public enum EnumComparator
{
    /// <summary>
    /// Equal is 0, the value an unset comparator field holds.
    /// </summary>
    Equal,
    NotEqual,
    Greater,
    GreaterOrEqual,
    GreaterAbs,
    Less,
    LessAbs,
    LessOrEqual,
}

public enum EnumAxisVector
{
    AxisX,
    AxisY,
    AxisZ,
    AxisMax,
    AxisMin,
}

public enum EnumEventComparer
{
    /// <summary>
    /// Only the two inclusive comparisons; GreaterOrEqual is 0, the default.
    /// </summary>
    GreaterOrEqual,
    LessOrEqual,
}

public enum EnumEquality
{
    Equal,
    NotEqual,
}
