/*
 * A stationary PvP boss unit and its tuning record. Create builds a single-unit computer squad
 * with squad shooting disabled. Initialize plays the spawn animation and keeps the boss
 * untargetable for 1.5 s, after which LogicUpdate enters defending mode. While defending, a
 * three-state cycle runs each tick: None scans for a target, Shooting fires a burst aimed or
 * strafed along sorted random distances, and Waiting pauses for a random time. Each shot is a
 * splash in ShootAt, and PVPBossRender shows each state.
 */
using System.Collections.Generic;
using LockStep;
using UnityEngine;

#region Boss out
[System.Serializable]
public class PVPBossInfos : MercenaryBehaviourInfos
{
    /// <summary>
    /// RangePerShot is the splash radius of each shot, and ShootRateMin/Max bound the pause between
    /// bursts. BulletNumPerShoot is the base burst size, and BulletIntervelPerShoot is the seconds
    /// between shots.
    /// </summary>
    [Header("AI Design")] 
    public float RangePerShot;
    public float ShootRateMin;
    public float ShootRateMax;
    public int BulletNumPerShoot;
    public float BulletIntervelPerShoot;
}
#endregion

public class PVPBoss : Unit
{
    public const float CameraRotationOffset = -Mathf.PI/4f;

    public override bool IgnoreCenterOfMass
    {
        get { return true; }
    }

    #region Data
    /// <summary>
    /// None searches, Shooting runs a burst, and Waiting is the cool-down before searching again.
    /// </summary>
    private enum DefendingAction
    {
        None = 0,
        Shooting = 1,
        Waiting = 2,
    }

    /// <summary>
    /// One strafe distance offset per shot, regenerated for each burst.
    /// </summary>
    private List<float> m_shootRanges = new List<float>();
    private DefendingAction m_action;

    private bool m_isDefending;
    private float m_timerChangeDirection;
    protected float m_lastAngle = Mathf.PI;
    private Vector3 m_lastDestination;

    private bool m_isAimedShoot = false;

    private int m_finalShootNum;
    private float m_finalShootTime;
    private Unit m_shootTarget;
    private int m_shootCounter;
    private float m_shootTimer;
    private float m_shootAngel;
    private float m_shootDistance;

    /// <summary>
    /// Seconds left in the spawn animation before the boss starts defending and becomes targetable.
    /// </summary>
    private float m_chushengAnimationDelay;
    private bool m_initialized;
    #endregion

    #region Component & Prefab
    private PVPBossMonoBehavior bossmono;

    private PVPBossRender m_render;

    #endregion

    private float m_stateTimer;

    public Vector3 LookDirection;

    public static Squad Create(int factionsId, Vector3 position, int unitInfoId)
    {
        // The squad is created at the origin without a squad collider. The unit is then placed
        // with InitializePosition.
        var squad = SoldiersManager.Instance.CreateASquadOfVer2(unitInfoId, factionsId, UnitTeamType.Computer, Vector3.zero, null, 0, true, string.Empty, false, noSquadCollider: true);
        squad.DisableShoot = true;
        squad.FirstUnit.InitializePosition(position);

        return squad;
    }


    public override void Initialize()
    {
        base.Initialize();

        bossmono = GameObject.GetComponent<PVPBossMonoBehavior>();
        bossmono.transform.rotation = Quaternion.Euler(new Vector3(0f, 135f, 0f));

        m_isAimedShoot = IsAimedShoot();

        m_render = new PVPBossRender(bossmono, bossmono.transform.position);
        m_render.ShowChushengAnimation();

        m_chushengAnimationDelay = 1.5f;
        m_initialized = false;

        Targetable = false;
    }

    private bool IsAimedShoot()
    {
        var val = ResBinData.Instance.GetPVPDictionary("BossMode");
        // The BossMode setting must be numeric, since int.Parse throws otherwise. A value of 2
        // selects aimed fire; 1 or any other number selects strafing.
        var mode = int.Parse(val);
        if (mode == 1)
        {
            return false;
        }
        else if (mode == 2)
        {
            return true;
        }

        return false;
    }

