/// <summary>
/// Which stat of a PVP skill card UISkillUnitAttr shows.
/// </summary>
public enum SkillAttr
{
    attackValue,
    movespeepplus,
    attackspeedplus,
    bloodplus,
    defensePlus,
    attackpuls,
    cammon,
}
