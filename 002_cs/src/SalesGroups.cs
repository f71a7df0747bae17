/// <summary>
/// Sale family of a shop item; each has its own sale factor in GlobalsVariables.
/// </summary>
public enum SalesGroups
{
    UB,
    TRAPS,
    TROOPS,
}
