/*
 * Delivers a projectile's damage and knockback in lockstep battles. Initial binds the source,
 * target, attack index and owning IBullet, and Reset clears that state for reuse. Each damage path
 * runs through DoDamageToTarget: leader capture, then direct damage with push (ApplyDamage), then
 * splash on the target's squad (ApplyDamageArea). The DoRangeAttack overloads pick enemy units
 * inside a circle, a polygon or a sector, and hit each one. They share one static scratch list, so
 * its contents are only valid during a single call.
 */
using UnityEngine;
using System.Collections.Generic;
using LockStep;

public class PartBullet : Part
{
    #region Attribute
    public Vector3                  Position;

    public FInt DamageRange = FInt.Zero;
    public Vector3                  Velocity = Vector3.zero;

    private Unit                    m_target;
    private Unit                    m_source;
    /// <summary>
    /// Not cleared by Reset, so a reused bullet keeps the last value set through IgnoreDefence.
    /// </summary>
    private bool                    m_ignoreDefence;

    public bool                     IgnorePush;
    public AttackerStamp            AtkerStamp;

    // IBullet的引用
    private IBullet                 m_holder;

    private int m_attackIndex;

    /// <summary>
    /// One list shared by every PartBullet; each DoRangeAttack clears it first and then refills it.
    /// </summary>
    private static List<Unit> s_comUsedList = new List<Unit>();

    public Unit Source
    {
        get
        {
            return m_source;
        }
    }

    public Unit Target
    {
        get
        {
            return m_target;
        }
    }

    public bool IgnoreDefence
    {
        set
        {
            m_ignoreDefence = value;
        }

        get
        {
            return m_ignoreDefence;
        }
    }

    public void Initial(Vector3 pos, Unit source, Unit target, int attackIndex, IBullet holder)
    {
        m_target = target;
        m_source = source;
        m_attackIndex = attackIndex;
        Position = pos;

        // 将bullet的holder传给part
        m_holder = holder;

        // Sent after every field is assigned, so listeners see a fully initialised bullet.
        Messenger.Broadcast<PartBullet>("MSG_BULLET_CREATED", this);
    }

    public void Reset()
    {
        DamageRange = FInt.Zero;
        Position = Vector3.zero;
        Velocity = Vector3.zero;
        m_target = null;
        m_source = null;
        IgnorePush = false;
        AtkerStamp = AttackerStamp.Normal;
        // 重置holder
        m_holder = null;
        // 重置攻击点下标
        m_attackIndex = 0;
    }
    #endregion

    #region Utility

    public void DoDamageToBindedTarget()
    {
        DoDamageToTarget(m_target);
    }

    /// <summary>
    /// 发弹时直接赋值伤害， 避免了update时候计算的伤害
    /// </summary>
    protected void DoDamageToTarget(Unit targetUnit)
    {
        // Both a source and a target are required; without either, nothing happens.
        if (m_source == null || targetUnit == null)
            return;

        // Capture runs before the dead check, so a leader that is already dead still gets its
        // prisoner timer set.
        if (targetUnit.IsLeader)
            CaptureLeader(targetUnit);

        if (targetUnit.IsDead)
            return;

        // apply push force to target
        // update target hp
        Vector3 directionProjectile = Velocity;
        // Push direction is flattened onto the ground plane; a zero Velocity normalises to a zero
        // vector, so no push is applied.
        directionProjectile.y = 0;
        directionProjectile.Normalize();

        ApplyDamage(targetUnit, directionProjectile);
        ApplyDamageArea(targetUnit, directionProjectile);
    }


    // params here project to the 2D ground
    // one use player's direction and position
    // one just use vector3 and calculate position
    protected void ApplyDamage(Unit targetUnit, Vector3 directionProjectile)
    {
        // Direct damage is applied before any push check, so IgnorePush and non-Mercenary targets
        // still take damage.
        DoSingelAttack(m_source, targetUnit, m_attackIndex, AtkerStamp, m_ignoreDefence);

        // don't repel enemies if bullet is of this type
        if (IgnorePush)
            return;

        // not working for hero or enemy leader
        Mercenary merc = targetUnit as Mercenary;
        if (merc == null)
            return;

        // If a push is already running, its InitialPosition is kept, so chained pushes are
        // measured from the first push's start.
        Vector3 iniPos = merc.Position;
        if (merc.PushForce != null)
            iniPos = merc.PushForce.InitialPosition;

        merc.PushForce = new PushUnit();
        float basePushForce = merc.TeamInformation.PushBaseForce;
        // Leaders take a tenth of the push; for example, a base force of 10 becomes 1.
        if (merc.IsLeader)
            basePushForce /= (float)10;

        merc.PushForce.InitialPosition = iniPos;
        merc.PushForce.Direction = directionProjectile * basePushForce;
        merc.PushForce.Timer = merc.TeamInformation.PushDuration;
    }

