/// <summary>
/// Who drives a squad: the AI (towers, buildings, monsters, robot troops) or the player. The
/// player's squads are created as Manual; Player names the same team where the code looks for them.
/// </summary>
public enum UnitTeamType
{
    Computer = 0,
    Manual = 1,
    Player = Manual,
}
