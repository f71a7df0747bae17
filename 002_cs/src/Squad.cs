/*
 * Squad owns an ordered list of units for one faction and team, and drives them each logic tick.
 * LogicUpdate runs in a fixed order: drop removed units, run the one-shot whole-squad kill, tick
 * the AI tree, then refresh the bounding box. After that it finds enemy squads within the widest
 * guard or attack range and resolves touch kills for player squads. Finally it updates each unit's
 * movement and shooting, counts moving units to build or clear the presence grid, recomputes the
 * center and resizes the selection collider. Add, Remove and Clear broadcast messages so listeners
 * can track membership. The bounding box, in-range list and moving count are the state that ties
 * these steps together.
 */
using System;
using System.Collections.Generic;
using System.Text;
using dataconfig;
using UnityEngine;
using LockStep;

[Serializable]
public class Squad : IScriptOwner
{
    //电脑的厂商的ID
    public const int COMPUTER_FACTIONS_ID = 0;
    /// <summary>
    /// Read and incremented by every constructor, so each squad gets the next Index;
    /// ResetIndexCounter restarts it at 0.
    /// </summary>
    private static int s_nextIndex;
    /// <summary>
    /// Created lazily by AddBehaviorNode or AddRootSequence. It is updated every LogicUpdate before
    /// units move.
    /// </summary>
    public BehaviorTree AITree;
    public bool DisableShoot;
    public int InitialCount;
    /// <summary>
    /// 多久没有动了，单位s
    /// </summary>
    public float MoveTimer;

    private Squad m_targetSquad;

    /// <summary>
    ///  属于哪方
    /// </summary>
    public UnitTeamType TeamType;

    public Unit TargetUnit;

    /// <summary>
    /// 部队在游戏里的厂商Id
    /// </summary>
    public int m_factionsId;

    public bool ForceDontUsePathfinding;

    public bool IsStoppedToFire;

    private bool m_forceKillunit;

    /// <summary>
    /// 部队的统帅
    /// </summary>
    public Unit Leader;

    private bool m_invulnerable;

    private int m_index;

    private bool m_invulnerableTuto;

    public bool DisableSelection;

    public bool FollowerSquad;
    public bool IsPatrol;
    public bool IsPursuit;
    public Vector3 PatrolDestination;

    public Vector3 SpawnPoint;
    /// <summary>
    /// Starts as the unnormalized diagonal (1,0,1). LogicUpdate replaces it with a normalized
    /// heading once the squad has a non-zero direction toward its destinations.
    /// </summary>
    public Vector3 LastDirection = new Vector3(1, 0, 1);

    /// <summary>
    /// Rebuilt every LogicUpdate by UpdateSquadsInRange. Units pick shooting targets from it, and
    /// player touch kills are checked against it.
    /// </summary>
    private readonly List<Squad> m_squadsInRange = new List<Squad>();
    /// <summary>
    /// One grid instance reused for the squad's lifetime. m_presences points at it while built and
    /// is null after ClearPresenceGrid.
    /// </summary>
    private PresenceGrid m_cachePresenceGrid = new PresenceGrid();

    /// <summary>
    /// Set once by CheckShowWarning; while non-null, no further warning UI is created for this
    /// squad.
    /// </summary>
    private GameObject m_warningGo;

    /// <summary>
    /// Bounding box corners in X/Z, with y kept at 0. They are recomputed each tick by
    /// UpdateSquadBoundingBox and read by other squads' range checks.
    /// </summary>
    public Vector3 m_max = new Vector3();

    public Vector3 m_min = new Vector3();

    public bool KillSquad;

    /// <summary>
    /// Reduced by dt each tick. While it is positive, every unit's LogicUpdate receives true as its
    /// first argument. RemoveBubble sets it to 0.2.
    /// </summary>
    public float WaitForMove;

    private readonly List<Unit> m_units = new List<Unit>();

    /// <summary>
    /// Taken from the first unit only, so it assumes all units share one spacing. It returns 0 for
    /// an empty squad.
    /// </summary>
    public float Spacing
    {
        get
        {
            if (m_units.Count == 0)
            {
                return 0;
            }
            return m_units[0].Spacing;
        }
    }

    public float Radius
    {
        get
        {
            if (m_units.Count == 0)
            {
                return 0;
            }
            return m_units[0].Radius;
        }
    }

    /// <summary>
    /// Starts at a huge value so no real destination can equal it before one is assigned.
    /// </summary>
    private Vector3 m_lastDestination = Vector3.one * float.MaxValue;

    public Vector3 LastDestination
    {
        get { return m_lastDestination; }
        set { m_lastDestination = value; }
    }