    /// <summary>
    /// Static, so callers need no bullet; attack is read at attackIndex, but defence is always read
    /// at index 0. Damage is dealt only when the target is in the source's attack group.
    /// </summary>
    static public void DoSingelAttack(Unit source, Unit targetUnit, int attackIndex, AttackerStamp atkStamp, bool ignoreDefence = false)
    {
        FInt atk = source.GetBattleStatsFInt(CorePlayStatsAttributeType.Attack, attackIndex);
        FInt defence = targetUnit.GetBattleStatsFInt(CorePlayStatsAttributeType.Defence, 0);

        if (source.IsInAttackGroup(targetUnit))
        {
            BattleCalculator.DoDamage(atk, defence, source, targetUnit, atkStamp, ignoreDefence);
        }
    }

    protected void ApplyDamageArea(Unit targetUnit, Vector3 directionProjectile)
    {
        // Splash strength comes from the source's AreaAttack stat at this attack index; zero or
        // less disables splash entirely.
        FInt splashDmg = m_source.GetBattleStatsFInt(CorePlayStatsAttributeType.AreaAttack, m_attackIndex);

        if (splashDmg <= 0)
            return;

        Squad squad = targetUnit.Squad;
        if (squad == null)
        {
            return;
        }

        // Only units in the primary target's own squad can be splashed, and the primary target is
        // skipped. Distance is measured on the XZ plane.
        for (int i = 0; i < squad.Units.Count; i++)
        {
            Unit unit = squad.Units[i];
            if (unit == targetUnit)
                continue;

            Vector3 res = unit.Position - targetUnit.Position;
            res.y = 0;
            float m_splashRange = m_source.GetBattleStats(CorePlayStatsAttributeType.AreaAttackRange, 0);

            if (res.sqrMagnitude < m_splashRange * m_splashRange)
            {
                FInt def = unit.GetBattleStatsFInt(CorePlayStatsAttributeType.Defence, 0);
                // Splash damage always uses AttackerStamp.Normal, whatever AtkerStamp the bullet
                // carries.
                BattleCalculator.DoDamage(splashDmg, def, m_source, unit, AttackerStamp.Normal, m_ignoreDefence);

                // don't repel enemies if bullet is of this type
                // or target is enemy / not a hero
                if (IgnorePush || unit as Mercenary == null)
                    continue;

                float splashDist = res.magnitude;
                res.Normalize();
                // A dot product above 0.5 means the unit lies within about 60 degrees of the
                // projectile's travel direction; only those units are pushed.
                if (Vector3.Dot(res, directionProjectile) > 0.5f)
                {
                    Vector3 iniPos = unit.Position;
                    Mercenary merc = unit as Mercenary;

                    if (merc.PushForce != null)
                        iniPos = merc.PushForce.InitialPosition;

                    // Push falls off linearly from full base force at the target to zero at the
                    // edge of splash range. Example: base 10, range 4, distance 1 gives Lerp 2.5
                    // and a force of 7.5, or 0.75 for a leader.
                    float basePushForce = Mathf.Lerp(0, merc.TeamInformation.PushBaseForce, splashDist / m_splashRange);
                    basePushForce = merc.TeamInformation.PushBaseForce - basePushForce;
                    if (unit.IsLeader)
                        basePushForce /= (float)10;

                    res.y = 0;
                    res.Normalize();
                    merc.PushForce = new PushUnit
                    {
                        Direction = res * basePushForce,
                        Timer = merc.TeamInformation.PushDuration,
                        InitialPosition = iniPos
                    };
                }
            }
        }
    }
    #endregion // Utility

    #region Damaging

    /// <summary>
    /// Circular area hit around Position. The radius comes from the source's DamageRange stat,
    /// using this bullet's DamageRange as the base value. Returns true if any enemy was in range.
    /// With oneDamage set, only the first collected unit is hit.
    /// </summary>
    public bool DoRangeAttack(bool oneDamage = false)
    {
        List<Squad> totalSquad = SoldiersManager.Instance.Squads;

        s_comUsedList.Clear();

        if (Source == null)
            return false;

        // Squared once here so the loop can compare against sqrMagnitude without a square root.
        FInt damageRange = Source.GetBattleStatsByBasicValue(CorePlayStatsAttributeType.DamageRange, DamageRange);
        float damageSqRange = (damageRange * damageRange).FloatValue;

        for (int i = 0; i < totalSquad.Count; i++)
        {
            Squad squad = totalSquad[i];
            // Skips the source's own faction. m_source must have a squad here.
            if (squad.FactionsId == m_source.Squad.FactionsId)
                continue;

            for (int j = 0; j < squad.Units.Count; j++)
            {
                Unit unit = squad.Units[j];

                if (!unit.Targetable)
                    continue;

                if (!Source.IsInAttackGroup(unit))
                    continue;

                // The bullet's height is dropped, but the unit's height is kept in the distance
                // check.
                Vector3 shootPosWithoutY = Position;
                shootPosWithoutY.y = 0;
                Vector3 shootToUnitVector = unit.Position - shootPosWithoutY;
                float dist = shootToUnitVector.sqrMagnitude;

                if (dist < damageSqRange)
                {
                    s_comUsedList.Add(unit);
                }
            }
        }

        // Captured before any damage is dealt, so the result reflects units found, not damage
        // done.
        bool sign = s_comUsedList.Count > 0;

        for (int i = 0; i < s_comUsedList.Count; i++)
        {
            Unit target = s_comUsedList[i];

            DoDamageToTarget(target);

            if (oneDamage)
                return true;
        }
        return sign;
    }