    public override void FindTarget(List<Squad> squadsInRange)
    {
        // While defending, the generic unit targeting and shooting are bypassed, and the burst
        // logic in LogicUpdate takes over.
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
        if (IsDead)
        {
            return;
        }

        if (!m_initialized)
        {
            // The spawn delay counts down once. When it reaches zero, defending starts and the
            // boss becomes targetable.
            m_chushengAnimationDelay -= dt;
            if (m_chushengAnimationDelay <= 0f)
            {
                DefendCircleStart();
                m_initialized = true;
                Targetable = true;
            }
        }

        // Movement is locked while defending.
        CanMove = !m_isDefending;

        if (IsDefending())
        {
            switch (m_action)
            {
                #region None
                case DefendingAction.None:
                    Unit unitTop = GetTopPriorTargetInRange(this);
                    if (unitTop == null)
                    {
                        // With nothing in range, the boss turns to a random direction every 1.5 s.
                        m_timerChangeDirection += dt;
                        if (m_timerChangeDirection > 1.5f)
                        {
                            var angle = LSRandom.Range(-Mathf.PI, Mathf.PI);
                            LookAt(new Vector3(Mathf.Cos(angle), 0f, Mathf.Sin(angle)));
                            m_timerChangeDirection = 0;
                        }
                        m_render.ShowShootWaiting();
                    }
                    else
                    {
                        m_action = DefendingAction.Shooting;

                        // The aim is flattened to XZ and the facing is forced, so the muzzle lines
                        // up with the hit point before the burst.
                        Vector3 direction = unitTop.GetHitPosition() - Position;
                        direction.y = 0f;
                        LookAt(direction, true);
                        m_render.SetMuzzleFlashPosition();
                        ShootAction(unitTop, direction);
                    }
                    break;
                #endregion
                #region Shooting
                case DefendingAction.Shooting:
                    {
                        // ShootAction sets m_shootTimer to 0, so the first shot fires on the next
                        // Shooting tick. A tick that fires nothing keeps shootStatus true and just
                        // plays the animation.
                        m_shootTimer -= dt;
                        bool shootStatus = true;
                        if (m_shootTimer <= 0f)
                        {
                            if (m_isAimedShoot)
                            {
                                shootStatus = DoAimedFire();
                            }
                            else
                            {
                                shootStatus = DoStrafe();
                            }
                        }
                        if (shootStatus == false)
                        {
                            // The last shot of the burst, or aimed fire finding no target, ends
                            // the burst and starts the wait.
                            FinalizeShooting();
                        }
                        else
                        {
                            m_render.ShowShootingAnimation();
                        }
                        break;
                    }
                #endregion
                #region Waiting
                case DefendingAction.Waiting:
                    m_stateTimer -= dt;
                    if (m_stateTimer <= 0f)
                    {
                        // Resetting the turn timer makes the idle scan wait a full 1.5 s before a
                        // random turn.
                        m_timerChangeDirection = 0f;
                        m_action = DefendingAction.None;
                    }
                    break;
                #endregion
            }
        }
    }

    protected void LookAt(Vector3 direction, bool forceUpdate = false)
    {
        // Atan2(x, z) measures the angle from +Z toward +X. The -45° offset is then applied, and
        // anything below -π wraps up by 2π.
        var newAngle = Mathf.Atan2(direction.x, direction.z) + CameraRotationOffset;
        if (newAngle < -Mathf.PI)
            newAngle += Mathf.PI * 2;

        // Unless forced, the model rotates only when the angle crosses into another 22.5° step.
        // For example, 17° and 28° give steps 0 and 1, so it turns, while 5° and 17° both give 0
        // and it does not. The int cast truncates toward zero, so step 0 spans -22.5° to 22.5°.
        if (forceUpdate || (int)(m_lastAngle * (Mathf.Rad2Deg / 22.5f)) != (int)((newAngle) * (Mathf.Rad2Deg / 22.5f)))
        {
            newAngle = newAngle * 180 / Mathf.PI;
            // The angle is converted to degrees and 45 is added before it is applied to
            // RotationPart.
            bossmono.RotationPart.transform.rotation = Quaternion.Euler(new Vector3(0f, newAngle + 45f, 0f));
        }
        m_lastAngle = newAngle;

        LookDirection = direction;
    }

    private void DefendCircleStart()
    {
        AudioController.Play("Fol_Merc_Schwarzy_GatlingStatic_Lp");

        m_isDefending = true;
    }

    public override bool SetDestination(Vector3 destination)
    {
        // Remembers the order given while defending, so OnStopSkill can replay it.
        if (m_isDefending)
        {
            m_lastDestination = destination;
        }
        return base.SetDestination(destination);
    }

    private void ShootAction(Unit unitFound, Vector3 direction)
    {
        var bossConfig = MercenariesManager.Instance.PVPBossInfos;

        // Unlike LookAt, this is the math angle from +X toward +Z, which DoStrafe feeds to Cos and
        // Sin for X and Z.
        m_shootAngel = Mathf.Atan2(direction.z, direction.x);
        // Burst size is BulletNumPerShoot after the MercenaryCircleDefence_MagSize stat is
        // applied.
        m_finalShootNum = (int)GetBattleStatsByBasicValue(CorePlayStatsAttributeType.MercenaryCircleDefence_MagSize, bossConfig.BulletNumPerShoot);
        m_finalShootTime = bossConfig.BulletIntervelPerShoot;

        m_render.ShowMuzzle();
        m_shootTarget = unitFound;
        m_shootDistance = direction.magnitude;

        // The mode is re-read for each burst, so a BossMode change takes effect on the next burst.
        m_isAimedShoot = IsAimedShoot();

        m_shootCounter = 0;
        m_shootTimer = 0f;

        if (!m_isAimedShoot)
        {
            m_shootRanges.Clear();
            for (int i = 0; i < m_finalShootNum; i++)
            {
                // Offsets lie between -6 and 10 around the target distance and are sorted
                // ascending, so impacts walk from near to far. For example, distance 20 with
                // offsets -4, 1 and 7 lands shots at 16, 21 and 27.
                m_shootRanges.Add(LSRandom.Range(-6, 10));
            }
            m_shootRanges.Sort();
        }

        AudioController.Stop("Fol_Merc_Schwarzy_GatlingStatic_Lp");
        AudioController.Play("Fight_Merc_Schwarzy_Shooting_Lp");
    }

