/*
 * Drives a bomb that rides beside its mercenary for WaitTimer seconds, then flies in a straight
 * line to where the target stood at launch and deals area damage to the target's squad. Its public
 * fields must be set before Start runs. Start places the bomb, plays the appear tweens, tints the
 * ball and subscribes LogicUpdate.
 */
using UnityEngine;

public class BulletAntiTriangle : MonoBehaviour
{
    public readonly Vector3 OffsetBomb = new Vector3(2f, 0f, 2f);

    private GameObject m_visual;

    private Vector3 m_direction;

    private float m_lifeTime;

    private float m_waitTimer;

    private bool m_initialized;

    private GameObject m_visualChild;

    public Unit Target;

    public Unit Mercenary;

    public float Speed;

    public float AOERange;

    public int Damage;

    public float WaitTimer;

    /* 
     * Initial from the prefab, so wait. 
     */
    void Start()
    {
        // OffsetBomb keeps the bomb two units off the mercenary on X and Z while it waits.
        transform.position = Mercenary.Position + OffsetBomb;

        m_visual = transform.FindChild("Visual").gameObject;
        m_visual.transform.localScale = new Vector3(1.5f, 0f, 1.5f);
        // Grows from flat to 1.5 over 0.25 seconds. The extra curve keys give an overshoot and a
        // settle.
        var twScale = TweenScale.Begin(m_visual, 0.25f, Vector3.one*1.5f);
        twScale.animationCurve.AddKey(0.6f, 1.4f);
        twScale.animationCurve.AddKey(0.9f, 0.9f);
        TweenColor.Begin(m_visual, 0.3f, Color.black);

        m_waitTimer = WaitTimer;

        m_visualChild = transform.FindChild("TW_CannonBallA").gameObject;
        m_visualChild.renderer.material.SetColor("_MyColor", BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId));
        m_visualChild.renderer.material.SetColor("_TheirColor", BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId));
        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    /// <summary>
    /// Runs once, on the first tick after the wait. The direction is flattened to XZ and then
    /// fixed, so the bomb lands where the target stood at that moment. Lifetime is distance divided
    /// by Speed: 30 units at speed 15 gives 2 seconds. A zero distance leaves a zero direction and
    /// a lifetime of 0, so the bomb explodes on that same tick.
    /// </summary>
    private void Initialize()
    {
        m_initialized = true;
        m_direction = Target.Position - transform.position;
        m_direction.y = 0f;

        var distance = m_direction.magnitude;
        if (distance > 0f)
        {
            m_direction /= distance;
        }

        m_lifeTime = distance/Speed;
    }

    private void LogicUpdate(float dt)
    {
        if (m_waitTimer > 0f)
        {
            transform.position = Mercenary.Position + OffsetBomb;
            m_waitTimer -= dt;
            return;
        }

        if (!m_initialized)
        {
            Initialize();
        }

        m_lifeTime -= dt;

        transform.position += m_direction*Speed*dt;
        // Spins the ball one full turn per second of remaining flight.
        m_visualChild.transform.rotation = Quaternion.Euler(new Vector3(m_lifeTime*360f, 0f, 0f));

        if (m_lifeTime < 0f)
        {
            Explode();
        }
    }

    private void Explode()
    {
        AudioController.Play("Fight_Merc_Ninja_Target");

        if (Target != null)
        {
            foreach (var unit in Target.Squad.Units)
            {
                var distance = unit.Position - transform.position;
                distance.y = 0f;
                // Compares squared distances on the XZ plane, so no square root is needed.
                if (distance.sqrMagnitude < AOERange*AOERange)
                {
                    Logger.LogError("Sth is wrong here");
                    unit.Hit(Damage, null, AttackerStamp.Normal);
                }
            }
        }

        Destroy(gameObject);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }
}
