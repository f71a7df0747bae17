/// <summary>
/// Holds a PVP match's scoring result. isWin becomes PVPScoringLevel's result enum, and honour and
/// award_elo are shown with explicit signs.
/// </summary>
public class PvpScoringAwardData
{
    public PvpScoringAwardData()
    {
    }
    public int isWin;     // pk结果：-1(客户端结算)、 0（输了）、1（胜了）、 3（平局）（PVPMode.normal）
    public string battle_rank;       // s级评价
    public int award_elo;       // 点数
    public int honour;       // 点数


    public int occuTowerNum;

    public string timeRank;

    public string towerRank;

    public int leftTime;
    public int totalTime;
}
