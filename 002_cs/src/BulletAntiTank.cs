/*
 * Steers a homing anti-tank rocket on the logic-update tick: it launches at a random angle off the
 * given direction, speeds up, turns toward the target with a growing turn rate, and explodes once
 * within range. Initial subscribes LogicUpdate and passes position, source, target and attack
 * index to the PartBullet. Each tick moves Bullet.Position and copies it to the transform. Explode
 * deals damage through the PartBullet and squashes tank-type targets. DestroySelf then spawns the
 * explosion, returns the object to the pool and unsubscribes.
 */
using System.Collections.Generic;
using LockStep;
using UnityEngine;

public class BulletAntiTank : MonoBehaviour, IBullet, IPartsContainerHolder
{
    /// <summary>
    /// Shared by all rockets: each tank's scale at its first hit, so later hits can restore it
    /// before stretching again.
    /// </summary>
    private static Dictionary<Unit, Vector3> s_initialScales = new Dictionary<Unit, Vector3>();

    private float m_noForceTimer;

    private float m_speed;
    private float m_offsetPositionTimer;
    private float m_angle;
    private float m_angleSpeed;
    private float m_timerSmoke;

    private GameObject m_visual;
    private bool m_isWorking = true;

    public Unit Target;

    /// <summary>
    /// Last known target position and radius, so the rocket still flies to that spot and detonates
    /// there after Target becomes null.
    /// </summary>
    public Vector3 m_lastTargetPosition;
    public float m_lastTargetCylinderSize;
    public Vector3 InitialDirection;

    private IPartsContainer m_partsContainer = new PartsContainer();

    public IPartsContainer PartsContainer
    {
        get { return m_partsContainer; }
    }

    public PartBullet Bullet
    {
        get { return PartsContainer.GetPart<PartBullet>(); }
    }

    private void Awake()
    {
        PartsContainer.AddPart<PartBullet>();
        m_visual = transform.FindChild("Visual").gameObject;
    }

    /// <summary>
    /// Call this each time the object comes from the pool. It re-adds the LogicUpdate listener that
    /// DestroySelf removes and resets the working flag.
    /// </summary>
    public void Initial(Vector3 direction, Unit source, Unit target, int attackIndex)
    {
        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
        m_isWorking = true;

        Bullet.Initial(transform.position, source, target, attackIndex, this);

        Target = target;
        InitialDirection = direction;

        m_angle = Mathf.Atan2(InitialDirection.z, InitialDirection.x);
        // Random launch spread of up to 60 degrees either side of the given direction.
        m_angle += LSRandom.Range(-Mathf.PI / 3f, Mathf.PI / 3f);

        // Starting speed is between 30 and 45. LogicUpdate adds 5 per second up to 50, so a rocket
        // starting at 30 reaches the cap after 4 seconds.
        m_speed = LSRandom.Range(30, 45);
        m_angleSpeed = 1;
        m_noForceTimer = 0f;

        SetRotation();

        m_visual.transform.localRotation = Quaternion.Euler(new Vector3(30f, 45f, 0f));
        m_visual.transform.localPosition = new Vector3(0f, 1.5f, 0f);
    }

