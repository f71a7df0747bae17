/// <summary>
/// Statistics record that adds a battle ID, iAddPower and iPower, all stored as strings.
/// </summary>
public class MatchBattleBehaviourStatistcs : BaseStatistcs
{
    /// <summary>
    /// 战斗ID
    /// </summary>
    public string iZhandouId;

    public string iAddPower;

    public string iPower;

	
}
