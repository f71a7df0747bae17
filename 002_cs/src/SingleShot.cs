/*
 * Fires one shell from a boss tank at a fixed ground point. Assigning ShootTarget records the
 * target's position and starts aiming. Update then turns the turret, waits out a prepare
 * animation, fires, and returns true once back at None. The Bezier path is computed once, when aim
 * is reached, and kept in m_shellPathInfos. The shell fired later therefore follows the same arc
 * the feedback lines draw.
 */
using System;

using UnityEngine;
using Vectrosity;

public class SingleShot : IShoot
{
  public enum AnimationState
  {
    None,
    Aiming,
    Shooting
  };

  AnimationState m_animationState;
  Unit m_unit;
  BossMonoBehavior m_bossMonoBehavior;
  SingleShotMonoBehavior m_singleShotMonoBehavior;
  /// <summary>
  /// Filled when aiming completes and read by ThrowBullet.
  /// </summary>
  Shell.ShellPathInfos m_shellPathInfos;
  bool m_initialized = false;
  Vector3 m_shootTarget;

  public SingleShot(SingleShotMonoBehavior singleShotMonoBehavior)
  {
    m_singleShotMonoBehavior = singleShotMonoBehavior;
    m_animationState = AnimationState.None;
  }

  public string Name { get { return m_singleShotMonoBehavior.Name; } }

  public Unit ShootTarget
  {
    set {
      // Only the position is kept, so later movement of the target is not followed.
      m_shootTarget = value.Position;
      m_animationState = AnimationState.Aiming;
    }
  }

  public void Initialize(Unit unit, BossMonoBehavior bossMonoBehavior)
  {
    m_unit = unit;
    m_bossMonoBehavior = bossMonoBehavior;
    m_initialized = true;
  }

  public bool Update(float dt)
  {
    if(!m_initialized)
    {
      Logger.LogError("SingleShot not initialized");
      // Returns true, the same value as a finished shot, without touching any state.
      return true;
    }

    if(m_animationState == AnimationState.Aiming)
      UpdateAiming(dt);
    else if(m_animationState == AnimationState.Shooting)
      UpdateShooting(dt);

    return m_animationState == AnimationState.None;
  }

  void UpdateAiming(float dt)
  {
    // Within 0.1 units horizontally nothing happens and the state stays Aiming.
    Vector3 direction = m_shootTarget - m_unit.Position;
    direction.y = 0;
    float distance = direction.magnitude;

    if(distance < 0.1f)
      return;

    Vector3 currentRotation, targetDirection;
    currentRotation = m_singleShotMonoBehavior.transform.rotation.eulerAngles;
    targetDirection = Quaternion.LookRotation(direction).eulerAngles;
    // The yaw to the target relative to this behaviour's world rotation, comparable with the
    // turret's local yaw.
    targetDirection -= currentRotation;
    // The turret turns until it is within 5 degrees. Once it is, the else branch does all the
    // one-time setup in that same tick.
    if(Mathf.Abs(targetDirection.y - m_bossMonoBehavior.Turret.transform.localRotation.eulerAngles.y) % 360 > 5f)
    {
      m_bossMonoBehavior.Turret.transform.localRotation =
        Quaternion.RotateTowards(m_bossMonoBehavior.Turret.transform.localRotation, Quaternion.Euler(targetDirection), dt * m_bossMonoBehavior.RotationSpeed);
    }
    else
    {
      AudioController.Stop("Fol_Veh_TankGen_Turret_Lp");
      AudioController.Play("Fol_Veh_TankGen_Turret_Stop");
      AudioController.Play("Fight_Veh_Tank0" + m_bossMonoBehavior.TankLevel + "_Shoot");

      // The marker is lifted 0.1 units above the target and removed after the length of its first
      // and third sprite animations.
      GameObject _go = GameObjectExtension.Instantiate("TargetTank", m_shootTarget + new Vector3(0.0f, 0.1f, 0.0f), Quaternion.identity);
      _go.AddComponent<DestroyDelay>();
      _go.GetComponent<DestroyDelay>().TimeToLive_s = _go.GetComponentInChildren<SpriteAnimable>().Animations[0].AnimDuration + _go.GetComponentInChildren<SpriteAnimable>().Animations[2].AnimDuration;
      _go.GetComponentInChildren<SpriteAnimable>().DefaultAnimation = "TankShoot";
      _go.GetComponentInChildren<SpriteAnimable>().enabled = true;

      _go.transform.localScale = new Vector3(m_singleShotMonoBehavior.TargetScale, m_singleShotMonoBehavior.TargetScale, m_singleShotMonoBehavior.TargetScale);

      Logger.Log("Timer animation tank");
      // UpdateShooting fires only once this animation is no longer on the unit.
      m_unit.Animations.Add(new TankPrepareShootAnimation());

      m_animationState = AnimationState.Shooting;

      // Show load animation
      direction = m_shootTarget - m_unit.Position;
      direction.y = 0;
      direction.Normalize();

      GameObject tankLoad = GameObjectExtension.Instantiate("TankLoad", m_bossMonoBehavior.CanonPosition.position, Quaternion.Euler(30f, 45f, 0));
      tankLoad.transform.localScale *= m_singleShotMonoBehavior.TankLoadScale;
      tankLoad.transform.parent = m_bossMonoBehavior.CanonPosition;
      tankLoad.transform.localPosition += m_bossMonoBehavior.TankLoadOffset;

      // Show feedback lines
      m_shellPathInfos.PositionStart = m_unit.Position + (direction * 6) + new Vector3(0, 3 + m_bossMonoBehavior.HeightShoot, 0);
      m_shellPathInfos.AnchorStart = m_shellPathInfos.PositionStart + direction * 5 + new Vector3(0, 2, 0);
      m_shellPathInfos.PositionEnd = m_shootTarget;
      m_shellPathInfos.AnchorEnd = m_shellPathInfos.PositionEnd - direction + new Vector3(0, 8, 0);

      // One marker per whole unit of distance: 7.5 units gives markers at i = 1 to 7.
      float nbLines = distance;
      for(int i = 1; i < nbLines; ++i)
      {
        // feedback horizontal
        Vector3 feedbackPoint = VectorLine.GetBezierPoint3D(ref m_shellPathInfos.PositionStart, ref m_shellPathInfos.AnchorStart, ref m_shellPathInfos.PositionEnd, ref m_shellPathInfos.AnchorEnd, i / nbLines);
        GameObjectExtension.Instantiate("Feedbacks/ShootLine", feedbackPoint, Quaternion.identity);
      }

      nbLines = distance;
      for(int i = 1; i < nbLines; ++i)
      {
        // Vertical
        Vector3 feedbackPoint = m_unit.Position + direction * i;
        GameObjectExtension.Instantiate("Feedbacks/ShadowLine", new Vector3(feedbackPoint.x, 0, feedbackPoint.z), Quaternion.identity);
      }
    }
  }

