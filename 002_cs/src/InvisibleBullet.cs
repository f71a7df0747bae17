/*
 * Waits out its LifeTime on logic-update ticks without any visuals, then damages once and destroys
 * itself. The damage is area damage within DamagingAreaRadius when IsAoeDamage is set, otherwise
 * damage to the bound target. IsWorking is true from Initialize until DestroySelf, which lets code
 * tracking this bullet drop it once it has fired.
 */
using UnityEngine;

public class InvisibleBullet : MonoBehaviour, IBullet, IPartsContainerHolder
{
    public float DamagingAreaRadius = 7f;
    public float LifeTime = 1f;
    public float StaticLifeTime = 1f;
    public Vector3 TargetPos;
    public int factionId;
    public bool IsAoeDamage = true;

    private bool m_isWorking;
    private float m_timer;
 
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
        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    public void Initialize(Unit source, Unit target, int attackIndex)
    {
        m_isWorking = true;
        // Keeps the full lifetime as the divisor for progress while LifeTime counts down.
        StaticLifeTime = LifeTime;
        Bullet.Initial(transform.position, source, target, attackIndex, this);
        Bullet.DamageRange = (FInt)DamagingAreaRadius;
    }

    void Explode(bool destroyAfterBurst = true, bool ground = true, bool enemy = false, int macroInfoIndex = -1)
    {
        if (IsAoeDamage)
        {
            // Area damage reaches units within the DamageRange set in Initialize.
            Bullet.DoRangeAttack(false);
        }
        else
        {
            Bullet.DoDamageToBindedTarget();
        }

        if (destroyAfterBurst)
        {
            DestroySelf();
        }
    }

    MemoryValue<float> m_logicTimer = new MemoryValue<float>();
    void LogicUpdate(float dt)
    {

        LifeTime -= dt;

        // With a lifetime of 1 s and dt 0.1, progress rises by 0.1 per tick and stops at 1.
        m_timer += dt / StaticLifeTime;
        m_timer = Mathf.Min(1f, m_timer);
        m_logicTimer.Value = m_timer;
        
        if (LifeTime <= 0f)
        {
            Explode();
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

    private void OnDestroy()
    {
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }
}
