/*
 * Drives an ejected unit through rising, waiting in the air and falling. After the wait, it picks
 * a random unit of the same faction to land on. On landing, it kills same-faction units within the
 * source's area range and then the ejected unit itself. A shared static schedule spaces successive
 * ejections: each new action adds a random wait to a running total and cycles an index from 0 to 2
 * that raises launch speed. Reset must run before any action reaches the air phase, because it
 * creates the static target lists. Motion on screen is handed to a SoldierEjectionAnimation.
 */
using System.Collections.Generic;
using LockStep;

public class SoldierEjectionAction : BaseAction
{
    public const float HeightExplosion = 3f;
    /// <summary>
    /// Extra launch speed per step of the cycling index. With the default, 0, 20 or 40 is added.
    /// </summary>
    public static float SpeedIncrement = 20f;
    /// <summary>
    /// Half-width of the random sideways tilt given to non-mercenary launch directions.
    /// </summary>
    public static float AngleRandomAmplitudeMax = 0.1f;
    /// <summary>
    /// Lower bound of the random wait added per ejection. It defaults to 0, while the upper bound
    /// defaults to 1.
    /// </summary>
    public static float WaitingInAirDelayMin;
    public static float WaitingInAirDelayMax = 1f;

    /// <summary>
    /// Fixed fall speed. It is passed to the animation and used to derive the fall time.
    /// </summary>
    private const float FALLING_SPEED = 150f;
    public static float IncrementalSpeed = 0.25f;
    public static float UpDuration = 0.5f;
    /// <summary>
    /// Running total of in-air waits shared by all actions. Reset returns it to 0, so later actions
    /// in a batch wait longer.
    /// </summary>
    private static float s_currentIncrementedDelay;
    /// <summary>
    /// Cycles 0, 1, 2 across constructions and is not cleared by Reset.
    /// </summary>
    private static int s_currentIncrementedIndex;
    /// <summary>
    /// Indices of units that are themselves in flight, supplied through Reset. Landing avoids them
    /// while other candidates exist.
    /// </summary>
    private static List<int> s_flyingUnits;
    /// <summary>
    /// Indices already chosen as landing targets since the last Reset.
    /// </summary>
    private static List<int> s_targetedUnits;
    private Unit m_unit;
    /// <summary>
    /// Defaults to GoingUp, the enum's 0 value, so every action starts by rising.
    /// </summary>
    private State m_state;
    private float m_timer;
    private float m_upDuration;
    private UnityEngine.Vector3 m_targetPosition;
    private float m_waitingInAir;
    private bool m_isMercenary;
    private float m_moveDistanceY;
    private float m_waitingFalling;
    private Unit m_source;
    private dataconfig.BattleUnit m_killerInfo;
    private SoldierEjectionAnimation m_ani;

    public SoldierEjectionAction(Unit unit, Unit source, float speed)
    {
        m_unit = unit;
        m_isMercenary = unit is Mercenary;
        UnityEngine.Vector3 direction;

        // Mercenaries go straight up and are flagged as ejected. For other units, the sign of the
        // random x and z tilt depends on which side of the controlled squad's first unit they
        // stand on.
        if (unit is Mercenary)
        {
            (unit as Mercenary).MercenaryEjection = true;
            direction = UnityEngine.Vector3.up;
        }
        else
        {
            Squad ctrlSquad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId);

            if (ctrlSquad.FirstUnit.Position.x > unit.Position.x)
            {
                direction = new UnityEngine.Vector3(LSRandom.Range(0, AngleRandomAmplitudeMax), 1, LSRandom.Range(-AngleRandomAmplitudeMax, 0));
            }
            else
            {
                direction = new UnityEngine.Vector3(LSRandom.Range(-AngleRandomAmplitudeMax, 0), 1, LSRandom.Range(0, AngleRandomAmplitudeMax));
            }
        }

        // Worked example with the defaults: the first action after Reset may draw a wait of 0.4
        // and get index 1, adding 20 speed. The next may add 0.7, for a total wait of 1.1, and get
        // index 2, adding 40. The third wraps to index 0.
        s_currentIncrementedDelay += LSRandom.Range(WaitingInAirDelayMin, WaitingInAirDelayMax);
        s_currentIncrementedIndex++;
        s_currentIncrementedIndex %= 3;

