/// <summary>
/// Kinds of institute; Skill is the only kind, value 0.
/// </summary>
public enum InstituteType
{
    Skill,
}