    /// <summary>
    /// Hits every targetable enemy in the attack group whose XZ position lies inside the polygon.
    /// </summary>
    public bool DoRangeAttack(Vector3[] range)
    {
        List<Squad> totalSquad = SoldiersManager.Instance.Squads;

        s_comUsedList.Clear();

        for (int i = 0; i < totalSquad.Count; i++)
        {
            Squad squad = totalSquad[i];
            if (squad.FactionsId == m_source.Squad.FactionsId)
                continue;

            for (int j = 0; j < squad.Units.Count; j++)
            {
                Unit unit = squad.Units[j];

                if (!unit.Targetable)
                    continue;

                if (!Source.IsInAttackGroup(unit))
                    continue;

                if (IsPointInPolygon(unit.Position, range))
                {
                    s_comUsedList.Add(unit);
                }
            }
        }

        bool sign = s_comUsedList.Count > 0;

        for (int i = 0; i < s_comUsedList.Count; i++)
        {
            Unit target = s_comUsedList[i];

            DoDamageToTarget(target);
        }
        return sign;
    }

    /// <summary>
    /// Even-odd ray test on the XZ plane. Each edge runs from the previous vertex to the current
    /// one, starting with the closing edge from the last vertex. Every edge the horizontal ray
    /// crosses flips the result. An empty array throws on the index of the last vertex.
    /// </summary>
    private bool IsPointInPolygon(Vector3 point, Vector3[] polygon)
    {
        int polygonLength = polygon.Length;
        int i = 0;
        bool inside = false;
        float pointX = point.x;
        float pointZ = point.z;
        float startX, startZ, endX, endZ;

        Vector3 endPoint = polygon[polygonLength - 1];
        endX = endPoint.x;
        endZ = endPoint.z;

        while (i < polygonLength)
        {
            startX = endX;
            startZ = endZ;
            endPoint = polygon[i++];
            endX = endPoint.x;
            endZ = endPoint.z;

            // A crossing counts only when the edge straddles pointZ and the crossing lies to the
            // right of pointX; the straddle test guards the division against horizontal edges.
            inside ^= (endZ > pointZ ^ startZ > pointZ) && ((pointX - endX) < (pointZ - endZ) * (startX - endX) / (startZ - endZ));
        }
        return inside;
    }

    /// <summary>
    /// Sector hit: dir sets both the facing and the radius (its length), and angle is the full
    /// opening in degrees.
    /// </summary>
    public bool DoRangeAttack(Vector3 org, Vector3 dir, float angle)
    {
        List<Squad> totalSquad = SoldiersManager.Instance.Squads;

        s_comUsedList.Clear();

        for (int i = 0; i < totalSquad.Count; i++)
        {
            Squad squad = totalSquad[i];
            if (squad.FactionsId == m_source.Squad.FactionsId)
                continue;

            for (int j = 0; j < squad.Units.Count; j++)
            {
                Unit unit = squad.Units[j];

                if (!unit.Targetable)
                    continue;

                if (!Source.IsInAttackGroup(unit))
                    continue;

                if (IsPointInSector(unit.Position, org, dir, angle))
                {
                    s_comUsedList.Add(unit);
                }
            }
        }

        bool sign = s_comUsedList.Count > 0;

        for (int i = 0; i < s_comUsedList.Count; i++)
        {
            Unit target = s_comUsedList[i];

            DoDamageToTarget(target);
        }
        return sign;
    }

    bool IsPointInSector(Vector3 point, Vector3 org, Vector3 dir, float angle)
    {
        Vector3 unitDir = point - org;

        if (unitDir.sqrMagnitude > dir.sqrMagnitude)
        {
            return false;
        }
        // The unit must be within half the opening on either side of dir; for example, an angle of
        // 90 allows up to 45 degrees.
        if (Mathf.Abs(Vector3.Angle(unitDir, dir)) > angle * 0.5f)
        {
            return false;
        }

        return true;
    }
    #endregion // Damaging

    protected void CaptureLeader(Unit unitTarget)
    {
        // Sets the prisoner timer to 1 and resets the countdown on an existing prisoner soldier
        // component.
        unitTarget.PrisonnerTimer = 1;
        if (unitTarget.Prisonner != null)
            unitTarget.Prisonner.GetComponent<PrisonnerSoldier>().ResetTimer();
    }

    // 获取该部件的主人
    public IBullet GetHolder()
    {
        return m_holder;
    }

}
