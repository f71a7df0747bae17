/*
 * Holds the settings and behaviour of a mercenary that, once defending, stops moving and fires
 * bursts around itself instead of using base targeting. In that mode LogicUpdate runs a
 * three-state loop. None looks for the top-priority target and turns at random while idle,
 * Shooting fires one shot per interval through DoStrafe or DoAimedFire until the burst count is
 * reached, and Waiting pauses for a random time before looking again. ShootAction prepares a
 * burst, FinalizeShooting ends it, and ShootAt deals area damage around each impact point.
 */
using UnityEngine;
using LockStep;
using System.Collections.Generic;
[System.Serializable]
public class OldMercenaryTerminatorInfos : MercenaryBehaviourInfos
{
    [Header("AI Design")]
    public float RangePerShot;
    public float ShootRateMin;
    public float ShootRateMax;
    public int BulletNumPerShoot;
    public float BulletIntervelPerShoot;
}

/// <summary>
/// 飞机的终结者 在半径内射击修正的范围目标
/// </summary>
public class OldMercenaryTerminator : Mercenary
{
    /// <summary>
    /// State of the defending loop; it starts at None, the enum default.
    /// </summary>
    private enum DefendingAction
    {
        None,
        Shooting,
        Waiting

    }

    private DefendingAction m_action;


    private bool m_isDefending;
    private float m_timerChangeDirection;
    private Vector3 m_lastDestination;
    private bool m_isAimedShoot;

    public override bool IgnoreCenterOfMass
    {
        // Returns false when every squad member is a defending terminator; otherwise true while
        // defending, and when not defending true only if the unit is at least about 28.3 units
        // (the square root of 800) from the squad's center of mass.
        get
        {
            if (IsOnlyTerminatorExistAndDefending())
            {
                return false;
            }
            if (IsDefending())
            {
                return true;
            }
            else
            {
                Vector3 comVec = Squad.CenterOfMass;
                if ((comVec - Position).sqrMagnitude >= 800)
                {
                    return true;
                }
                return false;
            }

        }
    }
    /* visio logic info start */

    private int m_finalShootNum = 0;
    /// <summary>
    /// Burst state set by ShootAction: shot count, interval between shots, target, shots fired so
    /// far and countdown to the next shot.
    /// </summary>
    private float m_finalShootTime = 0;
    private Unit m_shootTarget;
    private int m_shootCounter = 0;
    private float m_shootTimer = 0;
    private float m_shootAngel;
    private float m_shootDistance;

    private float m_stateTimer = 0;
    /// <summary>
    /// Per-shot distance offsets for strafing, sorted ascending so a burst walks from short of the
    /// target to beyond it.
    /// </summary>
    private List<float> m_shootRanges = new List<float>();

    /* visio logic info end */

    public OldMercenaryTerminator() : base()
    {
    }
    /// <summary>
    /// True only if every unit in the squad is a defending OldMercenaryTerminator; an empty squad
    /// also gives true because the loop never runs.
    /// </summary>
    public bool IsOnlyTerminatorExistAndDefending()
    {
        for (int i = 0; i < this.Squad.Units.Count; i++)
        {
            OldMercenaryTerminator terminator = this.Squad.Units[i] as OldMercenaryTerminator;
            if (terminator == null)
            {
                return false;
            }
            if (!terminator.IsDefending())
            {
                return false;
            }
        }
        return true;
    }

    public override void Initialize()
    {
        base.Initialize();
        // Cached here and refreshed in ShootAction, so a tech level gained mid-battle takes effect
        // from the next burst.
        m_isAimedShoot = IsAimedShoot();
    }

    public override SoldierRender LoadRender()
    {
        return new MerceTerminatorRender(Squad.FactionsId, TeamType, IsLeader);
    }

