/*
 * Drives a flying mercenary that hovers over its squad and casts a shadow. When DalleInRange
 * reports a trap, it becomes invulnerable and unfocusable and heads for the nearest trap
 * GetDallesInRange picked. Once its riveting timer passes 0.5, ShootEnumerator walks it to the
 * trap and plays the shot. Then it either starts again on another trap or ResetLineSquad returns
 * it to the squad and sets ShootDone, which ends the cycle. Normal targeting and shooting are
 * suppressed while riveting. UpdateFly and UpdateY turn the timers into a height offset every
 * tick.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Framework;

/// <summary>
/// Tuning values read through MercenariesManager.Instance.AntiDalleInfos. The ranges are compared
/// as squared distances.
/// </summary>
[Serializable]
public class MercenaryAntiDalleInfos : MercenaryBehaviourInfos
{
    [Header("AI Design")]
    public float DetectionRange = 100;
    public float HeightFromGround = 2;
    public float MaxAreaEffectLength = 20;
    public float ShootingDistance = 2;
    public float SpeedAction = 1;
    public float SpeedBack = 1.25f;
}

/// <summary>
/// 佣兵:防地雷
/// </summary>
public class MercenaryAntiDalle : Mercenary
{
    /// <summary>
    /// None covers the approach phase. Shooting lasts while the coroutines run. ShootDone means
    /// ResetLineSquad has finished.
    /// </summary>
    enum AntiMineState
    {
        None,
        Shooting,
        ShootDone
    }
    private float m_lastDistance;
    private bool m_initialized;

    private DalleTrapFieldBehavior m_dallesToDestroy;
    
    private List<DalleTrapFieldBehavior> m_dalles;
    
    bool m_isRiveting;
    float m_rivetingTimer;
    float m_flyingTimer;
    
    AntiMineState m_state;

	GameObject m_shadow;

	public MercenaryAntiDalle()
	{
		
	}

    private float m_targetY;
    private float m_currentY;
    /// <summary>
    /// Vertical speed, kept between 5 and 15 units per second by UpdateY.
    /// </summary>
    private float m_ySpeed = 5;

    private Vector3 m_currentDestination;

    /// <summary>
    /// Runs on the first LogicUpdate. It copies the global trap list into a new list, so traps
    /// added later are not seen, and spawns the shadow object.
    /// </summary>
    void InitializeMercenary()
    {
        m_initialized = true;
        m_dalles = new List<DalleTrapFieldBehavior>(DalleTrapFieldBehavior.DalleList);
		
		m_shadow = GameObjectExtension.Instantiate("ShadowCircle", Position, Quaternion.Euler(30, 45, 0));
	}

	public override void FindTarget(List<Squad> squadsInRange)
    {
        if (!m_isRiveting)
        {
            base.FindTarget(squadsInRange);
        }
    }

	public override void Shoot()
	{
		if (!m_isRiveting)
		{
			base.Shoot();
		}
	}
    GameObject m_preparingShoot;

    void StartRiveting()
    {
        m_isRiveting = true;
        m_rivetingTimer = 0;
        m_flyingTimer = 0;
        m_state = AntiMineState.None;
        Invulnerable = true;
        Focusable = false;

        // Passing the trap position to the base SetDestination path search sends the unit toward
        // it.
        m_currentDestination = m_dallesToDestroy.transform.position;
        base.SetDestination(m_currentDestination);
    }

    void EndRiveting()
    {
        Invulnerable = false;
        Focusable = true;
        // Leaving the timer at 0.5 keeps the unit at full lift (3 units) after riveting. It then
        // decays at dt × 0.5 per tick, so the lift takes one second to fall to zero.
        m_rivetingTimer = 0.5f;
        m_isRiveting = false;
    }

    void UpdateFly(float dt)
    {
        var Infos = MercenariesManager.Instance.AntiDalleInfos;

        // Height is HeightFromGround plus a 0.5-unit sine bob. While invulnerable it adds a sine
        // arc of 3 × sin(timer × π); otherwise it adds a linear 3 × timer / 0.5, e.g. timer 0.25
        // gives 1.5.
        if (Invulnerable)
        {
            m_targetY = Mathf.Sin(m_rivetingTimer * Mathf.PI) * 3 + Infos.HeightFromGround + Mathf.Sin(m_flyingTimer * Mathf.PI) * 0.5f;
        }
        else
        {
            m_targetY = Mathf.Sin(m_flyingTimer * Mathf.PI) * 0.5f + Infos.HeightFromGround + 3 * m_rivetingTimer / 0.5f;
        }
        
        UpdateY(dt);
    }

    /// <summary>
    /// 抗地雷兵
    /// </summary>
    public override void LogicUpdate(bool stopMove, float dt)
    {       
        if (!m_initialized)
        {
            InitializeMercenary();
        }
        if (IsDead)
        {
            base.LogicUpdate(stopMove, dt);
            return;
        }

        m_flyingTimer += dt;
        UpdateFly(dt);
        if (!m_isRiveting)
        {
            // The decay pauses while a shot sequence is marked Shooting.
            if (m_rivetingTimer > 0 && m_state != AntiMineState.Shooting)
            {
                m_rivetingTimer -= dt * 0.5f;
            }
            if (DalleInRange())
            {
                GetDallesInRange();
                StartRiveting();
                TweenAlpha.Begin(m_shadow, 0.23f, 0.33f);
            }
            base.LogicUpdate(stopMove, dt);
            return;
        }

        Vector3 riveterPosition = Vector3.zero;
        
        if (m_rivetingTimer > 0.4f)
        {
            if (m_state != AntiMineState.Shooting)
            {
                m_flyingTimer += dt;
            }
            riveterPosition.y = Mathf.Sin(m_flyingTimer * Mathf.PI) * 0.5f;
        }

        // The timer grows by dt × 5, so it passes 0.5 after about 0.1 s of riveting. The shot
        // coroutine is started only once, because the state leaves None.
        if (m_rivetingTimer > 0.5f && m_state == AntiMineState.None)
        {
            m_state = AntiMineState.Shooting;
            GameKernel.StartMonoCoroutine(ShootEnumerator());
            base.LogicUpdate(stopMove, dt);
            return;
        }
        if (m_state == AntiMineState.Shooting)
        {
            base.LogicUpdate(stopMove, dt);
            return;
        }
        m_rivetingTimer += dt * 5;

        // ShootDone is set by ResetLineSquad. Ending here restores vulnerability and focusability.
        if (m_state == AntiMineState.ShootDone)
        {
            EndRiveting();
        }
        
        base.LogicUpdate(stopMove, dt);
    }
    
    /// <summary>
    /// Moves the current height toward the target at 10 × the gap, clamped to 5–15 per second.
    /// Example: a gap of 2 gives 20, clamped to 15; at dt 0.05 that is a 0.75 step. It snaps when
    /// the gap is smaller than one step.
    /// </summary>
    void UpdateY(float dt)
    {
        float dist = m_targetY - m_currentY;
        m_ySpeed = Mathf.Clamp(Mathf.Abs(dist * 10), 5, 15);
        float distXdt = m_ySpeed * dt;
        if (Mathf.Abs(dist) > Mathf.Abs(distXdt))
        {
            m_currentY += Mathf.Sign(dist) * distXdt;
        }
        else
        {
            m_currentY = m_targetY;
        }
        DrawingOffset = new Vector3(DrawingOffset.x, m_currentY, DrawingOffset.z);
    }

    public override void RenderStateUpdate(float dt)
    {
        base.RenderStateUpdate(dt);
        if (m_shadow != null)
        {
            // The shadow stays on the ground (y 0.5) under the unit's XZ position, whatever the
            // hover height.
            m_shadow.transform.position = new Vector3(Position.x, 0.5f, Position.z);
        }
    }

    IEnumerator ShootEnumerator()
    {
        var Infos = MercenariesManager.Instance.AntiDalleInfos;
		if (m_dallesToDestroy == null)
		{
			yield break;
		}
		
		// Outside DetectionRange the target is dropped with a log line, and the unit goes straight
		// back to the squad.
		if ((m_dallesToDestroy.transform.position - Position).sqrMagnitude < Infos.DetectionRange * Infos.DetectionRange)
		{
			m_currentDestination = m_dallesToDestroy.transform.position;
			base.SetDestination(m_currentDestination);
			// Re-issues the destination every 0.1 s until the waypoints are used up.
			while (IsMoving())
			{
				base.SetDestination(m_currentDestination);
				yield return new WaitForSeconds(0.1f);
			}
			

			AudioController.Play("Gui_Click_Gen");
			Animations.Add(new UnitAnimationExpulse("PrepareShoot", 0.2f, 0.6f, 10, 0, 1));

			yield return new WaitForSeconds(0.16f);

			// After the short wind-up it checks again. If another trap qualifies, riveting
			// restarts and no return trip is started.
			if (DalleInRange())
			{
				GetDallesInRange();
				StartRiveting();
				yield break;
			}
			else
			{
				m_dallesToDestroy = null;
			}
		}
		else
        {
            Logger.Log("too far");
            m_dallesToDestroy = null;
        }

        // m_isReseting keeps a second ResetLineSquad from starting while one is running.
        if (!m_isReseting)
        {
			GameKernel.StartMonoCoroutine(ResetLineSquad());
		}
    }
    
	bool m_isReseting = false;
	/// <summary>
	/// Follows the squad's middle point, re-targeting every 0.1 s as the squad moves. On arrival it
	/// sets ShootDone and fades the shadow back to full alpha.
	/// </summary>
	IEnumerator ResetLineSquad()
	{
		var Infos = MercenariesManager.Instance.AntiDalleInfos;

		m_isReseting = true;

		Vector3 middle = Squad.MiddleOfSoldierSquad;

        base.SetDestination(middle);
        yield return new WaitForSeconds(0.1f);
        

		while (IsMoving())
		{
			// If squad moved, update our destination.
			middle = Squad.MiddleOfSoldierSquad;
            base.SetDestination(middle);
            yield return new WaitForSeconds(0.1f);
        }
        
		m_state = AntiMineState.ShootDone;

		TweenAlpha.Begin(m_shadow, 0.3f, 1);
		m_isReseting = false;
    }

    bool DalleInRange()
    {
        Logger.LogError("This function is not work");
        return false;
    }

    /// <summary>
    /// Picks the nearest trap within DetectionRange, skipping destroyed entries. Candidates count
    /// only while the squad's centre of mass is within MaxAreaEffectLength of this unit. If nothing
    /// qualifies, the previous m_dallesToDestroy is left unchanged.
    /// </summary>
    void GetDallesInRange()
    {
        var Infos = MercenariesManager.Instance.AntiDalleInfos;
        m_lastDistance = float.MaxValue;
        foreach (var dalle in m_dalles)
        {
            if (dalle == null)
                continue;

            float dist = (dalle.transform.position - Position).sqrMagnitude;
            if (dist < Infos.DetectionRange * Infos.DetectionRange)
            {
                // is the mine in the range of the whole squad?
                if ((Squad.CenterOfMass - Position).sqrMagnitude < Infos.MaxAreaEffectLength * Infos.MaxAreaEffectLength)
                {
                    if(dist < m_lastDistance)
                    {
                        m_dallesToDestroy = dalle;
                        m_lastDistance = dist;
                    }
                }             
            }
        }
    }

	protected override void InternalKill()
	{
		// The shadow is hidden before the base kill runs.
		m_shadow.SetActive(false);
		base.InternalKill();
	}

    public override MercenaryBehaviourInfos GetBehaviourInfos()
    {
        return MercenariesManager.Instance.AntiDalleInfos;
    }

}
