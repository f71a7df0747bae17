/// <summary>
/// One summon event for reporting; the docs give the meaning of each field.
/// </summary>
public class BattleSummonStatistcs : BaseStatistcs
{

	public int iZhandouId;

	public int dtEventTime;	

    /// <summary>
    /// 召唤的兵种id，对应兵种表的BranchId
    /// </summary>
	public int iBingType;

    /// <summary>
    /// 兵种召唤时的等级
    /// </summary>
    public int iPower;
	
    /// <summary>
    /// 召唤时的数量
    /// </summary>
	public int inumber;

    /// <summary>
    /// 玩家当前等级
    /// </summary>
    public int iUserPower;
	
}