    private bool IsAimedShoot()
    {
        // Aimed fire is on when the player has any level of this technology.
        int techId = 12120105;
        CorePlayPlayerTag playerTag = GetPlayerTag();
        int techLevel = BattleDataCenter.Instance.GetTechLevel(techId, playerTag);
        if (techLevel > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public override void FindTarget(List<Squad> squadsInRange)
    {
        // While defending, base targeting and shooting are suppressed and the defending loop picks
        // its own targets.
        if (!IsDefending())
        {
            base.FindTarget(squadsInRange);
        }
    }
    public override void Shoot()
    {
        if (!IsDefending())
        {
            base.Shoot();
        }
    }

    public override void LogicUpdate(bool stopMove, float dt)
    {
        // Dead units skip the defending loop and go straight to the base update.
        if (IsDead)
        {
            base.LogicUpdate(stopMove, dt);
            return;
        }

        MerceTerminatorRender terminatorRender = m_render as MerceTerminatorRender;
        // Movement stays locked for as long as the unit is defending.
        CanMove = !m_isDefending;
        if (IsDefending())
        {
            switch (m_action)
            {
                case DefendingAction.None:
                    {
                        Unit topPriorTargetInRange = Unit.GetTopPriorTargetInRange(this, false);
                        if (topPriorTargetInRange == null)
                        {
                            // With no target in range the unit turns to a random heading every 1.5
                            // s; an angle in (-π, π) becomes the flat vector (cos, 0, sin).
                            m_timerChangeDirection += dt;
                            if (m_timerChangeDirection > 1.5f)
                            {
                                float randomValue = LSRandom.Range(-Mathf.PI, Mathf.PI);
                                LookAt(new UnityEngine.Vector3(Mathf.Cos(randomValue), 0, Mathf.Sin(randomValue)), false);
                                m_timerChangeDirection = 0;
                            }

                            terminatorRender.ShowShootWaiting();
                        }
                        else
                        {
                            m_action = DefendingAction.Shooting;
                            Vector3 direction = topPriorTargetInRange.GetHitPosition() - Position;
                            direction.y = 0;
                            LookAt(direction, true);
                            terminatorRender.SetMuzzleFlashPosition(direction, Position);
                            ShootAction(topPriorTargetInRange, direction);
                        }
                    }
                    break;
                case DefendingAction.Shooting:
                    {
                        // ShootAction leaves the timer at zero, so the first shot fires on the
                        // first Shooting update and each later shot every m_finalShootTime.
                        m_shootTimer -= dt;
                        bool stillShooting = true;
                        if (m_shootTimer <= 0)
                        {
                            if (m_isAimedShoot)
                            {
                                stillShooting = DoAimedFire();
                            }
                            else
                            {
                                stillShooting = DoStrafe();
                            }
                        }

                        if (!stillShooting)
                        {
                            FinalizeShooting();

                        }
                    }
                    break;
                case DefendingAction.Waiting:
                    // After the random pause set by FinalizeShooting, the heading timer is reset
                    // so the idle scan starts fresh.
                    m_stateTimer -= dt;
                    if (m_stateTimer <= 0)
                    {
                        m_timerChangeDirection = 0;
                        m_action = DefendingAction.None;
                    }
                    break;
            }

            // Checked after the switch so the shooting animation also shows on the frame a burst
            // starts.
            if (m_action == DefendingAction.Shooting)
            {
                terminatorRender.ShowShootingAnimation();
            }
        }
        else
        {
            base.LogicUpdate(stopMove, dt);
        }
    }

    private void DefendCircleStart()
    {
        AudioController.Play("Fol_Merc_Schwarzy_GatlingStatic_Lp");
        m_isDefending = true;
    }

    public override bool SetDestination(Vector3 destination)
    {
        if (m_isDefending)
        {
            // While defending, the requested destination is stored before it is passed to the base
            // class.
            m_lastDestination = destination;
        }
        return base.SetDestination(destination);
    }

    private void ShootAction(Unit unitFound, Vector3 direction)
    {
        OldMercenaryTerminatorInfos terminatorInfos = MercenariesManager.Instance.OldTerminatorInfos;

        m_shootAngel = Mathf.Atan2(direction.z, direction.x);
        // The burst size starts from BulletNumPerShoot, is adjusted by the magazine-size battle
        // stat and is read back as an int.
        m_finalShootNum = GetBattleStatsByBasicValue(CorePlayStatsAttributeType.MercenaryCircleDefence_MagSize, (FInt)terminatorInfos.BulletNumPerShoot).IntValue;
        m_finalShootTime = terminatorInfos.BulletIntervelPerShoot;
        MerceTerminatorRender terminatorRender = m_render as MerceTerminatorRender;
        terminatorRender.ShowMuzzle();

        m_shootTarget = unitFound;
        m_shootDistance = direction.magnitude;
        m_isAimedShoot = IsAimedShoot();
        m_shootCounter = 0;
        m_shootTimer = 0;
        if (!m_isAimedShoot)
        {
            m_shootRanges.Clear();
            // Append add/sub range
            for (int i = 0; i < m_finalShootNum; i++)
            {
                // One random offset per shot, from LSRandom.Range(-6, 10), is added to the target
                // distance, so strafe shots can fall short of the target or beyond it.
                m_shootRanges.Add(LSRandom.Range(-6, 10));
            }
            m_shootRanges.Sort();
        }

        AudioController.Stop("Fol_Merc_Schwarzy_GatlingStatic_Lp");
        AudioController.Play("Fight_Merc_Schwarzy_Shooting_Lp");
    }

    private void FinalizeShooting()
    {
        OldMercenaryTerminatorInfos terminatorInfos = MercenariesManager.Instance.OldTerminatorInfos;
        AudioController.Stop("Fight_Merc_Schwarzy_Shooting_Lp");
        AudioController.Play("Fol_Merc_Schwarzy_GatlingStatic_Lp");
        MerceTerminatorRender terminatorRender = m_render as MerceTerminatorRender;
        terminatorRender.HideMuzzle();
        m_action = DefendingAction.Waiting;
        // The pause before the next scan is a random value between ShootRateMin and ShootRateMax.
        m_stateTimer = LSRandom.Range(terminatorInfos.ShootRateMin, terminatorInfos.ShootRateMax);
    }

    private bool DoStrafe()
    {
        // target at random angle
        float angel = m_shootAngel + LSRandom.Range(-Mathf.PI / 60, Mathf.PI / 60);
        Vector3 shootingPoint = Position + new Vector3(Mathf.Cos(angel), 0, Mathf.Sin(angel)) * (m_shootDistance + m_shootRanges[m_shootCounter]);
        ShootAt(shootingPoint);

        m_shootTimer = m_finalShootTime;
        // Returns false once the counter reaches the burst size, which makes LogicUpdate call
        // FinalizeShooting.
        if (++m_shootCounter >= m_finalShootNum)
        {
            return false;
        }
        return true;
    }
    private bool DoAimedFire()
    {
        // validate target
        if (m_shootTarget == null || m_shootTarget.IsDead)
        {
            // find top priority unit
            m_shootTarget = Unit.GetTopPriorTargetInRange(this, false);
            if (m_shootTarget == null)
            {
                // no target found
                return false;
            }
        }
        Vector3 targetPos = m_shootTarget.Position;
        Vector3 direction = m_shootTarget.Position - Position;
        LookAt(direction, true);
        MerceTerminatorRender terminatorRender = m_render as MerceTerminatorRender;
        terminatorRender.SetMuzzleFlashPosition(direction, Position);

        ShootAt(targetPos);

        m_shootTimer = m_finalShootTime;
        if (++m_shootCounter >= m_finalShootNum)
        {
            return false;
        }
        return true;
    }

    public bool IsDefending()
    {
        return m_isDefending;
    }

    private void ShootAt(Vector3 position)
    {
        OldMercenaryTerminatorInfos terminatorInfos = MercenariesManager.Instance.OldTerminatorInfos;

        AudioController.Play("Fight_Merc_Schwarzy_Ricochets");
        PoolManager.Spawn(UnityEngine.Resources.Load("Feedbacks/LittleExplosion") as GameObject, position, Quaternion.identity);
        List<Squad> squads = SoldiersManager.Instance.Squads;
        for (int i = 0; i < squads.Count; i++)
        {
            Squad squad = squads[i];
            // Units of the shooter's own faction are skipped, and every other faction can be hit.
            if (squad.FactionsId == this.Squad.FactionsId)
                continue;
            // Walks units from last to first, which keeps indices valid if an attack removes a
            // unit from the list.
            for (int j = squad.Units.Count - 1; j >= 0; j--)
            {
                Unit unit = squad.Units[j];
                if (!unit.Focusable)
                    continue;
                // Squared ground-plane distance is compared with RangePerShot squared; each
                // focusable unit inside that radius takes one attack.
                if (GenericTool.GetDistanceWithoutYSq(unit.Position, position) < terminatorInfos.RangePerShot * terminatorInfos.RangePerShot)
                {
                    PartBullet.DoSingelAttack(this, unit, 0, AttackerStamp.Normal, false);
                }
            }
        }
    }

    protected override void InternalKill()
    {
        base.InternalKill();

        AudioController.Stop("Fol_Merc_Schwarzy_GatlingStatic_Lp");
        AudioController.Stop("Fight_Merc_Schwarzy_Shooting_Lp");
    }

    public override MercenaryBehaviourInfos GetBehaviourInfos()
    {
        return MercenariesManager.Instance.OldTerminatorInfos;
    }

    public override bool TryReleaseSkill()
    {
        // Calling this while a skill is active stops the skill and returns true, so repeated calls
        // toggle it.
        if (!IsReleasingSkill)
        {
            return base.TryReleaseSkill();
        }
        else
        {
            StopReleaseSkill();
            return true;
        }
    }
}
