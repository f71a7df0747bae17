/*
 * Holds one battle's outcome for storage: the win flag, both player IDs, a JSON node of details
 * and a destructions string, all set by the constructor.
 */
using SimpleJSON;

public class GameStoreDatas
{
    public GameStoreDatas(bool win, int attackerID, int defenderID, JSONNode infos, string destructions)
    {
        Win = win;
        AttackerID = attackerID;
        DefenderID = defenderID;
        Infos = infos;
        Destructions = destructions;
    }
    #region Public var
    public bool Win;
    public int AttackerID;
    public int DefenderID;
    public JSONNode Infos;
    public string Destructions;
    #endregion
}
