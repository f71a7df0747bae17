/*
 * Runs a turret unit that never moves. On each logic tick it picks a target, turns its aim toward
 * the target's last known position, and slides a warning distance toward that position. It also
 * shows warning circles to the locally controlled player. Shoot builds a Bézier shell path from
 * the aim and the warning distance, spawns trail markers along it, and ThrowBullet hands the same
 * path to a shell. Tuning and visuals come from the TowerAoeMonoBehavior fetched in
 * InitializePosition, so that call must come before any update.
 */
using UnityEngine;
using dataconfig;
using System.Text;
using cs;

class TowerAoeBase : Unit
{
    public override float Spacing { get { return 2; } }
    public override float Radius { get { return 2; } }

    public override bool HasDestination { get { return false; } }

    protected AudioObject m_soundLoop;
    protected GameObject m_warningObject;

    protected float m_warningDistance;
    protected float m_disableWarningTimer;
    /// <summary>
    /// Aim direction, starting diagonally at (-1, 0, -1). UpdateAiming rotates it only about the Y
    /// axis, and it is flattened and normalized wherever it is used to place a point.
    /// </summary>
    protected Vector3 m_direction = new Vector3(-1, 0, -1);
    protected bool m_lookForTarget = true;
    protected Unit m_lastTarget;
    /// <summary>
    /// Target position sampled by UpdateTarget. While it is null, aiming, warning,
    /// GetDistanceToTarget and ThrowBullet all do nothing.
    /// </summary>
    protected Vector3? m_lastTargetPosition;
    /// <summary>
    /// Filled by Shoot and then assigned to the shell in ThrowBullet, so Shoot's path setup must
    /// happen first.
    /// </summary>
    protected Shell.ShellPathInfos m_shellPathInfos;

    public TowerAoeMonoBehavior TurretMono;

    /// <summary>
    /// Starts the loop sound on a false-to-true change and stops it on true-to-false. The field
    /// starts true with no sound handle, so the loop only begins after LookForTarget is switched
    /// off and on again.
    /// </summary>
    public override bool LookForTarget
    {
        get { return m_lookForTarget; }
        set
        {
            if (!m_lookForTarget && value)
            {
                PlayingLoopingSound = true;
            }
            else if (m_lookForTarget && !value)
            {
                PlayingLoopingSound = false;
            }

            m_lookForTarget = value;
        }
    }

    /// <summary>
    /// Playing state is inferred from whether a loop handle is held. Setting the value it already
    /// has does nothing, so start and stop cues never repeat.
    /// </summary>
    public bool PlayingLoopingSound
    {
        get { return m_soundLoop != null; }
        set
        {
            if (value && !PlayingLoopingSound)
            {
                AudioController.Play("Fol_Veh_TurretGen_Start");
                m_soundLoop = AudioController.Play("Fol_Veh_TurretGen_Lp");
                return;
            }

            if (!value && PlayingLoopingSound)
            {
                if (m_soundLoop != null) m_soundLoop.Stop();
                AudioController.Play("Fol_Veh_TurretGen_Stop");
                m_soundLoop = null;
            }
        }
    }

    public GameObject WarningObject { get { return m_warningObject; } }