    private void FinalizeShooting()
    {
        var bossConfig = MercenariesManager.Instance.PVPBossInfos;

        AudioController.Stop("Fight_Merc_Schwarzy_Shooting_Lp");
        AudioController.Play("Fol_Merc_Schwarzy_GatlingStatic_Lp");
        m_render.HideMuzzle();

        m_render.ShowShootWaiting();
        m_action = DefendingAction.Waiting;
        // The pause before the next search is drawn from LSRandom between ShootRateMin and
        // ShootRateMax.
        m_stateTimer = LSRandom.Range(bossConfig.ShootRateMin, bossConfig.ShootRateMax);
    }

    private bool DoStrafe()
    {
        // Each strafe shot jitters the burst angle by up to ±3°.
        var degreeModifer = LSRandom.Range(-3f * Mathf.Deg2Rad, 3f * Mathf.Deg2Rad);
        var angle = m_shootAngel + degreeModifer;
        var targetPosition = Position + new Vector3(Mathf.Cos(angle), 0f, Mathf.Sin(angle)) * (m_shootDistance + m_shootRanges[m_shootCounter]);
        ShootAt(targetPosition);
        m_shootTimer = m_finalShootTime;

        // Returns false after the last shot, so with 5 shots the fifth call ends the burst.
        if (++m_shootCounter >= m_finalShootNum)
        {
            return false;
        }

        return true;
    }

    private bool DoAimedFire()
    {
        if (m_shootTarget == null || m_shootTarget.IsDead)
        {
            // A dead or missing target is replaced by the top priority unit in range. If there is
            // none, the burst ends early.
            m_shootTarget = GetTopPriorTargetInRange(this);
            if (m_shootTarget == null)
            {
                return false;
            }
        }

        var targetPosition = m_shootTarget.Position;

        var direction = m_shootTarget.Position - Position;

        LookAt(direction, true);
        ShootAt(targetPosition);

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
        var bossConfig = MercenariesManager.Instance.PVPBossInfos;

        AudioController.Play("Fight_Merc_Schwarzy_Ricochets");
        PoolManager.Spawn(Resources.Load("Feedbacks/LittleExplosion") as GameObject, position, Quaternion.identity);
        var squads = SoldiersManager.Instance.Squads;

        // The splash hits every focusable unit of any other faction within RangePerShot of the
        // impact on XZ, using squared distances.
        for (int i = 0; i < squads.Count; i++)
        {
            var s = squads[i];
            if (s.FactionsId == Squad.FactionsId)
                continue;

            // Iterating from the end keeps the indices valid if an attack removes a unit from the
            // list.
            for (int j = s.Units.Count - 1; j >= 0; j--)
            {
                var u = s.Units[j];
                if (!u.Focusable)
                    continue;

                if (GenericTool.GetDistanceWithoutYSq(u.Position, position) < bossConfig.RangePerShot * bossConfig.RangePerShot)
                {
                    PartBullet.DoSingelAttack(this, u, 0, AttackerStamp.Normal);
                }
            }
        }
    }

    protected override void InternalKill()
    {
        base.InternalKill();
        m_render.ShowDeadAnimation();
        // Both gatling loops are stopped on death.
        AudioController.Stop("Fol_Merc_Schwarzy_GatlingStatic_Lp");
        AudioController.Stop("Fight_Merc_Schwarzy_Shooting_Lp");
    }

    protected void OnStartSkill()
    {
        DefendCircleStart();
    }

    protected void OnStopSkill()
    {
        // Leaving defending unlocks movement on the next LogicUpdate and resumes the remembered
        // destination.
        m_isDefending = false;

        if (m_action == DefendingAction.Shooting)
        {
            AudioController.Stop("Fight_Merc_Schwarzy_Shooting_Lp");
            AudioController.Play("Fol_Merc_Schwarzy_GatlingStatic_Lp");
        }

        SetDestination(m_lastDestination);
    }

    protected override void InternalHit()
    {
        // The remaining life fraction drives the render's painting; for example, 300 of 1000 life
        // gives 0.3.
        float percentage = (Life / InitialLife).FloatValue;
        m_render.SetPaintingPercent(percentage);
        m_render.Hit();
    }

    #region VirtualFunctions
    /// <summary>
    /// Spacing and Radius are fixed at 2, HasDestination reports false, and Stop does nothing.
    /// </summary>
    public override float Spacing
    {
        get { return 2.0f; }
    }

    public override float Radius
    {
        get { return 2.0f; }
    }

    public override bool HasDestination
    {
        get { return false; }
    }

    public override void Stop()
    {
    }
    #endregion
}