        m_timer = 0;
        m_upDuration = UpDuration;
        m_waitingInAir = s_currentIncrementedDelay;
        speed += SpeedIncrement * s_currentIncrementedIndex;
        // Fall time scales with the rise: UpDuration times speed over 150, minus 0.02. For
        // example, 0.5 s at speed 60 gives 0.5 * 60 / 150 - 0.02 = 0.18 s.
        m_waitingFalling = UpDuration * speed / FALLING_SPEED - 0.02f;
        m_source = source;
        // Killer info is read from the source now and passed to every Kill call this action makes.
        m_killerInfo = m_source.PartBattleUnitInfo.UnitInfo;
        m_ani = new SoldierEjectionAnimation("EjectionAni", direction, m_upDuration, m_waitingInAir, m_waitingFalling);
        m_ani.UpSpeed = speed;
        m_ani.FallSpeed = FALLING_SPEED;
        unit.GetRender().Animations.Add(m_ani);
    }

    /// <summary>
    /// Overwrites the shared tuning values for actions built afterwards. Existing actions keep the
    /// durations and speeds they already computed.
    /// </summary>
    public static void InitializeAttributes(float speedIncrement, float upDuration, float waitingInAirDelayMin, float waitingInAirDelayMax, float angleAmplitude, float heightExplosion = 3)
    {
        SpeedIncrement = speedIncrement;
        AngleRandomAmplitudeMax = angleAmplitude;
        WaitingInAirDelayMin = waitingInAirDelayMin;
        WaitingInAirDelayMax = waitingInAirDelayMax;
        UpDuration = upDuration;
    }

    /// <summary>
    /// Starts a new batch with a fresh targeted list and a delay of 0. It holds the caller's flying
    /// list by reference. The speed index keeps cycling.
    /// </summary>
    public static void Reset(List<int> flyingUnits)
    {
        s_targetedUnits = new List<int>();
        s_flyingUnits = flyingUnits;
        s_currentIncrementedDelay = 0f;
    }

    public override void LogicUpdate(float deltaTime)
    {
        // m_timer measures time within the current phase and is zeroed at each transition.
        m_timer += deltaTime;

        switch (m_state)
        {
            case State.GoingUp:
                if (m_timer > m_upDuration)
                {
                    m_state = State.WaitingInAir;
                    m_timer = 0f;
                }
                break;
            case State.WaitingInAir:
                if (m_timer > m_waitingInAir)
                {
                    // Candidates are all units in squads sharing the ejected unit's faction.
                    List<Squad> squads = SoldiersManager.Instance.Squads;
                    List<Unit> units = new List<Unit>();

                    for (int i = 0; i < squads.Count; i++)
                    {
                        if (squads[i].FactionsId == m_unit.Squad.FactionsId)
                        {
                            units.AddRange(squads[i].Units);
                        }
                    }

                    // With no candidates, the action ends without landing or dealing damage.
                    if (units.Count <= 0)
                    {
                        IsOver = true;
                        return;
                    }

                    Unit selectedUnit = units[LSRandom.Range(0, units.Count)];

                    // The first re-roll avoids already targeted units, but only while candidates
                    // minus flying units outnumber flying units. With 10 candidates and 3 flying,
                    // 7 > 3, so it re-rolls. With 6 and 3 flying, 3 > 3 is false, so a repeat
                    // target is kept.
                    while (units.Count - s_flyingUnits.Count > s_flyingUnits.Count && s_targetedUnits.Contains(selectedUnit.Index))
                    {
                        selectedUnit = units[LSRandom.Range(0, units.Count)];
                    }

                    // The second re-roll avoids flying units whenever candidates outnumber them.
                    // It does not recheck the targeted list, so the unit it settles on may already
                    // be targeted.
                    while (units.Count > s_flyingUnits.Count && s_flyingUnits.Contains(selectedUnit.Index))
                    {
                        selectedUnit = units[LSRandom.Range(0, units.Count)];
                    }

                    s_targetedUnits.Add(selectedUnit.Index);
                    m_targetPosition = selectedUnit.Position;

                    // Only non-mercenaries are moved onto the target. A mercenary keeps its
                    // position, so its shadow and damage centre stay where it rose.
                    if (!m_isMercenary)
                    {
                        m_unit.Position = m_targetPosition;
                    }

                    m_ani.ShowShadow(m_unit.Position);
                    m_state = State.GoingDown;
                    m_timer = 0;
                }
                break;
            case State.GoingDown:
                if (m_timer > m_waitingFalling)
                {
                    m_ani.HideShadow();
                    DoDamage(m_unit);
                    IsOver = true;
                }
                break;
        }
    }

    private void DoDamage(Unit selfUnit)
    {
        // Hits units of the ejected unit's own faction, excluding itself, that are in the source's
        // splash group and within the source's area range. Each hit unit is stamped as a trap
        // kill.
        List<Squad> squads = SoldiersManager.Instance.Squads;
        int destroyedUnitsCounter = 0;
        int unitsInAreaCounter = 0;

        for (int i = 0; i < squads.Count; i++)
        {
            Squad squad = squads[i];
            if (squad.FactionsId != m_unit.Squad.FactionsId)
            {
                continue;
            }

            for (int j = 0; j < squad.Units.Count; j++)
            {
                Unit unit = squad.Units[j];
                if (unit.Index == selfUnit.Index)
                {
                    continue;
                }

                if (!m_source.IsInSputterGroup(unit))
                {
                    continue;
                }

                unitsInAreaCounter++;
                if (IsUnderUnit(selfUnit, unit.Position))
                {
                    unit.AtkStamp = AttackerStamp.Trap;
                    unit.Kill(true, 0, m_killerInfo, int.MinValue, UnitTeamType.Computer);

                    if (unit.IsDead)
                    {
                        destroyedUnitsCounter++;
                    }
                }
            }
        }
        // Kill is called on the ejected unit after the others. If it survives, its paralysis is
        // cleared.
        selfUnit.Kill(true, 0, m_killerInfo, int.MinValue, UnitTeamType.Computer);
        if (selfUnit.IsDead)
        {
            destroyedUnitsCounter++;
        }
        else
        {
            selfUnit.IsParalyzed = false;
        }
    }

    public override void OnOver()
    {
    }

    private bool IsUnderUnit(Unit unit, UnityEngine.Vector3 position)
    {
        // Compares squared horizontal distance with the squared range, so height is ignored. For
        // example, a range of 2 and an offset of (1, 1.5) gives 3.25 < 4, which is a hit. A point
        // exactly on the edge misses.
        float sputteringRange = m_source.GetBattleStats(CorePlayStatsAttributeType.AreaAttackRange, 0);
        UnityEngine.Vector3 dis_v3 = new UnityEngine.Vector3(position.x - unit.Position.x, 0f, position.z - unit.Position.z);

        if (dis_v3.sqrMagnitude < sputteringRange * sputteringRange)
        {
            return true;
        }
        return false;
    }

    private enum State
    {
        GoingUp = 0,
        WaitingInAir = 1,
        GoingDown = 2
    }
}
