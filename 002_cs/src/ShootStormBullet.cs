/*
 * A damage aura that stays on its source unit for LifeTime seconds and runs a range attack each
 * time DamageInterval elapses. Initialize binds the bullet and subscribes LogicUpdate to the core
 * logic-update message. LogicUpdate stores the source position in RenderPosition, and Update
 * interpolates the transform between logic ticks. On expiry it destroys itself without a final
 * attack.
 */
using UnityEngine;

public class ShootStormBullet : MonoBehaviour, IBullet, IPartsContainerHolder
{
    public float DamageRadius = 2f;
    public float LifeTime = 10f;
    public float DamageInterval = 1f;

    /// <summary>
    /// This holds the logic-tick positions that Update blends for smooth rendering between ticks.
    /// </summary>
    MemoryValue<Vector3> RenderPosition = new MemoryValue<Vector3>();

    private bool m_isWorking;
    private float m_time;

    IPartsContainer m_partsContainer = new PartsContainer();

    public IPartsContainer PartsContainer
    {
        get
        {
            return m_partsContainer;
        }
    }

    public PartBullet Bullet { get { return PartsContainer.GetPart<PartBullet>(); } }

    void Awake()
    {
        this.PartsContainer.AddPart<PartBullet>();
        m_isWorking = false;
    }

    void OnDrawGizmos()
    {
        if (m_isWorking)
        {
            Gizmos.color = Color.black;
            Gizmos.DrawLine(this.transform.position, this.transform.position + Quaternion.Euler(0, 0, 0) * (this.transform.position.normalized * DamageRadius));
            Gizmos.DrawLine(this.transform.position, this.transform.position + Quaternion.Euler(0, 45, 0) * (this.transform.position.normalized * DamageRadius));
            Gizmos.DrawLine(this.transform.position, this.transform.position + Quaternion.Euler(0, 90, 0) * (this.transform.position.normalized * DamageRadius));
            Gizmos.DrawLine(this.transform.position, this.transform.position + Quaternion.Euler(0, 135, 0) * (this.transform.position.normalized * DamageRadius));
            Gizmos.DrawLine(this.transform.position, this.transform.position + Quaternion.Euler(0, 180, 0) * (this.transform.position.normalized * DamageRadius));
            Gizmos.DrawLine(this.transform.position, this.transform.position + Quaternion.Euler(0, 225, 0) * (this.transform.position.normalized * DamageRadius));
            Gizmos.DrawLine(this.transform.position, this.transform.position + Quaternion.Euler(0, 270, 0) * (this.transform.position.normalized * DamageRadius));
            Gizmos.DrawLine(this.transform.position, this.transform.position + Quaternion.Euler(0, 315, 0) * (this.transform.position.normalized * DamageRadius));

            Bullet.DamageRange = DamageRadius;
        }
    }

    public void Initialize(Unit source, Unit target, int attackIndex)
    {
        // The subscription happens here rather than in Awake, so a spawned but uninitialised
        // instance receives no ticks.
        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
        Bullet.Initial(transform.position, source, target, attackIndex, this);
        Bullet.DamageRange = DamageRadius;
        m_isWorking = true;        
    }

    void Update()
    {
        // Blends RenderPosition's PreValue and CurValue by the render interpolation factor.
        transform.position = Vector3.Lerp(RenderPosition.PreValue, RenderPosition.CurValue, BattleRenderManager.InterpolationAlpha);
    }

    void LogicUpdate(float dt)
    {
        // Expiry is checked before the bullet moves or attacks, so the tick on which LifeTime goes
        // negative does neither.
        LifeTime -= dt;
        if (LifeTime < 0)
        {
            DestroySelf();
            return;
        }

        Bullet.Position = Bullet.Source.Position;
        RenderPosition.Value = Bullet.Source.Position;

        m_time += dt;
        // Subtracting the interval keeps the leftover time. For example, with an interval of 1 and
        // dt of 0.3, m_time runs 0.3, 0.6, 0.9, 1.2, then attacks and carries 0.2 forward. The
        // test is strictly greater than the interval.
        if (m_isWorking && m_time > DamageInterval)
        {           
            Bullet.DoRangeAttack(false);
            m_time -= DamageInterval;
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

    void OnDestroy()
    {
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }
}
