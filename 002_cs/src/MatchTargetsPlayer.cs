/// <summary>
/// Holds one matched opponent's name, color, level, loot and rank figures, built from either of two
/// server message types. The PlayerMatchPlayerItem constructor also copies stone, steel, scene and
/// highest unlocked territory. The MatchPlayerItem constructor leaves Stone, Water and
/// UnlockedMaxTerritoryID at zero. Color is always derived from the same index that is stored in
/// ColorID.
/// </summary>
public class MatchTargetsPlayer
{
    public string Name;
    public UnityEngine.Color Color;
    public int Level;
    public int Gold;
    public int Stone;
    public int Water;
    public int HardCurrency;
    public int ID;
    public int ColorID;
    public int Elo;
    /// <summary>
    /// Starts at 1, so an object built from a MatchPlayerItem that has no scene id still carries a
    /// scene.
    /// </summary>
    public int SceneId = 1;
    public PlayerType type;
    public string BossId;
    public int bosstype;
    public int RankSection;
    public int RankSubsection;
    public int UnlockedMaxTerritoryID;

    public MatchTargetsPlayer(cs.PlayerMatchPlayerItem node)
    {
        Name = node.Name;
        Gold = node.PillageGold;
        Stone = node.PillageStone;
        // Water takes the message's steel amount.
        Water = node.PillageSteel;
        Level = node.PlayerLevel;
        int colorID = node.PlayerColor;
        Color = ColorTool.GetColorFromIndex(colorID);
        ColorID = colorID;
        ID = node.PlayerId;
        Elo = node.PlayerElo;
        HardCurrency = node.PlayerHardCurrency;
        SceneId = node.SceneId;
        RankSection = node.RankSection;
        RankSubsection = node.RankSubsection;
        UnlockedMaxTerritoryID = node.UnlockedMaxTerritoryID;

        type = PlayerType.NormalPlayer;
    }

    /// <summary>
    /// type is not assigned here, so it keeps its default value, NormalPlayer, the first enum
    /// member.
    /// </summary>
    public MatchTargetsPlayer(cs.MatchPlayerItem item)
    {
        Name = item.Name;
        Gold = item.PillageGold;
        Level = item.PlayerLevel;
        int colorID = item.PlayerColor;
        Color = ColorTool.GetColorFromIndex(colorID);
        ColorID = colorID;
        ID = item.PlayerId;
        Elo = item.PlayerElo;
        HardCurrency = item.PlayerHardCurrency;
        RankSection = item.RankSection;
        RankSubsection = item.RankSubsection;
        if (item.SceneIdSpecified)
        { //加入该判断的原因是国战服务器会传一张不带sceneID的玩家信息列表
            SceneId = item.SceneId;
        }
    }

    public enum PlayerType
    {
        NormalPlayer,
        BossPlayer,
    }


}
