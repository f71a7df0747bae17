/*
 * Draws the battle minimap's markers. The first frame on which MiniMapController.Instance exists,
 * it registers the static points once: birth points, towers tagged by side, row and direction, and
 * buffs. After that, every frame re-sends the squad centres of the controlled faction and its
 * enemy as minimap points. Squad centres that sit on a tower of the matching half are skipped.
 * Every other squad gets a marker kind chosen from the subType of its first unit. The towers list
 * is split in half, with the first half treated as the left side and the second half as the right,
 * both here and in IsTower.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 更新小地图上的静态点 （小兵塔基地点）
/// </summary>
public class MiniMapPointUpdate : MonoBehaviour
{
    public static MiniMapPointUpdate Instance;

    const int HeroSubType = 263;
    const int BarrackSubType = 264;

    /// <summary>
    /// Latches true once the static points are registered, so that block runs on only one frame,
    /// the first on which the minimap controller exists.
    /// </summary>
    bool IsUpdated = false;

    /// <summary>
    /// Order matters: the first Count/2 entries are the left towers and the rest are the right
    /// towers. IsTower uses the same split.
    /// </summary>
    public List<GameObject> towers;

    public GameObject boss;

    public List<GameObject> bornPoints;

    public List<GameObject> buffs;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        // Static registration waits for the controller, because it may not exist yet when this
        // component starts updating.
        if (MiniMapController.Instance != null && !IsUpdated)
        {
            for (int i = 0; i < bornPoints.Count; i++)
            {
                MiniMapController.Instance.UpdatePoint(bornPoints[i], MiniMapController.PointType.Born);
            }


            for (int i = 0; i < towers.Count; i++)
            {
                TowerInfoMono tower = towers[i].GetComponent<TowerInfoMono>();

                // A tower missing its TowerInfoMono, or with any of side, row or direction set to
                // None, is left off the minimap entirely.
                if (tower == null || tower.side == TowerInfoMono.E_towerSide.None || tower.row == TowerInfoMono.E_towerRow.None || tower.direction == TowerInfoMono.E_towerDirection.None)
                    continue;
                string tag = string.Format("Tower_Side{0}_Row{1}_Direction{2}", tower.side, tower.row, tower.direction);
                // With 6 towers, half is 3. Indices 0 to 2 are marked as left towers, and index 2
                // becomes LeftFinalTower. Indices 3 to 5 are right towers, and index 5 becomes
                // RightFinalTower. The final-tower indices are fixed, so they match the halves
                // only for that count.
                if (i < towers.Count / 2)
                {
                    if (i == 2)
                    {
                        MiniMapController.Instance.UpdatePoint(towers[i], MiniMapController.PointType.LeftFinalTower, tag);
                    }
                    else
                    {
                        MiniMapController.Instance.UpdatePoint(towers[i], MiniMapController.PointType.LeftTower, tag);
                    }
                }
                else
                {
                    if (i == 5)
                    {
                        MiniMapController.Instance.UpdatePoint(towers[i], MiniMapController.PointType.RightFinalTower, tag);
                    }
                    else
                    {
                        MiniMapController.Instance.UpdatePoint(towers[i], MiniMapController.PointType.RightTower, tag);
                    }
                }
            }

            // Buffs may be unassigned. In that case no buff points are drawn, but the latch is
            // still set.
            if (buffs != null)
            {
                for (int i = 0; i < buffs.Count; i++)
                {
                    MiniMapController.Instance.UpdatePoint(buffs[i], MiniMapController.PointType.Buff);
                }
            }
            IsUpdated = true;
        }
        // This part runs every frame, with no latch, so squad markers follow their squads as they
        // move.
        if (BattleDataCenter.Instance != null && CorePlayManager.Instance != null && MiniMapController.Instance != null)
        {
            int ctrledFactionId = BattleDataCenter.Instance.CtrledPlayerFactionId;
            MiniMapController.Instance.UpdatePoint(CorePlayManager.Instance.GetManulSquadCenter(ctrledFactionId), ctrledFactionId,MiniMapController.PointType.MySoldier);
            //ai控制方  
            List<Vector3> centerCtrlledSquads = CorePlayManager.Instance.GetComputerSquadCenter(ctrledFactionId);
            // Centres and squads are read by the same index i, so both lists must be in the same
            // order and the squad list must be at least as long.
            List<Squad> squadsCtrlled = CorePlayManager.Instance.GetComputerSquads(ctrledFactionId);
            for (int i = 0; i < centerCtrlledSquads.Count; i++)
            {
                // The controlled faction's AI squads are checked against its own tower half: left
                // towers (type 0) when the controlled side is Left, right towers otherwise. A
                // squad whose centre matches a tower position gets no soldier marker.
                if (PVPComLoader.CtrledPlayerSide == PlayerSide.Left)   //ai建筑位置过滤
                {
                    if (IsTower(0, centerCtrlledSquads[i]))
                    {
                        continue;
                    }
                }
                else
                {
                    if (IsTower(1, centerCtrlledSquads[i]))
                    {
                        continue;
                    }
                }
                if (squadsCtrlled[i] != null && squadsCtrlled[i].FirstUnit != null)
                {
                    int type = squadsCtrlled[i].FirstUnit.PartBattleUnitInfo.UnitInfo.subType;
                    // Any subType other than the two constants counts as an ordinary soldier. The
                    // two constants choose the tank and barrack marker kinds.
                    if (type != BarrackSubType && type != HeroSubType)
                    {
                        MiniMapController.Instance.UpdatePoint(centerCtrlledSquads[i], squadsCtrlled[i].Index, MiniMapController.PointType.MyAISoldier);
                    }
                    else if (type == HeroSubType)
                    {
                        MiniMapController.Instance.UpdatePoint(centerCtrlledSquads[i], squadsCtrlled[i].Index, MiniMapController.PointType.MyTank);
                    }
                    else if (type == BarrackSubType)
                    {
                        MiniMapController.Instance.UpdatePoint(centerCtrlledSquads[i], squadsCtrlled[i].Index, MiniMapController.PointType.MyBarrack);
                    }
                }
            }
            //被控方
            int enemyFaction = BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId();
            MiniMapController.Instance.UpdatePoint(CorePlayManager.Instance.GetManulSquadCenter(enemyFaction), enemyFaction, MiniMapController.PointType.OppoSoldier);
            //ai控制方  
            List<Vector3> centerComputerSquads = CorePlayManager.Instance.GetComputerSquadCenter(enemyFaction);
            List<Squad> squads = CorePlayManager.Instance.GetComputerSquads(enemyFaction);
            for (int i = 0; i < centerComputerSquads.Count; i++)
            {
                // The mirror of the filter above: the enemy's squads are checked against the half
                // opposite the controlled side.
                if (PVPComLoader.CtrledPlayerSide == PlayerSide.Left)   //ai建筑位置过滤
                {
                    if (IsTower(1, centerComputerSquads[i]))
                    {
                        continue;
                    }
                }
                else
                {
                    if (IsTower(0, centerComputerSquads[i]))
                    {
                        continue;
                    }
                }
                if (squads[i]!=null&&squads[i].FirstUnit != null)
                {
                    int type = squads[i].FirstUnit.PartBattleUnitInfo.UnitInfo.subType;
                    if (type != BarrackSubType && type != HeroSubType)
                    {
                        MiniMapController.Instance.UpdatePoint(centerComputerSquads[i], squads[i].Index, MiniMapController.PointType.OppoAISoldier);
                    }
                    else if (type == HeroSubType)
                    {
                        MiniMapController.Instance.UpdatePoint(centerComputerSquads[i], squads[i].Index, MiniMapController.PointType.OppoTank);
                    }
                    else if (type == BarrackSubType)
                    {
                        MiniMapController.Instance.UpdatePoint(centerComputerSquads[i], squads[i].Index, MiniMapController.PointType.OppoBarrack);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reports whether pos equals the local position of any tower in one half: 0 means the first
    /// half, anything else means the second half. The comparison uses Unity's approximate Vector3
    /// equality, so a squad centre only a short way from the tower does not match.
    /// </summary>
    bool IsTower(int _type, Vector3 pos)
    {
        if (_type == 0)//左侧
        {
            for (int i = 0; i < towers.Count / 2; i++)
            {
                if (pos == towers[i].transform.localPosition)
                    return true;
            }
        }
        else
        {
            for (int i = towers.Count / 2; i < towers.Count; i++)
            {
                if (pos == towers[i].transform.localPosition)
                    return true;
            }
        }
        return false;
    }
}
