/*
 * Flies a cannon shell by Velocity * dt each logic tick, spinning its visual. It explodes when its
 * LifeTime runs out or, with burstOnContact, on coming within 3 units of any unit outside the
 * skill item's faction. Explode plays a sound only if the shell is on or near the screen, stops
 * the countdown sounds, asks the skill item for range damage at the shell and spawns a ground
 * explosion. Once LifeTime falls below 1.5 s, the warning object plays its shoot animation, its
 * position is saved and the reference is cleared, so this happens only once. Initialize must
 * supply the skill item before the first tick.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class PVPCanonBullet : MonoBehaviour
{
    public Vector3 ExplosionOffset = new Vector3(0, 0, 0);
	private Vector3 CenteringOffset = new Vector3(-0.34f, -0.21f, -0.9f); // Used to center explosions effect on the magic numbers of places the prefab pivot wasn't centered (explosion center was not on screen center)
    public bool ShakeCam = true;
    public bool PlaySound = true;
    public string SoundToPlay = ("Fight_Veh_Gen_Target_Rnd");
	public float AreaDamage = 7.0f;

    public GameObject WarningObject;
    public float LifeTime = 1f;
    public GameObject Visual;
    public Vector3 Target;
    public Vector3 Velocity;
    public bool burstOnContact = true;

    private float m_angle;

    private Vector3 m_targetPosition;
    private bool m_isWorking = true;

    private InitiativeSkillItem skillitem;

    private IPartsContainer m_partsContainer = new PartsContainer();

    public IPartsContainer PartsContainer
    {
        get { return m_partsContainer; }
    }

    private void Awake()
    {
        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    public void Initialize(InitiativeSkillItem item)
    {
        skillitem = item;
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    void OnDespawned(object sender, EventArgs e)
    {

    }

    void Explode()
    {
        if (PlaySound)
        {
            if (Camera.main != null)
            {
                var viewportPoint = Camera.main.WorldToViewportPoint(transform.position);
                // Allows a 0.1 margin around the viewport. A shell at viewport x 1.05 still plays
                // its sound.
                if (viewportPoint.x >= -0.1f && viewportPoint.x < 1.1f && viewportPoint.y < 1.1f && viewportPoint.y > -0.1f)
                {
                    AudioController.Play(SoundToPlay);
                }
            }
        }

        AudioController.Stop(("Fight_Veh_Mine_Countdown"));
        AudioController.Stop(("Fight_Veh_Geyser_Coundown"));

        skillitem.DoRangeAttack(transform.position);

        // Snaps to the saved target only when already within 1 unit of it.
        if (Vector3.Distance(transform.position, m_targetPosition) < 1f)
        {
            transform.position = m_targetPosition;
        }

        // The effect is put at ground level, shifted by CenteringOffset, and carries the skill's
        // faction.
        TankExplosion exp = GameObjectExtension.Instantiate("Feedbacks/TankExplosion", new Vector3(transform.position.x, 0f, transform.position.z) + CenteringOffset, Quaternion.identity).GetComponent<TankExplosion>();
        exp.CameraShake = ShakeCam;
        exp.factionId = skillitem.m_factionId;
    }

    void LogicUpdate(float dt)
    {
        LifeTime -= dt;
        transform.position += Velocity * dt;

        // The axis lies flat and at right angles to the flight. Velocity (1,0,0) gives (0,0,-1).
        Vector3 rotationAxis = Vector3.Cross(Velocity.normalized, -Vector3.up);

        if (Visual != null)
        {
            Visual.transform.rotation = Quaternion.AngleAxis(m_angle, rotationAxis);
            // Spins at 720 degrees per second; the angle set this tick is the one from before the
            // step.
            m_angle += dt * 360f * 2;
        }

        // On timeout the shell explodes, destroys itself and returns, so the warning step below is
        // skipped.
        if (LifeTime <= 0f)
        {
            if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour)
            {
                LockStep.LSDeterminismTester.LogLogicBehaviour("CannonBullet explode", 0);
            }
            Explode();
            DestroySelf();
            return;
        }
        else
        {

            List<Squad> squads = SoldiersManager.Instance.Squads;
            for (int s = 0; s < squads.Count; s++)
            {
                Squad squad1 = squads[s];

                // Units of the skill's own faction never set off the shell.
                if (squad1.FactionsId == skillitem.m_factionId)
                    continue;

                for (int u = 0; u < squad1.Units.Count; u++)
                {
                    Unit unit = squad1.Units[u];

					// Uses full 3D distance. The first unit found within 3 triggers the explosion,
					// and the shell is destroyed at once.
					if (Vector3.Distance(unit.Position, transform.position) < 3f && burstOnContact == true)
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
        // After the first run WarningObject is null, so this block never repeats.
        if (this.LifeTime < 1.5f && this.WarningObject != null)
        { 
            this.WarningObject.GetComponentInChildren<SpriteAnimable>().PlayAnimation("Shoot");
            m_targetPosition = WarningObject.transform.position;
            WarningObject = null;
            
        }
    }

    public void DestroySelf()
    {
        m_isWorking = false;
        Destroy(gameObject);
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    public bool IsWorking()
    {
        return m_isWorking;
    }
}
