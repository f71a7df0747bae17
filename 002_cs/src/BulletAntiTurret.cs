/*
 * Steers a homing anti-turret shell that keeps its position, speed and angle in fixed-point
 * FVector3 and FInt values. It aims at a point in front of a turret, and on impact starts the
 * turret's cork effect. Awake adds the PartBullet and subscribes LogicUpdate, and Initialize sets
 * the launch state. Each tick moves m_position and mirrors it to the transform and to
 * Bullet.Position. Explode plays the squash tween, spawns the explosion and destroys the object,
 * whose OnDestroy unsubscribes.
 */
using System.Collections.Generic;
using LockStep;
using UnityEngine;

public class BulletAntiTurret : MonoBehaviour, IBullet, IPartsContainerHolder
{
    /// <summary>
    /// Shared by all shells: each turret's scale at its first hit.
    /// </summary>
    private static Dictionary<Unit, Vector3> s_initialScales = new Dictionary<Unit, Vector3>();

    public Unit Target;
    public Vector3 InitialDirection;
    public float CorkCooldown;

    private FVector3 m_position;
    private FInt m_speed;
    private FInt m_angle;
    private FInt m_angleSpeed;
    private float m_offsetPositionTimer;

    private GameObject m_visual;

    private float m_timerSmoke;

    private IPartsContainer m_partsContainer = new PartsContainer();
    private bool m_isWorking = true;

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
        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    /// <summary>
    /// LogicUpdate reads m_visual, which is assigned here, so this must run before the first
    /// logic-update message arrives. InitialDirection must be set before the call.
    /// </summary>
    public void Initialize(Unit source, Unit target)
    {
        Bullet.Initial(transform.position, source, target, 0, this);

        m_angle = Mathf.Atan2(InitialDirection.z, InitialDirection.x);
        m_angle += LSRandom.Range(-Mathf.PI / 3f, Mathf.PI / 3f);

        // Speed starts between 30 and 45 and grows 5 per second. Once its integer part exceeds 55,
        // it is set back to 55.
        m_speed = LSRandom.Range(30, 45);
        m_angleSpeed = 1f;
        m_position = new FVector3(transform.position);

        m_visual = transform.FindChild("Visual").gameObject;

        SetRotation();
    }

    private void LogicUpdate(float dt)
    {
        m_timerSmoke -= dt;
        if (m_timerSmoke < 0)
        {
            m_timerSmoke = Random.Range(0.01f, 0.03f);
            GameObject smoke = GameObjectExtension.Instantiate("Mercenaries/AntiTankSmoke", m_visual.transform.position, Quaternion.Euler(0f, 0f, 0f));
            smoke.transform.localScale = Vector3.one * Random.Range(0.8f, 1.3f);

        }

        SetRotation();

        m_speed += (FInt)dt*5;
        m_angleSpeed += dt;

        if (m_speed.IntValue > 55)
            m_speed = 55;

        var newDirection = new Vector3(Mathf.Cos(m_angle.FloatValue), 0f, Mathf.Sin(m_angle.FloatValue));
        m_position += dt*m_speed*new FVector3(newDirection);

        m_visual.transform.localPosition = new Vector3(m_visual.transform.localPosition.x,
                                                       Mathf.Sin(m_offsetPositionTimer*2f) + 2f,
                                                       m_visual.transform.localPosition.z);

        m_offsetPositionTimer += dt*1.5f*Mathf.PI;

        // A missing or dead target makes the shell detonate where it is.
        if (Target == null || Target.Life == 0)
        {
            Explode();
            return;
        }

        Turret target = Target as Turret;

        // Aims 5 units from the turret along its facing direction, at height 4.3. Target is used
        // as a Turret here.
        var targetPosition = Target.Position + target.m_direction.normalized*5f;
        targetPosition = new Vector3(targetPosition.x, 4.3f, targetPosition.z);
        var direction = targetPosition - transform.position;
        // Distance ignores height and is taken from the previous tick's transform position, before
        // the transform moves to m_position.
        var distance = GenericTool.GetDistanceWithoutY(targetPosition, transform.position);

        transform.position = m_position.ToVector3();
        Bullet.Position = m_position.ToVector3();

        // Counts as a hit within half the cylinder size: within 3 for a size of 6.
        if (distance < Target.CylinderSize.FloatValue/2f)
        {
            Explode();
            return;
        }

        direction.Normalize();
        var targetAngle = Mathf.Atan2(direction.z, direction.x);
        var distAngle = GenericTool.GetDistanceAngle(targetAngle, m_angle.FloatValue);

        // Turns only when off by more than 0.1 radians, at π·1.5·m_angleSpeed radians per second.
        // m_angleSpeed grows by 1 each second.
        if (System.Math.Abs(distAngle) > 0.1f)
        {
            m_angle += Mathf.PI * dt * Mathf.Sign(distAngle) * 1.5f * m_angleSpeed;
        }
    }

    private void SetRotation()
    {
        m_visual.transform.localRotation = Quaternion.Euler(30f, 45f, (m_angle.FloatValue - Mathf.PI/4f)*Mathf.Rad2Deg);
    }

    private void Explode()
    {
        AudioController.Play("Fight_Merc_CrocTourelles_Impact");

        if (Target != null)
        {
            TurretAnimation();
        }

        Explosion();

        DestroySelf();
    }

    private void TurretAnimation()
    {
        var turret = Target as Turret;
        // Starts the cork effect for CorkCooldown. Then the first-hit scale is restored before
        // each stretch, so repeated hits do not compound.
        turret.OnCorkEnabled(CorkCooldown);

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
        var twscale = TweenScale.Begin(Target.GameObject, 0.05f, scaleVector);
        twscale.style = UITweener.Style.PingPongOnce;
    }

    private void Explosion()
    {
        var pos = transform.position;
        Vector3 posExplosion = new Vector3(pos.x, 4.3f, transform.position.z);
        var explosion = GameObjectExtension.Instantiate("Feedbacks/Explosion", posExplosion, Quaternion.Euler(new Vector3(30f, 45f, 0)));
        explosion.transform.localScale *= 2f;
        explosion.transform.FindChild("SpriteObject").localRotation = Quaternion.Euler(0f, 0f, Random.Range(0,360));
        explosion.transform.FindChild("SpriteObject").localScale = Vector3.one*Random.Range(0.6f, 1f);
    }

    /// <summary>
    /// Destroys the object instead of despawning it, so OnDestroy removes the listener.
    /// </summary>
    public void DestroySelf()
    {
        m_isWorking = false;
        Destroy(gameObject);
    }

    public bool IsWorking()
    {
        return m_isWorking;
    }
}