  void UpdateShooting(float dt)
  {
    // The shot fires once, on the first tick after the animation is gone, and the state then ends.
    if(m_unit.GetAnimation<TankPrepareShootAnimation>() == null)
    {
      ThrowBullet();
      m_animationState = AnimationState.None;
    }
  }

  void ThrowBullet()
  {

    Vector3 direction = m_shootTarget - m_unit.Position;
    direction.y = 0;
    float distance = direction.magnitude;
    direction.Normalize();

    // Recoil: the body is tipped to 5 degrees of pitch and tweened back to its previous rotation
    // over 0.1 s.
    Quaternion oldRotation = m_unit.GameObject.transform.rotation;
    m_unit.GameObject.transform.rotation = Quaternion.Euler(5, m_unit.GameObject.transform.rotation.eulerAngles.y, m_unit.GameObject.transform.rotation.eulerAngles.z);
    TweenRotation.Begin(m_unit.GameObject, 0.1f, oldRotation);
    // The turret is pushed one unit away from the target and tweened back to a zero position over
    // 0.5 s.
    m_bossMonoBehavior.Turret.transform.position -= direction;
    TweenPosition.Begin(m_bossMonoBehavior.Turret, 0.5f, Vector3.zero);

    Quaternion oldRotation2 = m_bossMonoBehavior.Turret.transform.localRotation;
    m_bossMonoBehavior.Turret.transform.localRotation = Quaternion.Euler(-5, m_bossMonoBehavior.Turret.transform.localRotation.eulerAngles.y, m_bossMonoBehavior.Turret.transform.localRotation.eulerAngles.z);
    // The turret is pitched to -5 degrees and tweened over 0.2 s to a yaw-only rotation, dropping
    // its pitch and roll.
    oldRotation2.eulerAngles = new Vector3(0, oldRotation2.eulerAngles.y, 0);
    TweenRotation.Begin(m_bossMonoBehavior.Turret, 0.2f, oldRotation2);

    Vector3 positionStart = m_unit.Position + new Vector3(0, m_bossMonoBehavior.HeightShoot, 0);
    Vector3 scale = new Vector3(m_singleShotMonoBehavior.BulletScale, m_singleShotMonoBehavior.BulletScale, m_singleShotMonoBehavior.BulletScale);

    Shell shell = CorePlayManager.Instance.ShootMgr.ShootShell(positionStart, scale, "TankBullet");
    // With the default BulletSpeedMax of 65, a 13-unit shot lives 0.2 s.
    shell.LifeTime = distance / m_singleShotMonoBehavior.BulletSpeedMax;
    shell.DamagingAreaRadius = m_singleShotMonoBehavior.DamageRadius;
    shell.PathInfos = m_shellPathInfos;
    shell.Initialize(m_unit);
    // Clears the unit's target and restarts its shoot timer from the AttackRate stat.
    m_unit.Target = null;
    m_unit.ShootTimer = m_unit.GetBattleStats(CorePlayStatsAttributeType.AttackRate);
  }
}