    private void LogicUpdate(float dt)
    {
        m_timerSmoke -= dt;
        if (m_timerSmoke < 0)
        {
            m_timerSmoke = Random.Range(0.01f, 0.03f);
            GameObject smoke = PoolManager.Spawn("AntiTankSmoke", m_visual.transform.position, Quaternion.Euler(0f, 0f, 0f));
            smoke.GetComponentInChildren<SpriteAnimable>().PlayAnimation("Default");
            smoke.transform.localScale = Vector3.one*Random.Range(0.8f, 1.3f);
        }

        SetRotation();

        m_noForceTimer -= dt;
        m_speed += dt*5;
        m_angleSpeed += dt;

        if (m_speed > 50)
            m_speed = 50;

        var newDirection = new Vector3(Mathf.Cos(m_angle), 0f, Mathf.Sin(m_angle));
        Bullet.Position += dt*m_speed*newDirection;
        // Bobs the visual between heights 1 and 3. m_offsetPositionTimer advances 1.5π per second,
        // so the sine repeats every 2/3 second.
        m_visual.transform.localPosition = new Vector3(m_visual.transform.localPosition.x,
                                                       Mathf.Sin(m_offsetPositionTimer*2f) + 2f,
                                                       m_visual.transform.localPosition.z);

        if (m_noForceTimer > 0f)
        {
            transform.position = Bullet.Position;
            return;
        }

        m_offsetPositionTimer += dt*1.5f*Mathf.PI;

        if (Target != null)
        {
            m_lastTargetPosition = Target.Position;
			m_lastTargetCylinderSize = Target.CylinderSize.FloatValue;
        }

        // Measured from the transform's position of the previous tick, because the transform only
        // moves to Bullet.Position on the next line.
        var direction = m_lastTargetPosition - transform.position;
        var distance = direction.magnitude;

        transform.position = Bullet.Position;

        // The detonation radius is the target's cylinder size, but at least 3.25: a size of 2
        // gives 3.25, and a size of 5 gives 5.
        float range = m_lastTargetCylinderSize;
        if (range < 3.25)
        {
            range = 3.25f;
        }

        if (distance < range)
        {
            Explode();
        }
        else
        {
            direction.Normalize();
            var targetAngle = Mathf.Atan2(direction.z, direction.x);
            var distAngle = GenericTool.GetDistanceAngle(targetAngle, m_angle);

            // Turns only when off by more than 0.1 radians, at π·1.5·m_angleSpeed radians per
            // second. m_angleSpeed starts at 1 and gains 1 per second, so after 2 seconds the
            // rocket turns 4.5π radians per second.
            if (System.Math.Abs(distAngle) > 0.1f)
            {
                m_angle += Mathf.PI*dt*Mathf.Sign(distAngle)*1.5f*m_angleSpeed;
            }
        }
    }

    private void SetRotation()
    {
        m_visual.transform.localRotation = Quaternion.Euler(30f, 45f, (m_angle - Mathf.PI/4f)*Mathf.Rad2Deg);
    }

    private void Explode()
    {
        AudioController.Play("Fight_Merc_Antitank_Impact_Rnd");

        if (Target != null)
        {
            Bullet.DoDamageToBindedTarget();

            if (IsTank(Target))
            {
                // The first hit on a tank records its scale. Later hits reset to the recorded
                // scale before tweening, so overlapping stretches do not build on each other.
                if (!s_initialScales.ContainsKey(Target))
                {
                    s_initialScales[Target] = Target.GameObject.transform.localScale;
                }
                else
                {
                    Target.GameObject.transform.localScale = s_initialScales[Target];
                }
                var scaleVector = s_initialScales[Target];
                scaleVector.y *= 1.2f;
                // Stretches the tank 20% in height over 0.05 seconds, then plays back once.
                var twscale = TweenScale.Begin(Target.GameObject, 0.05f, scaleVector);
                twscale.style = UITweener.Style.PingPongOnce;
            }
        }

        DestroySelf();
    }

    public bool IsTank(Unit enemy)
    {
        switch (enemy.PartBattleUnitInfo.UnitSubType)
        {
            case cs.EnmCorpsType.TANK:
            case cs.EnmCorpsType.ROTOTANK:
            case cs.EnmCorpsType.VAN:
                return true;
            default:
                return false;
        }
    }

    public void DestroySelf()
    {
        var pos = transform.position;
        // The explosion sits at the rocket's ground position at a fixed height of 4.3, is doubled
        // in size, and gets a random sprite roll and a 0.6–1 sprite scale.
        Vector3 posExplosion = new Vector3(pos.x, 4.3f, transform.position.z);
        var explosion = GameObjectExtension.Instantiate("Feedbacks/Explosion", posExplosion, Quaternion.Euler(new Vector3(30f, 45f, 0)));
        explosion.transform.localScale *= 2f;
        explosion.transform.FindChild("SpriteObject").localRotation = Quaternion.Euler(0f, 0f, Random.Range(0, 360));
        explosion.transform.FindChild("SpriteObject").localScale = Vector3.one*Random.Range(0.6f, 1f);
        m_isWorking = false;

        // The object goes back to the pool instead of being destroyed, so the listener must be
        // removed here. OnDestroy covers real destruction.
        GetComponent<PoolObject>().Despawn();
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    public bool IsWorking()
    {
        return m_isWorking;
    }
}