    /// <summary>
    /// Moving-unit count from the previous LogicUpdate. Comparing it with the new count detects
    /// when the squad starts or stops moving.
    /// </summary>
    public int CurrentlyMoving { get; set; }

    /// <summary>
    /// 一个范围大小比小兵宽的不可见的碰撞体。for Squad
    /// </summary>
    public GameObject SquadCollider
    {
        get { return m_squadCollider; }
    }

    public Vector3 CenterOfMass
    {
        get
        {
            return m_centerOfMass;
        }
    }
    public Vector3 CenterOfTargetPosition
    {
        get
        {
            return m_centerOfTargetPosition;
        }
    }

    /// <summary>
    /// 取得兵团中心位置
    /// </summary>
    public Vector3 MiddleOfSoldierSquad
    {
        get
        {
            // Picks the two units around the middle of the list. For 6 units these are indices 3
            // and 2. If index 3 is a Mercenary, 4 and 2 are used instead; if only index 2 is, 3
            // and 4 are used. With fewer than 3 units it returns unit 1 when that unit exists and
            // is not a Mercenary, and otherwise unit 0, so at least one unit is required.
            int middleIndex = m_units.Count/2;
            int middleIndex2 = middleIndex - 1;

            if (m_units.Count < 3)
            {
                if (m_units.Count >= 2 && !(m_units[1] is Mercenary))
                {
                    return m_units[1].Position;
                }
                else
                {
                    return m_units[0].Position;
                }
            }
            
            if (m_units[middleIndex] is Mercenary)
            {
                middleIndex++;
            }
            else if(m_units[middleIndex2] is Mercenary)
            {
                middleIndex2 = middleIndex + 1;
            }
            return (m_units[middleIndex].Position + m_units[middleIndex2].Position) * 0.5f;
        }
    }

    /// <summary>
    /// 取得兵团第一个成员
    /// </summary>
    public Unit FirstUnit
    {
        get { return m_units.Count == 0 ? null : m_units[0]; }
    }

    /// <summary>
    /// Stays null when the squad was built with noSquadCollider; every use checks for that.
    /// </summary>
    readonly GameObject m_squadCollider;
    Vector3 m_centerOfMass = new Vector3();
    Vector3 m_centerOfTargetPosition = new Vector3();

    public Vector3 Max
    {
        get
        {
            return m_max;
        }
    }
    public Vector3 Min
    {
        get
        {
            return m_min;
        }
    }  

    //0.3s 算攻击状态中
    public bool IsAttacking
    {
        // m_lastAttackTime grows by dt each tick and is reset to 0 whenever a unit finds a target.
        // So this reads true for 0.3 s after the last target was found, including the first 0.3 s
        // after construction, since the time starts at 0.
        get { return m_lastAttackTime < 0.3f; }
    }

    /// <summary>
    /// Static, so Resources.Load runs only while the prefab is still unloaded and later squads
    /// reuse it.
    /// </summary>
    private static UnityEngine.Object m_squadColliderPrefab;
    private static UnityEngine.Object m_prisonnerPrefab;
    
    private Vector3 m_squadCenter;
    private float m_lastAttackTime;
    private PresenceGrid m_presences;
    /// <summary>
    /// Makes CheckKillSquad run its kill sequence only once per squad.
    /// </summary>
    private bool m_squadKilled;
    private GameObject m_squadContainer;

    public GameObject SquadContainer
    {
        get { return m_squadContainer; }
    }

    public Squad(int factionsId, UnitTeamType team)
        : this(factionsId, team, 1, false)
    {

    }


