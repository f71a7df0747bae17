/*
 * Base soldier unit that walks along a navmesh path and fires at its highest-priority target.
 * SetDestination asks NavPathWrapper for a path and keeps its corners as waypoints. Each
 * LogicUpdate moves the soldier on the ground plane toward the current waypoint at its MoveSpeed
 * stat and advances through the list. RenderStateUpdate then hands position and facing to the
 * render, which subclasses supply through LoadRender when Initialize runs.
 */
using System.Collections.Generic;

/// <summary>
/// 单个作战单位。
/// 时间单位一律用秒
/// 长度单位一律用米
/// </summary>
public class BattleSoldier : Unit
{
    protected BattleSoldierRender m_render;

    protected const float BulletSpeedMin = 40;
    protected const float BulletSpeedMax = 80;

    int m_currentWaypoint;
    UnityEngine.Vector3[] m_waypoints;
    /// <summary>
    /// Facing on the horizontal plane. Walking and aiming both update it, and each
    /// RenderStateUpdate reads it as the look rotation.
    /// </summary>
    UnityEngine.Vector3 m_direction = new UnityEngine.Vector3(-1f, 0, -1f);
    /// <summary>
    /// A single BulletParameter instance that every Shoot call overwrites and reuses.
    /// </summary>
    BulletParameter bullet = new BulletParameter();
    public override float Spacing
    {
        get {
            return 2.0f;
        }
    }

    public override float Radius
    {
        get {
            return 2.5f;
        }
    }

    public override bool HasDestination
    {
        get
        {
            return m_waypoints != null;
        }
    }

    public override void Initialize()
    {
        InitRender();
    }

    public virtual void InitRender()
    {
        m_render = LoadRender();
    }

    public virtual BattleSoldierRender LoadRender()
    {
        return null;
    }

    public override void LogicUpdate(bool stopMove, float dt)
    {
        if (IsDead)
        {
            return;
        }
        if (null != m_waypoints)
        {
            // A path that is already used up is cleared here without calling the render's Stop.
            if (m_currentWaypoint >= m_waypoints.Length)
            {
                m_waypoints = null;
                return;
            }
            UnityEngine.Vector3 target = m_waypoints[m_currentWaypoint];
            UnityEngine.Vector3 directionAndDistance = target - Position;
            directionAndDistance.y = 0;        // Patch for walking on the slope.
            m_direction = directionAndDistance.normalized;
            float distance = directionAndDistance.magnitude;
            float moveSpeed = GetBattleStats(CorePlayStatsAttributeType.MoveSpeed, 0);        // Calculate real-time move speed
            float speed = moveSpeed * dt;
            // Compares the squared horizontal distance with the squared step length to avoid a
            // square root. Distance 5, MoveSpeed 10 and dt 0.1 give a 1 m step and ratio 0.2, so
            // the soldier covers a fifth of the way and keeps walking.
            if (GenericTool.GetDistanceWithoutYSq(target, Position) > speed * speed)
            {
                float ratio = speed / distance;
                Position = new UnityEngine.Vector3(Position.x + ratio * directionAndDistance.x, 0, Position.z + ratio * directionAndDistance.z);
                m_render.Walk();
            }
            else
            {

                // Within one step the soldier snaps onto the waypoint, so it never overshoots.
                // Reaching the last waypoint clears the path and stops the walk animation.
                Position = new UnityEngine.Vector3(target.x, 0, target.z);
                m_currentWaypoint++;
                if (m_currentWaypoint >= m_waypoints.Length)
                {
                    m_waypoints = null;
                    m_render.Stop();
                }
            }
        }
    }

    public override void RenderStateUpdate(float dt)
    {
        base.RenderStateUpdate(dt);
        m_render.LogicPosition.Value = Position;
        m_render.LogicRotation.Value = UnityEngine.Quaternion.LookRotation(m_direction);
    }

    public override void Stop()
    {
        m_waypoints = null;
        m_render.Stop();
    }

    public override bool SetDestination(UnityEngine.Vector3 destination)
    {
        destination.y = 0;
        // A unit that cannot move reports success and leaves its path and destinations untouched.
        if (!CanMove)
        {
            return true;
        }
        m_currentWaypoint = 0;
        bool result = NavPathWrapper.CalculatePath(Position, destination, SoldiersManager.NavmeshPassableMask);
        TheoryDestination = destination;
        if (result)
        {
            UnityEngine.Vector3[] corners = NavPathWrapper.corners;
            if (corners.Length >= 2)
            {
                m_waypoints = new UnityEngine.Vector3[corners.Length - 1];
                // Skips the first corner and takes the last corner as Destination. This can differ
                // from the requested point, which TheoryDestination keeps.
                System.Array.Copy(corners, 1, m_waypoints, 0, corners.Length - 1);
                destination = m_waypoints[m_waypoints.Length - 1];
            }
            else
            {
                // Fewer than two corners leave no waypoint to walk to, so the call counts as a
                // failure.
                m_waypoints = null;
                result = false;
            }
        }
        else
        {
            m_waypoints = null;
        }
        Destination = destination;
        return result;

    }

    public override void FindTarget(List<Squad> squadsInRange)
    {
        // The squad list passed in is ignored; the target comes from the shared priority search.
        Target = GetTopPriorTargetInRange(this);
    }

    public override void Shoot()
    {
        if (this.IsDead)
            return;
        if (Target != null)
        {

            // Aim and bullet direction are flattened to the ground plane, and the soldier turns to
            // face the target.
            UnityEngine.Vector3 aimDir = Target.GetHitPosition() - this.Position;
            aimDir.y = 0;
            float aimDirDistance = aimDir.magnitude;
            m_direction = aimDir.normalized;
            UnityEngine.Vector3 bulletPosition = this.Position;
            bulletPosition.y = 1.5f;
            float speed = LockStep.LSRandom.Range(BulletSpeedMin, BulletSpeedMax);
            bullet.speed = speed;
            bullet.lifeTime = 0.0f;
            bullet.size = 2.0f;
            CorePlayManager.Instance.ShootMgr.AddShoot(bullet, bulletPosition, this, Target, 0, aimDirDistance, m_direction, "shootYellow");
            // Adds the AttackRate stat to ShootTimer after each shot. With no target, nothing is
            // fired and nothing is added.
            ShootTimer += GetBattleStats(CorePlayStatsAttributeType.AttackRate, 0);
        }
    }

    protected override void InternalHit()
    {
        base.InternalHit();
        m_render.Hit();
    }

    protected override void InternalKill()
    {
        base.InternalKill();
        m_render.Kill();
        Destroy();
    }
}
