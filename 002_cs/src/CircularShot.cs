/*
 * Fires a boss tank's spiral volley. Assigning ShootTarget resets the volley and starts the turret
 * turning. Each Update call then moves a state machine from turning to loading to shooting, and
 * returns true once the state is back at None. Initialize must run before ShootTarget is assigned,
 * because the setter reads the boss's RotationSpeed. While shooting, UpdateTargets lays one ground
 * marker per interval along a widening spiral, ThrowBullet fires one shell per interval at those
 * markers in order, and UpdateTurnTurret sweeps the turret, all three sharing the same interval
 * and rotation sign.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Vectrosity;

public class CircularShot : IShoot
{
  /// <summary>
  /// The phases run in this order, and Update treats None as finished.
  /// </summary>
  public enum AnimationState
  {
    None,
    Turret_To_Target,
    BulletLoading,
    Shooting,
  };

  /// <summary>
  /// Both timers are primed to a full interval when loading ends, so the first marker and the first
  /// shell come on the first shooting tick that can take them.
  /// </summary>
  float m_timeSinceLastTarget;
  float m_timeSinceLastBullet;
  float m_timeBetweenBullet;
  int m_currentBulletIndex = 0;
  readonly CircularShotMonoBehavior m_circularShotMonoBehavior;
  AnimationState m_animationState;

  Unit m_unit;
  BossMonoBehavior m_bossMonoBehavior;
  bool m_initialized = false;
  /// <summary>
  /// This is fixed when ShootTarget is assigned. Later the live position of m_unitTarget is
  /// compared with it to choose the sweep direction.
  /// </summary>
  Vector3 m_shootTarget;

  Unit m_unitTarget;

  /// <summary>
  /// These are the markers laid so far, and shell i flies to entry i.
  /// </summary>
  List<Vector3> m_targets = new List<Vector3>();

  /// <summary>
  /// Holds +1 or -1 and multiplies every yaw step of both the turret sweep and the spiral.
  /// </summary>
  int m_rotationSign;

  float m_totalRotation = 0;

  /// <summary>
  /// Degrees still to sweep. It counts down from m_totalRotation.
  /// </summary>
  float m_currentTurretRotationAngle = 0;

  public CircularShot(CircularShotMonoBehavior circularShotMonoBehavior)
  {
    m_circularShotMonoBehavior = circularShotMonoBehavior;
    m_animationState = AnimationState.None;
  }

  public string Name { get { return m_circularShotMonoBehavior.Name; } }

  public Unit ShootTarget
  {
    set {
      m_unitTarget = value;
      m_shootTarget = value.Position;
      m_animationState = AnimationState.Turret_To_Target;
      // The interval is the time the turret needs to turn one bullet's angle. For example, 10
      // degrees at 50 degrees per second gives 0.2 s, and with 8 bullets the total sweep is 80
      // degrees.
      m_timeBetweenBullet = m_circularShotMonoBehavior.AngleBetweenBullet / m_bossMonoBehavior.RotationSpeed;
      m_totalRotation = m_circularShotMonoBehavior.AngleBetweenBullet * m_circularShotMonoBehavior.BulletCount;
      m_currentBulletIndex = 0;
      m_targets.Clear();
      m_currentTurretRotationAngle = m_totalRotation;
    }
  }

  public bool Update(float dt)
  {
    // Returns true, the same value as a finished volley, without touching any state.
    if(!m_initialized)
    {
      Logger.LogError("CircularShot not initialized");
      return true;
    }

    if(m_animationState == AnimationState.Turret_To_Target)
      TurretToTarget(dt);
    else if(m_animationState == AnimationState.BulletLoading)
      BulletLoading(dt);
    else if(m_animationState == AnimationState.Shooting)
      UpdateShooting(dt);

    return m_animationState == AnimationState.None;
  }

  public void Initialize(Unit unit, BossMonoBehavior bossMonoBehavior)
  {
    m_unit = unit;
    m_bossMonoBehavior = bossMonoBehavior;
    m_initialized = true;
  }

  void TurretToTarget(float dt)
  {
    // Only the horizontal offset counts. Within 0.1 units this tick does nothing and the state is
    // left as it is.
    Vector3 direction = m_shootTarget - m_unit.Position;
    direction.y = 0;
    float distance = direction.magnitude;

    if(distance < 0.1f)
      return;

    Vector3 currentRotation, targetDirection;
    currentRotation = m_circularShotMonoBehavior.transform.rotation.eulerAngles;
    targetDirection = Quaternion.LookRotation(direction).eulerAngles;
    // targetDirection becomes the yaw to the target relative to this behaviour's world rotation,
    // so it can be compared with the turret's local yaw.
    targetDirection -= currentRotation;
    // The turret turns by at most RotationSpeed*dt degrees per tick until the gap is within 5
    // degrees. Loading then runs on the next Update.
    if(Mathf.Abs(targetDirection.y - m_bossMonoBehavior.Turret.transform.localRotation.eulerAngles.y) % 360 > 5f)
    {
      m_bossMonoBehavior.Turret.transform.localRotation =
        Quaternion.RotateTowards(m_bossMonoBehavior.Turret.transform.localRotation, Quaternion.Euler(targetDirection), dt * m_bossMonoBehavior.RotationSpeed);
    }
    else
      m_animationState = AnimationState.BulletLoading;
  }

  void BulletLoading(float dt)
  {
    Vector3 direction = m_shootTarget - m_unit.Position;
    direction.y = 0;
    float distance = direction.magnitude;

    if(distance < 0.1f)
      return;

    AudioController.Stop("Fol_Veh_TankGen_Turret_Lp");
    AudioController.Play("Fol_Veh_TankGen_Turret_Stop");
    AudioController.Play("Fight_Veh_Tank0" + m_bossMonoBehavior.TankLevel + "_Shoot");

    Vector3 targetToBossUnit = m_unitTarget.Position - m_unit.Position;
    Vector3 targetToShootTarget = m_shootTarget - m_unit.Position;
    // This is the negated y component of the cross product of the aim point and the target's
    // current position, both taken relative to the boss. Example: aim point (0,0,1) and target now
    // at (1,0,0) give 0*0 − 1*1 = −1, negated to +1, so yaw increases toward where the target
    // moved. A zero result, from an unmoved or in-line target, falls back to 1.
    m_rotationSign = Math.Sign((targetToShootTarget.x * targetToBossUnit.z - targetToShootTarget.z * targetToBossUnit.x)) * -1;
    m_rotationSign = m_rotationSign != 0 ? m_rotationSign : 1;

    Logger.Log("Timer animation tank");
    // UpdateShooting holds both fire and the turret sweep until this animation is gone from the
    // unit.
    m_unit.Animations.Add(new TankPrepareShootAnimation());

    // The state changes here. The rest of the method only spawns visuals and primes the timers.
    m_animationState = AnimationState.Shooting;

    // Show load animation
    direction = m_shootTarget - m_unit.Position;
    direction.y = 0;
    direction.Normalize();

    GameObject tankLoad = GameObjectExtension.Instantiate("TankLoad", m_bossMonoBehavior.CanonPosition.position, Quaternion.Euler(30f, 45f, 0));
    tankLoad.transform.localScale *= m_circularShotMonoBehavior.TankLoadScale;
    tankLoad.transform.parent = m_bossMonoBehavior.CanonPosition;
    tankLoad.transform.localPosition += m_bossMonoBehavior.TankLoadOffset;

    // Show feedback lines
    Shell.ShellPathInfos shellPathInfos;
    // This is the same Bezier shape ThrowBullet gives each shell: the start sits 6 units ahead and
    // 3 units above HeightShoot, and the anchors are raised so the arc climbs and then drops onto
    // the target.
    shellPathInfos.PositionStart = m_unit.Position + (direction * 6) + new Vector3(0, 3 + m_bossMonoBehavior.HeightShoot, 0);
    shellPathInfos.AnchorStart = shellPathInfos.PositionStart + direction * 5 + new Vector3(0, 2, 0);
    shellPathInfos.PositionEnd = m_shootTarget;
    shellPathInfos.AnchorEnd = shellPathInfos.PositionEnd - direction + new Vector3(0, 8, 0);

    // One marker is drawn per whole unit of distance. At 7.5 units, i runs from 1 to 7 and samples
    // the curve at i/7.5. Under 1 unit, none are drawn.
    float nbLines = distance;
    for(int i = 1; i < nbLines; ++i)
    {
      // feedback horizontal
      Vector3 feedbackPoint = VectorLine.GetBezierPoint3D(ref shellPathInfos.PositionStart, ref shellPathInfos.AnchorStart, ref shellPathInfos.PositionEnd, ref shellPathInfos.AnchorEnd, i / nbLines);
      GameObjectExtension.Instantiate("Feedbacks/ShootLine", feedbackPoint, Quaternion.identity);
    }

    nbLines = distance;
    for(int i = 1; i < nbLines; ++i)
    {
      // Vertical
      Vector3 feedbackPoint = m_unit.Position + direction * i;
      // Shadow marks lie on the ground at y = 0, one every unit along the line.
      GameObjectExtension.Instantiate("Feedbacks/ShadowLine", new Vector3(feedbackPoint.x, 0, feedbackPoint.z), Quaternion.identity);
    }

    m_timeSinceLastTarget = m_timeBetweenBullet;
    m_timeSinceLastBullet = m_timeBetweenBullet;
    m_currentBulletIndex = 0;
  }

  /// <summary>
  /// Markers keep being laid while the prepare animation plays, but shells and the sweep wait for
  /// it to end.
  /// </summary>
  void UpdateShooting(float dt)
  {
    UpdateTargets(dt);

    if(m_unit.GetAnimation<TankPrepareShootAnimation>() == null)
    {
      ThrowBullet(dt);
      UpdateTurnTurret(dt);
    }
  }

  void ThrowBullet(float dt)
  {
    m_timeSinceLastBullet += dt;
    // The timer drops by one interval rather than resetting, so leftover time carries over. At
    // most one shell is fired per tick.
    if(m_timeSinceLastBullet < m_timeBetweenBullet || m_currentBulletIndex >= m_circularShotMonoBehavior.BulletCount) return;
    m_timeSinceLastBullet -= m_timeBetweenBullet;

    // UpdateTargets lays the entry for this index, and it runs earlier in the same tick.
    Vector3 target = m_targets[m_currentBulletIndex];

    Vector3 direction = target - m_unit.Position;
    direction.y = 0;
    float distance = direction.magnitude;
    direction.Normalize();

    Vector3 positionStart = m_unit.Position + new Vector3(0, m_bossMonoBehavior.HeightShoot, 0);
    Shell.ShellPathInfos shellPathInfos;
    shellPathInfos.PositionStart = m_unit.Position + (direction * 6) + new Vector3(0, 3 + m_bossMonoBehavior.HeightShoot, 0);
    shellPathInfos.AnchorStart = shellPathInfos.PositionStart + direction * 5 + new Vector3(0, 2, 0);
    shellPathInfos.PositionEnd = target;
    shellPathInfos.AnchorEnd = shellPathInfos.PositionEnd - direction + new Vector3(0, 8, 0);

    string name = "TankBullet" + m_currentBulletIndex;
    Vector3 scale = new Vector3(m_circularShotMonoBehavior.BulletScale, m_circularShotMonoBehavior.BulletScale, m_circularShotMonoBehavior.BulletScale);

    Shell shell = CorePlayManager.Instance.ShootMgr.ShootShell(positionStart, scale, name);
    // The lifetime comes from the flat distance: 50 units at BulletSpeedMax 100 gives 0.5 s.
    shell.LifeTime = distance / m_circularShotMonoBehavior.BulletSpeedMax;
    shell.DamagingAreaRadius = m_circularShotMonoBehavior.DamageRadius;
    shell.PathInfos = shellPathInfos;
    shell.Initialize(m_unit);
    m_unit.ShootTimer = m_unit.GetBattleStats(CorePlayStatsAttributeType.AttackRate);

    ++m_currentBulletIndex;

    // The last shell ends the volley and clears the unit's target. UpdateTurnTurret can also end
    // it once the sweep angle is used up.
    if(m_currentBulletIndex >= m_circularShotMonoBehavior.BulletCount)
    {
      m_unit.Target = null;
      m_animationState = AnimationState.None;
    }
  }

  void UpdateTurnTurret(float dt)
  {
    if(m_currentTurretRotationAngle > 0)
    {
      // At RotationSpeed 50 and dt 0.02 the turret turns 1 degree per tick, so an 80-degree sweep
      // takes 1.6 s, the same as 8 intervals of 0.2 s. The final step can overshoot by less than
      // one step.
      float rotateAngle = dt * m_bossMonoBehavior.RotationSpeed;
      Vector3 eulerAngles = m_bossMonoBehavior.Turret.transform.localRotation.eulerAngles;
      m_bossMonoBehavior.Turret.transform.localRotation = Quaternion.Euler(eulerAngles.x, eulerAngles.y + (rotateAngle * m_rotationSign), eulerAngles.z);
      m_currentTurretRotationAngle -= rotateAngle;
    }
    else
    {
      m_animationState = AnimationState.None;
    }
  }

  void UpdateTargets(float dt)
  {
    m_timeSinceLastTarget += dt;
    if(m_timeSinceLastTarget >= m_timeBetweenBullet && m_targets.Count < m_circularShotMonoBehavior.BulletCount)
    {
      m_timeSinceLastTarget -= m_timeBetweenBullet;
      // The first marker is the aim point. Each later one is the previous marker rotated about the
      // boss by AngleBetweenBullet in the sweep direction.
      Vector3 target = m_targets.Count == 0 ? m_shootTarget : (Quaternion.Euler(new Vector3(0,m_circularShotMonoBehavior.AngleBetweenBullet * (m_rotationSign), 0)) * (m_targets[m_targets.Count - 1] - m_unit.Position) + m_unit.Position);
      // Every marker, the first included, is pushed outward by SpiralDistance, so the radius
      // grows. A point 10 units away becomes 12, and the next becomes 14.
      target += (target - m_unit.Position).normalized * m_circularShotMonoBehavior.SpiralDistance;
      
      var _go = GameObjectExtension.Instantiate("TargetTank", target + new Vector3(0.0f, 0.1f, 0.0f), Quaternion.identity);
      _go.AddComponent<DestroyDelay>();
      // The marker destroys itself after the combined length of its first and third sprite
      // animations.
      _go.GetComponent<DestroyDelay>().TimeToLive_s = _go.GetComponentInChildren<SpriteAnimable>().Animations[0].AnimDuration + _go.GetComponentInChildren<SpriteAnimable>().Animations[2].AnimDuration;
      _go.GetComponentInChildren<SpriteAnimable>().DefaultAnimation = "TankShoot";
      _go.GetComponentInChildren<SpriteAnimable>().enabled = true;

      _go.transform.localScale = new Vector3(m_circularShotMonoBehavior.TargetScale, m_circularShotMonoBehavior.TargetScale, m_circularShotMonoBehavior.TargetScale);
      m_targets.Add(target);
    }
  }
}
