/*
 * Canon is a turret that turns toward its current target at a rate-limited speed on each logic
 * tick and fires at full range along the direction it is facing. UpdateTarget keeps the current
 * target or picks a new one and records its position. UpdateAiming then rotates m_direction in the
 * horizontal plane toward that position, by at most the veer speed times dt. GetAngelToTarget and
 * GetDistanckToLine measure how far the aim is from the target or from a given point. Shoot
 * launches a pooled bullet along m_direction, and RenderStateUpdate copies the direction and range
 * to the CanonRender.
 */
using System;
using System.Collections.Generic;
using LockStep;
using UnityEngine;
using cs;
using dataconfig;

internal class Canon : Unit
{
    private CanonRender m_render;
    /// <summary>
    /// This is the turret's logic facing; it starts along the diagonal (-1, 0, -1) and only
    /// UpdateAiming changes it.
    /// </summary>
    private Vector3 m_direction = new Vector3(-1, 0, -1);

    public CanonMonoBehavior CanonMono;
    /// <summary>
    /// This holds the last known target position. It is null when no target was found, and it stays
    /// unchanged while LookForTarget is false.
    /// </summary>
    private Vector3? m_lastTargetPosition = null;
	
	public bool m_lookForTarget = true;

    /// <summary>
    /// Create returns null when no corps config exists for the type and level, so callers must
    /// check the result.
    /// </summary>
    public static Squad Create(int factionsId, Vector3 position, int itemType, int itemUpgrade)
    {
        corpsConfig defenseConfig = ResBinData.Instance.GetCorpsConfig(itemType, itemUpgrade);
        if (defenseConfig == null)
        {
            // Logs the error and creates no squad.
            Debug.LogError(string.Format("defense {0},level {1} create error!!!", (EnmCorpsType)itemType, itemUpgrade));
            return null;
        }
        Squad canonSquad = SoldiersManager.Instance.CreateASquadOfVer2(defenseConfig.unitId, factionsId, UnitTeamType.Computer,
                                                                       position, null, 0, true, string.Empty, false, false, true);
        return canonSquad;
    }
    public override float Spacing => 2f;
    public override float Radius => 2f;    //单位半径      地图格子划分成5的倍数,所以给个偶数挺好的
    public override bool HasDestination => false;

    public override bool LookForTarget
    {
        get
        {
            return m_lookForTarget;
        }
        set
        {
            m_lookForTarget = value;
        }
    }

    private void InitRender(CanonMonoBehavior obj)
    {
        m_render = new CanonRender(obj, this.Position, Squad.FactionsId);
        m_render.LogicRotation.Value = Quaternion.LookRotation(m_direction);
        m_render.AttackRange = GetGuardRange();
    }

    public override void Initialize()
    {
        CanonMono = GameObject.GetComponent<CanonMonoBehavior>();

        CylinderSize = FInt.Create(2.5);

        InitRender(CanonMono);
        m_render.SetPaintingPercent(1.0f);

        // Shooting through the squad is turned off, and the AI named in the unit info is added
        // with a 0.2 argument.
        Squad.DisableShoot = true;
        Squad.AddAI(PartBattleUnitInfo.UnitInfo.AIName, 0.2f);

        m_render.InitHpProgress(this.PartBattleUnitInfo.UnitInfoId, Life.IntValue);
    }

    public override void LogicUpdate(bool stopMove, float dt)
    {
        // The target is refreshed before aiming, so each tick turns toward the position recorded
        // in that same tick.
        UpdateTarget(dt);
        UpdateAiming(dt);
    }

    public override void RenderUpdate()
    {
        base.RenderUpdate();
    }

    private void UpdateTarget(float dt)
    {
		// With targeting off, the stored target position is kept rather than cleared, and aiming
		// pauses.
		if (!LookForTarget)
		{
			return;
		}
        FindTarget(dt);

        if (Target == null)
        {
            m_lastTargetPosition = null;
            return;
        }

        m_lastTargetPosition = Target.Position;
    }

    private void UpdateAiming(float dt)
    {
		if (!LookForTarget || m_lastTargetPosition == null)
		{
			return;
		}
        Vector3 deltaPosition = m_lastTargetPosition.Value - Position;
        deltaPosition.y = 0;
        float angle = GenericTool.AngleSigned(m_direction, deltaPosition, Vector3.up);
        // This step clamps the turn rate. For example, a veer speed of 90 deg/s with dt 0.1 allows
        // 9 degrees, so a 30-degree error turns 9 degrees and a -5-degree error turns exactly -5.
        var f = GetBattleStatsByBasicValue(CorePlayStatsAttributeType.Cannon_VeerSpeed, CanonMono.WarningSpeed);
        float warningSpeed = f.FloatValue;
        float angleThisFrame = warningSpeed * dt;
        float angelRotate = 0;

        if (Mathf.Abs(angle) > angleThisFrame)
        {
            angelRotate = angleThisFrame * Mathf.Sign(angle);
        }
        else
        {
            angelRotate = angle;
        }

        m_direction = Quaternion.AngleAxis(angelRotate, Vector3.up) * m_direction;
    }

    public override void Stop()
    {
    }

    protected override void InternalKill()
    {
        base.InternalKill();
        Squad.Remove(this);
        m_render.Kill();
    }

