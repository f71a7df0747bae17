/// <summary>
/// BattleUnit.groupType names, parsed with Enum.Parse.
/// </summary>
public enum UnitGroupType
{
    attacker,
    defender,
    skill,
    Mecha,
}
