/*
 * A cone-shaped melee hit that stays pinned to its source unit for LifeTime seconds of logic
 * ticks, then strikes once and destroys its GameObject. Awake subscribes LogicUpdate to the core
 * logic-update message. Initialize binds the source, fixes the cone direction and tints every
 * descendant MeshRendererColor by the source's faction. LogicUpdate reads Bullet.Source, so
 * Initialize must run before the first logic tick after Awake.
 */
using UnityEngine;

public class ShootSectorBullet : MonoBehaviour,IBullet,IPartsContainerHolder {
    public float DamageAngle = 120f;
    public float DamageRadius = 2f;
    public float LifeTime = 0.3f;
 
    private bool m_isWorking;
    private Color m_myColor;
    private Color m_theirColor;


    IPartsContainer m_partsContainer = new PartsContainer();

    public IPartsContainer PartsContainer
    {
        get
        {
            return m_partsContainer;
        }
    }

    public PartBullet Bullet { get { return PartsContainer.GetPart<PartBullet>(); } }

    void Awake ()
    {
        this.PartsContainer.AddPart<PartBullet>();
        // The subscription happens in Awake, so ticks start arriving as soon as the object exists,
        // not when Initialize is called.
        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    void OnDrawGizmos()
    {
        if (m_isWorking)
        {
            // The editor gizmo sweeps the two cone edges, which lie DamageAngle/2 either side of
            // the stored direction, and draws fan lines from the source to them.
            Vector3 from = Quaternion.Euler(0, -0.5f * DamageAngle, 0) * Bullet.Velocity * DamageRadius;
            Vector3 to = Quaternion.Euler(0, 0.5f * DamageAngle, 0) * Bullet.Velocity * DamageRadius;

            Gizmos.color = Color.green;
            for (float i = 0; i < 1.1f; i += 0.1f)
            {
                Gizmos.DrawLine(
                    Bullet.Source.Position,
                    transform.position + Vector3.Slerp(from, to, i)
                    );
            }

            Gizmos.color = Color.red;
            Gizmos.DrawLine(Bullet.Source.Position, Bullet.Source.Position + Bullet.Velocity * 100f);
        }
    }

    public void Initialize(Unit source,Unit target,int attackIndex, Vector3 direction) {
        Bullet.Initial(transform.position,source,target,attackIndex,this);
        Bullet.DamageRange = DamageRadius;
        // Velocity is normalised and serves only as the cone's facing. The actual reach is applied
        // later as Velocity * DamageRadius.
        Bullet.Velocity = direction.normalized;
        // The transform faces opposite the attack direction.
        transform.rotation = Quaternion.LookRotation(-Bullet.Velocity);
        m_isWorking = true;

        if (source.Squad.FactionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            m_myColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
            m_theirColor = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);

        }
        else
        {
            m_myColor = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
            m_theirColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
        }

        SetColor(transform);
    }

    /// <summary>
    /// Recurses depth first through all descendants, but not the root itself, and passes the same
    /// two colours to every MeshRendererColor it finds.
    /// </summary>
    void SetColor(Transform parent)
    {
        int children = parent.childCount;
        for (int i = 0; i < children; i++)
        {
            Transform child = parent.GetChild(i);
            MeshRendererColor meshRendererColor = child.GetComponent<MeshRendererColor>();
            if (meshRendererColor != null)
            {
                meshRendererColor.SetColor(m_myColor, m_theirColor);
            }
            SetColor(child);
        }
    }

    void LogicUpdate(float dt)
    {
        // The bullet is moved onto its source on every tick, so the cone follows the unit until it
        // fires.
        Bullet.Position = Bullet.Source.Position;
        transform.position = Bullet.Position;
        // LifeTime is the public field itself and is counted down in place, so the Inspector value
        // is consumed as a countdown.
        LifeTime -= dt;


        if (LifeTime < 0)
        {
            // A single cone attack: the direction scaled by DamageRadius forms the axis, and
            // DamageAngle is the full spread.
            Bullet.DoRangeAttack(Bullet.Position, Bullet.Velocity * DamageRadius, DamageAngle);
            DestroySelf();
        }

    }

    public void DestroySelf()
    {
        m_isWorking = false;
        Destroy(gameObject);
        // The listener is removed here and again in OnDestroy, so both the explicit path and
        // Unity's destroy path unsubscribe.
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
