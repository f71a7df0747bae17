/*
 * Moves a projectile on a shared logic-tick message rather than Unity's Update, and keeps its hit
 * logic in a PartBullet that Awake attaches and Initialize configures. Each tick before LifeTime
 * runs out, the projectile advances by Velocity, spins its visual and scans enemy units. It
 * explodes early, without damage, near a shielded MercenaryVersion3FiveBullet, or with damage
 * within 3 units of any attackable enemy. Once LifeTime expires it explodes, then repeats range
 * attacks until AttackTime is spent and destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;
using LockStep;

public class CanonBullet : MonoBehaviour, IBullet, IPartsContainerHolder
{
    public GameObject WarningObject;
    public GameObject Visual;
    public Vector3 Target;
    public float AreaDamage = 7f;
    public Vector3 Velocity;
    public float LifeTime = 1f;
    public bool burstOnContact = true;
    public Vector3 ExplosionOffset = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// Added to the ground-projected explosion position in Explode.
    /// </summary>
    private Vector3 CenteringOffset = new Vector3(-0.34f, -0.21f, -0.9f);
    public bool ShakeCam = true;
    public bool PlaySound = true;
    public string SoundToPlay = "Fight_Veh_Gen_Target_Rnd";

    /// <summary>
    /// Tumble angle in degrees for Visual, growing by 720 per second of logic time.
    /// </summary>
    private float m_angle;
    /// <summary>
    /// Explosion snap point; it keeps its default origin value until WarningObject supplies a
    /// position.
    /// </summary>
    private Vector3 m_targetPosition;
    /// <summary>
    /// Seconds of lingering damage after LifeTime expires; the object is destroyed once this
    /// reaches zero.
    /// </summary>
    public float AttackTime;
    
    #region IBullet interface

    private bool m_isWorking = true;
    private IPartsContainer m_partsContainer = new PartsContainer();

    public IPartsContainer PartsContainer
    {
        get
        {
            return m_partsContainer;
        }
    }



    #endregion


    #region externa params
    /// <summary>
    /// Countdown between repeated range attacks; Explode sets it to 0.1 for GEYSER sources and 0
    /// for all others.
    /// </summary>
    private float m_durTime = 0.1f;
    #endregion

    /// <summary>
    /// logic-part : bullet
    /// </summary>
    public PartBullet Bullet
    {
        get
        {
            return m_partsContainer.GetPart<PartBullet>();
        }
    }

    /// <summary>
    /// The Bullet property only resolves after AddPart, so Initialize must run after Awake. The
    /// listener added here is removed in OnDestroy.
    /// </summary>
    void Awake()
    {
        m_partsContainer.AddPart<PartBullet>();
        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    public void Initialize(Unit source, Unit target)
    {
        Bullet.Initial(this.transform.position, source, target, 0, this);
        Bullet.DamageRange = (FInt)AreaDamage;
        // Clearing explosion re-arms Explode, whose guard checks this field.
        explosion = null;
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    TankExplosion explosion;

    void Explode(bool isDamage = true)
    {
        // LogicUpdate calls Explode on every tick after expiry, so this guard limits the effect,
        // sound and first damage to one time.
        if (explosion != null)
            return;
        
        if (PlaySound && Camera.main != null)
        {
            Vector3 mapLoc = Camera.main.WorldToViewportPoint(this.transform.position);
            // Viewport test with a 0.1 margin: x = 1.05 still plays the sound, x = 1.2 does not.
            if (mapLoc.x >= -0.1f && mapLoc.x < 1.1f && mapLoc.y < 1.1f && mapLoc.y > -0.1f)
            {
                AudioController.Play(SoundToPlay);
            }
        }

        AudioController.Stop("Fight_Veh_Mine_Countdown");
        AudioController.Stop("Fight_Veh_Geyser_Coundown");

        if (isDamage)
        {
            Bullet.DoRangeAttack(false);
        }
        // Snaps to the warning marker's point only when already within 1 unit of it.
        if (Vector3.Distance(this.transform.position, m_targetPosition) < 1.0f)
        {
            this.transform.position = m_targetPosition;
        }

        // Y is forced to 0 so the effect sits on the ground under the projectile.
        explosion = GameObjectExtension.Instantiate("Feedbacks/TankExplosion", new Vector3(this.transform.position.x, 0f, this.transform.position.z) + CenteringOffset, Quaternion.identity).GetComponent<TankExplosion>();
        explosion.CameraShake = this.ShakeCam;
        // For GEYSER sources the effect lasts as long as the lingering attack phase.
        if (Bullet.Source.PartBattleUnitInfo.UnitSubType == cs.EnmCorpsType.GEYSER)
        {
            explosion.durationTime = AttackTime;
            m_durTime = 0.1f;
        }
        else
        {
            m_durTime = 0;
        }
    }
    /// <summary>
    /// 持续攻击
    /// </summary>
    /// <param name="dt"></param>
    void DurationAttack(float dt)
    {
        // An attack fires only after the countdown drops below zero, and then the countdown is
        // reset to 0.1.
        m_durTime -= dt;
        if (m_durTime < 0)
        {
            Bullet.DoRangeAttack(false);
            m_durTime = 0.1f;
        }
    }

    void LogicUpdate(float dt)
    {
        LifeTime -= dt;
        if (LifeTime <= 0f)
        {

            // After expiry the projectile stops moving and no longer checks contact.
            Explode();
            AttackTime -= dt;
            if (AttackTime <= 0f)
            {
                DestroySelf();
            }
            else
            {
                //连续攻击
                DurationAttack(dt);   
            }
        }
        else
        {
            this.transform.position += Velocity * dt;
            Bullet.Position = this.transform.position;
            // This axis is perpendicular to travel and to vertical, so the visual rolls forward
            // along its path.
            Vector3 normal = Vector3.Cross(Velocity.normalized, -Vector3.up);

            if (Visual != null)
            {
                Visual.transform.rotation = Quaternion.AngleAxis(m_angle, normal);
                m_angle += dt * 360f * 2f;
            }

            CheckContact();
            // Below 1.5 seconds the marker plays "Shoot" once and hands over its position. Nulling
            // the field stops this from repeating.
            if (LifeTime < 1.5f)
            {
                if (WarningObject != null)
                {
                    WarningObject.GetComponentInChildren<SpriteAnimable>().PlayAnimation("Shoot");
                    m_targetPosition = WarningObject.transform.position;
                    WarningObject = null;
                }
            }
        }
    }

    void CheckContact()
    {
        // The shield check runs first, so a shielded mercenary in range cancels damage even if
        // other enemies are close.
        if (EncounterPsychoMercs())
        {
            return;
        }

        List<Squad> squads = SoldiersManager.Instance.Squads;
        for (int i = 0; i < squads.Count; ++i)
        {
            Squad squad = squads[i];

            if (!BattleDataCenter.Instance.IsEnemey(squad.FactionsId, this.Bullet.Source.Squad.FactionsId)) continue;

            for (int j = 0; j < squad.Units.Count; ++j)
            {
                Unit unit = squad.Units[j];

                if (!unit.CanBeAttacked())
                    continue;

                float sqrDis = (this.transform.position - unit.Position).sqrMagnitude;
                // Squared distances avoid a square root; the contact radius is 3 units.
                if (sqrDis < 3f*3f && burstOnContact == true)
                {
                    Explode();
                    if (WarningObject != null)
                    {
                        m_targetPosition = WarningObject.transform.position;
                    }
                    DestroySelf();
                    return;
                }
            }
        }
    }

    bool EncounterPsychoMercs()
    {
        List<Squad> squads = SoldiersManager.Instance.Squads;
        for (int i = 0; i < squads.Count; ++i)
        {
            Squad squad = squads[i];

            if (!BattleDataCenter.Instance.IsEnemey(squad.FactionsId, this.Bullet.Source.Squad.FactionsId)) continue;

            for (int j = 0; j < squad.Units.Count; ++j)
            {
                Unit unit = squad.Units[j];

                if (!unit.CanBeAttacked())
                    continue;

                float sqrDis = (this.transform.position - unit.Position).sqrMagnitude;
                // Uses the shield radius from MercenariesManager, squared to match sqrDis.
                if (unit is MercenaryVersion3FiveBullet && sqrDis < MercenariesManager.Instance.Version3FiveBullet.ShieldRange * MercenariesManager.Instance.Version3FiveBullet.ShieldRange)
                {
                    // Explode(false) spawns the effect but skips DoRangeAttack.
                    Explode(false);
                    if (WarningObject != null)
                    {
                        m_targetPosition = WarningObject.transform.position;
                    }
                    DestroySelf();
                    return true;
                }
            }
        }

        return false;
    }

    public void DestroySelf()
    {
        // IsWorking turns false at once, although Unity's Destroy only removes the object at the
        // end of the frame.
        m_isWorking = false;
        
        Destroy(this.gameObject);
    }

    public bool IsWorking()
    {
        return m_isWorking;
    }
}