    protected override void InternalHit()
    {
        // Life and InitialLife are cast to float here. The same ratio drives the health bar and
        // the painting percent.
        float percent = (float)Life / (float)InitialLife;
        m_render.UpdateHpProgress(percent, Life.IntValue);
        m_render.SetPaintingPercent(percent);
        m_render.Hit();
    }

    //射击的最后一部分==此时方向已经瞄准完毕===次方法被上级唯一调用所以也没有参数传递
    public float GetAngelToTarget()
    {
		if (!LookForTarget || m_lastTargetPosition == null)
		{
            return 0f;
		}
        // Unlike UpdateAiming, this leaves y in place. It returns the unsigned angle in degrees.
        Vector3 deltaPosition = m_lastTargetPosition.Value - Position;
        //这个值过小的话，到某值之后就被限制住了
        float angle = GenericTool.AngleSigned(m_direction, deltaPosition, Vector3.up);

        return Mathf.Abs(angle);
    }
    public float GetDistanckToLine(Vector3 pointPosition)
    {
        // This is the perpendicular distance in the xz plane from the point to the firing line. It
        // returns float.MaxValue when the point is beyond guard range from the cannon, or from a
        // spot 0.5 past the range end, or when the cannon is dead.
        Vector3 direction = m_direction;
        direction.y = 0;
        direction.Normalize();
        //这一部分貌似什么时候都是固定的，除非改变基础射程
        Vector3 attackRangePoint = this.Position + direction * GetGuardRange();

        //加强版：最后修改炮台射程，然后算角度就好
        float tan = direction.z / direction.x;
        //解方程：直线点为（X------Z+3.0），与攻击范围的交点
        float coefficientC = attackRangePoint.z - tan * attackRangePoint.x;
        // This is the point-to-line distance for z = tan*x + c. For example, facing +x gives tan 0
        // and c equal to the cannon's z, so the distance is just the z difference.
        float numberator = Mathf.Abs(tan * pointPosition.x - pointPosition.z + coefficientC);
        float denominator = Mathf.Sqrt(tan * tan + 1);

        direction.Normalize();
        float realGuardRange = GetGuardRange() + 0.5f;

        Vector3 showStartPoint = this.Position + direction * realGuardRange;
        Vector3 directionTemp = pointPosition - showStartPoint;
        if (directionTemp.magnitude > GetGuardRange() || (pointPosition - Position).magnitude > GetGuardRange() || IsDead)
        {
            return float.MaxValue;
        }

        float distance = numberator / denominator;
        return distance;
    }

    public override void Shoot()
    {
        float areaSpeed = GetGuardRange();//射击的时候算出来炮台射程
        float bulletMoveSpeed = CanonMono.ShootSpeed;  //子弹射速
        //最终轨迹距离
        float destinationDistance = areaSpeed;
        //攻击时间
        float attackTime = destinationDistance / bulletMoveSpeed;

        //逻辑轨迹方向
        Vector3 direction = m_direction;
        direction.y = 0;
        direction.Normalize();
        //最终地点确定===我改成和射程一样远了，就是最大射程发射，真正威力计算应该是在子弹方便吧，然后子弹应该要修改才对
        Vector3 attackPoint = this.Position + direction * areaSpeed;

        Vector3 springBulletPosition = this.Position;
        // The bullet starts 0.5 above the cannon and is taken from the pool.
        springBulletPosition.y += 0.5f;
        GameObject gameObj = PoolManager.Spawn(Resources.Load("Soldiers/CanonBullet") as GameObject);
        gameObj.transform.position = springBulletPosition;
        gameObj.SetActive(true);
        GameObject havingColorPart = gameObj.transform.FindChild("TW_CannonBallA").gameObject;
        // Both colours are keyed to the controlled player's faction, not to the cannon's faction.
        havingColorPart.renderer.material.SetColor("_MyColor", BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId));
        havingColorPart.renderer.material.SetColor("_TheirColor", BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId));
        MeshRenderer[] renderers = gameObj.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            // Every renderer is switched back on, since a pooled object may come back with
            // renderers disabled.
            renderers[i].enabled = true;
        }

        CanonBullet bullet = gameObj.GetComponent<CanonBullet>(); //获取配置文件中取出的有关子弹的最基本路数据
        bullet.Target = attackPoint;
        bullet.WarningObject = m_render.GetCanonFeedback().WarningObject;
        bullet.Velocity = bulletMoveSpeed * direction;
        bullet.LifeTime = attackTime;
        bullet.AreaDamage = CanonMono.ShootArea;
        bullet.ExplosionOffset = new Vector3(-0.5f, 0, -0.45f);
        bullet.Initialize(this, null);
    }

    public override void ShowWarning()
    {
        m_render.ShowWarning();
    }

    public void FindTarget(float dt)
    {
        // The current target is kept while it can still be shot; otherwise the highest-priority
        // unit in guard range is chosen, which may be null.
        if (CanTargetBeShooted(Target))
        {
            return;
        }

        Target = Unit.GetTopPriorTargetInRange(this, GetGuardRange());
    }

    public override void RenderStateUpdate(float dt)
    {
        base.RenderStateUpdate(dt);
        // The render rotation and range are refreshed on each render-state update, so the view
        // follows m_direction as it changes in logic ticks.
        m_render.LogicRotation.Value = Quaternion.LookRotation(m_direction);
        m_render.AttackRange = GetGuardRange();
    }
}