    /// <summary>
    /// Assigns the next index. Each call creates a new container GameObject named after the team.
    /// The collider is instantiated at float.MaxValue so it stays out of the way until a tick in
    /// which units move places and sizes it.
    /// </summary>
    public Squad(int factionsId, UnitTeamType team, int count, bool noSquadCollider = false)
    {
        m_index = s_nextIndex++;
        m_factionsId = factionsId;
        TeamType = team;
        InitialCount = count;
        if (m_squadColliderPrefab == null)
        {
            m_squadColliderPrefab = Resources.Load("Soldiers/SquadCollider");
        }
        if (m_prisonnerPrefab == null)
        {
            m_prisonnerPrefab = Resources.Load("Prisonner");
        }
        if (!noSquadCollider)
        {
            m_squadCollider = UnityEngine.Object.Instantiate(m_squadColliderPrefab, new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), Quaternion.identity) as GameObject;
            m_squadCollider.GetComponent<SquadCollider>().Squad = this;
        }
        if(m_squadContainer == null)
        {
            m_squadContainer = new GameObject();
            m_squadContainer.name = "SquadContainerTeam" + team;
        }
    }

    //只是为了选择时的碰撞体好看，不影响逻辑判断
    private static readonly Vector3 SquadColliderSizeCorrection = new Vector3(0.8f, 0f, 0.8f);

    public Squad TargetSquad
    {
        get { return m_targetSquad; }
        set { m_targetSquad = value; }
    }

    public int FactionsId
    {
        get { return m_factionsId; }
    }

    public bool ForceKillUnits
    {
        get { return m_forceKillunit; }
        set
        {
            Logger.Log("ForceKillUnits " + value);
            m_forceKillunit = value;
        }
    }

    /// <summary>
    /// The setter pushes the value only to units already in the squad; units added later are not
    /// touched by it.
    /// </summary>
    public bool Invulnerable
    {
        get { return m_invulnerable; }
        set
        {
            m_invulnerable = value;
            foreach (var u in m_units)
            {
                u.Invulnerable = m_invulnerable;
            }
        }
    }

    public int Index
    {
        get { return m_index; }
    }

    /// <summary>
    /// Like Invulnerable, it applies only to current units. While true it also blocks
    /// CheckKillSquad.
    /// </summary>
    public bool InvulnerableTuto
    {
        get { return m_invulnerableTuto; }
        set
        {
            m_invulnerableTuto = value;
            foreach (var u in m_units)
            {
                u.InvulnerableTuto = m_invulnerableTuto;
            }
        }
    }

    /// <summary>
    /// Later squads start numbering at 0 again, while existing squads keep their indices.
    /// </summary>
    public static void ResetIndexCounter()
    {
        s_nextIndex = 0;
    }

    /// <summary>
    /// Announces the squad index on destruction, then releases the collider object and any buff
    /// effect created by AddBuffEffect.
    /// </summary>
    public void OnDestroy()
    {
        Messenger.Broadcast("MSG_SQUAD_DESTROIED", m_index);

        if (m_squadCollider != null)
        {
            UnityEngine.Object.Destroy(m_squadCollider);
        }

        if(_buffEffect!=null)
        {
            _buffEffect.Destroy();
        }
    }

    /// <summary>
    /// Walks backwards so that removing at index i does not shift the units still to be checked.
    /// Each removal goes through Remove, so it is broadcast and the center is recomputed.
    /// </summary>
    private void RefreshRemovedUnits()
    {
        for (int i = m_units.Count - 1; i >= 0; --i)
        {
            if (m_units[i].ToBeRemoved)
            {
                RemoveAt(i);
            }
        }
    }

    public bool Enabled
    {
        get { return m_enabled; }
        set { m_enabled = value; }
    }

    public int Count
    {
        get
        {
            return m_units.Count;
        }
    }

    public bool Paused
    {
        get { return m_paused; }
        set { m_paused = value; }
    }

    public bool Resume
    {
        get { return m_resume; }
        set { m_resume = value; }
    }

    private bool m_enabled;
    private bool m_paused;
    private bool m_resume;

    /// <summary>
    /// Setting through the indexer replaces the entry without setting the unit's Squad or
    /// broadcasting, unlike Add.
    /// </summary>
    public Unit this[int key]
    {
        get
        {
            return m_units[key];
        }
        set
        {
            m_units[key] = value;
        }
    }

    /// <summary>
    /// Returns the live list; changes made through it skip the add and remove messages.
    /// </summary>
    public List<Unit> Units
    {
        get { return m_units; }
    }

    public void LogicUpdate(float dt)
    {
        // Flagged units are dropped before anything else, so the rest of the tick sees only
        // remaining units.
        RefreshRemovedUnits();

        //马上就消失了就不更新了.
        if (m_units.Count == 0)
        {
            return;
        }

        // CheckKillSquad returns true only on the tick the kill sequence starts; on that tick
        // nothing else is updated.
        if (CheckKillSquad())
        {
            return;
        }

        if (AITree != null)
        {
            AITree.Update(dt);
        }

        // Forgets the target squad once it has no units left.
        if(TargetSquad != null)
        {
            if(TargetSquad.Count == 0 )
            {
                TargetSquad = null;
            }
        }

        // The heading is from the current center to the mean theoretical destination, flattened to
        // the ground plane. CenterOfMass here is the value left by the last recompute. A zero
        // vector leaves LastDirection unchanged.
        Vector3 direction = ComputeCenterOfDestination() - CenterOfMass;
        direction.y = 0f;
        if(direction != Vector3.zero)
        {
            LastDirection = direction.normalized;
        }

        // The box must be fresh before UpdateSquadsInRange, which expands it by the squad's range.
        UpdateSquadBoundingBox();
        UpdateSquadsInRange();
        // Touch collisions can kill units, so removed units are refreshed again before units are
        // updated.
        CheckCollisonWithOtherSquad();

        RefreshRemovedUnits();
        if (m_units.Count == 0)
        {
            return;
        }

        // m_lastAttackTime keeps growing until a unit finds a target and resets it.
        MoveTimer += dt;
        WaitForMove -= dt;
        m_lastAttackTime += dt;
        int currentlyMoving = 0;

        // Iterates from the last unit down to the first.
        for (var i = Count - 1; i >= 0; --i)
        {
            var unit = m_units[i];

            if (unit == null)
            {
                Logger.Log("Find one null unit in squad");
                continue;
            }

            //领队被俘时倒计时释放，不进行其他更新了
            if (!KillSquad && unit.IsLeader && unit.IsDead)
            {
                unit.PrisonnerTimer -= dt;
                if (unit.PrisonnerTimer < 0)
                {
                    RemoveBubble(unit);
                }
                break;
            }

            // Optional determinism trace that wraps each unit update in an XML-like tag.
            if (LSDeterminismTester.NeedLogLogicBehaviour)
            {
                StringBuilder builder = Utility.GetLogBuilder();
                builder.AppendFormat("<UnitUpdate Index = \"{0} Type:{1}\">", unit.Index, unit.PartBattleUnitInfo.UnitSubType);
                LSDeterminismTester.LogLogicBehaviour(builder.ToString());
            }

            unit.LogicUpdate(WaitForMove > 0, dt);
            unit.PartsContainer.Update(dt);

            if (LSDeterminismTester.NeedLogLogicBehaviour)
            {
                LSDeterminismTester.LogLogicBehaviour("</UnitUpdate>", -1);
            }

            // Units with life 0 still pass this check. The shoot timer counts down, and once it is
            // at or below 0 the unit searches m_squadsInRange. Shoot is called whether or not a
            // target was found.
            if (!DisableShoot && unit.Life >= 0)
            {
                //射击
                if(unit.Focusable == true)
                {
                    if (unit.ShootTimer > 0)
                    {
                        unit.ShootTimer -= dt;
                    }

                    if(unit.ShootTimer <= 0)
                    {
                        unit.FindTarget(m_squadsInRange);

                        if (unit.Target != null)
                        {
                            //如果找到目标则重置战斗时间
                            m_lastAttackTime = 0;
                        }
                        unit.Shoot();
                    }
                }
               
            }

            //计算有多少个单位在移动。
            if (unit is MercenaryTerminator)
            {
                if (unit.IsMoving())
                {
                    currentlyMoving++;
                }
            }
            else if (unit.IsMoving())
            {
                currentlyMoving++;
            }
        }

        RefreshRemovedUnits();
        if (m_units.Count == 0)
        {
            return;
        }

        // If units were moving last tick and none move now, the squad has just stopped, so the
        // presence grid is rebuilt. If none were moving and some move now, the grid is cleared,
        // and IsPositionFree then accepts every position. Player squads keep the run loop sound
        // playing while the previous count is positive.
        if (CurrentlyMoving > 0)
        {
            // This means they just stopped moving so we must re-cache
            if (currentlyMoving == 0)
            {
                BuildPresenceGrid();
            }

            if (TeamType == UnitTeamType.Player)
            {
                AudioController.Play("Fol_Ply_Run_GroupSmall_Lp");
            }
        }
        else
        {
            if (currentlyMoving > 0)
            {
                ClearPresenceGrid();
            }

            if (TeamType == UnitTeamType.Player)
            {
                AudioController.Stop("Fol_Ply_Run_GroupSmall_Lp");
            }
        }

        CurrentlyMoving = currentlyMoving;

        // The center is recomputed after the units have moved this tick.
        ComputeCenterOfMass();

        // The collider only follows the squad while it moves. It is centered on the box with its
        // size widened by the correction: with min (0,0,0) and max (4,0,2), the center is (2,0,1)
        // and the size is (4.8,2,2.8).
        if (CurrentlyMoving > 0 && m_squadCollider != null)
        {
            m_squadCenter = new Vector3((m_max.x + m_min.x) * 0.5f, 0, (m_max.z + m_min.z) * 0.5f);
            m_squadCollider.transform.position = m_squadCenter;
            m_squadCollider.GetComponent<BoxCollider>().size = SquadColliderSizeCorrection +
                                               new Vector3(m_max.x - m_min.x, 2, m_max.z - m_min.z);
        }

        CheckShowWarning();
    }

    /// <summary>
    /// Runs once after KillSquad is set, unless InvulnerableTuto is set. When the first unit is a
    /// Mercenary, units are sorted by distance from the leader position. Extra energy is granted if
    /// the count reaches the level's maxKillEnemyCount and an energy manager exists. Each unit is
    /// then killed with a 0.05 s stagger (0, 0.05, 0.10, ...), and non-player squads report a combo
    /// at the center. If the first unit is not a Mercenary, the squad is still marked killed and
    /// true is returned without killing anyone.
    /// </summary>
    private bool CheckKillSquad()
    {
        if (KillSquad && !m_squadKilled && !InvulnerableTuto)
        {
            m_squadKilled = true;
            if (FirstUnit is Mercenary)
            {
                //计算中心点
                Vector3 center = LeaderPosition;
                //根据距离排序
                UnitDistanceComparer comparer = new UnitDistanceComparer();
                comparer.StartPosition = center;
                m_units.Sort(comparer);

                float timeOffset = 0;
                //可以用连击攻击的规定目标个数
                if (m_units.Count >= ResBinData.Instance.GetLevelInfoByID(BattleDataCenter.Instance.BattleLevel).maxKillEnemyCount &&
                    EnegryDataManager.Instance != null)//不在战斗力系统里不加
                {
                    EnegryDataManager.Instance.AddExtraEnegry(ResBinData.Instance.GetLevelInfoByID(BattleDataCenter.Instance.BattleLevel).combokillEnegry);
                }
                //播放死亡特效
                for (int i = 0; i < m_units.Count; i++)
                {
                    m_units[i].Kill(true, timeOffset);
                    timeOffset += 0.05f;
                }

                if (this.TeamType != UnitTeamType.Player)
                {
                    ClassicGameplay.Instance.SquadKilledToCombo(center);
                }
                
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Starts from inverted extremes so the first unit sets both corners. Null entries are skipped
    /// and y stays 0.
    /// </summary>
    private void UpdateSquadBoundingBox()
    {
        m_min.Set(float.MaxValue, 0, float.MaxValue);
        m_max.Set(float.MinValue, 0, float.MinValue);

        for (var i = Count - 1; i >= 0; --i)
        {
            var unit = m_units[i];
            if (unit == null)
            {
                Logger.Log("Find one null unit in squad");
                continue;
            }

            if (unit.Position.x < m_min.x)
            {
                m_min.x = unit.Position.x;
            }
            if (unit.Position.z < m_min.z)
            {
                m_min.z = unit.Position.z;
            }
            if (unit.Position.x > m_max.x)
            {
                m_max.x = unit.Position.x;
            }
            if (unit.Position.z > m_max.z)
            {
                m_max.z = unit.Position.z;
            }
        }
    }

    //计算在视野范围内的敌对小队
    private void UpdateSquadsInRange()
    {
        m_squadsInRange.Clear();
        float range = 0; //视野范围
        var enumerator = m_units.GetEnumerator();
        while (enumerator.MoveNext())
        {
            //获得警戒范围
            int count = enumerator.Current.GetBattleStatsNum(CorePlayStatsAttributeType.GuardRange);
            for (int i = 1; i <= count; i++)
            {
                float disValue = enumerator.Current.GetBattleStats(CorePlayStatsAttributeType.GuardRange, i - 1);
                if (range < disValue)
                {
                    range = disValue;
                }
            }

            //获得攻击范围
            float attackVal = enumerator.Current.GetBattleStats(CorePlayStatsAttributeType.AttackRange, 0);
            if (range < attackVal)
            {
                range = attackVal;
            }
        }
        int squadCount = SoldiersManager.Instance.SquadCount;
        for (int i = 0; i < squadCount; i++)
        {
            Squad otherSquad = SoldiersManager.Instance.Squads[i];
            if (!BattleDataCenter.Instance.IsEnemey(otherSquad.FactionsId, FactionsId))
            {
                continue;
            }

            if (m_min.x - range > otherSquad.Max.x || m_min.z - range > otherSquad.Max.z || m_max.x + range < otherSquad.Min.x ||
                m_max.z + range < otherSquad.Min.z)
            {
                continue;
            }
            m_squadsInRange.Add(otherSquad);
        }
    }

    /// <summary>
    /// Only player squads run this. Each living unit is tested against units of in-range enemy
    /// squads. Dead non-leaders are skipped, but dead leaders still count. Inactive units are also
    /// skipped.
    /// </summary>
    private void CheckCollisonWithOtherSquad()
    {
        if (TeamType != UnitTeamType.Player)
        {
            return;
        }

        for (var i = Count - 1; i >= 0; --i)
        {
            var unit = m_units[i];

            if (unit == null)
            {
                Logger.Log("Find one null unit in squad");
                continue;
            }

            if (unit.IsDead)
            {
                continue;
            }

            for (int ss = 0; ss < m_squadsInRange.Count; ++ss)
            {
                Squad squad = m_squadsInRange[ss];
                int unitCount = squad.Units.Count;
                for (int u = 0; u < unitCount; ++u)
                {
                    Unit vUnit = squad.Units[u];

                    if (vUnit.IsDead && !vUnit.IsLeader)
                    {
                        continue;
                    }

                    if (unit.IsDead || vUnit.Inactive)
                    {
                        continue;
                    }

                    // Contact uses only the other unit's radius: with radius 1, a distance of 0.9
                    // gives 0.81 < 1.
                    float sqrMagnitude = (unit.Position - vUnit.Position).sqrMagnitude;
                    if (sqrMagnitude < vUnit.Radius * vUnit.Radius)
                    {
                        // Both units must kill on touch. A unit's CollideDeadGroup lists the
                        // subtypes it kills, so each side may kill the other in the same contact.
                        // Only the first touching unit per enemy squad is handled.
                        if (vUnit.KillOnTouch && unit.KillOnTouch)
                        {
                            if (unit.CollideDeadGroup.IndexOf((int) vUnit.PartBattleUnitInfo.UnitSubType) != -1)
                            {
                                vUnit.Kill(true, 0, unit.PartBattleUnitInfo.UnitInfo);
                            }

                            if (vUnit.CollideDeadGroup.IndexOf((int) unit.PartBattleUnitInfo.UnitSubType) != -1)
                            {
                                unit.Kill(true, 0, vUnit.PartBattleUnitInfo.UnitInfo);
                            }
                        }
                        break;
                    }
                }

                // A unit that died in this contact stops checking further squads.
                if (unit.IsDead)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Forwards to each unit; unlike LogicUpdate, it does no removal refresh.
    /// </summary>
    public void RenderUpdate()
    {        
        for (int i = 0; i < m_units.Count; i++)
        {
            m_units[i].RenderUpdate();
        }
    }

    public void RenderStateUpdate(float dt)
    {
        for (int i = 0; i < m_units.Count; i++)
        {
            m_units[i].RenderStateUpdate(dt);
        }
    }

    /// <summary>
    /// Acts only on leaders. It revives a captured leader with Life 1, makes it kill on touch
    /// again, stops its prisoner effect and holds movement for 0.2 s through WaitForMove.
    /// </summary>
    public void RemoveBubble(Unit unit)
    {
        if (unit.IsLeader)
        {
            unit.Show();
            unit.KillOnTouch = true;
            if (unit.Prisonner != null)
            {
                unit.Prisonner.GetComponent<PrisonnerSoldier>().Stop();
            }
            unit.Prisonner = null;
            unit.Life = 1;
            unit.IsDead = false;
            WaitForMove = 0.2f;
        }
    }

    /// <summary>
    /// Creates the warning UI at most once per squad, skipped in Level1V1 and Level3V3 modes and
    /// when the first unit's warningType is 0. It relies on FirstUnit, which LogicUpdate guarantees
    /// by returning early when empty.
    /// </summary>
    private void CheckShowWarning()
    {
        BattleUnit unitInfo = FirstUnit.PartBattleUnitInfo.UnitInfo;
        var type = BattleDataCenter.Instance.BattleMode;
        if (type != BattleDataCenter.EnumBattleMode.Level1V1
             && type != BattleDataCenter.EnumBattleMode.Level3V3
             && unitInfo.warningType != 0
             && m_warningGo == null)
        {


            GameObject warningsParent = GameObject.Find("WarningsParent");
            m_warningGo = GameObjectExtension.Instantiate("Feedbacks/WarningUI"
                , Vector3.zero, Quaternion.identity);
            var warning = m_warningGo.GetComponent<Warning>();
            warning.Squad = this;
            warning.FrontSprite.spriteName = unitInfo.warningIcon;
            warning.rangeNum = unitInfo.warningRange;
            warning.warningType = unitInfo.warningType;
            GenericTool.SetParentNGUI(warning.gameObject, warningsParent);
            warning.Initialize();
        }
    }

    public List<Squad> squadsInRange
    {
        get { return m_squadsInRange; }
    }

    public void Select()
    {
        for (int i = 0; i < m_units.Count; i++)
        {
            Unit unit = m_units[i];
            unit.Select();
        }
    }

    public void UnSelect()
    {
        for (int i = 0; i < m_units.Count; i++)
        {
            Unit unit = m_units[i];
            unit.UnSelect();
        }
    }

    /// <summary>
    /// A live check of the units right now, unlike CurrentlyMoving, which holds the last tick's
    /// count.
    /// </summary>
    public bool IsMoving()
    {
        bool isMoving = false;
        for (int i = 0; i < m_units.Count; i++)
        {
            Unit unit = m_units[i];
            if (unit.IsMoving())
            {
                isMoving = true;
                break;
            }
        }
        return isMoving;
    }

    /// <summary>
    /// Sets the unit's back reference before broadcasting so listeners see it in this squad, then
    /// recomputes the center.
    /// </summary>
    public void Add(Unit unit)
    {
        unit.Squad = this;
        m_units.Add(unit);
        Messenger.Broadcast("MSG_BATTLE_UNIT_ADD", this, unit);
        ComputeCenterOfMass();
    }

    /// <summary>
    /// Broadcasts each unit but recomputes the center only once, after all units are added.
    /// </summary>
    public void AddRange(List<Unit> units)
    {
        for (int i = 0; i < units.Count; i++)
        {
            Unit unit = units[i];
            unit.Squad = this;
            m_units.Add(unit);
            Messenger.Broadcast("MSG_BATTLE_UNIT_ADD", this, unit);
        }
        ComputeCenterOfMass();
    }

    /// <summary>
    /// Broadcasts even if the unit was not in the list. When the list becomes empty, the center
    /// keeps its previous value because ComputeCenterOfMass returns early.
    /// </summary>
    public void Remove(Unit unit)
    {
        m_units.Remove(unit);
        Messenger.Broadcast("MSG_BATTLE_UNIT_REMOVE", this, unit);
        ComputeCenterOfMass();
    }

    public void RemoveAt(int index)
    {
        Unit unit = m_units[index];
        Remove(unit);
    }

    /// <summary>
    /// Broadcasts after the list is emptied and does not recompute the center or clear the units'
    /// Squad references.
    /// </summary>
    public void Clear()
    {
        m_units.Clear();
        Messenger.Broadcast("MSG_BATTLE_UNIT_REMOVE_ALL", this);
    }

    public void Stop()
    {
        for (int i = 0; i < m_units.Count; i++)
        {
            Unit unit = m_units[i];
            unit.Stop();
        }
    }

    /// <summary>
    /// Averages positions while skipping null units and units flagged IgnoreCenterOfMass. The flag
    /// is honoured only when the squad has more than one unit. Units at x 0, 2 and 10, with the
    /// third ignored, give x 1.
    /// </summary>
    public void ComputeCenterOfMass()
    {
        if (Count == 0)
        {
            return;
        }
        int removed = 0;
        Vector3 centroid = Vector3.zero;
        for (int i = 0; i < m_units.Count; ++i)
        {
            Unit unit = m_units[i];
            if (unit == null)
            {
                Logger.LogWarning("unit can't be null");
                removed++;
                continue;
            }

            if (unit.IgnoreCenterOfMass && m_units.Count > 1)
            {
                removed++;
            }
            else
            {
                centroid += unit.Position;
            }
        }

        centroid /= (Count - removed);
        m_centerOfMass = centroid.Simplify();
    }

    /// <summary>
    /// Same averaging rules as ComputeCenterOfMass, but over TargetPosition. It is the only place
    /// CenterOfTargetPosition is updated.
    /// </summary>
    public void ComputeCenterOfTargetPosition()
    {
        if (Count == 0)
        {
            return;
        }
        int removed = 0;
        Vector3 centroid = Vector3.zero;
        for (int i = 0; i < m_units.Count; ++i)
        {
            Unit unit = m_units[i];
            if (unit == null)
            {
                Logger.LogWarning("unit can't be null");
                removed++;
                continue;
            }

            if (unit.IgnoreCenterOfMass && m_units.Count > 1)
            {
                removed++;
            }
            else
            {
                centroid += unit.TargetPosition;
            }
        }

        centroid /= (Count - removed);
        m_centerOfTargetPosition = centroid.Simplify();
    }

    /// <summary>
    /// Same averaging over TheoryDestination. An exactly zero result is treated as having no
    /// destination and falls back to CenterOfMass. An empty squad returns zero.
    /// </summary>
    public Vector3 ComputeCenterOfDestination()
    {
        if (Count <= 0)
        {
            return Vector3.zero;
        }
        int removed = 0;
        Vector3 centroid = Vector3.zero;
        for (int i = 0; i < m_units.Count; ++i)
        {
            if (m_units[i] == null || m_units[i].IgnoreCenterOfMass && m_units.Count > 1)
            {
                removed++;
            }
            else
            {
                centroid += m_units[i].TheoryDestination;
            }
        }

        centroid /= (Count - removed);
        if (centroid == Vector3.zero)
        {
            return CenterOfMass;
        }
        return centroid.Simplify();
    }

    /// <summary>
    /// An unknown script leaves the squad unchanged. Actions join the tree at the given frequency,
    /// and root sequences are copied in as well.
    /// </summary>
    public void AddAI(string xmlFileName, float frequency = 0.2f)
    {
        var scriptable = ScriptAssetsManager.GetScript(xmlFileName);

        if (scriptable == null)
        {
            return;
        }

        foreach (var node in scriptable.Actions)
        {
            AddBehaviorNode(node.Copy(), frequency);
        }

        foreach (RootSequence root in scriptable.RootSequences)
        {
            AddRootSequence(root.Copy() as RootSequence);
        }
    }

    /// <summary>
    /// The frequency only matters for the call that creates the tree; later calls keep the tree's
    /// existing frequency.
    /// </summary>
    public void AddBehaviorNode(BehaviorNode node, float frequency = 0.2f)
    {
        if (AITree == null)
        {
            AITree = new BehaviorTree(this, frequency);
        }
        AITree.AddChild(node);
    }

    public void AddRootSequence(RootSequence root)
    {
        if (AITree == null)
        {
            AITree = new BehaviorTree(this, 0.2f);
        }
        AITree.AddRootSequence(root);
    }

    /// <summary>
    /// Returns the mean squared distance, dividing each term by Count. Units at distances 1 and 3
    /// give (1+9)/2 = 5. An empty squad gives float.MaxValue.
    /// </summary>
    public float GetAverageDistanceSquared(Vector3 pos)
    {
        if (Count <= 0)
        {
            return float.MaxValue;
        }

        float distance = 0;
        foreach (Unit unit in m_units)
        {
            Vector3 dir = unit.Position - pos;
            distance += dir.sqrMagnitude / Count ;
        }
        return distance;
    }

    /// <summary>
    /// An empty squad gives float.MaxValue.
    /// </summary>
    public float ClosestDistanceAroundSq(Vector3 pos)
    {
        float distance = float.MaxValue;
        foreach (Unit unit in m_units)
        {
            Vector3 dir = unit.Position - pos;
            var sqrMagnitude = dir.sqrMagnitude;
            if (sqrMagnitude < distance)
            {
                distance = sqrMagnitude;
            }
        }
        return distance;
    }

    /// <summary>
    /// Returns null for an empty squad. On ties, the earlier unit wins.
    /// </summary>
    public Unit ClosestUnitAroundSq(Vector3 pos)
    {
        float distance = float.MaxValue;
        Unit closestUnit = null;
        foreach (Unit unit in m_units)
        {
            Vector3 dir = unit.Position - pos;
            var sqrMagnitude = dir.sqrMagnitude;
            if (sqrMagnitude < distance)
            {
                distance = sqrMagnitude;
                closestUnit = unit;
            }
        }

        return closestUnit;
    }

    /// <summary>
    /// Orders units relative to the current first unit's position, so it needs at least one unit.
    /// </summary>
    public void SortUnits()
    {
        UnitDistanceComparer comparer = new UnitDistanceComparer();
        comparer.StartPosition = FirstUnit.Position;
        this.Units.Sort(comparer);
    }

    /// <summary>
    /// Reuses the cached grid instance and re-initialises it from the squad's current units.
    /// </summary>
    public void BuildPresenceGrid()
    {
        if (m_presences == null)
        {
            m_presences = m_cachePresenceGrid;
        }

        m_presences.Init(this);
    }

    public void ClearPresenceGrid()
    {
        m_presences = null;
    }

    /// <summary>
    /// A cleared grid means positions are not restricted, so every position is reported free.
    /// </summary>
    internal bool IsPositionFree(Vector3 pos)
    {
        return m_presences == null || m_presences.IsFree(pos);
    }

    /// <summary>
    /// Searches from the end, so with several leaders the last one in the list wins. It falls back
    /// to the first unit, then to zero when empty.
    /// </summary>
    public Vector3 LeaderPosition
    {
        get
        {
            for (var i = Count - 1; i >= 0; --i)
            {
                Unit unit = m_units[i];
                if (unit == null)
                {
                    continue;
                }
                if (unit.IsLeader)
                {
                    return unit.Position;
                }
            }

            if (FirstUnit != null)
            {
                return FirstUnit.Position;
            }

            return Vector3.zero;
        }
    }

    BuffSpriteEffect _buffEffect;

    /// <summary>
    /// The effect is created on first use and destroyed in OnDestroy.
    /// </summary>
    public void AddBuffEffect(BuffDebuffType type)
    {
        if(_buffEffect==null)
        {
            _buffEffect = BuffSpriteEffect.Create(this);
        }
        _buffEffect.AddBuff(type);
    }

    public void RemoveBuffEffect(BuffDebuffType type)
    {
        if (_buffEffect != null)
        {
            _buffEffect.RemoveBuff(type);
        }
    }
}
