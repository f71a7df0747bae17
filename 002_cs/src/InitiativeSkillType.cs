/// <summary>
/// PVP active skills; the value is the card id (GetPvpSkillDataById uses the same numbers).
/// </summary>
public enum InitiativeSkillType
{
    FireRain = 1,
    BulletFire = 2,
    SummonSiege = 3,
    SummonMines = 4,
    SummonBarrack = 5,
    FireRocket = 6,
    RampageBuff = 7,
    TankLaunch = 8,
    ProtectBuff = 9,
    Tornado = 10,
    Electricicle = 11,
    Lighting = 12,
    AttackBuff = 13,
}
