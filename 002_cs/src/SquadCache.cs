/*
 * Keeps lists of the squads and units that are enemies of one source squad's player, where an
 * enemy is a player in a different legion. Init resolves that player and scans all current squads.
 * The private handlers apply add and remove events, whose parameters match the messages Squad
 * broadcasts. Uninit empties both lists and forgets the player.
 */
using System.Collections.Generic;

/// <summary>
/// 战场的总队和单位的敌部队/单位的缓存
/// </summary>
public class SquadCache 
{
    public List<Squad> m_lst_Enemy_Squad = new List<Squad>();
    public List<Unit> m_lst_Enemy_Unit = new List<Unit>();
    /// <summary>
    /// 战场上自己的总队/军队
    /// </summary>
    private BattleDataCenter.BattleFieldPlayer myPlayer = null;

    /// <summary>
    /// 初始化敌方部队和单位的缓存
    /// </summary>
    /// <param name="Source"></param>
    public void Init(Squad Source)
    {
        m_lst_Enemy_Squad.Clear();
        m_lst_Enemy_Unit.Clear();
        // The player is cached across Init calls and resolved only while null, so a later Init
        // with another source keeps the first player until Uninit. If no player is found, both
        // lists stay empty.
        if (myPlayer == null)
        {
            myPlayer = BattleDataCenter.Instance.GetBattleFieldPlayer(Source.FactionsId);
            if (myPlayer == null)
            {
                return;
            }
        }
        List<Squad> tmpSquads = SoldiersManager.Instance.Squads;
        for (int i = 0; i < tmpSquads.Count; ++i)
        {
           AddSquadData(tmpSquads[i]);
        }   
    }

    public void Uninit()
    {
        m_lst_Enemy_Squad.Clear();
        m_lst_Enemy_Unit.Clear();
        myPlayer = null;
    }
    /// <summary>
    /// 判断是否是敌人
    /// </summary>
    /// <param name="targetSquad"></param>
    /// <returns></returns>
    private bool IsEnemy(Squad targetSquad)
    {
        // A squad whose faction has no battlefield player is not an enemy. This needs myPlayer to
        // have been resolved by Init.
        BattleDataCenter.BattleFieldPlayer tempPlayer =
            BattleDataCenter.Instance.GetBattleFieldPlayer(targetSquad.FactionsId);
        if (tempPlayer == null)
        {
            return false;
        }
        //军团不同则敌军
        if (myPlayer.LegionId != tempPlayer.LegionId)
        {
            return true;
        }
        return false;
    }

    #region 消息响应，增加某方某部队，耍兵组
    /// <summary>
    /// 出现新兵及兵组的时候,如果是敌人则加到队列，不是则不管。
    /// </summary>
    /// <param name="squad"></param>
    private void onMSG_BATTLE_SQUAD_ADD(Squad squad)
    {
        AddSquadData(squad);
    }
    /// <summary>
    /// 兵死及兵组少的时候,如果是敌人则从队列移除，不是则不管。
    /// </summary>
    /// <param name="squad"></param>
    private void onMSG_BATTLE_SQUAD_REMOVE(Squad squad)
    {
        RemoveSquadData(squad);
    }
    #endregion
    #region 增加某部队的耍兵
    /// <summary>
    /// 增加耍兵
    /// </summary>
    /// <param name="squad">队</param>
    /// <param name="unit">单位</param>
    private void onMSG_BATTLE_UNIT_ADD(Squad squad, Unit unit)
    {
        if (IsEnemy(squad))
        {
            // No duplicate check is made, so the same unit added twice appears twice.
            m_lst_Enemy_Unit.Add(unit);
        }
    }
    /// <summary>
    /// 减少耍兵
    /// </summary>
    /// <param name="squad">队</param>
    /// <param name="unit">单位</param>
    private void onMSG_BATTLE_UNIT_REMOVE(Squad squad, Unit unit)
    {
        if (IsEnemy(squad))
        {
            m_lst_Enemy_Unit.Remove(unit);
        }
    }
    #endregion
    #region 去掉所有某部队的耍兵
    /// <summary>
    /// 去掉所有耍兵
    /// </summary>
    /// <param name="squad">队</param>
    private void onMSG_BATTLE_UNIT_REMOVE_ALL(Squad squad)
    {
        if (IsEnemy(squad))
        {
            // List.Remove drops only the first matching entry for each unit.
            for (int i = 0; i < squad.Units.Count; ++i)
            {
                m_lst_Enemy_Unit.Remove(squad.Units[i]);
            }
        }
    }
    #endregion

    /// <summary>
    /// Adds the squad and every unit it holds at this moment.
    /// </summary>
    private void AddSquadData(Squad targetSquad)
    {
        if (IsEnemy(targetSquad))
        {
            m_lst_Enemy_Squad.Add(targetSquad);
            for (int i = 0; i < targetSquad.Units.Count; ++i)
            {
                m_lst_Enemy_Unit.Add(targetSquad.Units[i]);
            }
        }
    }

    /// <summary>
    /// Removes the squad's current units first, then the squad itself.
    /// </summary>
    private void RemoveSquadData(Squad targetSquad)
    {
        if (IsEnemy(targetSquad))
        {
            for (int i = 0; i < targetSquad.Units.Count; ++i)
            {
                m_lst_Enemy_Unit.Remove(targetSquad.Units[i]);
            }
            m_lst_Enemy_Squad.Remove(targetSquad);
        }
    }
}
