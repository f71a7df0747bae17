/*
 * Drives a homing missile from the "MSG_COREPLAY_LOGIC_UPDATE" message, subscribed in Start and
 * removed in OnDestroy. It accelerates straight along InitialDirection until TimeBeforeTargeting
 * runs out. It then turns toward TargetGameObject at a bounded rate. Within 2 units of the target,
 * or once the target is gone, it explodes. Explosion stops further updates and destroys the target
 * object. A coroutine then waits LifeTime seconds, grounds the missile, plays effects and destroys
 * it.
 */
using System;
using System.Collections;
using UnityEngine;

public class Missile : MonoBehaviour
{
    private enum State
    {
        Targeting = 0,
        Explosing
    } ;

    public  GameObject TargetGameObject;
    public  Vector3    InitialDirection;
    /// <summary>
    /// At 180 m/s², the speed goes from 0 to MaxSpeed 60 in one third of a second.
    /// </summary>
    public  float      Acceleration = 180; // in m/s^2
    public  float      MaxSpeed = 60; // in m/s
    public  float      RotationSpeed = 360.0f;
    public  int        Damage;
    public  int        DamagingAreaRadius;
    public  int        LifeTime;
    public  float      TimeBeforeTargeting;
    public  bool       SmokeActivated;

    private State      m_currentState = State.Targeting;
    private float      m_speed;
    private Vector3    m_position;
    private GameObject m_visual;
    private float      m_timerSmoke;

    /// <summary>
    /// Speed starts at 0 along InitialDirection. A child named "Capsule" must exist, since smoke
    /// spawns at its position.
    /// </summary>
    void Start()
    {
        transform.rotation = Quaternion.LookRotation(InitialDirection);
        m_speed = 0.0f;
        m_position = transform.position;

        m_visual = transform.FindChild("Capsule").gameObject;
        m_currentState = State.Targeting;

        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    private void LogicUpdate(float dt)
    {
        // Once exploding, the missile ignores logic ticks while the coroutine runs.
        if (m_currentState != State.Targeting)
        {
            return;
        }

        if (SmokeActivated)
        {
            m_timerSmoke -= dt;
            if (m_timerSmoke < 0)
            {
                // A puff spawns every 0.01 to 0.03 s, scaled randomly between 0.8 and 1.3.
                m_timerSmoke = UnityEngine.Random.Range(0.01f, 0.03f);
                var smokeObject = GameObjectExtension.Instantiate("Mercenaries/AntiTankSmoke", m_visual.transform.position, Quaternion.Euler(0, 0, 0));
                smokeObject.transform.localScale = Vector3.one * UnityEngine.Random.Range(0.8f, 1.3f);
            }
        }

        TimeBeforeTargeting -= dt;

        m_speed += dt*Acceleration;
        if (m_speed > MaxSpeed)
        {
            m_speed = MaxSpeed;
        }

        // During the launch delay it flies straight with no homing.
        if(TimeBeforeTargeting > 0)
        {
            m_position += dt*m_speed*(transform.rotation*(Vector3.forward));
            transform.position = m_position;
            return;
        }

        if (TargetGameObject == null)
        {
            Explode();
            return;
        }

        var direction = TargetGameObject.transform.position - transform.position;
        var targetRotation = Quaternion.LookRotation(direction);

        float angle = Quaternion.Angle(transform.rotation, targetRotation);
        // Limits turning to RotationSpeed·dt degrees per tick. With angle 90, dt 0.02 and 360
        // deg/s, the ratio is 7.2/90, or 0.08, so the missile turns 7.2 degrees. Small angles
        // clamp to 1 and the missile snaps onto the target.
        float ratioStep = Math.Min(dt*RotationSpeed/angle, 1f);
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, ratioStep);

        m_position += dt*m_speed*(transform.rotation*(Vector3.forward));
        transform.position = m_position;

        // Uses the distance measured before this tick's move.
        if (direction.magnitude < 2.0f)
        {
            Explode();
        }
    }

    /// <summary>
    /// The state change stops homing. LifeTime is passed as the burst delay, and destroyAfterBurst
    /// is true, so the missile object is destroyed after the burst.
    /// </summary>
    private void Explode()
    {
        AudioController.Play("Fight_Merc_Antitank_Impact_Rnd");

        StartCoroutine(Explode(this, Damage, DamagingAreaRadius, LifeTime, true));
        m_currentState = State.Explosing;
        GameObject.Destroy(TargetGameObject);
    }

    static IEnumerator Explode(MonoBehaviour behavior, int damage, float area, float burstDelay, bool destroyAfterBurst)
    {
        yield return new WaitForSeconds(burstDelay);

        // Drops the missile to y = 0 so the explosion sits on the ground.
        behavior.transform.position += new Vector3(0, -behavior.transform.position.y, 0);

        AudioController.Play("Fight_Veh_Gen_Target_Rnd");
        DoDamage(behavior, damage, area, burstDelay, destroyAfterBurst);

        // center explosion of fx
        var centeringOffset = new Vector3(-0.34f, -0.21f, -0.9f);
        GameObjectExtension.Instantiate("Feedbacks/TankExplosion",
                                        new Vector3(behavior.transform.position.x, 0, behavior.transform.position.z) + centeringOffset,
                                        Quaternion.identity);
        if (destroyAfterBurst)
        {
            UnityEngine.Object.Destroy(behavior.gameObject);
        }
    }

	/// <summary>
	/// Only logs an error message.
	/// </summary>
	static void DoDamage(MonoBehaviour behavior, int damage, float area, float burstDelay, bool destroyAfterBurst)
	{
		Logger.LogError("No damage. Need to refactor");
	}

    void OnDestroy()
    {
        // Unsubscribes so the message system no longer calls LogicUpdate on the destroyed missile.
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }
}
