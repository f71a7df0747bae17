/*
 * Drives a sniper aim point through three states: it circles a tower while idle, chases a target
 * once one is in range, and fires a direct or area hit before reloading. Start subscribes
 * LogicUpdate to the core-play logic message, and OnDestroy unsubscribes it. m_curentTimer is
 * shared by all states, and each transition resets it. The position lives in a MemoryValue whose
 * CurValue feeds movement, shooting and SniperLaserRender.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LockStep;

public class SniperLaser : MonoBehaviour
{
    public enum SniperLaserState
    {
        Idle,
        Attack,
        Reloading
    }

    public float LaserToTargetSpeed = 2f;
    public float Weight = 25f;
    public float Delay = 0.25f;

    public SniperLaserState State = SniperLaserState.Idle;

    public float ShootSafeTime = 1f; 
    public float ShootFrequency = 2f;
    public float LaserRange = 7;
    public Vector3 TowerPosition;
    public Material aim_Mat;
    public Material aim_Mat_Shadow;
    public float ReloadTimer = 0.5f;
    public int LazerIndex = 0;

    public exSprite Center;
    public float DamageRange = 3;

    public Unit Source;
    public float squareSize = 1.0f / 3.0f;

    public MemoryValue<Vector3> m_position = new MemoryValue<Vector3>();
    public Vector3 m_lastConfirmPosition;
    public Vector3 m_lastAim = Vector3.zero;
    public Vector3 m_lastDirection = Vector3.zero;
    public List<float> heights = new List<float>(300);
    public SniperLaserRender m_render;
    public Unit m_target;
    public float m_timeDelayShoot;
    public float m_curentTimer;
    public GameObject AimCursor;
    public bool m_killed;

    void Start()
    {        
        AimCursor = transform.GetChild(0).gameObject;
        Center.color = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
        // Staggers lasers by index. With Delay 0.25, laser 2 adds 0.5 s to each shooting window.
        m_timeDelayShoot = LazerIndex * Delay;
        m_position.Value = this.gameObject.transform.position;
        m_render = new SniperLaserRender(this, m_position.CurValue,Source.Squad.FactionsId);
        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);        
        m_lastConfirmPosition = Vector3.zero;
    }

    public void Initialize()
    { 
        // Randomizes the starting point on the idle circle, because the same timer is the angle
        // fed to cos and sin in LogicUpdate.
        m_curentTimer = LSRandom.value * 100f;
    }

    void LogicUpdate(float dt)
    {
        if (m_killed)
            return;
        
        Unit target = FindTarget();
        if (State == SniperLaserState.Idle)
        {
            m_curentTimer += dt; 
            // While idle the timer is the orbit angle in radians. The aim point circles
            // TowerPosition at radius LaserRange, advancing one radian per second of dt.
            MoveToPosition(new Vector3(Mathf.Cos(m_curentTimer), 0, Mathf.Sin(m_curentTimer)) * LaserRange + TowerPosition,dt);
            // With no target, the angle wraps to 0 once it passes ShootFrequency - ShootSafeTime +
            // delay. With the defaults at index 0, that limit is 2 - 1 + 0 = 1.
            if (target != null)
                StartAttack(target);
            else
            if (m_curentTimer > ShootFrequency - ShootSafeTime + m_timeDelayShoot)
                m_curentTimer = 0;

            m_render.CheckOnScreen();
        }

        if (State == SniperLaserState.Attack)
        {
			if(target == null)
				StopAttack();

            if (m_target.IsDead)
            {
                StopAttack();
            }
            else
            {
                if (m_render.m_line == null)
                    m_render.CreateLines();

                // After this threshold the laser stops following the target and stays pinned to
                // the last confirmed aim point until the shot.
                bool shootInThePast = m_curentTimer > ShootFrequency - ShootSafeTime + m_timeDelayShoot;

                if (!shootInThePast)
                {
                    // While tracking, the countdown only advances when the target is within 6
                    // units of the aim point, so a distant laser must close in first.
                    if ((m_target.Position - m_position.CurValue).magnitude < 6)
                        m_curentTimer += dt;

                    MoveToPosition(m_target.Position, dt);                                
                }
                else
                {
                    m_position.Value = m_lastConfirmPosition;
                    m_curentTimer += dt;
                }
            }

            // With the defaults at index 0, tracking stops once the timer passes 1 and the shot
            // fires once it passes 2.
            if (m_curentTimer > ShootFrequency + m_timeDelayShoot)
            {
                m_curentTimer -= ShootFrequency + m_timeDelayShoot;
                ShootAt(m_position.CurValue);
            }
        }

        if(State == SniperLaserState.Reloading)
        {
            m_curentTimer += dt;
            // After ReloadTimer (0.5 s by default) the laser returns to Idle with the timer at 0,
            // which also restarts the orbit angle.
            if(m_curentTimer>ReloadTimer)
            {
                StopAttack();

            }
        }
    }

    void MoveToPosition(Vector3 aim,float dt)
    {
        aim = aim + new Vector3(0.22f, 0, 0.25f);

        Vector3 direction = aim - m_position.CurValue;
        float distance = direction.magnitude;
        if (distance!=0)
            direction.Normalize();         
        // A distant aim is approached by blending the new direction into m_lastDirection at Weight
        // to 1 (25:1 by default), which smooths turns. The step is scaled by dt*60. Within
        // LaserToTargetSpeed of the aim, the point snaps onto it.
        if(distance > LaserToTargetSpeed)
        {
            m_lastDirection = (m_lastDirection * Weight + direction) / (Weight + 1);
            m_position.Value = m_position.CurValue + LaserToTargetSpeed * m_lastDirection * dt * 60;           
        }
        else
        {
            m_position.Value = aim;
        }

        // Attack restores this value once tracking stops.
        m_lastConfirmPosition = m_position.CurValue;
    }


    void ShootAt(Vector3 position)
    {
        AudioController.Play("Fight_Veh_Sniper_Shoot_Target_Rnd");

        // The sneer check runs first because its result decides whether the bullet deals area
        // damage.
        bool hitSneer = ShootMercenarySneer(position);
        Vector3 bulletPos = TowerPosition - position;
        bulletPos.y = 0;
        bulletPos.Normalize();
        float bulletPosTowerOffset = 1.1f;
        // The bullet starts 1.1 units from the impact point, stepped back toward the tower on the
        // ground plane.
        Vector3 bulletStart = position + bulletPosTowerOffset * bulletPos;
        InvisibleBullet lazerBullet = ShootInvisibleBullet(bulletStart, "InvisibleBullet");
        lazerBullet.factionId = Source.Squad.FactionsId;
        lazerBullet.LifeTime = 0f;
        lazerBullet.DamagingAreaRadius = DamageRange;
        lazerBullet.IsAoeDamage = !hitSneer;
        lazerBullet.Initialize(Source, m_target, LazerIndex);

        bulletStart += new Vector3(-1.16f, 0, -1.01f);
        GameObject go = PoolManager.Spawn(Resources.Load("Feedbacks/LittleExplosion") as GameObject, position, Quaternion.identity);
        go.GetComponent<SpriteColorSwitcher>().enabled = true;
        // Every shot moves the laser to Reloading with the timer cleared.
        m_curentTimer = 0;
        State = SniperLaserState.Reloading;
    }

    bool ShootMercenarySneer(Vector3 position)
    {
        bool directHit = false;

        // A direct hit applies only to a living MercenaryVersion3Sneer target whose horizontal
        // distance to the impact point is within DamageRange. Both sides are compared as squares.
        MercenaryVersion3Sneer sneer = m_target as MercenaryVersion3Sneer;
        if (sneer == null || sneer.IsDead == true)
            directHit = false;
        else
        if (GenericTool.GetDistanceWithoutYSq(position, m_target.Position) <= DamageRange * DamageRange)
        {
            directHit = true;
            sneer.TakeDirectShoot();
        }
        return directHit;
    }

    public InvisibleBullet ShootInvisibleBullet(Vector3 spawnPos, string name)
    {
        GameObject bulletGo = PoolManager.Spawn(Resources.Load("Soldiers/InvisibleBullet") as GameObject);
        bulletGo.transform.position = spawnPos;
        bulletGo.SetActive(true);
        bulletGo.name = name;
        return bulletGo.GetComponent<InvisibleBullet>();
    }

    public void StartAttack(Unit soldiersInRange)
    {
        m_target = soldiersInRange;
        State = SniperLaserState.Attack;
        m_curentTimer = 0;
    }

    Unit FindTarget()
    {
        // Targets are searched from TowerPosition, not from the laser's own position, within
        // LaserRange, among the source squad's squadsInRange.
        return Unit.GetTargetsOrderedByPriority(Source, TowerPosition, (FInt)LaserRange, Source.Squad.squadsInRange);
    }

    public void StopAttack()
    {
        State = SniperLaserState.Idle;
        m_curentTimer = 0;
    }

    public void Kill()
    {         
        // The m_killed flag stops LogicUpdate from doing work, while the message listener stays
        // registered until OnDestroy.
        m_render.Kill();
        m_killed = true;
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }
}