    /// <summary>
    /// UpdateTarget must run first, because aiming and warning read the m_lastTargetPosition it
    /// refreshes in the same tick.
    /// </summary>
    public override void LogicUpdate(bool stopMove, float dt)
    {
        if (IsDead)
            return;

        UpdateTarget(dt);
        UpdateAiming(dt);
        UpdateWarning(dt);
        UpdateWarningArea(dt);

        if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour)
        {
            StringBuilder stringBuilder = Utility.GetLogBuilder();
            stringBuilder.AppendFormat("Turret {0} state hash {1} baseHash{2} dirHash{3}", Index, GetStateHash(), base.GetStateHash(),m_direction.GetStateHash());
            LockStep.LSDeterminismTester.LogLogicBehaviour(stringBuilder.ToString(), 0);
        }
    }

    void UpdateTarget(float dt)
    {
        if (!LookForTarget)
            return;

        FindTarget(dt);

        if (Target == null)
        {
            m_lastTargetPosition = null;
            return;
        }

        m_lastTargetPosition = Target.Position;
    }

    /// <summary>
    /// Measures from targetPos to the impact point, found by walking m_warningDistance along the
    /// flattened aim. Example: at the origin with aim (-1, 0, -1) and distance 10, that point is
    /// about (-7.07, 0, -7.07).
    /// </summary>
    public float GetDistanceToTarget(Vector3 targetPos)
    {
        if (!LookForTarget || m_lastTargetPosition == null)
            return 0;

        var dir = m_direction;
        dir.y = 0;
        dir.Normalize();

        Vector3 warningDist = Position + dir * m_warningDistance;

        return Vector3.Distance(targetPos, warningDist);
    }

    void UpdateWarning(float dt)
    {
        if (!LookForTarget || m_lastTargetPosition == null)
            return;

        var direction = m_lastTargetPosition.Value - Position;
        direction.y = 0;
        float distanceToTarget = direction.magnitude;
        // Moves at most WarningSpeed * dt per tick and snaps once it is within one step. Example:
        // speed 15 and dt 0.1 give a step of 1.5, so 10 heading for 20 becomes 11.5, while 19
        // snaps straight to 20.
        float delta = distanceToTarget - m_warningDistance;
        float increment = dt * TurretMono.WarningSpeed;
        if (delta > increment)
        {
            m_warningDistance += increment;
        }
        else if (delta < -increment)
        {
            m_warningDistance -= increment;
        }
        else
        {
            m_warningDistance = distanceToTarget;
        }
    }

    void UpdateAiming(float dt)
    {
        if (!LookForTarget || m_lastTargetPosition == null)
            return;

        Vector3 direction = m_lastTargetPosition.Value - Position;
        float delta = GenericTool.AngleSigned(m_direction, direction, Vector3.up);
        float rotationSpeed = GetBattleStatsByBasicValue(CorePlayStatsAttributeType.Turret_VeerSpeed, TurretMono.MaxRotationSpeed).FloatValue;
        // Turns at most rotationSpeed * dt degrees about Y per tick, and uses the exact remaining
        // angle when it is smaller. Example: speed 2 and dt 0.1 allow 0.2 degrees, so a gap of
        // -0.1 closes at once. The speed is the Turret_VeerSpeed stat, with MaxRotationSpeed as
        // its basic value.
        float increment = rotationSpeed * dt;
        float angle = 0;
        if (Mathf.Abs(delta) > increment)
        {
            angle = increment * Mathf.Sign(delta);
        }
        else
        {
            angle = delta;
        }

        m_direction = Quaternion.AngleAxis(angle, Vector3.up) * m_direction;
    }

    void UpdateWarningArea(float dt)
    {
        // Circles are shown only to the locally controlled faction, and only when that faction
        // differs from this turret's.
        var playerSquad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId);
        if (playerSquad == null || playerSquad.FactionsId == Squad.FactionsId)
        {
            TurretMono.ObjWarningCircle.SetActive(false);
            TurretMono.ObjAttackCircle.SetActive(false);
            return;
        }

        var range = GetGuardRange();
        // Detection reaches WarningOffset past the guard range, but the circle is scaled to twice
        // the guard range alone. Example: range 20 with offset 10 reacts to units within 30 and
        // scales the circle to 40.
        var u = Unit.FindClosestUnit(Position, playerSquad.Units, range + TurretMono.WarningOffset);
        if (u == null)
        {
            TurretMono.ObjWarningCircle.SetActive(false);
            TurretMono.ObjAttackCircle.SetActive(false);
            return;
        }
        else
        {
            TurretMono.ObjWarningCircle.SetActive(true);
            TurretMono.ObjWarningCircle.transform.localScale = Vector3.one * range * 2;
            TurretMono.ObjWarningCircle.renderer.material.color = Color.red;
            TurretMono.ObjAttackCircle.SetActive(true);
        }
    }

    public override void Stop()
    {
    }

    public override void InitializePosition(Vector3 position)
    {
        GameObject.transform.position = position;
        Position = position;
        TurretMono = GameObject.GetComponent<TowerAoeMonoBehavior>();
    }

    public override void Shoot()
    {
        var attackDist = m_warningDistance;
        var dir = m_direction;
        dir.y = 0;
        dir.Normalize();
        Vector3 attackSourcePos = this.Position + dir * attackDist;

        // Control points: the start sits 2 out and 3 up, with its handle 5 further and 2 higher.
        // The end handle sits 1 back toward the turret and 8 up.
        m_shellPathInfos.PositionStart = this.Position + dir * 2 + new Vector3(0, 3, 0);
        m_shellPathInfos.AnchorStart = m_shellPathInfos.PositionStart + dir * 5 + new Vector3(0, 2, 0);

        m_shellPathInfos.PositionEnd = attackSourcePos;
        m_shellPathInfos.AnchorEnd = m_shellPathInfos.PositionEnd - dir + new Vector3(0, 8, 0);

        const float sections = 18;
        // With 18 sections, i runs from 2 to 17, spawning 16 markers at t = 2/18 through 17/18.
        for (int i = 2; i < sections; i++)
        {
            var p = Vectrosity.VectorLine.GetBezierPoint3D(ref m_shellPathInfos.PositionStart, ref m_shellPathInfos.AnchorStart, ref m_shellPathInfos.PositionEnd, ref m_shellPathInfos.AnchorEnd, i / sections);
            PoolManager.Spawn("ShootLine", p, Quaternion.identity);
        }

        ThrowBullet();
        if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour)
        {
            StringBuilder stringBuilder = Utility.GetLogBuilder();
            stringBuilder.AppendFormat("Turret {0} Shoot", Index);
            LockStep.LSDeterminismTester.LogLogicBehaviour(stringBuilder.ToString(),0);
        }
    }

    void ThrowBullet()
    {
        if (m_lastTargetPosition == null)
            return;

        var dir = m_direction;
        dir.y = 0;
        dir.Normalize();

        float attackDist = m_warningDistance;
        Vector3 attackSourcePos = this.Position;
        attackSourcePos.y = 1;

        attackSourcePos = attackSourcePos + new Vector3(0, 0.1f, 0);

        var shell = CorePlayManager.Instance.ShootMgr.ShootShell(attackSourcePos, Vector3.one, "shell");
        shell.factionId = Squad.FactionsId;
        float speed = 1000f;
        // Lifetime is distance over a fixed speed, so a warning distance of 20 gives 0.02 seconds.
        shell.LifeTime = attackDist / speed;
        shell.DamagingAreaRadius = TurretMono.BulletArea;

        shell.PathInfos = m_shellPathInfos;
        shell.Initialize(this);

        Target = null;
    }

    /// <summary>
    /// Keeps the current Target if it can still be shot, otherwise the remembered m_lastTarget,
    /// otherwise runs a fresh search. Only a fresh search overwrites m_lastTarget, and it stores
    /// null when nothing is found.
    /// </summary>
    public void FindTarget(float dt)
    {
        if (CanTargetBeShooted(Target))
            return;

        //也许当前炮塔所攻击的目标已经死亡，假如炮塔又遇到之前所攻击到的目标，则锁定该目标
        if (CanTargetBeShooted(m_lastTarget))
        {
            Target = m_lastTarget;
            return;
        }

        Target = GetTopPriorTargetInRange(this, GetGuardRange(), true);
        m_lastTarget = Target;
    }

    /// <summary>
    /// Adds the warning distance in hundredths, so 12.347 contributes 1235.
    /// </summary>
    public override int GetStateHash()
    {
        var hash = base.GetStateHash();
        hash += m_direction.GetStateHash();
        hash += Mathf.RoundToInt(m_warningDistance * 100f);
        return hash;
    }
}
