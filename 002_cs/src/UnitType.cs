/// <summary>
/// Group of a defence/attack unit. ToString() is compared with the lower-cased groupType of the
/// DefenseAttackUnit config, so the members stay lower case.
/// </summary>
public enum UnitType
{
    attacker,
    defender,
    skill,
}
